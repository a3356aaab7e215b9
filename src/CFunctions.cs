#region Using directives

using System;
using System.Windows.Forms;
using System.Linq;
#endregion

namespace ICalc
{
	/// <summary>
	/// Mathematical functions processing data.
	/// </summary>
	/// 
	class CFunctions
	{
		//---------------------------------------------------------------------
		//
		// Math functions
		//
		//---------------------------------------------------------------------
		
		/// <summary>
		/// Zero a data array using average value for nzpts from start of array.
		/// </summary>
		/// <param Name="indata"> zerod output data </param>
		public static double[] Zero(double[] indata, out string rstr, int nzpts = 200)
		{
			// rstr stays empty when indata is null, so callers always get a string back.
			rstr = "";
			if (indata == null)
				return null;

			// A baseline window longer than half the record would take in the pulse itself. It
			// ends instead 1% of the record before the pulse, e.g. 10000 points with the pulse at
			// index 800 gives 800 - 100 = 700 points.
			if (nzpts > indata.Length / 2)
			{
				nzpts = new CFunctions().IndexAtPulse(indata) - (int)(0.01 * indata.Length + 0.5 ); // 1% before pulse
				// IndexAtPulse returns 0 when it finds no pulse, and an early pulse can also give
				// a negative count.
				if (nzpts <= 0)
					nzpts = 2; // minimum to take an average
			}

			double avg = 0.0;
			int i;
			for (i = 0; i < nzpts; i++)
				avg += indata[i];

			avg /= nzpts;

			// The array is changed in place and the same reference is returned.
			for (i = 0; i < indata.Length; i++)
				indata[i] -= avg;
			
			// This reports the offset that was applied, which is the negated average. An average
			// of -0.5 gives "+0.5000", and 0.25 gives "-0.2500" because the minus comes from
			// ToString.
			rstr = (avg < 0 ? "+" : "") +  ((-avg)).ToString("N4") + " (" + nzpts.ToString() + " pts)";
			return indata;
		}
		
		/// <summary>
		/// Trapazoidal summed integral of an array of data points. 
		/// Unit conversion occurs if requested.
		/// </summary>
		/// <param Name="indata"> data for integration</param>
		/// <returns>integral array</returns>
		public double[] Integral(double[] indata, double sampleTime_msec, bool bGsToMPS2 = false, bool bMsecToSec = true)
		{
			if (indata == null)
				return null;

         int npts = indata.Length;
			double[] outdata = new double[npts];
			// Trapezoid area is dt/2 * (x0 + x1), so the half step is folded into one factor. A
			// step of 0.1 ms becomes 0.00005 s.
			double	halfstep = sampleTime_msec / 2.0;

			if (bMsecToSec)
				halfstep /= 1000.0;

			// Input in g is scaled to m/s^2, so acceleration integrates to m/s.
			if (bGsToMPS2)
				halfstep *= 9.80665;

			double x0 = indata[0];
			double x1, y0, y1;
			// The integral starts at zero, so outdata always has the same length as indata.
			outdata[0] = y0 = 0.0;
			for (int i = 1; i < npts; i++)
			{
				x1 = indata[i];
 				y1 = y0 + halfstep * (x1 + x0);
				outdata[i] = y1;
 				x0 = x1;
				y0 = y1;
			}
			return outdata;
		}

		/// <summary>
		/// Integrates the data within the time window from t0 to t1.
		/// </summary>
		/// <param Name="indata"> data for integration</param>
		/// <returns>integral array</returns>
		private double[] Integral(double[] indata, double[] timedata, double t0, double t1, bool bGsToMPS2 = false, bool bMsecToSec = true)
		{
			if (indata == null || timedata == null)
				return null;

			// Indices are rounded and clamped by IndexAtTime, so times outside the record are
			// pinned to the ends.
			int i0 = IndexAtTime(timedata, t0);
			int npts = IndexAtTime(timedata, t1) - i0 + 1;
			var findata = new double[npts];

			// Truncate data to within t0 and t1
			Array.Copy(indata, i0, findata, 0, npts);

			// Call the integral function
			return Integral(findata, timedata[1] - timedata[0], bGsToMPS2, bMsecToSec);
		}

