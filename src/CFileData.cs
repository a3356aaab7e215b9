using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using StringSpace;

namespace ICalc
{
	//------------------------------
	// Variables used when we init the file data class
	//------------------------------
	public partial class CFileData
	{
		/// <summary>
		/// Shared list of every loaded data set; the readers, PasteFromClipboard and InitFData
		/// append to it, and nothing in this file removes entries.
		/// </summary>
		public static List<CFileData> FData = new List<CFileData>();

		//----------------------------------
		// Channel data
		//----------------------------------
		public class CChData
		{
			// Values supplied by init parms
			//-------------------
			public int ch { get; set; }
			/// <summary>
			/// 16-character channel code. BuildISOcode and the helpers below read fixed character
			/// positions in it: 2-5 location, 6-9 two location modifiers, 10-11 dummy type, 12-13
			/// sensor type, 14 axis, 15 filter class.
			/// </summary>
			public string ISOcode { get; set; }
			public string Descr { get; set; }
			public string SerNo { get; set; }
			/// <summary>
			/// Not an AddCh argument; AddCh derives it from characters 10-11 of ISOcode through
			/// ATDtoStr.
			/// </summary>
			public string ATD { get; set; }
			public int CFC { get; set; }
			public string Unit { get; set; }
			/// <summary>
			/// Samples per second. When no rate is given, AddCh derives it from DataLen and the
			/// t0..t1 span.
			/// </summary>
			public long SampleRate { get; set; }
			public string ScaleFactor { get; set; }
			public string HWFilter { get; set; }
			/// <summary>
			/// Time of the first sample. The readers store t0 and t1 in milliseconds in most cases,
			/// and the rate formula in AddCh assumes milliseconds.
			/// </summary>
			public double t0 { get; set; }
			public double t1 { get; set; }
			/// <summary>
			/// Null until ChData or a caller fills it; the paste and InitFData paths supply values
			/// at once.
			/// </summary>
			public double[] Data { get; set; }

			// Calculated values
			//-------------------
			public long DataLen { get; set; }
			/// <summary>
			/// Cleared by ReadDataCh whenever it passes a header row for this channel.
			/// </summary>
			public bool Zeroed { get; set; }
			/// <summary>
			/// Reset to null on every AddCh call.
			/// </summary>
			public List<CIARV.CIARVvars> IARV;

			//========================================
			//========================================
			public CChData AddCh(int? ch, long? nDataLen, string ISOcode, string Desc, int? CFC, string Unit,
					 string SN, string SRate, string ScaleFactor, string HWFilter,
					 double? t0, double? t1, double[] data=null, bool Zeroed=false)
			{
				// Copies each argument and turns null into 0 or "". It returns the same object, so
				// callers can write new CChData().AddCh(...) in one expression.
				this.ch = ch ?? 0;
				this.DataLen = nDataLen ?? 0;
				this.ISOcode = ISOcode ?? "";
				this.Descr = Desc ?? "";
				this.SerNo = SN ?? "";
				this.CFC = CFC ?? 0;
				this.Unit = Unit ?? "";
				// ToInt is a StringSpace helper that yields a nullable int; when there is no
				// value, the rate starts at 0 and may be derived just below.
				this.SampleRate = SRate.ToInt() ?? 0;
				this.ScaleFactor = ScaleFactor ?? "";
				this.HWFilter = HWFilter ?? "";
				this.t0 = t0 ?? 0;
				this.t1 = t1 ?? 0;
				// The rate is derived only when none was given and the time span is not zero. With
				// t in ms, 1001 samples over 0..100 ms give 1000*1000/100 = 10000 Hz.
				if (this.SampleRate == 0 && this.t1 - this.t0 != 0)
					this.SampleRate = (long)(1000 * (this.DataLen - 1) / (this.t1 - this.t0));
				this.ATD = CFileData.ATDtoStr(this.ISOcode);
				this.Zeroed = Zeroed;
				this.Data = data;
				this.IARV = null;

				return this;
			}
		};

		//------------------------------------
		// File data
		//------------------------------------
		public string FName { get; set; }
		/// <summary>
		/// Set by the readers from header rows or from the file name, depending on the layout.
		/// </summary>
		public string TestID { get; set; }
		public string TestDesc { get; set; }
		public string TestTime { get; set; }
		/// <summary>
		/// Must be set before InitChannels runs, because it fixes how many channels are built.
		/// </summary>
		public int nChs { get; set; }
		/// <summary>
		/// Rebuilt from scratch by every InitChannels call.
		/// </summary>
		public List<CChData> Channel;
		/// <summary>
		/// Shared time axis for the file's channels. It can stay null; SaveChannelsCSV fills it
		/// from TimeData when needed.
		/// </summary>
		public double[] TimeCh;

		//========================================
		// Init parms
		//========================================
		public CFileData()
		{
		}

		//========================================
		//========================================
		public struct InitParms
		{
			/// <summary>
			/// Each array holds one entry per channel, indexed from 0. A null array means the
			/// header did not supply that item, and InitChannels then uses a default.
			/// </summary>
			public long[] nlistDataLength;
			public string[] slistISO;
			public string[] slistDes;
			public string[] slistSN;
			public int[] ilistCFC;
			public string[] slistSRate;
			public string[] slistUnit;
			public double[] dlistT0;
			public double[] dlistT1;
			public string[] slistSF;
			public string[] slistHWCF;
		};

		/// <summary>
		/// Builds nChs channels numbered from 1. Every non-null InitParms array must have at least
		/// nChs entries, or the indexing below throws.
		/// </summary>
		public void InitChannels(InitParms p)
		{
			Channel = new List<CChData>();

			for (int i = 0; i < nChs; i++)
			{
				// A null array gives a null value, which AddCh then turns into 0 or "". Text
				// fields are trimmed, except the ISO code.
				long? datalen = (p.nlistDataLength == null) ? (long?)null : p.nlistDataLength[i];
				string iso = (p.slistISO != null && p.slistISO[i] != null) ? p.slistISO[i] : "";
				string chDes = (p.slistDes != null && p.slistDes[i] != null) ? p.slistDes[i].Trim() : "";
				string sensorNum = (p.slistSN != null && p.slistSN[i] != null) ? p.slistSN[i].Trim() : "";
				int? cfc = (p.ilistCFC == null) ? (int?)null : p.ilistCFC[i];
				string unit = (p.slistUnit != null && p.slistUnit[i] != null) ? p.slistUnit[i].Trim() : "";
				string srate  = (p.slistSRate != null && p.slistSRate[i] != null) ? p.slistSRate[i].Trim() : "";
				string sf   = (p.slistSF != null && p.slistSF[i] != null) ? p.slistSF[i].Trim() : "";
				string hwcf = (p.slistHWCF != null && p.slistHWCF[i] != null) ? p.slistHWCF[i].Trim() : "";
				double? t0 = (p.dlistT0 == null) ? (double?)null : p.dlistT0[i];
				double? t1 = (p.dlistT1 == null) ? (double?)null : p.dlistT1[i];

				// The ISO code is completed first, so that a missing description or unit can then
				// be derived from the finished code. For example, a unit of "g" puts "AC" into
				// characters 12-13, and ISOtoUnits then returns "g" for a channel with a blank
				// unit.
				iso = BuildISOcode(iso, chDes, unit);
				if (chDes == "")
					chDes = BuildDescr(iso);
				if (unit == "")
					unit = ISOtoUnits(iso);

				// Data is passed as null; the values are loaded later by ChData.
				Channel.Add(new CChData().AddCh(i + 1, datalen, iso, chDes, cfc, unit, sensorNum, srate, sf, hwcf,
								t0, t1, null));
			}
		}

		//========================================
		//========================================
		public bool ReadFile(string Fpath)
		{
			// The extension is upper-cased, so ".csv" and ".CSV" take the same branch. A path with
			// no extension falls to the default branch.
			string   ext      = Path.GetExtension(Fpath).ToUpper();

			switch (ext)
			{
				case ".CSV":    // CSV, DTS or MGA
					// The first comma field of line 1 identifies the CSV flavour. A null
					// result means the file could not be read.
					string fileType = CSVFileHeaderType(Fpath);
					if (fileType == null)
						return false;

					Dictionary<string, int> strTable = new Dictionary<String, int>(5) {
						{ "Headers", 0 }, { "Description:", 1 }, { "SAE Sign Convention", 2 }, { "Test Date", 3 }, { "", 4 } };

					int strNum;
					// Any first field that is not in the table falls through to the generic
					// ReadCSV below.
					if (strTable.TryGetValue(fileType, out strNum))
					{
						switch (strNum)
						{
							case 0: return ReadCSV_DTS(Fpath);      // Modified DTS format
							case 1: return ReadCSV_TSR(Fpath);      // TSR format
							case 2: return ReadCSV_SAESign(Fpath);  // SAE sign convention
							case 3: return ReadUNF(Fpath);          // MGA or ARL encoded signed int format
							case 4: return ReadCSV_MGA(Fpath);      // MGA decimal format
						}
					}

					// Otherwise it is generic format
					return ReadCSV(Fpath);

				case ".TSV":        // DTS format
					return ReadTSV(Fpath);

				case ".TXT":        // ARL or METRIC format
					// The first line is split on single spaces; a first word of "TRC" selects the
					// TRC reader and anything else selects ARL. An empty file makes ReadLine
					// return null, and the exception is reported here.
					try
					{
						using (StreamReader streamReader = new StreamReader(Fpath))
						{
							string[] words = streamReader.ReadLine().Split(' ');
							return words[0] == "TRC" ? ReadTXT_TRC(Fpath) : ReadTXT_ARL(Fpath);
						}
					}
					catch (Exception ex)
					{
						MessageBox.Show("Error: " + ex.Message, "ReadFile()", MessageBoxButtons.OK, MessageBoxIcon.Error);
						return false;
					}

				case ".UNF":        // MGA or ARL un-encoded int format
					// An unreadable file, or any other first field, returns false without a
					// further message from this branch.
					switch (CSVFileHeaderType(Fpath))
					{
					  case "Test Date": return ReadUNF(Fpath);
					  case "Rate (Hz)": return ReadUNF0(Fpath);
					}
					return false;

                case ".H5":          // HDF5 TSR format
				case ".HDF5":        // Standard HDF5 format
					// Both HDF5 extensions go to CH5.ReadH5, and its result is returned directly.
					CH5 h5 = new CH5();
					return h5.ReadH5(Fpath);

				default:
					// A name starting with "Clipboard" is not a path: it asks for the clipboard
					// text to be parsed. It reaches this branch only when its extension is not one
					// of those above.
					if (Fpath.StartsWith("Clipboard"))
						return PasteFromClipboard(Fpath);

					MessageBox.Show("Error - unrecognized file type!", "ReadFile()", MessageBoxButtons.OK, MessageBoxIcon.Error);
					break;
			}
			return false;
		}

