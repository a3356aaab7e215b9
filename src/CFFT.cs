using System;


using System.Diagnostics;

namespace ICalc
{
    /// <summary>
    /// Frequency-class low-pass filtering in the frequency domain, plus magnitude spectra and
    /// power-of-two sizing for the transform below.
    /// </summary>
    class CFFT
    {
        /// <summary>
        /// Returns null for null input or zero sample rate, and the input array itself when cfc is
        /// 0. Otherwise the result has the input length.
        /// </summary>
        public double[] FFTFilter(double[] indata, double samplerate, int cfc)
        {
            if (indata == null || samplerate == 0)
                return null;
            if (cfc == 0)
                return indata;

            double[] arr1 = indata;
            // The transform needs a power-of-two length, so the signal is padded at both ends to
            // keep the seams continuous.
            arr1 = Prepare(arr1);

            // Rescales after the inverse transform, which applies no 1/N factor of its own.
            double scale = 1.0 / arr1.Length;

            double[] arr2 = new double[arr1.Length];

            new CFFT_MSDN().FFT(1, arr1, arr2);
            FFTLowPassFilterEq1(arr1, arr2, samplerate, cfc);
            new CFFT_MSDN().FFT(-1, arr1, arr2);
            // Cuts the padding back off so the output lines up sample for sample with the input.
            arr1 = Remove(arr1, indata.Length);
            for (int i = 0; i < arr1.Length; i++)
                arr1[i] *= scale;

            return arr1;
        }

        private void FFTLowPassFilterEq1(double[] rdata, double[] idata, double samplerate, int cfc)
        {
            if (rdata == null || cfc == 0)
                return;

            double deltaF = samplerate / rdata.Length;
            // The corner is 5/3 of the class, except CFC 1000, which uses 1650 instead of 1667.
            // CFC 600 gives 1000.
            double fcorner = (cfc == 1000 ? 1650 : cfc * 5.0 / 3.0);
            for (int i = 0; i < rdata.Length; i++)
            {
                // Bin N-i holds the negative of frequency i*deltaF and gets the same attenuation.
                double arg1 = Math.Min(i, rdata.Length - i) * deltaF / fcorner;
                double arg2 = Math.Pow(arg1, 8);
                // Butterworth-style gain 1/sqrt(1+x^8), four poles. At the corner x=1 it is
                // 1/sqrt(2), about -3 dB.
                double filter = 1 / Math.Sqrt(1 + arg2);

                rdata[i] *= filter;
                idata[i] *= filter;
            }
        }

        public double[] FFTmag(double[] indata)
        {
            if (indata == null)
                return null;
            // Works on a copy zero-padded to the next power of two, so the caller's data is left
            // unchanged even when its length is already a power of two.
            double[] arr1 = (double[])indata.Clone();
            Array.Resize<double>(ref arr1, NextPow2(arr1.Length));
            double[] arr2 = new double[arr1.Length];
            new CFFT_MSDN().FFT(1, arr1, arr2);
            for (int i = 0; i < arr1.Length; i++)
            {
                double d1 = arr1[i];
                double d2 = arr2[i];
                arr1[i] = Math.Sqrt(d1 * d1 + d2 * d2);
            }
            // Only the first half is kept, since for real input the upper half mirrors it.
            Array.Resize<double>(ref arr1, arr1.Length/2);
            for (int i = 0; i < arr1.Length; i++)
                arr1[i] /= arr1.Length;
            return arr1;
        }

        #region Data extension
        /// <summary>
        /// Pads to NextPow2 length. front_extra samples go in front, mirrored about the first value
        /// through 2*d-x and tapered to zero at index 0. The rest go behind, mirrored the same way
        /// about the last value and tapered to zero. With 10 samples and NextPow2=16, 3 go in
        /// front and 3 behind.
        /// </summary>
        private double[] Prepare(double[] indata)
        {
            int newLgh = NextPow2(indata.Length);
            double[] retval = new double[newLgh];
            int last = indata.Length - 1;
            int extra = newLgh - indata.Length;
            int back_extra = extra / 2;
            int front_extra = extra - back_extra;

            double d;
            for (int i = 1; i <= front_extra; i++)
            {
                d = indata[0];
                retval[front_extra - i] = (2 * d - indata[i]) * (front_extra - i) / front_extra;
            }
            int sum = last + front_extra;
            for (int i = 0; i <= last; i++)
            {
                retval[i + front_extra] = indata[i];
            }
            for (int i = 1; i <= back_extra; i++)
            {
                retval[i + sum] = (2 * indata[last] - indata[last - i]) * (back_extra - i) / back_extra;
            }
            return retval;
        }