		/// <summary>
		/// Remove the baseline shift found before the pulse, then integrate the data.
		/// </summary>
		public double[] Integral_BaselineShift(double[] indata, double[] timedata,
			bool bGsToMPS2 = false, bool bMsecToSec = true)
		{
			if (indata == null || timedata == null)
				return null;

			// A return of 0 from IndexAtPulse means no pulse was found.
			int ip = IndexAtPulse(indata);
			if (ip == 0 )
			{
				ip = IndexAtTime(timedata, -5.0); // if no pulse present, use default 5 milliseconds
				// An index of 0 means the record starts after -5 ms, so a fixed 10 points is used
				// as the pre-pulse window.
				if (ip == 0 )
					ip = 10; // may be a pretrigger shot
			}

			// The window starts at timedata[0], so the result has ip + 1 points and outdata[ip] is
			// its last value.
			double[] outdata = Integral(indata, timedata, timedata[0], timedata[ip]);

			// Get the shift factor
			double v0 = outdata[ip] / ( (timedata[ip] - timedata[0]) / 1000.0);

			// Correct the data and calculate the integrals requested
			outdata = new double[indata.Length];
			for (int i = 0; i < indata.Length; i++)
				outdata[i] = indata[i] - v0;

			// The unit options apply only to this final integral, not to the baseline estimate.
			return Integral(outdata, timedata[1] - timedata[0], bGsToMPS2, bMsecToSec);
		}

		/// <summary>
		/// Find the index of the waveform at the pulse
		/// </summary>
		/// <param Name="indata"> array of y values</param>
		/// <returns>index of the waveform at the pulse (0 if undetermined)</returns>
		public int IndexAtPulse(double[] indata)
		{
			int npts = indata.Length;
			// Sign 0 gives the largest magnitude regardless of sign. indata must be non-null and
			// non-empty.
			double pulsemax = MinMax(indata, 0); // get the max abs value
			double triggerval = pulsemax * 0.2; // 20% of the pulsemax for a trigger value
         int ip = 0;
			int i;
			for (i = 0; i < npts; i++)
			{
				// This is the first sample above 20% of the peak magnitude. If all data are zero
				// nothing exceeds it, and ip stays 0.
				if (Math.Abs(indata[i]) > triggerval)
				{
               ip = i; // @ pulse peak
					break;
				}
			}

         // Search back from the trigger point until 5 points (every second one) are below 5% of the max
			double lowtrigval = pulsemax * 0.05; 
         // ill counts consecutive low samples, checking every second one. A single high sample
         // resets it.
         int ill = 0;
         for (i = ip; i >= 0; i -= 2)
         {
            if (Math.Abs(indata[i]) < lowtrigval)
            {
               // ip moves back with each low sample, so after 5 in a row it sits about 8 samples
               // before the first of them. If 5 are never reached, ip is the earliest low sample
               // seen.
               ip = i;
					ill++;
					if (ill == 5)
						break;
            }
				else
	            ill = 0;

         }
			return ip;
		}

       //-----------------------------------------------------------------------------------
		/// <summary>
		/// Calculates the central-difference derivative of the data.
		/// </summary>
		/// <param Name="indata"> array of data </param>
		/// <returns> Array of outdata </returns>
		public double[] Derivative(double[] indata, double dt_in_msecs, bool bToGs = false)
		{
			if (indata == null)
                return null;

			if (dt_in_msecs == 0.0)
				return null;

			int npts = indata.Length; 

			double[] outdata = new double[npts];
         
          // The step spans two samples, in seconds. For 0.1 ms this is 0.0002 s.
          double dt = ( 2.0 * dt_in_msecs) / 1000.0; // in secs

			// Scaling the divisor by 9.80665 turns m/s^2 into g.
			if (bToGs)
				dt *= 9.80665;

			// Derivative over 3 points: the point following [i] minus the point prior,
			// divided by the two time steps.
			for (int i = 1; i < npts - 1; i++)
				outdata[i] = ( indata[i + 1] - indata[i - 1] ) / dt;

			return outdata;
		}
		