		//========================================
		//========================================
		static string CSVFileHeaderType(string Fpath)
		{
			try
			{
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					string[] words = streamReader.ReadLine().Split(',');
					return words[0];
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Error: " + e.Message, "CSVFileHeaderType()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
		}

		//========================================
		//========================================
		public static double[] ChData(TreeNode node)
		{
			// The node's Tag must be a CChData and its parent's Tag the owning CFileData, as the
			// savers' tree nodes are.
			CFileData.CChData chNode = (CFileData.CChData)node.Tag;

			double[] data = chNode.Data;
			// When values are not yet in memory, the whole channel is read from disk; the result
			// is not stored on chNode here, so callers that want it cached assign it themselves.
			if (data == null)
			{
				data = new double[chNode.DataLen];
				// Reads DataLen points from index 0 and passes chNode so that header rows can
				// refresh its CFC and Unit. Returns null when the read fails.
				data = ReadDataCh(((CFileData)node.Parent.Tag).FName, chNode.ch, 0, chNode.DataLen, chNode);
			}
			return data;
		}

		//------------------------------------
		// Static to return data from a file
		//------------------------------------
		static double[] ReadDataCh(string Fpath, int channel, long startindex, long datalen, CFileData.CChData chNode=null, bool quiet=false)
		{
			// Reads one column of a text file. In row-per-sample layouts, column 0 is time and
			// column n is channel n, so channel 0 returns the time axis. In per-channel block
			// layouts, the reader first skips to that channel's tag line.
			double[] data = null;
			string[] words = null;
			double value = 0;
			char ch;
			string skipTo = "";
			// Column index within each split line; it defaults to the channel number.
			int pos = channel;

			// Set parameters for specific file types
			//--------------------------------
			string fext = Path.GetExtension(Fpath).ToUpper();
			switch (fext)
			{
				case ".CSV":
				case ".MGA":
					ch = ',';
					// A "Test Date" file keeps each channel in its own block after a "Data Starts
					// Here - Data Channel: n" tag, with the values in column 1.
					if (CSVFileHeaderType(Fpath) == "Test Date")
					{
						skipTo = "Data Starts Here - Data Channel: " + channel.ToString();
						pos = 1;
					}
					break;
				case ".TSV":
				case ".TXT":
					ch = '\t';
					break;
				case ".UNF":
					if (CSVFileHeaderType(Fpath) == "Test Date")
					{
						ch = ',';
						skipTo = "Data Starts Here - Data Channel: " + channel.ToString();
						pos = 1;
					}
					else // Assume RDBlaster format if it does not have the "Test Date" header
					{
						// With '\n' as the separator each line stays one field, so column 0 is the
						// whole line: one value per line after the "Data Starts Here" tag.
						ch = '\n';
						pos = 0;
						skipTo = "Data Starts Here";
					}
					break;
				case ".H5":
				case ".HDF5":
					CH5 h5 = new CH5();
					// HDF5 channels are delegated to CH5 with the same index and length arguments.
					return h5.ReadH5DataCh(Fpath, channel, startindex, datalen);
				default:
					ch = ',';
					break;
			}

			// Read the file
			//--------------------------------
			try
			{
				System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					// Move to start of data line
					while (!streamReader.EndOfStream)
					{
						// Header scan. With no tag to look for, the first line whose first field
						// parses as a number is the first data row, and it stays in words.
						words = streamReader.ReadLine().Split(ch);
						if (skipTo == "")
						{
							// If no where to skip to, check if this is a data line
							if (double.TryParse(words[0], out value))
								break;  // Start of data!
						}
						else if (words[0] == skipTo)
						{
							// Start of data tag in the channel header
							words = streamReader.ReadLine().Split(ch);
							// With a tag, the line after the tag is the first data row.
							break;  // Start of data!
						}

						// We are in the header
						int intvalue;

						// Header rows passed on the way can update the channel node. In a DTS file
						// the row "Software Filter (SAE Class),1000,180" read for channel 2 sets
						// CFC to 180; a failed parse sets 0.
						if (chNode != null)
						{
							chNode.Zeroed = false;
							switch (words[0])
							{
								case "Software Filter (SAE Class)":
									int.TryParse(words[pos], out intvalue);
									chNode.CFC = intvalue;
									break;

								case "Engineering Unit":
									chNode.Unit = words[pos].Trim();
									break;
							}
						}
					}

					// Skip to our starting point
					for (long skip = 0; skip < startindex; skip++)
						words = streamReader.ReadLine().Split(ch);

					// Allocate memory
					data = new double[datalen];
					// Before this, startindex more rows are skipped, so words holds row startindex
					// of the data. The first value comes from that row; running past the end of
					// the file makes ReadLine return null and the exception lands in the catch.
					double.TryParse(words[pos], out value);
					data[0] = value;
					for (long pt = 1; pt < datalen; pt++)
					{
						words = streamReader.ReadLine().Split(ch);
						double.TryParse(words[pos], out value);
						// Text that does not parse leaves value at 0; a row that parses to NaN
						// throws, and the catch returns null.
						if (double.IsNaN(value) || value < double.MinValue || value > double.MaxValue)
							throw new Exception("Invalid data line " + pt);
						data[pt] = value;
					}
				}
			}
			catch (Exception e)
			{
				// quiet only suppresses the message; the caller gets null in both cases. The
				// message shows the first field of the last line split.
				if (!quiet)
					MessageBox.Show("Error - reading file: " + e.Message + "\n\nChannel: " + channel + "\nLine: " + (words != null ? words[0] : ""), "ReadDataCh()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
			return data;
		}

		//------------------------------------
		// If CFC not 0, return underlying data
		//------------------------------------
		public static double[] GetUNfiltered(int CFC, string Fpath, int nCh, double[] indata, int startindex = 0, bool quiet = false)
		{
			// A CFC of 0 means the data is taken as already unfiltered, so it is returned
			// unchanged, as is a null array.
			if (CFC == 0 || indata == null)
				return indata;

			// Read unfiltered data line
			string uNpath;
			// "UN" is inserted just after the underscore of the last "_FILTERED" in the path,
			// matched in any case. For example, C:\d\run1_filtered.csv becomes
			// C:\d\run1_UNfiltered.csv. A name without that text is read again from the same file.
			string fnameonly = Path.GetFileName(Fpath);
			if (fnameonly.ToUpper().Contains("_FILTERED"))
				uNpath = Fpath.Insert(Fpath.ToUpper().LastIndexOf("_FILTERED")+1, "UN");
			else
				uNpath = Fpath;

			double[] unfiltered = new double[indata.Length];
			// Reads the same channel and length quietly; the result is null if the other file
			// cannot be read.
			unfiltered = CFileData.ReadDataCh(uNpath, nCh, startindex, unfiltered.Length, null, true);

			return unfiltered;
		}


		//========================================
		// DTS Format
		// We always convert time so that it is in ms
		//========================================
		bool ReadCSV_DTS(string Fpath)
		{
			// DTS CSV layout: header rows hold a label in column 0 and one value per channel after
			// it; then come rows of time in seconds followed by the channel values.
			int numCh = 0;
			int chHeaderLen = 0;
			long lineNum;
			string testDate="", line="";
			string[] words = null;
			double value = 0;

			CFileData.InitParms p = new InitParms();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				CFileData inFile = new CFileData();
				inFile.FName = Fpath;
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					// Read the header and find where our data starts
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						words = streamReader.ReadLine().Split(new [] { ',' });
						if (double.TryParse(words[0], out value))
							break;

						for (int i=0; i < words.Length; i++)
							words[i] = words[i].Trim();
						// Cells are trimmed before the label switch.
						switch (words[0])
						{
							case "Test Date":
								testDate = words[1];
								// The "Test Date" row fixes the channel count: trailing empty
								// cells are dropped, but if every cell after the label is empty,
								// the full width is used. For example, "Test Date,d,," gives 1
								// channel and "Test Date,,," gives 3. Per-channel rows that come
								// before this row get zero-length arrays.
								chHeaderLen = words.Length;
								while (words[chHeaderLen - 1] == "")
									chHeaderLen--;
								if (chHeaderLen == 1)
									chHeaderLen = words.Length;
								numCh = chHeaderLen - 1;
								inFile.nChs = numCh;
								break;
							case "Test Time":
								// The argument is a string, and composite formatting ignores the
								// hh:mm:ss format for strings, so the time text is appended as it
								// is, after a space.
								inFile.TestTime = testDate + string.Format(" {0:hh:mm:ss}",words[1]);
								break;
							case "Test ID":
								inFile.TestID = words[1];
								break;
							case "Test Description":
								inFile.TestDesc = words[1];
								break;
							case "Sample Rate (Hz)":
								p.slistSRate = new string[numCh];
								for (int i = 0; i < numCh; i++)
									p.slistSRate[i] = words[i+1].Trim();
								break;
							case "ISO Channel Code":
								p.slistISO = new string[numCh];
								Array.Copy(words, 1, p.slistISO, 0, numCh);
								break;
							case "Channel Description":
								p.slistDes = new string[numCh];
								Array.Copy(words, 1, p.slistDes, 0, numCh);
								break;
							case "Software Filter (SAE Class)":
								p.ilistCFC = new int[numCh];
								for (int i = 0; i < p.ilistCFC.Length; i++)
									p.ilistCFC[i] = words[i+1].ToInt()??0;
								break;
							case "Engineering Unit":
								p.slistUnit = new string[numCh];
								Array.Copy(words, 1, p.slistUnit, 0, numCh);
								break;
							case "Sensor S/N":
								p.slistSN = new string[numCh];
								Array.Copy(words, 1, p.slistSN, 0, numCh);
								break;
							case "Scale Factor (EU/CNT)":
								p.slistSF = new string[numCh];
								Array.Copy(words, 1, p.slistSF, 0, numCh);
								break;
							case "Hardware AA Filter (-3dB)":
								p.slistHWCF = new string[numCh];
								Array.Copy(words, 1, p.slistHWCF, 0, numCh);
								break;
						}
						// A 49th header row with no data row yet stops the read.
						if (lineNum > 48)
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MessageBox.Show("Error - could not find start of data.", "ReadCSV_DTS()", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						lineNum++;
					}

					// Read the file so we know the data length
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine();
						words = line.Split(new [] { ',' });
						if (!double.TryParse(words[0], out value))
							break;
						lineNum++;
					} 
					p.nlistDataLength = new long[numCh];
					for(int i = 0; i < numCh; i++)
						p.nlistDataLength[i] = lineNum;
				}

				// find where we start and end the channels - same time range
				inFile.TimeCh = ReadDataCh(Fpath, 0, 0, lineNum, null, false);
				// The time column is read from disk again as channel 0 and converted from seconds
				// to ms, so 0.001 becomes 1. t0 and t1 are taken after this step, and every
				// channel shares them.
				for (lineNum = 0; lineNum < inFile.TimeCh.Length; lineNum++)
					inFile.TimeCh[lineNum] *= 1000;		// convert to ms
				double t0 = inFile.TimeCh[0];
				double t1 = inFile.TimeCh[inFile.TimeCh.Length-1];
				p.dlistT0 = new double[numCh];
				for (int i = 0; i < numCh; i++)
					p.dlistT0[i] = t0;
				p.dlistT1 = new double[numCh];
				for (int i = 0; i < numCh; i++)
					p.dlistT1[i] = t1;

				// The record is added to FData only after every step above has succeeded.
				inFile.InitChannels(p);
				FData.Add(inFile);
			}
			catch (Exception e)
			{
				MessageBox.Show("Error: " + e.Message, "ReadCSV_DTS()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			Cursor.Current = Cursors.Default;
			return true;
		}

		//========================================
		// SAE sign convention format: the DTS rows, but the channel count comes from the first
		// data row, as the "Test Date" row may be missing
		//========================================
		bool ReadCSV_SAESign(string Fpath)
		{
			string testDate = "";
			string[] words;
			double value = 0;
			// Header rows are kept, trimmed, so they can be parsed after the channel count is
			// known from the first data row.
			List<string[]> header = new List<string[]>();
			CFileData.InitParms p = new InitParms();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				CFileData inFile = new CFileData();
				inFile.FName = Fpath;
				long lineNum;
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					// Each pass reads one line in the loop condition. A file without a numeric row
					// ends with ReadLine returning null, and the exception is reported by the
					// catch.
					while (!double.TryParse((words = streamReader.ReadLine().Split(','))[0], out value))
						header.Add(words.Select(w => w.Trim()).ToArray());
					inFile.nChs = words.Length - 1;
					// The data runs to the first row that does not start with a number
					lineNum = 1;
					// The first data row was consumed above, so counting starts at 1.
					while (!streamReader.EndOfStream && double.TryParse(streamReader.ReadLine().Split(',')[0], out value))
						lineNum++;
				}

				foreach (string[] row in header)
				{
					// Keeps columns 1..nChs of the row. With 2 channels, "ISO Channel Code,A,B,C"
					// gives ["A","B"].
					string[] cells = row.Skip(1).Take(inFile.nChs).ToArray();
					switch (row[0])
					{
						case "Test Date":						testDate = row[1]; break;
						// Uses the date seen so far, so a "Test Time" row that comes before "Test
						// Date" gets an empty date.
						case "Test Time":						inFile.TestTime = testDate + " " + row[1]; break;
						case "Test ID":							inFile.TestID = row[1]; break;
						case "Test Description":				inFile.TestDesc = row[1]; break;
						case "Sample Rate (Hz)":				p.slistSRate = cells; break;
						case "ISO Channel Code":				p.slistISO = cells; break;
						case "Channel Description":				p.slistDes = cells; break;
						case "Software Filter (SAE Class)":		p.ilistCFC = cells.Select(c => c.ToInt() ?? 0).ToArray(); break;
						case "Engineering Unit":				p.slistUnit = cells; break;
						case "Sensor S/N":						p.slistSN = cells; break;
						case "Scale Factor (EU/CNT)":			p.slistSF = cells; break;
						case "Hardware AA Filter (-3dB)":		p.slistHWCF = cells; break;
					}
				}

				inFile.TimeCh = ReadDataCh(Fpath, 0, 0, lineNum, null, false);
				// Times are in seconds; they are converted to ms before t0 and t1 are taken from
				// the first and last entries.
				for (int i = 0; i < lineNum; i++)
					inFile.TimeCh[i] *= 1000;		// convert to ms
				p.nlistDataLength = Enumerable.Repeat(lineNum, inFile.nChs).ToArray();
				p.dlistT0 = Enumerable.Repeat(inFile.TimeCh[0], inFile.nChs).ToArray();
				p.dlistT1 = Enumerable.Repeat(inFile.TimeCh[lineNum - 1], inFile.nChs).ToArray();
				inFile.InitChannels(p);
				FData.Add(inFile);
			}
			catch (Exception e)
			{
				MessageBox.Show("Error: " + e.Message, "ReadCSV_SAESign()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			Cursor.Current = Cursors.Default;
			return true;
		}

		//========================================
		// Read a standard CSV file - we assume it is fixed sample rate
		//========================================
		bool ReadCSV(string Fpath)
		{
			// Generic CSV: header rows are recognised by their label or by guesses based on it,
			// the first numeric row starts the data, and column 0 is time. The time unit is taken
			// from the labels.
			long lineNum = 0;
			int numCh = 0;
			string line;
			string[] words = null;
			double value = 0;
			bool changeScale = false;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				CFileData inFile = new CFileData();
				inFile.FName = Fpath;
				inFile.TestID = Path.GetFileNameWithoutExtension(Fpath);
				inFile.TestDesc = "";
				inFile.TestTime = "";
				CFileData.InitParms p = new InitParms();
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					// Read the header and find where our data starts
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						// The line is trimmed before splitting, so trailing spaces do not add a
						// field.
						line = streamReader.ReadLine().Trim();
						words = line.Split(new [] { ',' });
						if (double.TryParse(words[0], out value))
							break;

						// The channel count comes from the first header row: its field count minus
						// one, less trailing blank fields. "Time,Ch1,Ch2,," has 5 fields, so the
						// count starts at 4 and drops to 2.
						if (numCh == 0)
						{
							numCh = words.Length - 1;
							while (words[numCh].Trim() == "")
								numCh--;
							inFile.nChs = numCh;
						}

						switch (words[0])
						{
							// Description rows. A label without "ms" marks the time as seconds,
							// and the axis is then scaled by 1000 below.
							case "Freq (Hz)":
							case "Time(ms)":
							case "Time (ms)":
							case "Time":
								if (!words[0].Contains("ms"))
									changeScale = true;
								p.slistDes = new string[numCh];
								Array.Copy(words, 1, p.slistDes, 0, numCh);
								// When no ISO row has been seen and the first channel name is
								// exactly 16 characters, the same row is also stored as ISO codes.
								if (p.slistISO == null && words[1].Length == 16)
									goto case "ISO code";
								break;
							case "ISO code":
								p.slistISO = new string[numCh];
								Array.Copy(words, 1, p.slistISO, 0, numCh);
								break;
							case "CFC":
								p.ilistCFC = new int[numCh];
								for (int i = 0; i < p.ilistCFC.Length; i++)
									p.ilistCFC[i] = words[i+1].ToInt()??0;
								break;
							// Unit rows in parentheses are stripped and handled as plain units;
							// "(s),(g),(N)" becomes "s,g,N".
							case "(ms)":
							case "(s)":
								line = line.Replace("(", "");
								line = line.Replace(")", "");
								words = line.Split(new[] {','});
								goto case "ms";
							case "ms":
							case "s":
							case "Units":
								// Only a time unit of seconds scales the axis; a "Units" label
								// leaves it to the time row.
								if (words[0] == "s")
									changeScale = true;
								p.slistUnit = new string[numCh];
								Array.Copy(words, 1, p.slistUnit, 0, numCh);
								break;
							// Labels that match no case are guessed in this order: exactly 16
							// characters means ISO codes, text containing TIME means descriptions,
							// and text containing UNIT means units.
							default:
								if (words[0].Length == 16)
									goto case "ISO code";
								if (words[0].ToUpper().Contains("TIME"))
									goto case "Time";
								if (words[0].ToUpper().Contains("UNIT"))
									goto case "ms";
								break;
						}
						// A 25th header row with no data row yet stops the read.
						if (lineNum > 24)
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MessageBox.Show("Error - could not find start of data.", "ReadCSV()", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						lineNum++;
					}

					// Read the file so we know the data length
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine();
						words = line.Split(new [] { ',' });
						if (!double.TryParse(words[0], out value))
							break;
						lineNum++;
					} 
					p.nlistDataLength = new long[numCh];
					for(int i = 0; i < numCh; i++)
						p.nlistDataLength[i] = lineNum;
				}

