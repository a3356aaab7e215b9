/*
 * Provides a zero-phase second-order Butterworth low-pass filter and a lookup from an ISO code to
 * its standard CFC value. CFCtoISO turns a CFC value back into a one-letter class. The filter pads
 * the signal with two repeats of each end sample and runs one recursion forward, then backward
 * over the forward result. It writes the output into the input array. StdCFC decides from fixed
 * character positions in the code and falls back to the letter at position 15, the letter CFCtoISO
 * produces.
 */
using System;
using System.Windows.Forms;
using Microsoft.Win32.SafeHandles;
using HDF5DotNet;

namespace ICalc
{
    internal class CFilter
    {
        /// <summary>
        /// Returns null for a null input or a zero sampling rate. Returns the input array itself,
        /// untouched, when CutOff is zero. Running the same recursion forward and then backward
        /// cancels the phase shift of each pass.
        /// </summary>
        public static double[] Butterworth(double[] indata, double Samplingrate, double CutOff)
        {
            if(indata == null || Samplingrate==0)
            {
                return null;
            }
            else if(CutOff==0)
            {
                return indata;
            }
            // This is the last index, not the length: for 1000 samples it is 999 and the padded
            // arrays hold 1003 values.
            long narrayLen = indata.Length-1;
         
            double[] inDatTem = new double[narrayLen+4];
            double[] OutDat = indata;

            // Copies samples 0 to narrayLen-1. The edge fill below places the last sample, so
            // sample k always sits at position k+2.
            for (long m1 = 0; m1 < narrayLen; m1++)
            {
                inDatTem[2 + m1] = indata[m1];
            }
            inDatTem[0] = inDatTem[1] = indata[0];                              // Filling first two values
            inDatTem[narrayLen + 2] = inDatTem[narrayLen + 3] = indata[narrayLen];   // Filling last two values
            CutOff *= 2.0775;                                                   // Filter coefficients (see Kerkhoffs paper)

            // ccc is the prewarped bilinear-transform frequency, and 1 + ccc2 + ccc3 is the
            // second-order Butterworth denominator D.
            double ccc = Math.Tan(CutOff * Math.PI / Samplingrate);

            double ccc2 = 1.414213562 * ccc;                                    //(ccc)*(Math.Pow(2,1/2));
            double ccc3 = ccc * ccc;

            double bcoeff1 = ccc3 / (1 + ccc2 + ccc3);
            double bcoeff2 = 2 * bcoeff1;
            double bcoeff3 = bcoeff1;
            // bcoeff4 equals 2/D, so bcoeff5 and bcoeff6 work out to the feedback terms
            // 2(1-ccc3)/D and -(1-ccc2+ccc3)/D.
            double bcoeff4 = bcoeff2 / ccc3;
            double bcoeff5 = -2 * bcoeff1 + bcoeff4;
            double bcoeff6 = 1 - 2 * bcoeff1 - bcoeff4;
            double[] filtdata = new double[narrayLen + 4];

            filtdata[0] = filtdata[1] = indata[0];
            for (long i = 2; i < narrayLen + 3; i++)
            {
                filtdata[i] = bcoeff1 * inDatTem[i] + bcoeff2 * inDatTem[i - 1] + bcoeff3 * inDatTem[i - 2] + bcoeff5 * filtdata[i - 1] + bcoeff6 * filtdata[i - 2];
            }
            filtdata[narrayLen + 3] = filtdata[narrayLen + 2];
            double[] filtdata1 = new double[narrayLen + 2];
            filtdata1[narrayLen] = filtdata[narrayLen + 2];
            filtdata1[narrayLen + 1] = filtdata[narrayLen + 3];

            // -i runs from narrayLen-1 down to 0, so this pass goes backward. filtdata1[k] lines
            // up with sample k because filtdata is offset by 2.
            for (long i = -narrayLen+1; i <= 0; i++)
            {
                filtdata1[-i] = bcoeff1 * filtdata[-i + 2] + bcoeff2 * filtdata[-i + 3] + bcoeff3 * filtdata[-i + 4] + bcoeff5 * filtdata1[-i + 1] + bcoeff6 * filtdata1[-i + 2];
            }

            // Overwrites the caller's array, which is also the array returned.
            for (long i = 0; i <= narrayLen; i++)
            {
                OutDat[i] = filtdata1[i];
            }
            return OutDat;
        }

        /// <summary>
        /// Codes not starting with X need at least 14 characters, and 16 once the fallback at
        /// character 15 is reached. A listed body part with an unlisted file type returns 0 at
        /// once. Only CHST with a type other than AC, and unknown body parts, reach the fallback.
        /// For example, PELV with AV gives 180.
        /// </summary>
        public static int StdCFC(string ISOcode)      // ISO Code to Standard CFC code
        {
            if (ISOcode == null || ISOcode[0] == 'X')    // ex. XFORCCDYA
            {
                return 0;       // user-specified UCFC
            }

            string bodypart = ISOcode.Substring(2, 4);
            string filetype = ISOcode.Substring(12, 2);
            switch (bodypart)
            {
                case "HEAD":
                case "THSP":
                case "LUSP":
                case "FEAC":
                case "FEMR":
                case "TIBI":
                case "FOOT":
                case "HEEL":
                    switch (filetype)
                    {
                        case "AC": // FORC, VELO
                            return 1000;
                        case "FO":
                        case "MO": 
                            return 600;
                        case "AV":     
                            return 180;
                    }
                    return 0;
                case "CESP":
                case "NECK":
                    switch (filetype)
                    {
                        case "FO":     // FORC
                            return 1000;
                        case "MO":
                            return 600;
                    }
                    return 0;
                case "CHST":
                    if (filetype == "AC")     // ACCEL
                    {
                        return 180;
                    }
                    break;
                case "SACR":
                case "PELV":
                    switch (filetype)
                    {
                        case "AC":      // FORC, VELO
                        case "FO":
                        case "MO":
                            return 1000;
                        case "AV":      // ANGV
                            return 180;
                    }
                    return 0;
                case "SEAT":             // ACCL
                    return 180;
                case "SEBE":
                    return 60;
                default:
                    break;
            }

            // unknown/not standard body part, go by sensor location, not ISO
            string filterclass = ISOcode.Substring(15, 1);
            switch (filterclass)
            {
                case "A":
                    return 1000;
                case "B":
                    return 600;
                case "C":
                    return 180;
                case "D":
                    return 60;
            }
            return 0;       // 0 unknown
        }

        /// <summary>
        /// Maps the four CFC values back to the letters StdCFC reads at character 15; any other
        /// value gives "0".
        /// </summary>
        public static string CFCtoISO(int cfc)      // Convert CFC code to ISO location code
        {
            switch (cfc)
            {
                case 1000:      // ACC, VEL, FORC, MOME, ANGV
                    return "A";
                case 600:
                    return "B";
                case 180:
                    return "C";
                case 60:
                    return "D";
                default:
                    break;
            }
            return "0";
        }
    }
}