		/// <summary>
		/// Find the velocity of a window pulse generated by passing a marker through a light gate.
		/// see also Integral()
		/// </summary>
		/// <param Name="indata">array of acceleration data</param>
		/// <param Name="timedata">array of time data</param>
		/// <param Name="d_mm">diameter of marker in mm</param>
		/// <returns>average velocity through light gates</returns>
		public double VelofPulse(double[] indata, double[] timedata, double d_mm)
		{
			// scale mult = d; where d = diameter of marker in mm. divide results by # pulses to get velocity
			// ms per sample
         double pulse_max = MinMax(indata, 0);
				
		   double trigger = pulse_max * 0.2; // 20 percent threshold
			double sec_per_sample = (timedata[1] - timedata[0]) / 1000.0; // msec to secs
			double pulse_diameter = d_mm / 1000.0; // mm to m

			// From t = 0 to the pulse find the times where a waveform crosses a threshold,
   		//	eg a receding waveform crosses a threshold near the beginning, then a pulse crosses later
			double pulse_loc = IndexAtTime(timedata, 0.0);
			
			double sum_vels = 0.0;
			int npulses = 0;
			int first_pt = 0;
			// k is not stepped here: the rise that ends one gap starts the next.
			for (int k = 0; k <= pulse_loc; )
			{
				// 1st set of nsamples
				for (first_pt = 0; k <= pulse_loc; k++)
				{
					if (Math.Abs(indata[k]) > trigger)
					{
						first_pt = k;
						break;
					}
				}
				// A crossing at index 0 is treated the same as no crossing and ends the scan.
				if (first_pt == 0)
					break;
				
				// find the apex
				k++;
				for (; k <= pulse_loc; k++)
					if (Math.Abs(indata[k]) < trigger)
						break;

				// find the other intercept point and number of samples that the pulse is below the trigger level
				k++;
				for ( ; k <= pulse_loc; k++)
				{
					if (Math.Abs(indata[k]) > trigger)
					{
						// The gap is measured from the first rising crossing to the next rise
						// after the signal dropped below the trigger. For example, d = 10 mm over
						// 50 samples of 0.1 ms gives 0.01 / (50 * 0.0001) = 2 m/s.
						sum_vels += pulse_diameter / ((k - first_pt) * ( sec_per_sample)); // est. velocity
						npulses++;
						break;
					}
				}
			}
			// This is the average over all gaps found, or 0 if none were found.
			return (npulses == 0 ? 0.0 : sum_vels / npulses);
		}

		public double[] Resultant(double[] indata1, double[] indata2, double[] indata3)
		{
			if (indata1 == null || indata2 == null || indata3 == null)
				return null;
			// Length follows indata1, so indata2 and indata3 must be at least as long.
			double[] outdata = new double[indata1.Length];
			for (int i = 0; i < outdata.Length; i++)
			{
				outdata[i] = Math.Sqrt( Math.Pow( indata1[i], 2.0) + Math.Pow(indata2[i], 2.0) + Math.Pow(indata3[i], 2.0) );
			}
			return outdata;
		}
		/// <summary>
		/// Fill an array with a value
		/// </summary>
		/// <param Name="inArray">array to be filled.</param>
		/// <param Name="val">object to fill array.</param>
		/// <returns>array filled with obj.</returns>
		public object[] ArrFill(object[] inArray, object val)
		{
			if (inArray == null)
				return null;
			for (int i = 0; i < inArray.Length; i++)
				inArray[i] = val;

			return inArray;
		}

		/// <summary>
		/// Converts outdata in lbf to newtons.
		/// </summary>
		/// <param Name="indata">data in lbf units.</param>
		/// <returns>outdata in newtons units.</returns>
		private double[] lbfToN(double[] indata, TreeNode node, bool quiet = false) 
		{
			if (indata == null)
			{
				if (!quiet)
					Form1.TheForm().Status("Warning: conversion to N units failed: " + node.Text);
				return null;
			}

			// Values are scaled in place, so the caller's array holds N afterwards.
			for (int i = 0; i < indata.Length; i++)
				indata[i] *= 4.4482216152605;
            
			Form1.TheForm().UpdateNodeInfo(node, "Unit", "N");
			// The stored range no longer matches the scaled values, so it is blanked.
			Form1.TheForm().UpdateNodeInfo(node, "Data range", ""); // out of date

			if (!quiet)
				Form1.TheForm().Status("Converted " + node.Text + " lbf to N");
			return indata;
		}
		
