/*
 * Builds a low-pass filter frequency response in dB and supplies fixed corridor tables for
 * plotting against it. BodeData asks for CFC, data length, sample rate and pole count through a
 * dialog, and computes the magnitude over nFFT bins, taking nFFT from CFFT.NextPow2. It hands the
 * result to CFileData.InitFData under the given file name and also returns it.
 */
using System;
using System.Collections.Generic;

namespace ICalc
{
    class CBode
    {
        /// <summary>
        /// These statics hold the last values entered and are offered as dialog defaults on the
        /// next call, from any instance.
        /// </summary>
        static private int _DataLength = 21000;
        static private double _SampleRate = 20000;
        static private int _CFC=1000;
        static private double _nPoles = 4;
        /// <summary>
        /// The key is type then CFC, so "XL" with 1000 gives "XL 1000". An X table and the Y table
        /// with the same bound letter have equal lengths, so they pair point by point. The 1000 and
        /// 600 keys share Y tables, as do 180 and 60. Any other key returns null.
        /// </summary>
        public double[] Corridor(int CFC, string type)
        {
            switch (String.Format("{0} {1}", type, CFC))
            {
                case "XL 1000":
                    return new double[] { 100 / 1000.0, 1000, 1650, 3496, 3496 };
                case "XL 600":
                    return new double[] { 100 / 1000.0, 600, 1000, 2119, 2119 };
                case "XU 1000":
                    return new double[] { 100 / 1000.0, 1000, 1650, 2000, 6442, 10000 };
                case "XU 600":
                    return new double[] { 100 / 1000.0, 600, 1000, 1200, 3865, 10000 };
                case "YL 1000":
                case "YL 600":
                    return new double[] { -.5, -1, -4, -30, -50 };
                case "YU 1000":
                case "YU 600":
                    return new double[] { .500, .5, .5, .5, -40, -40 };
                case "XL 180":
                case "XU 180":
                    return new double[] { 100 / 1000.0, 180, 225, 300, 390, 480, 1310 };
                case "XL 60":
                case "XU 60":
                    return new double[] { 100 / 1000.0, 60, 75, 100, 130, 160, 452 };
                case "YL 180":
                case "YL 60":
                    return new double[] { -.5, -1, -1.8, -3.8, -8.2, -13.2, -48.3 };
                case "YU 180":
                case "YU 60":
                    return new double[] { .500, .5, -.3, -1.8, -5.2, -9.2, -40 };
                default:
                    return null;
            }
        }

        /// <summary>
        /// Calculate filter frequency response at nFFT bins from 0 to just below SampleRate, CFC and Filter parameters given by user
        /// </summary>
        /// <param name="fname"></param>
        /// <returns></returns>
        public double[] BodeData(string fname)
        {
            //Ask for parameters
            List<string> slist = new CMsgDlg().ShowDialogTextBox("Bode Parameters",
            new string[]{
                "CFC:"+CMsgDlg.escRec+_CFC.ToString()+"    ",
                "Data length:"+CMsgDlg.escRec+_DataLength.ToString()+"     ",
                "Sample rate:"+CMsgDlg.escRec+_SampleRate.ToString()+"     ",
                "No. of poles:"+CMsgDlg.escRec+_nPoles.ToString()+"       ",
            }, null);

            // slist[0] holds the pressed button, and entries 1 to 4 follow the prompt order.
            if (slist[0] == "Cancel")
                return null;

            _CFC = StringSpace.CStr.ToInt(slist[1]).Value;
            _DataLength = StringSpace.CStr.ToInt(slist[2]).Value;
            _SampleRate = StringSpace.CStr.ToInt(slist[3]).Value;
            _nPoles = Convert.ToDouble(slist[4]);

            //Calculate number of FFT frequency bins
            int nFFT = new CFFT().NextPow2(_DataLength);

            //Prepare output data
            double[] mag = new double[nFFT];

            //fcorner calculations
            double fcorner = (_CFC == 1000) ? 1650 : _CFC * 5.0 / 3.0;

            //Frequency discretization step - delta_f
            double delta_f = _SampleRate / nFFT;

            // The exponent is twice the pole count, so the default 4 poles give 8, the power
            // CFFT's filter uses.
            double arg2 = 2 * _nPoles;

            int i;
            //Magnitude log table
            for (i = 0; i < nFFT; i++)
            {
                // With the defaults, 21000 points give nFFT 32768 and delta_f about 0.61 Hz, and
                // CFC 1000 gives fcorner 1650. At 1650 Hz, arg1 is 1 and mag is about -3.01 dB. At
                // 3300 Hz, 2^8 = 256 gives about -24.1 dB.
                double arg1 = i * delta_f / fcorner;
                double arg3 = Math.Pow(arg1, arg2);
                mag[i] = 20 * Math.Log10(1 / Math.Sqrt(1 + arg3));
            }

            // The first and last bin frequencies, passed to InitFData as the axis ends t0 and t1.
            double f0 = 0;
            // The bins run from 0 up to just below the sample rate, so f1 here is about 19999.4
            // Hz.
            double f1 = (nFFT - 1) * delta_f;
            new CFileData().InitFData(fname, "00BODE000000FR00", "BodeData CFC " + _CFC.ToString(), _CFC, "dB", "", _SampleRate.ToString(), f0, f1, mag, false);
            return mag;
        }
    }
}