        /// <summary>
        /// Skips the front_extra samples that Prepare put in front. The computation matches
        /// Prepare's ceiling half.
        /// </summary>
        private double[] Remove(double[] indata, int lenOrigData)
        {
            int extra = indata.Length - lenOrigData;
            int front_extra = extra - extra / 2;
            double[] retval = new double[lenOrigData];
            for (int i = 0; i < lenOrigData; i++)
                retval[i] = indata[i + front_extra];
            return retval;
        }
        #endregion
        public int NextPow2(int N)
        {
            int pow2;
            return NextPow2(N, out pow2);
        }

        /// <summary>
        /// Rounds up to a power of two. When it lands within 15% of N it doubles once more, so 900
        /// gives 2048 and 800 gives 1024. An exact power of two is returned unchanged.
        /// </summary>
        public int NextPow2(int N, out int pow2)
        {
            int NFFT = N;
            if ((NFFT & (NFFT - 1)) != 0)
            {
                pow2 = 1;
                while ((NFFT = NFFT >> 1) > 0)
                    ++pow2;
                NFFT = 1 << pow2;
                if (NFFT <= N*1.15)
                {
                    NFFT = NFFT << 1;
                    ++pow2;
                }
            }
            else
                pow2 = (int)Math.Log(NFFT, 2);

            return NFFT;
        }
    }

    class CFFT_MSDN
    {
        /// <summary>
        /// Implementation of the Fast Fourier Transform (FFT) algorithm or
        /// the inverse FFT algorithm.
        /// </summary>
        /// <param name="dir">Transform Direction: 1= forward, -1 = inverse</param>
        /// <param name="real">Array of real components</param>
        /// <param name="imag">Array of imaginary components</param>
        public void FFT(short dir, double[] real, double[] imag)
        {
            int nn, i, i1, j, k, i2, l, l1, l2, pow2;
            double c1, c2, tx, ty, t1, t2, u1, u2, z;

            // Calculate the number of points
            Debug.Assert(real.Length == imag.Length, "Length Exception");
            // real.Length is expected to be a power of two already. A resize here would only
            // change the local reference, not the caller's array.
            int NFFT = new CFFT().NextPow2(real.Length, out pow2);
            if (NFFT != real.Length)
                Array.Resize<double>(ref real, NFFT);
            // Compute the FFT
            c1 = -1.0;
            c2 = 0.0;
            l2 = 1;
            nn = NFFT>>1;
            j = 0;
            // Bit-reversal reorder, which the in-place butterflies below require.
            for (i = 0; i < NFFT - 1; i++)
            {
                if (i < j)
                {
                    tx = real[i];
                    ty = imag[i];
                    real[i] = real[j];
                    imag[i] = imag[j];
                    real[j] = tx;
                    imag[j] = ty;
                }
                k = nn;
                while (k <= j)
                {
                    j -= k;
                    k >>= 1;
                }
                j += k;
            }
            for (l = 0; l < pow2; l++)
            {
                l1 = l2;
                l2 <<= 1;
                u1 = 1.0;
                u2 = 0.0;
                for (j = 0; j < l1; j++)
                {
                    for (i = j; i < NFFT; i += l2)
                    {
                        i1 = i + l1;
                        t1 = u1 * real[i1] - u2 * imag[i1];
                        t2 = u1 * imag[i1] + u2 * real[i1];
                        real[i1] = real[i] - t1;
                        imag[i1] = imag[i] - t2;
                        real[i] += t1;
                        imag[i] += t2;
                    }
                    // Moves the twiddle factor on by rotating it through the step angle (c1, c2).
                    z = u1*c1 - u2*c2;
                    u2 = u1*c2 + u2*c1;
                    u1 = z;
                }
                // Half-angle recurrences halve the step angle each stage. The sign of c2 sets the
                // direction.
                c2 = Math.Sqrt((1.0 - c1) / 2.0);
                if (dir == 1)
                    c2 = -c2;
                c1 = Math.Sqrt((1.0 + c1) / 2.0);
            }
        }
    }
}