		/// <summary>
		/// Convert inlbs to Nm where Nm is a meter-newton torque unit
		/// </summary>
		/// <param Name="indata"> input data </param>
		/// <param Name="node"> channel node </param>
		/// <returns> data converted to newton-meters </returns>
		private double[] inlbsToNm(double[] indata, TreeNode node, bool quiet = false)
		{
			if (indata == null)
			{
				if (!quiet)
					Form1.TheForm().Status("Warning: conversion to Nm units failed: " + node.Text);
				return null;
			}

			// Values are scaled in place, so the caller's array holds Nm afterwards.
			for (int i = 0; i < indata.Length; i++)
				indata[i] *= 0.1129848;
			Form1.TheForm().UpdateNodeInfo(node, "Unit", "Nm");
			Form1.TheForm().UpdateNodeInfo(node, "Data range", ""); // out of date

			if (!quiet)
				Form1.TheForm().Status("Converted " + node.Text + " in-lbs to Nm");
			return indata;
		}
		
		public double[] NTolbf(double[] indata, TreeNode node, bool quiet = false)
		{
			if (indata == null)
			{
				if (!quiet)
					Form1.TheForm().Status("Warning: conversion to lbf units failed: " + node.Text);
				return null;
			}
			// Values are scaled in place, so the caller's array holds lbf afterwards.
			for (int i = 0; i < indata.Length; i++)
				indata[i] *= 0.2248089430997;

			Form1.TheForm().UpdateNodeInfo(node, "Unit", "lbf");
			Form1.TheForm().UpdateNodeInfo(node, "Data range", ""); // out of date

			if (!quiet)
				Form1.TheForm().Status("Converted " + node.Text + " N to lbf");
			return indata;
		}
		public double[] NmToinlbs(double[] indata, TreeNode node, bool quiet = false)
		{
			if (indata == null)
			{
				if (!quiet)
					Form1.TheForm().Status("Warning: conversion to in-lbs units failed: " + node.Text);
				return null;
			}
			// Values are scaled in place, so the caller's array holds in-lbs afterwards.
			for (int i = 0; i < indata.Length; i++)
				indata[i] *= 8.850748;

			Form1.TheForm().UpdateNodeInfo(node, "Unit", "in-lbs");
			Form1.TheForm().UpdateNodeInfo(node, "Data range", ""); // out of date

			if (!quiet)
				Form1.TheForm().Status("Converted " + node.Text + " Nm to in-lbs");
			return indata;
		}

		// Convert the data to metric units if necessary
		public static double[] CheckUnits(double[] indata, bool bConvToMetric, TreeNode node)
		{	// convert English to metric base units if necessary
		
			// The node Tag must hold a CChData. The unit match is case-insensitive.
			var data = (CFileData.CChData)node.Tag;
			var outdata = indata;
			// Units not listed here, including metric ones, pass through unchanged.
			switch(data.Unit.ToUpper())
			{
				case "LBF":
				case "POUND FORCE":
				case "POUNDS":
					if (bConvToMetric)
					{
						outdata = new CFunctions().lbfToN(outdata, node, quiet: false);
						if (outdata == null)
							return indata; // conversion failed
					}
					break;

				case "INCH POUNDS":
				case "IN-LBS":
					if (bConvToMetric)
					{
						outdata = new CFunctions().inlbsToNm(outdata, node, quiet: false);
						if (outdata == null)
							return indata;
					}
					break;
			}
			return outdata;
		}