				// find where we start and end the channels - same time range
				inFile.TimeCh = ReadDataCh(Fpath, 0, 0, lineNum, null, false);
				// The time column comes from disk as channel 0, and the ms scaling is applied only
				// when seconds were detected above.
				double t0 = inFile.TimeCh[0];
				double t1 = inFile.TimeCh[inFile.TimeCh.Length-1];
				if (changeScale)
					for (int i=0; i<inFile.TimeCh.Length; i++)
						inFile.TimeCh[i] *= 1000;
				// t0 and t1 are taken after the scaling, so they are always in ms.
				t0 = inFile.TimeCh[0];
				t1 = inFile.TimeCh[inFile.TimeCh.Length-1];
				p.dlistT0 = new double[numCh];
				for (int i = 0; i < numCh; i++)
					p.dlistT0[i] = t0;
				p.dlistT1 = new double[numCh];
				for (int i = 0; i < numCh; i++)
					p.dlistT1[i] = t1;

				// Determine sample rate (limited precision - round to integer)
				if (p.slistSRate == null)
				{
					// No header row in this reader sets slistSRate, so the rate always comes from
					// the first time step, rounded by Convert.ToInt32. A step of 0.1 ms gives
					// 1000/0.1 = 10000 Hz.
					string rate = Convert.ToInt32(1000 / (inFile.TimeCh[1] - inFile.TimeCh[0])).ToString();
					p.slistSRate = new string[numCh];
					for(int i = 0; i < numCh; i++)
						p.slistSRate[i] = rate;
				}

				inFile.InitChannels(p);
				FData.Add(inFile);
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - reading file: " + e.Message, "ReadCSV()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			return true;
		}