		/// <summary>
		/// Multiplies a scale factor times data in indata.
		/// </summary>
		/// <param Name="indata"> inudata to multiplied by scalefactor.</param>
		/// <returns>outdata= inudata * scalefactor  </returns>
		public double[] ScaleMult(double[] indata, double scalefactor)
		{
			if (indata == null)
			return null;

			// This returns a new array and leaves indata unchanged.
			double[] outdata = new double[indata.Length];
			for (int i = 0; i < outdata.Length; i++)
				outdata[i] = indata[i] * scalefactor;

			return outdata;
		}
		public double[] ScaleAdd(double[] indata, double offset)
		{
			if (indata == null)
				return null;

			double[] outdata = new double[indata.Length];
			for (int i = 0; i < outdata.Length; i++)
				outdata[i] = indata[i] + offset;

			return outdata;
		}
		/// <summary> 
		/// Reverse the order of the data array in place
		/// </summary>
		/// <param Name="indata"> original array</param>
		/// <returns>indata, reversed in place  </returns>
		public double[] Transpose(double[] indata)
		{
			if (indata == null)
				return null;

			double[] outdata = indata;

			double temp;
			// Swapping stops at the midpoint, so an odd-length array keeps its middle element in
			// place.
			for (int j = 0, i = outdata.Length - 1; j < indata.Length / 2; j++, i--)
			{ 
				temp = outdata[j];
				outdata[j] = outdata[i];
				outdata[i] = temp;
			}
			return outdata;
		}

		public double[] Difference(double[] indata1, double[] indata2)
		{
			if (indata1 == null || indata2 == null)
				return null;

			int npts = indata1.Length;
			if (npts != indata2.Length)
			{
				// The user can cancel, which returns null. Continuing uses the shorter length.
				if (new CMsgDlg().ShowDialog("Warning - the no. of data points differs. The calculation will proceed on the smaller no. of data points.",
												"Difference()", "Continue", "Cancel") == "Cancel")
					return null;
				if (npts > indata2.Length)
					npts = indata2.Length;
			}
			
			double[] outdata = new double[npts];
			for (int i = 0; i < npts; i++)
				outdata[i] = indata1[i] - indata2[i];

			return outdata;
		}
		public double[] Add(double[] indata1, double[] indata2)
		{
			if (indata1 == null || indata2 == null)
				return null;

			int npts = indata1.Length;
			if (npts != indata2.Length)
			{
				if (new CMsgDlg().ShowDialog("Warning - the no. of data points differs. The calculation will proceed on the smaller no. of data points.",
												"Add()", "Continue", "Cancel") == "Cancel")
					return null;
				if (npts > indata2.Length)
					npts = indata2.Length;
			}
			
			double[] outdata = new double[npts];
			for (int i = 0; i < npts; i++)
				outdata[i] = indata1[i] + indata2[i];

			return outdata;
		}
		///	find the index of the max for positive sign convention
		public static int IndexAtMax(double[] indata, int sign, int i0 = -1, int i1 = -1)
		{
			if (i0 == -1)
				i0 = 0; // set to start
			if (i1 == -1)
				i1 = indata.Length - 1; // set to last point
			int dir = 1;
			var forward = true;
			// When i1 is before i0, the range is scanned backward and includes both ends.
			if (i1 < i0) { forward = false; dir = -1; }
			double val, valmax, valmin;
			int 	imax = i0, 				imin = i0;	// set to start		
			valmax = valmin = indata[i0];					// set to start

			for (int i = i0; (forward ? i <= i1 : i >= i1); i += dir)
			{
				val = indata[i];
				
				// Cannot find the largest, while ignoring its sign unless you track it separately

				if (sign >= 0 && val > valmax) // positive
				{
					valmax = val;
					imax = i;
				}
				if (sign <= 0 && val < valmin)	// negative
				{
					valmin = val;
					imin = i;
				}
			}

			if (sign < 0)
				return imin;
			else if (sign > 0)
				return imax;

			// For sign 0 the larger magnitude wins, and a tie returns imin.
			return (Math.Abs(valmax) > Math.Abs(valmin) ? imax : imin); // take the largest no matter the sign
		}

		public int IndexAtNextPeak(double[] indata, int sign, int i0 = -1, int i1 = -1)
		{
			
			if (i0 == -1)
				i0 = 0; // set to start
			if (i1 == -1)
				i1 = indata.Length - 1; // set to last point

			int dir = 1;
			var forward = true;
			if (i1 < i0) { forward = false; dir = -1; }

			int npts = 0;
			int imax = i0;

			for (int i = i0; (forward ? i < i1 : i > i1); i += dir)
			{
				// The loop stops one step before i1, so i + dir stays within the range.
				var val = indata[i + dir]; // next value
				if ((sign > 0 && val > indata[i])  || (sign < 0 && val < indata[i]))
				{ 
					// imax marks the start of the current monotonic run, not its apex.
					if (npts == 0)
						imax = i;
					npts++;
				}
				else // we require that the values are monotonic going to the maximum
					npts = 0;

				// Five consecutive steps in the sign direction count as an approaching peak.
				if (npts == 5)
					break; // we have enough info to say its an apex most likely
			}

			// With no such run, the end of the window is returned.
			if (npts != 5)
				return i1;

			// lets make sure this point is the max withing the window rather than where the
			// beginning of the velocity change was occurring
			double valmax = indata[imax];
			// The walk continues until the values turn back, and the last point before the turn is
			// the peak; without a turn it is the end of the window.
			for (int i = imax; (forward ? i < i1 : i > i1); i += dir)
			{
				var val = indata[i + dir];
				if ((sign > 0 && val < valmax) || (sign < 0 && val > valmax))
				{
					imax = i;
					break;
				}
				valmax = val;
				imax = i + dir;

			}
			return imax;
		}

		public static double MinMax(double[] data, double sign)
		{
			if (sign > 0)
				return data.Max();
			// Linq Min and Max throw on an empty array.
			if (sign < 0)
				return data.Min();
			return Math.Max( Math.Abs(data.Max()) ,  Math.Abs( data.Min() ));
		}
		private double StDev(double[] indata)
		{
			double tmp = 0;
			return StDev(indata, ref tmp);
		}
		private double StDev(double[] indata, ref double avg)
		{
			if (indata == null || indata.Length == 0)
				return Double.NaN;
			
			int npts = indata.Length;
			double sum = 0.0, deviate = 0.0;

			int i;
         for (i = 0; i < npts; i++)
                sum += indata[i];
         avg = sum / npts;
			
			double sumdevsqr = 0.0;
			for (long j = 0; j < npts; j++ )
			{ 
				deviate = indata[j] - avg;
				sumdevsqr += deviate * deviate;
			}
			// This is the sample deviation, divided by n - 1. One point gives 0/0 = NaN.
			return Math.Sqrt(sumdevsqr / (npts - 1.0) );
		}
		/// <summary>
		/// Used to generate percent coefficient of variation for data arrays
		/// </summary>
		/// <returns>CofVar: abs percent coefficient of variation, outdata not changed
		/// if indata == null or has fewer than 2 points, cofvar returns 0 </returns>
		public double CofVar(double[] indata)
		{
			if (indata == null || indata.Length <= 1) // avoid division by zero
				return 0.0;

			double avg = 0.0;
			double stdev = StDev(indata, ref avg);
			// A zero mean gives an infinite or NaN result.
			return 100.0 * Math.Abs(stdev / avg);
		}
		/// <summary>
		/// Find the index of the waveform at a user defined time.
		/// </summary>
		/// <param Name="timedata"> array of time values</param>
		/// <param Name="time"> time at which to find the index</param>
		/// <returns>index of the waveform at a user time</returns>
		public int IndexAtTime(double[] timedata, double time)
		{
         int npts = timedata.Length;

			double dt = timedata[1] - timedata[0];
			// The index is rounded to the nearest sample and assumes even spacing. For t0 = -10
			// ms, dt = 0.1 ms and time 0, it gives 100.
			int i = (int)( (time - timedata[0]) / dt + 0.5 );

			if (i < 0)
				i = 0;
			else if (i >= npts)
				i = npts - 1;
			return i;
		}
		
		#region ----------- Line segments and intersections ------------
		//---------------------------------------------------------------------
		// Line segments and intersections
		//---------------------------------------------------------------------