		//========================================
		// Read a TSR CSV File
		//========================================
		bool ReadCSV_TSR(string Fpath)
		{
			long lineNum = 0;
			int numCh = 0;
			int cUnit = 1;
			double value = 0;
			string[] words = null;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				CFileData inFile = new CFileData();
				string infileonly = Path.GetFileName(Fpath);
				inFile.FName = Fpath;
				inFile.TestID = Path.GetFileNameWithoutExtension(infileonly);
				inFile.TestDesc = "";
				CFileData.InitParms p = new InitParms();
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					// Read the header and find where our data starts
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						words = streamReader.ReadLine().Split(new [] { ',' });
						if (double.TryParse(words[0], out value))
							break;

						switch (words[0])
						{
							case "Timestamp:":
								// A string argument ignores the format, so the time stamp text is
								// stored after a leading space.
								inFile.TestTime = string.Format(" {0:hh:mm:ss}", words[1]);
								break;
							case "Units:":
								// The channel count comes from the units row, less trailing blank
								// cells; a "Time(ms)" row must come after it to get a non-empty
								// array.
								cUnit = words.Length;
								while (words[cUnit - 1].Trim() == "")
									cUnit--;
								inFile.nChs = numCh = cUnit-1;
								p.slistUnit = new string[numCh];
								for (int i=0; i < numCh; i++)
									p.slistUnit[i] = words[i+1].Trim();
								break;
							case "Time(ms)":
								p.slistDes = new string[numCh];
								Array.Copy(words, 1, p.slistDes, 0, numCh);
								break;
						}
						if (lineNum > 24)
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MessageBox.Show("Error - could not find start of data.", "ReadCSV_TSR()", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						lineNum++;
					}

					// Grab the first time - we will assume same start time for all channels
					double t0 = Convert.ToDouble(words[0]);

					// Read the file so we know the data length
					value = 0;
					// t0 was taken from the first data row; this loop counts the remaining rows,
					// starting at 1 for that row.
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						words = streamReader.ReadLine().Split(new [] { ',' });
						if (!double.TryParse(words[0], out value))
							break;
						lineNum++;
					}
					double t1 = value;
					p.nlistDataLength = new long[numCh];
					for(int i = 0; i < numCh; i++)
						p.nlistDataLength[i] = lineNum;
					p.dlistT0 = new double[numCh];
					for (int i = 0; i < numCh; i++)
						p.dlistT0[i] = t0;
					p.dlistT1 = new double[numCh];
					for (int i = 0; i < numCh; i++)
						p.dlistT1[i] = t1;
				}

				// find where we start and end the channels - same time range
				inFile.TimeCh = ReadDataCh(Fpath, 0, 0, lineNum, null, false);

				// Determine sample rate (limited precision - round to integer)
				string rate = Convert.ToInt32(1000 / (inFile.TimeCh[1] - inFile.TimeCh[0])).ToString();
				p.slistSRate = new string[numCh];
				for(int i = 0; i < numCh; i++)
					p.slistSRate[i] = rate;

				inFile.InitChannels(p);
				FData.Add(inFile);
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - reading file: " + e.Message, "ReadCSV_TSR()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			Cursor.Current = Cursors.Default;
			return true;
		}

		//========================================
		// Read a MGAL CSV File
		//========================================
		bool ReadCSV_MGA(string Fpath)
		{
			long lineNum = 0;
			int numCh = 0;
			int cUnit = 1;
			int ii;
			string line;
			string[] words = null;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			CFileData inFile = new CFileData();
			inFile.FName = Fpath;
			string infileonly = Path.GetFileName(Fpath);
			inFile.TestID = Path.GetFileNameWithoutExtension(infileonly);
			inFile.TestDesc = "MGA Test";
			inFile.TestTime = "";
			CFileData.InitParms p = new InitParms();
			try
			{
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					double value;

					// Read the header and find where our data starts
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine().Trim();
						words = line.Split(new[] {','});
						if (double.TryParse(words[0], out value))
							break;

						switch (lineNum)
						{
							case 1:
								cUnit = words.Length - 1;
								p.slistDes = new string[cUnit];
								Array.Copy(words, 1, p.slistDes, 0, cUnit);
								inFile.nChs = numCh = cUnit;
								break;
							case 2:
								p.slistUnit = new string[cUnit];
								for (int i=0; i < p.slistUnit.Length; i++)
								{
									line = words[i+1].Trim();
									// The unit is the text between the last '[' and the final
									// character, so "Accel [g]" gives "g".
									ii = line.LastIndexOf('[')+1;
									p.slistUnit[i] = line.Substring(ii, line.Length-ii-1);
								}
								break;
						}
						if (lineNum > 10)
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MessageBox.Show("Error - could not find start of data.", "ReadMGA()", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						lineNum++;
					}

					// Grab the first time - we will assume same start time for all channels
					double t0 = Convert.ToDouble(words[0]);

					// Read the file so we know the data length
					value = 0;
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine();
						words = line.Split(new [] { ',' });
						if (!double.TryParse(words[0], out value))
							break;
						lineNum++;
					}
					double t1 = value;
					p.nlistDataLength = new long[numCh];
					for(int i = 0; i < numCh; i++)
						p.nlistDataLength[i] = lineNum;
					p.dlistT0 = new double[numCh];
					for (int i = 0; i < numCh; i++)
						p.dlistT0[i] = t0;
					p.dlistT1 = new double[numCh];
					for (int i = 0; i < numCh; i++)
						p.dlistT1[i] = t1;
					// Channels are built inside the reader; the time column is read by ReadDataCh
					// after the file is closed.
					inFile.InitChannels(p);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - reading file: " + e.Message, "ReadCSV_MGA()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			Cursor.Current = Cursors.Default;
			inFile.TimeCh = ReadDataCh(Fpath, 0, 0, lineNum, null, false);
			FData.Add(inFile);

			return true;
		}

		//========================================
		// Read a TSV File
		//========================================
		bool ReadTSV(string Fpath)
		{
			// DTS tab-separated layout. Labels differ from the CSV variant; times are in seconds
			// and are stored in ms.
			int numCh = 0;
			int chHeaderLen = 1;
			long lineNum = 0;
			string testDate="", line="";
			string[] words = null;
			double value = 0;
	
			CFileData.InitParms p = new InitParms();

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				CFileData inFile = new CFileData();
				string infileonly = Path.GetFileName(Fpath);
				inFile.FName = Fpath;
				inFile.TestID = Path.GetFileNameWithoutExtension(infileonly);
				inFile.TestDesc = "";
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					// Read the header and find where our data starts
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine().Trim();
						words = line.Split(new [] { '\t' });
						if (double.TryParse(words[0], out value))
							break;

						switch (words[0])
						{
							case "Test Date":
								testDate = words[1];
								// As in ReadCSV_DTS, the "Test Date" row sets the channel count
								// and must come before the per-channel rows.
								chHeaderLen = words.Length;
								while (words[chHeaderLen - 1].Trim() == "")
									chHeaderLen--;
								inFile.nChs = numCh = chHeaderLen-1;
								break;
							case "Test Time":
								inFile.TestTime = testDate + string.Format(" {0:hh:mm:ss}",words[1]);
								break;
							case "Test Number":
								inFile.TestID = words[1];
								break;
							case "Test Type (sled, blast, drop, etc.)":
								// "#NOVALUE" is a placeholder in this layout, and the description
								// is then left empty.
								if (words[1] != "#NOVALUE")
									inFile.TestDesc = words[1];
								break;
							case "Sampling Rate (Hz)":
								p.slistSRate = new string[numCh];
								for (int i = 0; i < numCh; i++)
									p.slistSRate[i] = words[i+1].Trim();
								break;
							case "Sensor Location":
								p.slistDes = new string[numCh];
								Array.Copy(words, 1, p.slistDes, 0, numCh);
								break;
							case "Engineering Units":
								p.slistUnit = new string[numCh];
								for (int i = 0; i < numCh; i++)
									p.slistUnit[i] = words[i+1].Trim();
								break;
							case "Sensor Make Model Serial":
								p.slistSN = new string[numCh];
								for (int i = 0; i < numCh; i++)
									p.slistSN[i] = words[i+1].Trim();
								break;
							case "Bit Resolution(Units per bit)":
								p.slistSF = new string[numCh];
								for (int i = 0; i < numCh; i++)
									p.slistSF[i] = words[i+1].Trim();
								break;
						}
						if (lineNum > 24)
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MessageBox.Show("Error - could not find start of data.", "ReadTSV()", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						lineNum++;
					}

					// Grab the first time - we will assume same start time for all channels
					double t0 = Convert.ToDouble(words[0]) * 1000;

					// Read the file so we know the data length
					value = 0;
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine();
						words = line.Split(new [] { '\t' });
						if (!double.TryParse(words[0], out value))
							break;
						lineNum++;
					}
					// t0 and t1 in ms, as TimeCh below
					double t1 = value * 1000;
					p.nlistDataLength = new long[numCh];
					for(int i = 0; i < numCh; i++)
						p.nlistDataLength[i] = lineNum;
					p.dlistT0 = new double[numCh];
					for (int i = 0; i < numCh; i++)
						p.dlistT0[i] = t0;
					p.dlistT1 = new double[numCh];
					for (int i = 0; i < numCh; i++)
						p.dlistT1[i] = t1;
				}

				// find where we start and end the channels - same time range
				inFile.TimeCh = ReadDataCh(Fpath, 0, 0, lineNum, null, false);
				// The time column is read again from disk and converted to ms to match t0 and t1.
				for (lineNum = 0; lineNum < inFile.TimeCh.Length; lineNum++)
					inFile.TimeCh[lineNum] *= 1000;		// convert to ms

				// Determine sample rate (limited precision - round to integer)
				string rate = Convert.ToInt32(1000 / (inFile.TimeCh[1] - inFile.TimeCh[0])).ToString();
				// The rate from the first time step replaces any value from the "Sampling Rate
				// (Hz)" row.
				p.slistSRate = new string[numCh];
				for(int i = 0; i < numCh; i++)
					p.slistSRate[i] = rate;

				inFile.InitChannels(p);
				FData.Add(inFile);
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - reading file: " + e.Message, "ReadTSV()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			Cursor.Current = Cursors.Default;
			return true;
		}

		//========================================
		// Read a UNF File (Precursor to H5!)
		//========================================
		bool ReadUNF(string Fpath)
		{
			long lineNum = 0;
			double value = 0, t0 = double.NaN, t1 = 0;
			string[] words = null;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				CFileData inFile = new CFileData();
				inFile.FName = Fpath;
				CFileData.InitParms p = new InitParms();

				// Data we determine ourselves
				string[] slistLabels = null;
				int numCh = 0;
				int chStart = 1;
				int israte = 0, iiso = 0, iSN = 0, icfc = 0, iunits = 0, ides = 0, isf = 0;

				// Parse data until we get to start of data
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					// Read the header and find where our data starts
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						words = streamReader.ReadLine().Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
						if (words[0].StartsWith("Data Starts Here"))
							break;

						switch (lineNum)
						{
							case 1: slistLabels = words; break;
							case 2:
								inFile.TestTime = words[0].Trim() + " " + words[1].Trim();
								inFile.TestID = words[2].Trim();
								inFile.TestDesc = words[3].Trim();

								// Start of data
								numCh = 1;
								// The column index of each known label is remembered so that later
								// channel lines read the same column. Because labels start at
								// column 4, an index of 0 means the label is absent.
								for (int i=4; i < slistLabels.Count(); i++)
								{
									string str = slistLabels[i].Trim();
									switch (str)
									{
										case "Sample Rate (Hz)":
											p.slistSRate = new[] { words[i].Trim() };
											israte = i;
											break;

										case "Data Channel Number":
											// .Value throws when the cell is not an integer; the
											// catch reports it.
											chStart = words[i].ToInt().Value;
											break;

										case "ISO Channel Code":
											p.slistISO = new[] {words[i].Trim()}; 
											iiso = i;
											break;

										case "Sensor S/N":
											p.slistSN = new[] { words[i].Trim() };
											iSN = i;
											break;

										case "Software Filter (SAE Class)":
											p.ilistCFC = new[] {words[i].Trim().ToInt().Value};
											icfc = i;
											break;

										case "Engineering Unit":
											p.slistUnit = new[] { words[i].Trim() };
											iunits = i;
											break;

										case "Channel Description":
											p.slistDes = new[] { words[i].Trim() };
											ides = i;
											break;

										case "Scale Factor (EU/CNT)":
											p.slistSF = new[] { words[i].Trim() }; 
											isf = i;
											break;
									}
								}
								break;
							// Each further header line adds one channel and grows the matching
							// arrays by one. Descriptions always grow, and a channel gets "" when
							// there is no description column.
							default:
								numCh++;
								if (israte != 0)
								{
									Array.Resize(ref p.slistSRate, numCh);
									p.slistSRate[numCh-1] = words[israte].Trim();
								}
								if (iiso != 0)
								{
									Array.Resize(ref p.slistISO,   numCh);
									p.slistISO[numCh-1] = words[iiso].Trim();
								}
								if (iSN != 0)
								{
									Array.Resize(ref p.slistSN,  numCh);
									p.slistSN[numCh-1] = words[iSN].Trim();
								}

								Array.Resize(ref p.slistDes, numCh);
								if (ides != 0)
									p.slistDes[numCh-1] = words[ides].Trim();
								else
									p.slistDes[numCh-1] = "";

								if (icfc != 0)
								{	Array.Resize(ref p.ilistCFC, numCh);
									p.ilistCFC[numCh-1] = words[icfc].Trim().ToInt().Value;
								}

								if (iunits != 0)
								{
									Array.Resize(ref p.slistUnit, numCh);
									p.slistUnit[numCh-1] = words[iunits].Trim();
								}

								if (isf != 0)
								{
									Array.Resize(ref p.slistSF, numCh);
									p.slistSF[numCh-1] = words[isf].Trim();
								}

								break;
						}
						// More than 100 header lines without the tag stops the read.
						if (lineNum > 100)
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MessageBox.Show("Error - could not find start of data.", "ReadUNF()", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						lineNum++;
					}

					// Read the file so we know the data length
					lineNum = 1;
					// The tag line, not a data row, ended the header loop, so this loop counts
					// every numeric row and the decrement below turns the count into the length: 3
					// rows leave lineNum at 4, then 3. Counting stops at the first non-numeric
					// line, such as the next channel's tag.
					while (!streamReader.EndOfStream)
					{
						words = streamReader.ReadLine().Split(new [] { ',' }, StringSplitOptions.RemoveEmptyEntries);
						// t1 holds the last time that parsed, whether the loop stops on a
						// non-numeric line or at the end of the file.
						if (!double.TryParse(words[0], out value))
							break;
						t1 = value;
						if (double.IsNaN(t0))
							t0 = value*1000;

						lineNum++;
					}
					// t0 was already multiplied by 1000 when it was stored; t1 is scaled here, so
					// both are in ms.
					lineNum--;
					t1 = t1*1000;
				}

				inFile.nChs = numCh;
				p.nlistDataLength = new long[numCh];
				for(int i = 0; i < numCh; i++)
					p.nlistDataLength[i] = lineNum;
				p.dlistT0 = new double[numCh];
				for (int i = 0; i < numCh; i++)
					p.dlistT0[i] = t0;
				p.dlistT1 = new double[numCh];
				for (int i = 0; i < numCh; i++)
					p.dlistT1[i] = t1;

				// Determine sample rate if it doesn't exist
				if (p.slistSRate == null)
				{
					// Only reached when line 1 has no rate label: the reciprocal of one sample step
					// in ms.
					string rate = Convert.ToInt32(1000 * (lineNum - 1) / (t1 - t0)).ToString();
					p.slistSRate = new string[numCh];
					for(int i = 0; i < numCh; i++)
						p.slistSRate[i] = rate;
				}

				inFile.InitChannels(p);
				// InitChannels numbers channels from 1; the step below puts back the file's own
				// channel number for single-channel files.
				FData.Add(inFile);

				// Fix/update old file channel data (read as single channels)
				if (numCh == 1 && inFile.Channel[0].ch != chStart)
					inFile.Channel[0].ch = chStart;		// old data files start at 0, new at 1
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - reading file: " + e.Message, "ReadCSV_HIL()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			return true;
		}

		//========================================
		// Read a UNF File - continuous int
		//========================================
		bool ReadUNF0(string Fpath)
		{
			// Single-channel UNF layout. The labels "Rate (Hz)" and "No. Prezero Data Pts" each
			// have their value on the next line, and one sample per line follows the "Data Starts
			// Here" line.
			long lineNum = 0;
			string line;
			string[] words = null;
			double value = 0, rate = 0, t0, t1, preZeroPts = 0;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				CFileData inFile = new CFileData();
				string infileonly = Path.GetFileName(Fpath);
				inFile.FName = Fpath;
				inFile.TestID = Path.GetFileNameWithoutExtension(infileonly);
				inFile.TestDesc = "";
				inFile.TestTime = "";
				inFile.nChs = 1;
				CFileData.InitParms p = new InitParms();
				p.slistISO = new string[1];
				p.slistISO[0] = "00";
				p.slistDes = new string[1];
				p.slistDes[0] = "Ch1";
				p.slistUnit = new string[1];
				p.slistUnit[0] = "";

				// Grab the first time - we will assume same start time for all channels
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					// Read the header and find where our data starts
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine().Trim();
						words = line.Split(new [] { ',' });
						if (words[0] == "Data Starts Here")
							break;

						switch (words[0])
						{
							// The value line is read here and counted, so the 24-line header limit
							// includes it.
							case "Rate (Hz)":
								line = streamReader.ReadLine().Trim();
								lineNum++;
								words = line.Split(new [] { ',' });
								rate = Convert.ToDouble(words[0].Trim());
								p.slistSRate = new string[1];
								p.slistSRate[0] = string.Format("{0}",rate);
								break;
							case "No. Prezero Data Pts":
								line = streamReader.ReadLine().Trim();
								lineNum++;
								words = line.Split(new [] { ',' });
								preZeroPts = Convert.ToDouble(words[0].Trim());
								break;
						}
						if (lineNum > 24)
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MessageBox.Show("Error - could not find start of data.", "ReadUNF()", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						lineNum++;
					}

					// Read the file so we know the data length
					value = 0;
					// The header loop stopped on the tag line, so counting starts at 0 and every
					// numeric line counts.
					lineNum = 0;
					while (!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine();
						words = line.Split(new [] { ',' });
						if (!double.TryParse(words[0], out value))
							break;
						lineNum++;
					}
					p.nlistDataLength = new long[1];
					p.nlistDataLength[0] = lineNum;
					p.dlistT0 = new double[1];
					p.dlistT1 = new double[1];
					// t0 here is the sample step in ms and t1 is the start time, set so that
					// sample number preZeroPts falls at time 0. At 10000 Hz the step is 0.1 ms;
					// with 100 pre-zero points the start is -10 ms, and 1000 samples end at
					// 0.1*999 - 10 = 89.9 ms.
					t0 = (1 / rate) * 1000;
					t1 = -(preZeroPts * t0);		// Time of zero = 0
					p.dlistT0[0] = t1;
					p.dlistT1[0] = t0 * (lineNum-1) + t1;
					inFile.InitChannels(p);
				}
				inFile.InitChannels(p);
				FData.Add(inFile);
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - reading file: " + e.Message, "ReadUNF()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			Cursor.Current = Cursors.Default;

			return true;
		}
    
		//========================================
		// Read a ARL ASCII File
		//========================================
		bool ReadTXT_ARL(string Fpath)
		{
			// ARL text: the header lines hold "Name: value" text, and the data rows hold
			// tab-separated time and values. Two channels read columns 1 and 2, with the file name
			// as their description.
			long lineNum = 0;
			string line = "";
			string[] words = null;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			double value;
			CFileData inFile = new CFileData();
			inFile.FName = Fpath;
			inFile.TestID = "";

			int numCh = 2;
			inFile.nChs = numCh;

			InitParms p = new InitParms();
			p.slistDes = new string[numCh];
			p.slistDes[1] = p.slistDes[0] = Path.GetFileName(Fpath);
			p.slistISO = new string[numCh];
			p.slistISO[1] = p.slistISO[0] = "00";
			p.slistSRate = new string[numCh];
			p.slistSRate[1] = p.slistSRate[0] = "";
			try
			{
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					// Read the header and find where our data starts
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine().Trim();
						// Header lines are split on single spaces; a first word that parses as a
						// number marks the first data row.
						words = line.Split(' ');
						if (double.TryParse(words[0], out value))
							break;

						// +2 skips the colon and one space, so "Reference Time: 12:00" gives
						// "12:00". Location and Comments use +1 and keep the leading space as a
						// separator when appended. Description lines that mention the X or Y axis
						// are skipped.
						if (line.Contains("Reference Time:"))
							inFile.TestTime = line.Substring(line.IndexOf(':') + 2);
						else if (line.Contains("Description:") && !line.Contains("X De") && !line.Contains("Y De"))
							inFile.TestDesc = line.Substring(line.IndexOf(':') + 2);
						else if (line.Contains("Location:"))
							inFile.TestDesc += line.Substring(line.IndexOf(':') + 1);
						else if (line.Contains("Comments:"))
							inFile.TestDesc += line.Substring(line.IndexOf(':') + 1);
						else if (line.Contains("Y Engineering Units:"))
						{
							p.slistUnit = new string[numCh];
							p.slistUnit[0] = line.Substring(line.IndexOf(":") + 2).Trim();
							p.slistUnit[1] = p.slistUnit[0];
						}
						else if (line.Contains("sampleRate:"))
						{
							// The same rate text goes to both channels; with no "sampleRate:" line
							// it stays "", and AddCh then derives the rate from the times.
							string rate = line.Substring(line.IndexOf(":") + 2).Trim();
							p.slistSRate[1] = p.slistSRate[0] = rate;
						}

						if (lineNum > 24)
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MessageBox.Show("Error - could not find start of data.", "ReadTXT_ARL()", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						lineNum++;
					}

					// Grab the first time - we will assume same start time for all channels
					double t0 = Convert.ToDouble(words[0]);

					// Read the file so we know the data length
					value = 0;
					double lastTime = 0;
					lineNum = 1;
					while(!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine();
						words = line.Split('\t');
						if (!double.TryParse(words[0], out value))
							break;
						// lastTime keeps the last time that parsed, because the failed parse on a
						// trailing non-numeric line resets value to 0.
						lastTime = value;
						lineNum++;
					}
					double t1 = lastTime;
					p.nlistDataLength = new long[numCh];
					for(int i = 0; i < numCh; i++)
						p.nlistDataLength[i] = lineNum;
					p.dlistT0 = new double[numCh];
					for (int i = 0; i < numCh; i++)
						p.dlistT0[i] = t0;
					p.dlistT1 = new double[numCh];
					for (int i = 0; i < numCh; i++)
						p.dlistT1[i] = t1;
					inFile.InitChannels(p);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - reading file: " + e.Message, "ReadTXT_ARL()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
			// The time column is read after the reader is closed and is not scaled; t0 and t1 come
			// straight from the file.
			inFile.TimeCh = ReadDataCh(Fpath, 0, 0, lineNum, null, false);
			FData.Add(inFile);

			return true;
		}

		//========================================
		// Read a TRC ASCII File
		//========================================
		bool ReadTXT_TRC(string Fpath)
		{
			long lineNum = 0;
			int numCh = 1;
			string line;
			string[] words = null;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			try
			{
				CFileData inFile = new CFileData();
				string infileonly = Path.GetFileName(Fpath);
				inFile.FName = Fpath;
				inFile.TestID = Path.GetFileNameWithoutExtension(infileonly);
				inFile.TestDesc = "";
				inFile.TestTime = "";
				CFileData.InitParms p = new InitParms();
				using (StreamReader streamReader = new StreamReader(Fpath))
				{
					double value;

					// Read the header and find where our data starts
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine().Trim();
						// Runs of spaces and tabs count as one separator here.
						words = line.Split(new [] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries);
						if (double.TryParse(words[0], out value))
							break;

						switch (lineNum)
						{
							case 1:
								// ReadFile has already checked this word, but a direct call still
								// fails on other files.
								if (words[0] != "TRC")
									throw new Exception("Invalid TRC file");
                                inFile.TestTime = words[2];
								break;
							case 3:
								inFile.TestDesc = line;
								break;
							case 7:
								inFile.nChs = numCh = words.Length-1;
								p.slistISO = new string[numCh];
								Array.Copy(words, 1, p.slistISO, 0, numCh);
								break;
							case 8:
								words = line.Split(new [] { '\t' });
								p.slistDes = new string[numCh];
								Array.Copy(words, 0, p.slistDes, 0, numCh);
								break;
							case 9:
								words = line.Split(new [] { '\t' });
								for (int i=0; i < words.Length; i++)
									words[i] = words[i].Trim();
								p.slistUnit = new string[numCh];
								Array.Copy(words, 1, p.slistUnit, 0, numCh);
								break;
						}
						if (lineNum > 12)
						{
							System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
							MessageBox.Show("Error - could not find start of data.", "ReadTXT_TRC()", MessageBoxButtons.OK, MessageBoxIcon.Error);
							return false;
						}
						lineNum++;
					}

					// Grab the first time - we will assume same start time for all channels
					double t0 = Convert.ToDouble(words[0]);

					// Read the file so we know the data length
					value = 0;
					lineNum = 1;
					while (!streamReader.EndOfStream)
					{
						line = streamReader.ReadLine();
						words = line.Split(new [] { '\t' });
						if (!double.TryParse(words[0], out value))
							break;
						lineNum++;
					}
					double t1 = value;
					p.nlistDataLength = new long[numCh];
					for(int i = 0; i < numCh; i++)
						p.nlistDataLength[i] = lineNum;
					p.dlistT0 = new double[numCh];
					for (int i = 0; i < numCh; i++)
						p.dlistT0[i] = t0;
					p.dlistT1 = new double[numCh];
					for (int i = 0; i < numCh; i++)
						p.dlistT1[i] = t1;
				}

				// find where we start and end the channels - same time range
				inFile.TimeCh = ReadDataCh(Fpath, 0, 0, lineNum, null, false);

				// Determine sample rate (limited precision - round to integer)
				string rate = Convert.ToInt32(1000 / (inFile.TimeCh[1] - inFile.TimeCh[0])).ToString();
				p.slistSRate = new string[numCh];
				for(int i = 0; i < numCh; i++)
					p.slistSRate[i] = rate;

				inFile.InitChannels(p);
				FData.Add(inFile);
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - reading file: " + e.Message, "ReadTXT_TRC()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}
			Cursor.Current = Cursors.Default;
			return true;
		}
    
		//========================================
		// Paste from a file
		//========================================
		bool PasteFromClipboard(string Fpath)
		{
			string line;
			string[] lines, split;

			try
			{
				// The clipboard text is split on '\n' with empty lines removed, so row indexes
				// below count only non-empty lines.
				line = System.Windows.Forms.Clipboard.GetText();
				lines = line.Split(new [] { '\n' }, StringSplitOptions.RemoveEmptyEntries);

				CFileData thisData = new CFileData();
				thisData.FName = Fpath;
				thisData.TestDesc = "";
				thisData.TestID = Path.GetFileNameWithoutExtension(Fpath);
				thisData.TestTime = "";
				thisData.Channel = new List<CChData>();
				FData.Add(thisData);

				// Hit RDBlaster format
				if (lines[0].Contains("ICalc"))
				{
					// The first line containing "ICalc" marks the program's own tab export: each
					// channel is a pair of columns, time then value, so the channel count is half
					// the column count.
					int numCh = thisData.nChs = lines[1].Split(new [] { '\t' }).Length/2;

					int ox = 1;
					for (int i=1; i <= numCh; i++)
					{
						string chDes = lines[2].Split(new[] {'\t'})[ox].Trim();
						string iso = lines[3].Split(new[] {'\t'})[ox].Trim();
						string snum = lines[5].Split(new[] {'\t'})[ox].Split()[1].Trim();
						int? cfc = lines[7].Split(new[] {'\t'})[ox].Split()[1].Trim().ToInt();
						string unit = lines[8].Split(new[] {'\t'})[ox].Split()[1].Trim();
						string srate = lines[11].Split(new[] {'\t'})[ox].Split()[2].Replace(",", "").Trim();
						int lStart = 14;
						while (!lines[lStart].Contains("Time(ms)"))
							lStart++;
						lStart++;
						string[] data = lines[lStart].Split(new[] {'\t'});
						// Column ox-1 holds this channel's times and column ox its values; t0 and
						// t1 are the first and last times.
						double t0 = Convert.ToDouble(data[ox-1]);
						long datalen = lines.Length-lStart;
						double[] chData = new double[datalen];
						chData[0] = Convert.ToDouble(data[ox]);
						for (int j=1; j < datalen; j++)
						{
							data = lines[++lStart].Split(new[] { '\t' });
							chData[j] = Convert.ToDouble(data[ox]);
						}
						double t1 = Convert.ToDouble(data[ox-1]);
						thisData.Channel.Add(new CChData().AddCh(
							i, datalen, BuildISOcode(iso,chDes, unit, TestDesc), chDes,
							cfc, unit, snum, srate, "", "", t0, t1, chData));
						// Moves to the next time/value column pair.
						ox += 2;
					}
				}
				else
				{
					// Blind paste - we assume a format where all channels are on the same line
					// order is not important
					int numCh = thisData.nChs = lines[0].Split(new [] { '\t' }).Length;

					long datalen;
					for (int i=1, ii=0; i <= numCh; i++, ii++)
					{
						string chDes = "Ch" + i;
						datalen = lines.Length;
						double[] data = new double[datalen];
						for (int j=0; j < datalen; j++)
						{
							split = lines[j].Split(new [] { '\t' });
							data[j] = Convert.ToDouble(split[ii]);
						}
						double t0 = 0;
						// No time column exists, so the span is invented: 500 rows give 0..500,
						// and 5000 rows give 0..500 because lengths over 1000 are divided by 10.
						double t1 = (datalen > 1000) ? datalen/10.0 : datalen;
						thisData.Channel.Add(new CChData().AddCh(
							i, datalen, BuildISOcode("00", chDes,"",TestDesc), chDes,
							0, "", "", "", "", "", t0, t1, data));
					}
				}
			}
			catch(Exception e)
			{
				MessageBox.Show("Error - " + e.Message, "PasteFromClipboard()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return false;
			}

			return true;
		}

		//========================================
		// Create empty file data and return it to the caller
		//========================================
		public CFileData InitFData(string Fpath, string ISOcode, string Desc, int CFC, 
				string Unit, string SN, string SRate, double t0, double t1, double[] data=null, bool Zero=false)
		{
			// Wraps a given array as a new single-channel data set, adds it to FData and returns
			// it. The length is that of data, or 0 when it is null. The ISO code is used as given,
			// without BuildISOcode. Returns null after a message on exception.
			try
			{
				CFileData thisData = new CFileData();
				thisData.FName = Fpath;
				thisData.TestDesc = "";
				thisData.TestID = Path.GetFileNameWithoutExtension(Fpath);
				thisData.TestTime = "";
				thisData.nChs = 1;
				long datalen = (data != null) ? data.Length : 0;
				thisData.Channel = new List<CChData>();
				thisData.Channel.Add(new CChData().AddCh(1, datalen, ISOcode, Desc,
					CFC, Unit, SN, SRate, "", "", t0, t1, data, Zero));
				FData.Add(thisData);
				return thisData;
			}
			catch(Exception e)
			{
				MessageBox.Show("Error - " + e.Message, "InitFData()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return null;
			}
		}

		//--------------------------------
		// Generic file saver
		//--------------------------------
		public bool SaveChannelsCSV(string fname, List<TreeNode> chkNodes)
		{
			// Works in two passes. First it loads every selected channel and collects the time
			// axes in use; then it writes one row per sample index, each channel as a time,value
			// column pair.
			List<double[]> time_Chs = new List<double[]>();
			long	numMaxLines=0;

			Form1 AppForm = Form1.TheForm();
			Cursor.Current = Cursors.WaitCursor;
			CMsgDlg progress = new CMsgDlg().ShowProgress(AppForm, "Saving CSV to " + fname + "...", "CSV Export", "Cancel");
			int progcount = 0;

			// Find time lengths for all channels
			foreach(TreeNode node in chkNodes)
			{
				// A progress result of "Cancel" stops the export and returns false, before
				// anything is written.
				if(progress.Result((double)(++progcount) / (double)chkNodes.Count, "") == "Cancel")
				{
					Cursor.Current = Cursors.Default;
					progress.Close();
					return false;
				}

				CFileData	inFile  = (CFileData)node.Parent.Tag;
				CFileData.CChData inChData = (CFileData.CChData)node.Tag;
				// Stored on the node's channel, because the writing pass reads inChData.Data.
				inChData.Data = ChData(node);

				if (inChData.Data == null)
				{
					Cursor.Current = Cursors.Default;
					progress.Close();
					return false;
				}

				if (numMaxLines < inChData.DataLen)
					numMaxLines = inChData.DataLen;

				// Make sure we have an array for this file's time data
				double[] time_Ch = TimeData(inFile.TimeCh, inChData.t0,inChData.t1, inChData.DataLen);
				// TimeData reuses the file's TimeCh when its length and end times match within
				// 0.0005, and otherwise computes an even axis. Contains compares array references,
				// so a reused TimeCh is listed once and each newly computed axis is listed on its
				// own.
				if (inFile.TimeCh == null)
				{
					inFile.TimeCh = time_Ch;
					time_Chs.Add(time_Ch);
				}
				else if (!time_Chs.Contains(time_Ch))
					time_Chs.Add(time_Ch);
			}

			StreamWriter writer;
			try
			{
				// Open file and write CSV file
				using (writer = new StreamWriter(fname))
				{
					// Write a line of data
					for (int line = -1; line < numMaxLines; line++)
					{
						// Row -1 writes the header "Time (ms),ISO" for each channel; the progress
						// fraction starts just below 0.
						if((progress.Result((double)line / (double)numMaxLines, "") == "Cancel"))
						{
							Cursor.Current = Cursors.Default;
							progress.Close();
							return false;
						}

						int ii = 0;
						// Each row starts from the first axis. A channel whose length and end
						// times do not match it searches the list; if none matches, the last one
						// examined is used. Rows past a channel's end write empty cells so the
						// columns stay aligned.
						double[] time_Ch = time_Chs[0];
						for (int channel=0; channel < chkNodes.Count; channel++)
						{
							CFileData.CChData	inChData = (CFileData.CChData)chkNodes[channel].Tag;

							if (chkNodes[channel] != chkNodes[0])
								writer.Write(',');

							if (line == -1)
								writer.Write("Time (ms)," + inChData.ISOcode);
							else if (line < inChData.Data.Length)
							{
								// EqualTime needs the same length and both end times within
								// 0.0005.
								if (!EqualTime(inChData.Data.Length,inChData.t0,inChData.t1,
											time_Ch.Length,time_Ch[0],time_Ch[time_Ch.Length-1]))
								{
									time_Ch = time_Chs[ii = 0];
									while (!EqualTime(inChData.Data.Length,inChData.t0,inChData.t1,
											time_Ch.Length,time_Ch[0],time_Ch[time_Ch.Length-1]))
									{
										if (++ii >= time_Chs.Count)
											break;
										time_Ch = time_Chs[ii];
									}
								}
								writer.Write(time_Ch[line] + ",");
								writer.Write(inChData.Data[line]);
							}
							else
								writer.Write(',');
						}
						writer.WriteLine();
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - writing to file: " + e.Message, "SaveChannelsCSV_Gen()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				Cursor.Current = Cursors.Default;
				progress.Close();
				return false;
			}
			Cursor.Current = Cursors.Default;
			if (progress != null)
				progress.Close();
			AppForm.Status("CSV file saved");
			return true;
		}

		//--------------------------------
		// DTS CSV file saver
		//--------------------------------
		public bool SaveChannelsCSV_DTS(string fname, List<TreeNode> chkNodes)
		{
			// Writes a DTS CSV that ReadCSV_DTS can read back: header rows 1-23, then one row per
			// sample with time followed by every channel's value. All channels must have the same
			// length and sample rate, and the first channel's file supplies the time axis.
			Form1 AppForm = Form1.TheForm();
			Cursor.Current = Cursors.WaitCursor;
			CMsgDlg progress = new CMsgDlg().ShowProgress(AppForm, "Saving DTS CSV to " + fname + "...", "CSV Export", "Cancel");

			try
			{
				// Open file and write CSV file
				using (System.IO.StreamWriter outFile = new System.IO.StreamWriter(fname))
				{
					long expLen, fileLen;
					CFileData.CChData	inChData;

					// A mismatch throws before any row is written, and the catch reports it as an
					// error message.
					inChData = (CFileData.CChData)chkNodes[0].Tag;
					expLen = inChData.DataLen;
					long sRate = inChData.SampleRate;
					foreach (TreeNode node in chkNodes)
					{
						inChData = (CFileData.CChData)node.Tag;
						if (inChData.DataLen != expLen || inChData.SampleRate != sRate)
							throw new Exception("Dissimilar data lengths/sample rates. Each data channel must be the same length and sample rate for this file type. Try saving as an H5 or CSV file, or save same type channels to separate files.");
					}

					string tstr = "";
					// Header rows are written in this fixed order. Rows without per-channel data
					// are padded with one comma per channel, so with 2 channels "User Comment"
					// becomes "User Comment,,".
					for (int iLine=1; iLine < 24; iLine++)
					{
						switch(iLine)
						{
							case 1:
								tstr = "Headers";
								outFile.WriteLine(tstr.PadRight(tstr.Length + chkNodes.Count, ','));
								break;
							case 2:
								tstr = "Test Date";
								foreach (TreeNode node in chkNodes)
								{
									CFileData inFile = (CFileData)node.Parent.Tag;
									// TestTime is split at the first space (or the 'T' of an ISO
									// time stamp) into date and time. An empty TestTime gives an
									// empty date.
									tstr += string.Format(",{0}",inFile.TestTime.Split(new[] {' ', 'T'})[0]); 
								}
								outFile.WriteLine(tstr);
								break;
							case 3:
								tstr = "Test Time";
								foreach (TreeNode node in chkNodes)
								{
									CFileData inFile = (CFileData)node.Parent.Tag;
									// A TestTime with neither a space nor a 'T' throws here.
									tstr += string.Format(",{0}",(inFile.TestTime != "")?inFile.TestTime.Split(new[] {' ', 'T'})[1]:""); 
								}
								outFile.WriteLine(tstr);
								break;
							case 4:
								tstr = "Test ID";
								foreach (TreeNode node in chkNodes)
								{
									CFileData inFile = (CFileData)node.Parent.Tag;
									tstr += string.Format(",{0}",inFile.TestID); 
								}
								outFile.WriteLine(tstr);
								break;
							case 5:
								tstr = "Test Description";
								foreach (TreeNode node in chkNodes)
								{
									CFileData inFile = (CFileData)node.Parent.Tag;
									tstr += string.Format(",{0}",inFile.TestDesc); 
								}
								outFile.WriteLine(tstr);
								break;
							case 6:
								tstr = "Sample Rate (Hz)";
								foreach (TreeNode node in chkNodes)
								{
									inChData = (CFileData.CChData)node.Tag;
									tstr += string.Format(",{0}", inChData.SampleRate);
								}
								outFile.WriteLine(tstr);
								break;
							case 7:
								tstr = "Hardware AA Filter (-3dB)";
								foreach (TreeNode node in chkNodes)
								{
									inChData = (CFileData.CChData)node.Tag;
									tstr += string.Format(",{0}", inChData.HWFilter);
								}
								outFile.WriteLine(tstr);
								break;
							case 8:
								tstr = "Data Channel Number";
								int chNo = 1;
								foreach (TreeNode node in chkNodes)
									tstr += string.Format(",{0}", chNo++);
								outFile.WriteLine(tstr);
								break;
							case 9:
								tstr = "ISO Channel Code";
								foreach (TreeNode node in chkNodes)
								{
									inChData = (CFileData.CChData)node.Tag;
									tstr += string.Format(",{0}", inChData.ISOcode);
								}
								outFile.WriteLine(tstr);
								break;
							case 10:
								tstr = "Channel Description";
								foreach (TreeNode node in chkNodes)
								{
									inChData = (CFileData.CChData)node.Tag;
									tstr += string.Format(",{0}", inChData.Descr);
								}
								outFile.WriteLine(tstr);
								break;
							case 11:
								tstr = "Channel Location";
								foreach (TreeNode node in chkNodes)
									tstr += string.Format(",NONE");
								outFile.WriteLine(tstr);
								break;
							case 12:
								tstr = "Sensor S/N";
								foreach (TreeNode node in chkNodes)
								{
									inChData = (CFileData.CChData)node.Tag;
									tstr += string.Format(",{0}", inChData.SerNo);
								}
								outFile.WriteLine(tstr);
								break;
							case 13:
								tstr = "Software Filter (SAE Class)";
								foreach (TreeNode node in chkNodes)
								{
									inChData = (CFileData.CChData)node.Tag;
									tstr += string.Format(",{0}", inChData.CFC);
								}
								outFile.WriteLine(tstr);
								break;
							case 14:
								tstr = "Software Filter (-3db)";
								foreach (TreeNode node in chkNodes)
									tstr += string.Format(",NONE");
								outFile.WriteLine(tstr);
								break;
							case 15:
								tstr = "Engineering Unit";
								foreach (TreeNode node in chkNodes)
								{
									inChData = (CFileData.CChData)node.Tag;
									tstr += string.Format(",{0}", inChData.Unit);
								}
								outFile.WriteLine(tstr); 
								break;
							case 16:
								tstr = "User Comment";
								outFile.WriteLine(tstr.PadRight(tstr.Length + chkNodes.Count, ','));
								break;
							case 17:
								tstr = "Number of Pre-Zero Data Pts";
								outFile.WriteLine(tstr.PadRight(tstr.Length + chkNodes.Count, ','));
								break;
							case 18:
								tstr = "Number of Post-Zero Data Pts";
								outFile.WriteLine(tstr.PadRight(tstr.Length + chkNodes.Count, ','));
								break;
							case 19:
								tstr = "Data Zero (CNTS)";
								outFile.WriteLine(tstr.PadRight(tstr.Length + chkNodes.Count, ','));
								break;
							case 20:
								tstr = "Scale Factor (EU/CNT)";
								foreach (TreeNode node in chkNodes)
								{
									inChData = (CFileData.CChData)node.Tag;
									tstr += string.Format(",{0}", inChData.ScaleFactor);
								}
								outFile.WriteLine(tstr); 
								break;
							case 21:
								tstr = "Scale Factor (mV/CNT)";
								outFile.WriteLine(tstr.PadRight(tstr.Length + chkNodes.Count, ','));
								break;
							case 22:
								tstr = "Data Starts Here";
								outFile.WriteLine(tstr.PadRight(tstr.Length + chkNodes.Count, ','));
								break;
							case 23:
								tstr = "Time";
								int chIdx = 0;
								foreach (TreeNode node in chkNodes)
								{
									inChData = (CFileData.CChData)node.Tag;
									// These labels count channels from 0, while the "Data Channel
									// Number" row counts from 1.
									tstr += string.Format(",Chan {0}:{1}", chIdx++, inChData.SerNo);
								}
								outFile.WriteLine(tstr);
								break;
						}
					}

					// Data starts here!
					//--------------------------------
					CFileData srcFile = (CFileData)chkNodes[0].Parent.Tag;
					// The first channel's length sets the row count; the check above makes it the
					// same for every channel.
					inChData	 = (CFileData.CChData)chkNodes[0].Tag;
					fileLen = inChData.DataLen;

					// The axis comes from the first channel's file, or is computed when that
					// file's TimeCh does not match.
					double[] time = TimeData(srcFile.TimeCh, inChData.t0, inChData.t1, inChData.DataLen);
					// Characters 12-14 equal to "FR0" mark frequency data, such as the codes
					// written by SaveChannelsCSV_Bode, and the x values are then written as they
					// are; otherwise ms are written as seconds. The ISO code must have at least 15
					// characters.
					bool impulse = (inChData.ISOcode.Substring(12,3) == "FR0");

					// Find data for all the channels
					foreach (TreeNode node in chkNodes)
					{
						inChData = (CFileData.CChData)node.Tag;
						inChData.Data = ChData(node);
						// A return inside the try still runs the finally, which closes the
						// progress dialog and resets the cursor.
						if (inChData.Data == null)
							return false;
					}

					// Write out the data
					for (int line = 0; line < fileLen; line++)
					{
						if(progress.Result((double)line / (double)fileLen, "") == "Cancel")
							return false;

						if (impulse)
							tstr = string.Format("{0}",time[line]);
						else
							tstr = string.Format("{0}",time[line]/1000);

						foreach (TreeNode node in chkNodes)
						{
							inChData = (CFileData.CChData)node.Tag;
							tstr += string.Format(",{0}", inChData.Data[line]);
						}
						outFile.WriteLine(tstr);
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - writing to file: " + e.Message, "SaveChannelsCSV_DTS()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				AppForm.Status("Error - writing to file");
				return false;
			}
			finally
			{
				Cursor.Current = Cursors.Default;
				if (progress != null)
					progress.Close();
			}
			AppForm.Status("DTS CSV file saved");
			return true;
		}

		//--------------------------------
		// BODE CSV file saver
		//--------------------------------
		public bool SaveChannelsCSV_Bode(string fname, List<TreeNode> chkNodes)
		{
			// Writes three header rows, then one row per selected channel: the channel description
			// parsed as an integer frequency, the peak of the whole channel in dB, and the peak of
			// its second quarter in dB.
			Form1 AppForm = Form1.TheForm();
			Cursor.Current = Cursors.WaitCursor;
			CMsgDlg progress = new CMsgDlg().ShowProgress(AppForm, "Saving BODE CSV to " + fname + "...", "CSV Export", "Cancel");

			try
			{
				// Open file and write CSV file
				using (System.IO.StreamWriter outFile = new System.IO.StreamWriter(fname))
				{
					int cfc = ((CFileData.CChData)chkNodes[0].Tag).CFC;
					string s = CFilter.CFCtoISO(cfc);
					// The first channel's CFC labels both columns, and CFilter.CFCtoISO supplies
					// the final ISO character.
					outFile.WriteLine("ISO code,00BODEMX0000FR0" + s + ",00BODENX0000FR0" + s);
					outFile.WriteLine("CFC,CFC" + cfc + ",CFC" + cfc);
					outFile.WriteLine("Freq (Hz),Max CFC" + cfc + ",NextMax CFC" + cfc);
					int count = 0;
					foreach (TreeNode node in chkNodes)
					{
						if((progress.Result((double)(++count) / (double)chkNodes.Count, "") == "Cancel"))
						{
							Cursor.Current = Cursors.Default;
							progress.Close();
							return false;
						}
						
						CFileData.CChData	inChData = (CFileData.CChData)node.Tag;
						inChData.Data = ChData(node);
						if (inChData.Data == null)
						{
							Cursor.Current = Cursors.Default;
							progress.Close();
							return false;
						}
						// 20*log10 of the maximum, so a maximum of 10 gives 20 dB; a negative
						// maximum gives NaN, which is written as -100.
						double dMax = 20 * Math.Log10(inChData.Data.Max());
						if (double.IsNaN(dMax))
							dMax = -100;
						// The second peak is taken from index Length/4 up to, but not including,
						// Length/2; with 100 points that is indexes 25 to 49.
						int     x1  = inChData.Data.Length/4;
						double  dNextMax  = inChData.Data[x1];
						for (int xp = x1+1; xp < inChData.Data.Length/2; xp++)
							if (inChData.Data[xp] > dNextMax)
								dNextMax = inChData.Data[xp];
						dNextMax = 20 * Math.Log10(dNextMax);
						if (double.IsNaN(dNextMax))
							dNextMax = -100;
						outFile.WriteLine(string.Format("{0},{1},{2}", inChData.Descr.ToInt(), dMax, dNextMax));
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - writing to file: " + e.Message, "SaveChannelsCSV_Bode()", MessageBoxButtons.OK, MessageBoxIcon.Error);
				if (progress != null)
					progress.Close();
				return false;
			}
			Cursor.Current = Cursors.Default;
			if (progress != null)
				progress.Close();
			AppForm.Status("CSV file saved");
			return true;
		}

		//========================================
		// Validate/Build an ISO code
		//========================================
		string BuildISOcode(string ISOcode, string ChDescr, string Unit, string TestDesc="", string atd="")
		{
			// Completes a 16-character ISO code: each field that is still zeros is filled from the
			// description words, the unit or the file name, and fields already set are kept. The
			// dummy field at 10-11 is always rewritten from ATDtoISO on TestDesc plus atd; when
			// that text names no known dummy, the field keeps the padded input's value, with "DM"
			// becoming "WA". A zero sensor field is set from the unit, or failing that from
			// description words.
			string ISO;

			// From the rest of the description string
			string chDescU = ChDescr.ToUpper().Trim();
			// The description is upper-cased and split into words on spaces, dashes, commas and
			// parentheses, so "Head-Accel (X)" gives HEAD, ACCEL, X.
			string[] desc = chDescU.Split(new [] { ' ', '-', ',', '(', ')' }, StringSplitOptions.RemoveEmptyEntries);

			// Remove any question marks and pad to 16 chars
			ISO = ISOcode.ToUpper().Replace('?', '0');
			// '?' and spaces become '0', and the code is padded to 16 characters, so "11head??"
			// becomes "11HEAD0000000000". Longer input is not cut.
			ISO = ISO.Replace(' ', '0');
			ISO = ISO.PadRight(16, '0');
			string newISO = (string)ISO.Clone();

			// ---- Test type -----
			string str1 = "";
			// Only the word DRIVER changes the first two characters, to "01".
			if (newISO.Substring(0, 2) == "00")
			{
				// Sled?
				foreach (string chDesc in desc)
				{
					if (chDesc == "DRIVER")
					{
						str1 = "01";
						break;
					}
				}

				if (str1 != "")
					newISO = newISO.ReplaceAt(0, str1);
			}

			// ---- Location ----
			if (newISO.Substring(2, 4) == "0000")
			{	// Try to parse the location out of the string
				str1 = "";
				// The last matching word wins, except that BELT, LAP, CROTCH and BACK combine with
				// the match before them: "SEAT BELT" gives SEBE and "LAP BELT" gives LAPB.
				foreach (string chDesc in desc)
				{
					switch (chDesc)
					{
						case "HEAD":	str1="HEAD"; break;
						case "NECK":	str1="NECK"; break;
						case "CESP":			
						case "CERVICAL":str1="CESP"; break;
						case "SHOULDER":str1="SHLD"; break;
						case "THORAX":
						case "CHEST":
						case "CHST":	str1="CHST"; break;
						case "LUSP":			
						case "LUMBAR":	str1="LUSP"; break;
						case "SACR":			
						case "PELV":
						case "PELVIS":	str1="PELV"; break;
						case "FEMUR":	
						case "FEMR":	str1="FEMR"; break;
						case "TIBI":	
						case "TIBIA":	str1="TIBI"; break;
						case "SEAT":	str1="SEAT"; break;
						case "BELT":	if (str1 == "SEAT") str1="SEBE";
										else if (str1 == "LAP0") str1="LAPB";
										else if (str1 == "CROT") str1="CROB";
										else if (str1 == "FRAME") str1="SEFR";
										else if (str1 == "TRACK") str1="SETR";
										else str1="BELT";
										break;
						case "LAP":		if  (str1 == "BELT") str1="LAPB";
										else str1="LAP0";
										break;
						case "CROTCH":	if  (str1 == "BELT") str1="CROB";
										else str1="CROT";
										break;
						case "PRETENSIONER":	str1="PRET"; break;
						case "BACK":	if (str1 == "SEAT") str1="SEBA";
										else str1="BACK";
										break;
						case "DASHBOARD":str1="DASB"; break;
						case "FLOOR":	str1="FLOR"; break;
						case "PLATFORM":str1="PLAT"; break;
						case "STRAIN":	str1="STRN"; break;
					}
				}

				// With no known word, the first four characters of the description are used,
				// skipping spaces, quotes, parentheses and dashes; "L-Arm" gives "LARM".
				if (str1 == "")
				{
					foreach (char ch in chDescU)
					{
						switch(ch)
						{
							case ' ': case '"': case '(': case ')': case '-':
								continue;
						}
						str1 += ch;
						if (str1.Length == 4)
							break;
					}
				}

				if (str1 != "")
					newISO = newISO.ReplaceAt(2, str1);
			}

			// ---- L1, L2 ----
			for (int ilevel = 6; ilevel <= 8; ilevel += 2)
			{
				// The L1 field (6-7) is filled first, then L2 (8-9). A word already placed in
				// either field is not reused, so "LEFT UPPER" gives LE then UP. The L2 pass runs
				// only when the L1 pass met a location word.
				str1 = "";

				// Check if we need to update this string
				if (newISO.Substring(ilevel, 2) == "00")
				{
					foreach (string chDesc in desc)
					{
						switch(chDesc)
						{
						  case "LEFT":
						  case "LE":
						  case "L":		str1 = "LE"; break;

						  case "RIGHT":
						  case "RI":
						  case "R":		str1 = "RI"; break;

						  case "UP":
						  // UP and LO are skipped for CESP01 and CESP07, where the modifier is
						  // already given.
						  case "UPPER":	if (newISO.Substring(2,6) != "CESP01") str1 = "UP"; break;

						  case "LO":
						  case "LOWER":
						  case "LWR":	if (newISO.Substring(2,6) != "CESP07") str1 = "LO"; break;
						  
						  case "FRONT": str1 = "FR"; break;
						  case "MIDDLE":str1 = "MI"; break;
						  case "REAR":	str1 = "RE"; break;
						  case "TOP":	str1 = "TP"; break;
						  case "BOTTOM":str1 = "BO"; break;
						  case "INNER": str1 = "IN"; break;
						  case "OUTER": str1 = "OU"; break;
						  case "VERTICAL": str1 = "VL"; break;
						  case "HORIZONTAL": str1 = "HL"; break;
						}
						if (str1 != "" && newISO.Substring(6,2) != str1 && newISO.Substring(8,2) != str1)
						{
							newISO = newISO.ReplaceAt(ilevel, str1);
							break;
						}
					}
				}

				// We only need to check L1 (prevent L2 check if not found)
				if (str1 == "")
					break;
			}

			// ---- ATD code ----
			newISO = newISO.ReplaceAt(10, ATDtoISO(TestDesc + " " + atd, ISO));

			// ---- Units - Signal type ----
			if (newISO.Substring(12,2) == "00")
				newISO = newISO.ReplaceAt(12, UnitsToISO(Unit));

			// ---- Sensor Type ----
			// Try to find a match here
			if (newISO.Substring(12, 2) == "00")
			{
				// Each description word is tried as a sensor code, and the first one that does not
				// map to "00" is used.
				str1 = "";
				foreach (string chDesc in desc)
				{
					if ((str1 = SensorToISO(chDesc))!="00")
					{
						newISO = newISO.ReplaceAt(12, str1);
						break;
					}
				}
			}

			// ---- Axis ----
			if (newISO.Substring(14,1) == "0")
			{
				// The axis comes from a word equal to the sensor letter or code plus X, Y or Z, or
				// a bare X, Y or Z; RES or RESULTANT gives R. With sensor "AC", "AX", "ACX" and
				// "X" all give X.
				str1 = "";
				string sigtype = newISO.Substring(12,1);
				string sigtype2 = newISO.Substring(12,2);
				string[] XYZ = { "X", "Y", "Z" };
				foreach (string chDesc in desc)
				{
					foreach (string ch in XYZ)
					{
						if (chDesc == sigtype + ch || chDesc == sigtype2 + ch || chDesc == ch)
						{
							str1 = ch;
							break;
						}

						if (chDesc == "RESULTANT" || chDesc == "RES")
						{
							str1 = "R";
							break;
						}
					}
					if (str1 != "")
					{
						newISO = newISO.ReplaceAt(14, str1);
						break;
					}
				}
			}

			// Update the CFC is filtered - if filtered data name exists
			if (FName != null)
			{
				// A file name containing "_UNFILTERED" forces the CFC character to 0. "_FILTERED"
				// fills it from the standard CFC only when it is still 0.
				if(FName.ToUpper().Contains("_UNFILTERED"))
					newISO = newISO.ReplaceAt(15, "0");
				else if (FName.ToUpper().Contains("_FILTERED"))
					if (newISO.Substring(15, 1) == "0")
						newISO = newISO.ReplaceAt(15, CFilter.CFCtoISO(CFilter.StdCFC(newISO)));
			}

			return newISO;
		}

		//========================================
		// Construct a description from an ISO string
		//========================================
		public string BuildDescr(string ISOcode)
		{
			// Builds a readable name from the code: location, then modifiers, dummy name, sensor
			// code and axis. "00HEAD000000ACX0" gives "Head-None-ACX", because dummy code "00"
			// maps to "None".
			string newDesc = "";
			string sub;

			// Build the location description
			sub = ISOcode.Substring(2,4);
			switch (sub)
			{
				case "CESP": newDesc += "Cervical Spine"; break;
				case "THSP": newDesc += "Thoracic Spine"; break;
				case "CHST": newDesc += "Chest"; break;
				case "LUSP": newDesc += "Lumbar Spine"; break;
				case "PELV": newDesc += "Pelvis"; break;
				case "FEAC": newDesc += "Femur to Acetabulum"; break;
				case "FEMR": newDesc += "Femur"; break;
				case "TIBI": newDesc += "Tibia"; break;
				case "PLAT": newDesc += "Platform"; break;
				case "SEBE": newDesc += "Seat Belt"; break;
				case "SEPN": newDesc += "Seat Pan"; break;
				// Unknown locations are shown with only the first letter kept upper-case, so
				// "ABCD" becomes "Abcd".
				default: newDesc += sub[0] + sub.Substring(1).ToLower(); break;
			}

			// Location modifiers
			for (int ilevel = 6; ilevel < 9; ilevel += 2)
			{
				// Unknown non-zero modifiers are appended as their raw two letters.
				sub = ISOcode.Substring(ilevel,2);
				switch (sub)
				{
				  case "LE": newDesc += "-Left"; break;
				  case "RI": newDesc += "-Right"; break;
				  case "UP": newDesc += "-Upper"; break;
				  case "LO": newDesc += "-Lower"; break;
				  case "FR": newDesc += "-Front"; break;
				  case "RE": newDesc += "-Rear"; break;
				  case "MI": newDesc += "-Middle"; break;
				  case "TP": newDesc += "-Top"; break;
				  case "BO": newDesc += "-Bottom"; break;
				  case "IN": newDesc += "-Inner"; break;
				  case "OU": newDesc += "-Outer"; break;
				  default:
					if (sub != "00")
						newDesc += '-' + sub;
					break;
				}
			}

			// ATD type
			sub = ATDtoStr(ISOcode, newDesc);
			// ATDtoStr returns "" only for codes shorter than 12 characters, so "-None" is
			// appended for a zero dummy field.
			if (sub!="")
				newDesc += '-' + sub;

			// Sensor Type
			sub = ISOcode.Substring(12,2);
			if (sub!="00")
				newDesc += '-' + sub;

			// Axis
			sub = ISOcode.Substring(14,1);
			if (sub!="0")
				newDesc += sub;

			// all done
			return newDesc;
		}

		//========================================
		// Convert a units string to a channel type
		//========================================
		public static string UnitsToISO(string unit)
		{
			// Case-insensitive lookup of unit text; unknown units give "00", which callers treat
			// as "not set".
			switch (unit.ToUpper())
			{
				case "G": case "GS": case "G'S": return "AC";
				case "N": case "LBF": case "POUND FORCE": case "POUNDS": return "FO";
				case "NM": case "N-M": case "IN-LBS": case "INCH POUNDS": return "MO"; 
				case "MM": case "MILLIMETERS": case "CM": case "CENTIMETERS": case "M": case "METERS":
				case "IN": case "INCHES":
					return "DS"; 
				case "M/S": case "M/SEC": case "METERS/SEC": case "IN/S": case "IN/SEC": 
				case "INCHES/SEC": case "INCHES/S": case "FT/S": case "FT/SEC": case "FEET/SEC": case "FEET/S":
					return "VE";
				case "DEG/S": case "DEGS/S": case "DEG/SEC": case "DEGREES/SEC": return "AV";
				case "MV": case "MILLIVOLTS": case "V": case "VOLTS": return "VO";
				case "DEG": case "DEGS": case "DEGREES": return "AN"; 
				case "MICROSTRAIN": return "ST"; 
			}
			return "00";
		}

		//========================================
		// Convert a sensor description to its character value
		//========================================
		public static string SensorToISO(string str)
		{
			// Maps sensor words such as FX or AZ to their two-letter code. Other known codes are
			// returned in the caller's casing, and unknown words give "00".
			switch (str.ToUpper())
			{
				case "AC": case "AX": case "AY": case "AZ":		return "AC";
				case "FO": case "FX": case "FY": case "FZ":		return "FO";
				case "MO": case "MX": case "MY": case "MZ":		return "MO"; 
				case "DS": case "VE": case "AV": case "VO":  case "AN":  case "ST":
					return str; 
			}
			return "00";
		}

		//========================================
		// Convert an ISO Channel Type to a Units string
		//========================================
		public static string ISOtoUnits(string ISOcode)
		{
			// Only acceleration, force, moment and angle codes have a default unit; others give
			// "". The code must have at least 14 characters.
			switch (ISOcode.Substring(12,2))
			{
				case "AC": return "g"; 
				case "FO": return "N"; 
				case "MO": return "Nm"; 
				case "AN": return "degs"; 
			}
			return "";
		}

		//========================================
		// Convert an ISO ATD code to a string
		//========================================
		public static string ATDtoStr(string ISOcode, string Desc=null)
		{
			// A description of 5th, 50th or 95th, in any case, is returned unchanged before the
			// code is consulted.
			if (Desc != null)
			{
				switch (Desc.ToUpper())
				{
					case "5TH":		case "50TH":	case "95TH":   return Desc;
				}
			}
			// Codes shorter than 12 characters select the null case and give "".
			string type = (ISOcode != null && ISOcode.Length >= 12)?ISOcode.Substring(10,2):null;
			switch (type)
			{
				case "HF":  return "5th"; 
				case "H3":  return "50th"; 
				case "HM":  return "95th"; 
				case "H2":  return "Hybrid II 50th"; 
				case "Y1":  return "Crabi-6mo"; 
				case "Y2":  return "Crabi-12mo"; 
				case "Y3":  return "Crabi-18mo"; 
				case "E1":  return "EuroSid-1"; 
				case "E2":  return "EuroSid-2"; 
				case "ER":  return "EuroSidII-RE"; 
				case "SI":  return "Sid(US)"; 
				case "S2":  return "Sid-IIs"; 
				case "SH":  return "SIDH3"; 
				case "A3":  return "Airbag 3yr"; 
				case "Y4":  return "Child-3yr"; 
				case "Y5":  return "Child-6yr"; 
				case "Q1":  return "TNO-Q10"; 
				case "Q3":  return "TNO-Q3"; 
				case "Q6":  return "TNO-Q6"; 
				case "P2":  return "TNO-P 1.5yr"; 
				case "P1":  return "TNO-P 9mo"; 
				case "P3":  return "TNO-P 3yr"; 
				case "P4":  return "TNO-P 6yr"; 
				case "P5":  return "TNO-P 10yr"; 
				case "P0":  return "Newborn"; 
				case "Y9":  return "Cami-6mo"; 
				case "Y8":  return "Cami-3mo"; 
				case "WA":
				case "DM":  return "WIAMAN"; 
				case "WS":  return "WORLDSID"; 
				case "BR":  return "BioRid"; 
				case "BS":  return "BioSid"; 
				case "Y6":  return "H3-3yr"; 
				case "Y7":  return "H3-6yr"; 
				case "MD":  return "Motorcycle dummy"; 
				case "PE":  return "Pedestrian"; 
				case "T1":  return "TNO-10"; 
				case "TH":  return "THOR"; 
				case "00": return "None";
				case null: return "";
			}
			// An unknown dummy code is returned as its two raw letters.
			return ISOcode.Substring(10,2);
		}

		/// <summary>
		/// Inverse of ATDtoStr: dummy names, upper-cased, in hyphenated or spaced spellings map to
		/// codes. Otherwise the existing code's characters 10-11 are kept, with "DM" changed to
		/// "WA", and "00" is returned when there is no usable code.
		/// </summary>
		public static string ATDtoISO(string Desc, string ISOcode=null)
		{
			if (Desc != null)
			{
				switch (Desc.ToUpper())
				{
					case "H3 SMALL ADULT FEMALE": case "5TH":	return "HF";
					case "H3 MIDSIZE ADULT MALE": case "50TH":	return "H3";
					case "H3 LARGE ADULT MALE": case "95TH":	return "HM";
					case "HYBRID II 50TH":		return "H2";
					case "CRABI-6MO": case "CRABI 6 MO":		return "Y1";
					case "CRABI-12MO": case "CRABI 12 MO":		return "Y2";
					case "CRABI-18MO": case "CRABI 18 MO":		return "Y3";
					case "EUROSID-1":			return "E1";
					case "EUROSID-2":			return "E2";
					case "EUROSIDII-RE":		return "ER";
					case "SID(US)":				return "SI";
					case "SID-IIS": case "SID IIS":				return "S2";
					case "SIDH3":				return "SH";
					case "AIRBAG 3YR": case "AIRBAGDUMMY 3 YR OLD":		return "A3";
					case "CHILD-3YR": case "CHILD 3 YR":		return "Y4";
					case "CHILD-6YR": case "CHILD 6 YR":		return "Y5";
					case "TNO-Q10": case "TNO Q10":		return "Q1";
					case "TNO-Q3": case "TNO Q3":		return "Q3";
					case "TNO-Q6": case "TNO Q6":		return "Q6";
					case "TNO-P 1.5YR": case "TNO P 1 1/2 YR":	return "P2";
					case "TNO-P 9MO":	case "TNO P 3/4 YR":	return "P1";
					case "TNO-P 3YR":	case "TNO P 3 YR":		return "P3";
					case "TNO-P 6YR":	case "TNO P 6 YR":		return "P4";
					case "TNO-P 10YR":	case "TNO P 10 YR":		return "P5";
					case "NEWBORN":				return "P0";
					case "CAMI-6MO": case "CAMI 6 MO":			return "Y9";
					case "CAMI-3MO": case "CAMI 3 MO":			return "Y8";
					case "WIAMAN": return "WA";
					case "WORLDSID":			return "WS";
					case "BIORID":				return "BR";
					case "BIOSID":				return "BS";
					case "H3-3YR":	case "H3 3 YR":				return "Y6";
					case "H3-6YR":	case "H3 6 YR":				return "Y7";
					case "MOTORCYCLE DUMMY":	return "MD";
					case "PEDESTRIAN":			return "PE";
					case "TNO-10":				return "T1";
					case "THOR":				return "TH";
				}
			}
			if (ISOcode != null && ISOcode.Length >= 12)
			{
				string atd = ISOcode.Substring(10, 2);
				if (atd == "DM")		// conv old EUBuck->WIAMAN
					atd = "WA";
				return(atd);
			}

			return "00";
		}

		public static string ISOSubCode(string strCode, string ISOcode)
		{
			// Returns the named field of the code. A code too short for that field throws inside,
			// and the catch returns ""; an unknown field name also gives "".
			if (ISOcode == null)
				return "";
			try
			{
				switch (strCode)
				{
					case "TEST": return ISOcode.Substring(0, 1);
					case "POS": return ISOcode.Substring(1, 1);
					case "ANAT": return ISOcode.Substring(2, 4);
					case "L1": return ISOcode.Substring(6, 2);
					case "L2": return ISOcode.Substring(8, 2);
					case "ATD": return ISOcode.Substring(10, 2);
					case "SEN": return ISOcode.Substring(12, 2);
                    case "AXIS": return ISOcode.Substring(14, 1);
					case "ANATSEN": return ISOcode.Substring(2, 4) + ISOcode.Substring(12, 2);
					case "SENAXIS": return ISOcode.Substring(12, 3);
					case "CFC": return ISOcode.Substring(15, 1);
				}
			}
			catch
			{
				return "";
			}
			return "";
		}

		public static bool IsAccCh(string ISOcode)
		{
			// True only when characters 12-13 are "AC".
			string sen = ISOSubCode("SEN",ISOcode);
			return (sen=="AC");
		}

		//====================================
		// Calculate/Lookup time channel data
		//====================================
		static bool EqualTime(long len1,double t1_0, double t1_1, long len2,double t2_0, double t2_1)
		{
			// Two channels share a time axis when their lengths are equal and both end times
			// differ by at most 0.0005 (ms as the readers store them).
			const double dblTimeTol = 0.0005;

			return (len1 == len2) && Math.Abs(t1_0 - t2_0) <= dblTimeTol && Math.Abs(t1_1 - t2_1) <= dblTimeTol;
		}

		//-----------------------------------
		//-----------------------------------
		public static double[] TimeData(double[] timeData, double t0, double t1, long len)
		{
			// Returns the given array when it already matches len, t0 and t1 within the tolerance;
			// otherwise returns a new, evenly spaced axis.
			const double dblTimeTol = 0.0005;

			// Make sure we have data for this file
			if (timeData==null || timeData.Length != len || Math.Abs(t0 - timeData[0]) > dblTimeTol ||
										Math.Abs(t1 - timeData[timeData.Length-1]) > dblTimeTol)
				timeData = CalcTimeData(t0, t1, len);

			return(timeData);
		}
		private static double[] CalcTimeData(double t0, double t1, long dataLen)
		{
			// Equal start and end times give null; callers must handle a null axis.
			if (t0 == t1)
				return(null);

			try
			{
				double[] timeData = new double[dataLen];

				// The step is added repeatedly, so t0 0, t1 10 and length 11 give 0,1,...,10, and
				// the last entry can differ from t1 by rounding.
				double dT = (t1 - t0) / ((double)dataLen - 1);
				double dV = timeData[0] = t0;
				for (int i = 1; i < dataLen; i++)
					dV = timeData[i] = dV + dT;
				return(timeData);
			}
			catch (Exception e)
			{
				MessageBox.Show("Error - " + e.Message, "CalcTimeData()", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			return(null);
		}
	}
}