		/// <summary> Calculates x and y intersections of 2 lines defined by
		/// points a and b, c and d. For line segments, set boolean based on
		/// true or false.
		/// </summary>
		/// <param Name="ax0">x coord of first point line 1.</param>
		/// <param Name="ay0">y coord of first point line 1.</param>
		/// <param Name="ax1">x coord of second point line 1.</param>
		/// <param Name="ay1">y coord of second point line 1.</param>
		/// <param Name="bx0">x coord of first point line 2.</param>
		/// <param Name="by0">y coord of first point line 2.</param>
		/// <param Name="bx1">x coord of second point line 2.</param>
		/// <param Name="by1">y coord of second point line 2.</param>
		/// <param Name="x">x intersection.</param>
		/// <param Name="y">y intersection.</param>
		/// <param Name="bInfLines">boolan, true for infinte lines.</param>
		/// <returns>boolean True if lines intersect, False if they do not.</returns>
		///
		public bool LineIntersect(double ax0, double ay0, double ax1, double ay1,
			double bx0, double by0, double bx1, double by1, out double x, out double y, bool bInfLines = false)
		{
			double a1 = ax1 - ax0;
			double b1 = ay1 - ay0;
			double a2 = bx1 - bx0;
			double b2 = by1 - by0;
			x = y = 0.0;
			double m0 = a1 * b2 - a2 * b1;
			// A zero cross product means the lines are parallel or collinear, and no point is
			// reported.
			if (m0 == 0)
				return false;

			double ax = ax0 - bx0;
			double ay = ay0 - by0;
			double n0 = a2 * ay - b2 * ax;
			// m is the position along line 1, where 0 is the first point and 1 is the second.
			double m = n0 / m0;

			if (!bInfLines)
			{
				double n = a1 * ay - b1 * ax;
				double n1 = n / m0;
				// A segment intersection needs both line parameters within 0 to 1.
				if (m < 0 || m > 1 || n1 < 0 || n1 > 1)
					return false;
			}
			x = ax0 + m * a1;
			y = ay0 + m * b1;
			return true;
		}
		/// <summary>Find the index of intersection of between a
		/// y data array and y=0</summary>
		/// <param Name="indata">y data</param>
		/// <param Name="ip">location to begin search</param>
		/// <returns> index (nullable) closest to ip </returns>
		public int? NearestXaxisIntersect(double[] indata, int ip)
		{
			if (indata != null)
			{
				if (ip >= 0 && ip < indata.Length)
				{
					// A value of exactly zero counts as non-positive, so the search then looks for
					// a positive value.
					bool bpositive = indata[ip] > 0;

					// search forward to the end
					int ineg = -1;
					for (int i = ip; i < indata.Length; i++)
					{
						if ( (bpositive && indata[i] < 0) || (!bpositive && indata[i] > 0))
						{
							ineg = i; // zero x -intercept index forward
							break;
						}
					}
					// search back to the beginning
					int ipos = -1;
					for (int i = ip; i >= 0; i--)
					{
						if ( (bpositive && indata[i] < 0) || (!bpositive && indata[i] > 0))
						{
							ipos = i; // zero x -intercept index backward
							break;
						}
					}
					// if 2 crossings, pick the closer one
					if (ineg != -1 && ipos != -1)
					{
						// When both crossings are equally far away, the backward one is returned.
						if (ineg - ip < ip - ipos)
							return ineg;
						return ipos;
					}
					else if (ineg != -1)
						return ineg;
					else if (ipos != -1)
						return ipos;
				}
			}
			return null;
		}

		/// <summary>Find intersection of lines in a rectangle. Point testing 
		/// on only 1 axis will allow testing for line inclusion.</summary>
		/// <param Name="x">intersection coordinate to test.</param>
		/// <param Name="y">intersection coordinate to test.</param>
		/// <param Name="x0">rect left X range.</param>
		/// <param Name="y0">rect bottom Y range.</param>
		/// <param Name="x1">rect right X range.</param>
		/// <param Name="y1">rect top Y range.</param>
		/// True if point lies in rectangle, False if not.
		public bool InRect(double x, double y, double x0, double y0, double x1, double y1)
		{
			return InRange(x, x0, x1) && InRange(y, y0, y1);
		}
		/// <summary>Determines if a number is bounded by the range passed.</summary>
		/// <param Name="x">number to test.</param>
		/// <param Name="x0">axis left range.</param>
		/// <param Name="x1">axis right range</param>
		/// True if number is between x0 and x1, False if not.
		public bool InRange(double x, double x0, double x1)
		{
			 // The bounds may be given in either order.
			 return (x0 <= x && x <= x1) || (x1 <= x && x <= x0);
		}
		#endregion line segments
   }
}
