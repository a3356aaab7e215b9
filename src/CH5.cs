/*
 * Reads and writes HDF5 test files in which each channel is a subgroup under "/Datasets", holding
 * one sample data set plus string attributes. ReadH5 gathers every channel's attributes into one
 * CFileData and appends it to CFileData.FData. ReadH5DataCh later reopens the file to fetch a
 * scaled slice of one channel's samples. SaveChannelsH5 writes checked channels back out as 16-bit
 * raw values with a scale factor, using attribute names that ReadH5 reads. H5GetAttr and
 * H5WriteAttr handle every attribute as a fixed-length ASCII string, and every method opens and
 * closes the file on its own, so no HDF5 handle lives between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using HDF5DotNet;
using Cursor = System.Windows.Forms.Cursor;

namespace ICalc
{
    /// <summary>
    /// Wraps the HDF5 library's lifetime: an instance must exist before any H5 call in this class
    /// is made.
    /// </summary>
    class CH5
    {
        public CH5()
        {
            // Initialises the HDF5 library; the finalizer below releases it when the instance is
            // collected.
            H5.Open();
        }
        ~CH5()
        {
            H5.Close();
        }

        /// <summary>
        /// Returns true after adding one CFileData with a slot per channel subgroup; on any
        /// exception it shows a message box, adds nothing and returns false.
        /// </summary>
        public bool ReadH5(string Fpath)
        {
            H5FileId FileId = null;
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                FileId = H5F.open(Fpath, H5F.OpenMode.ACC_RDONLY);
                //Get Channel Infomation
                string pathname = @"/Datasets";
                var groupId = H5G.open(FileId, pathname);
                // The child count of "/Datasets" fixes the channel count, and every InitParms
                // array is sized to it.
                long datacnt = H5G.getNumObjects(groupId);
                var InitPs = new CFileData.InitParms();
                InitPs.slistISO = new string[datacnt];
                InitPs.slistDes = new string[datacnt];
                InitPs.slistUnit = new string[datacnt];
                InitPs.slistSN = new string[datacnt];
                InitPs.slistSF = new string[datacnt];
                InitPs.slistSRate = new string[datacnt];
                InitPs.nlistDataLength = new long[datacnt];
                InitPs.dlistT0 = new double[datacnt];
                InitPs.dlistT1 = new double[datacnt];
                string pathname1, childgroupname;
                H5GroupId childgroupId;
                CFileData t = new CFileData();

                for (int i = 0; i < datacnt; i++)
                {
                    // Children are taken by name order; ReadH5DataCh uses the same order with
                    // channel - 1, so channel numbers stay aligned with these indices.
                    childgroupname = H5L.getNameByIndex(groupId, pathname, H5IndexType.NAME, H5IterationOrder.NATIVE, i);
                    pathname1 = pathname + "/" + childgroupname;
                    childgroupId = H5G.open(FileId, pathname1);

                    //1st Choice, UN-ISO REQ 6487 Channel Label:Optional, MME Style : channel Name (no parm) 
                    string CLO = H5GetAttr(childgroupId, pathname1, "Channel Label:Optional");
                    // Falls back to "Optional Modifier" when the standard label is absent; with
                    // neither, slistDes[i] stays null.
                    if (CLO == null)
                    { CLO = H5GetAttr(childgroupId, pathname1, "Optional Modifier"); }
                    if (CLO != null)
                    {
                        // E.g. label "Chest,Left," on group "001" gives "Chest Left (001)":
                        // trailing commas are trimmed, the rest become spaces, and colons are
                        // removed from the group name.
                        InitPs.slistDes[i] = (CLO.TrimEnd(new char[] { ',' })).Replace(',', ' ') + " (" + childgroupname.Replace(":", "") + ")";
                    }
                    InitPs.slistUnit[i] = H5GetAttr(childgroupId, pathname1, "Y Engineering Units");
                    InitPs.slistSRate[i] = H5GetAttr(childgroupId, pathname1, "sampleRate");
                    // The attribute written by SaveChannelsH5 as "sampleRate" wins over "Sampling
                    // Rate".
                    if (InitPs.slistSRate[i] == null)
                    { InitPs.slistSRate[i] = H5GetAttr(childgroupId, pathname1, "Sampling Rate"); }
                    InitPs.slistSN[i] = H5GetAttr(childgroupId, pathname1, "TI:Serial Number");
                    if (InitPs.slistSN[i] == null)
                    {
                        InitPs.slistSN[i] = H5GetAttr(childgroupId, pathname1, "Serial Number");
                    }
                    InitPs.slistISO[i] = H5GetAttr(childgroupId, pathname1, "Channel ISOcode");
                    if (InitPs.slistISO[i] == null)
                    {
                        CLO = H5GetAttr(childgroupId, pathname1, "Anthropomorphic Label");
                        if (CLO == null)
                        { CLO = H5GetAttr(childgroupId, pathname1, "Notes"); }
                        // Without an ISO code attribute, a code is built from the anatomy label
                        // (or the notes), wrapped between ten leading and four trailing zeros.
                        InitPs.slistISO[i] = "0000000000" + CFileData.ATDtoISO(CLO, null) + "0000";
                    }
                    // Convert turns a missing (null) attribute into 0 here and in the two time
                    // values below.
                    InitPs.nlistDataLength[i] = Convert.ToInt64(H5GetAttr(childgroupId, pathname1, "Data Count"));
                    InitPs.slistSF[i] = H5GetAttr(groupId, pathname1, "Scale Factor");
                    InitPs.dlistT0[i] = Convert.ToDouble(H5GetAttr(childgroupId, pathname1, "Begin Time"));
                    InitPs.dlistT1[i] = Convert.ToDouble(H5GetAttr(childgroupId, pathname1, "End Time"));
                    H5G.close(childgroupId);
                }
                // Test-level attributes are read from the first channel subgroup only.
                childgroupname = H5L.getNameByIndex(groupId, pathname, H5IndexType.NAME, H5IterationOrder.NATIVE, 0);
                pathname1 = pathname + "/" + childgroupname;
                childgroupId = H5G.open(FileId, pathname1);

                t.FName = Fpath;
                t.TestDesc = H5GetAttr(childgroupId, pathname1, "Comments");
                if (t.TestDesc != null)
                { t.TestDesc = t.TestDesc.Replace('\n', ' '); }
                t.TestID = H5GetAttr(childgroupId, pathname1, "Round");
                t.TestTime = H5GetAttr(childgroupId, pathname1, "Reference Time");
                t.nChs = (int)datacnt;
                H5G.close(childgroupId);
                H5G.close(groupId);
                H5F.close(FileId);
                // Cleared so that a failure in InitChannels or Add does not close the file a
                // second time in the catch.
                FileId = null;

                t.InitChannels(InitPs);
                CFileData.FData.Add(t);
            }
            catch (Exception Msg)
            {
                // Closing the file also closes any group left open in it.
                if (FileId != null) { H5F.close(FileId); }
                MessageBox.Show("Error - reading file: " + Msg.Message, "ReadH5()", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            Cursor.Current = Cursors.Default;
            return true;
        }

        /// <summary>
        /// Reads the whole integer data set of a 1-based channel, multiplies by its "Scale Factor"
        /// and returns datalen values from startindex; e.g. startindex 100, datalen 3, factor 0.5
        /// and raw 2,4,6 return 1,2,3. On failure it shows a message and returns null.
        /// </summary>
        public double[] ReadH5DataCh(string Fpath, int channel, long startindex, long datalen)
        {
            double[] data = null;
            H5FileId FileId = null;

            try
            {
                Cursor.Current = Cursors.WaitCursor;
                FileId = H5F.open(Fpath, H5F.OpenMode.ACC_RDONLY);
                //Get Channel Infomation
                string pathname = @"/Datasets";
                var groupId = H5G.open(FileId, pathname);
                // Same name-ordered indexing as ReadH5, so channel 1 is index 0.
                var childgroupname = H5L.getNameByIndex(groupId, pathname, H5IndexType.NAME, H5IterationOrder.NATIVE, channel - 1);
                string pathname1 = pathname + "/" + childgroupname;
                var childgroupId = H5G.open(FileId, pathname1);
                double factor = Convert.ToDouble(H5GetAttr(childgroupId, pathname1, "Scale Factor"));
                // The sample data set is taken as the first link, by name, inside the channel
                // subgroup.
                childgroupname = H5L.getNameByIndex(childgroupId, pathname1, H5IndexType.NAME, H5IterationOrder.NATIVE, 0);
                H5DataSetId dataId = H5D.open(childgroupId, childgroupname);
                H5DataSpaceId spaceId = H5D.getSpace(dataId);
                long datacnt = H5S.getSimpleExtentNPoints(spaceId);
                H5S.close(spaceId);
                int[] rawdata = new int[datacnt];
                // The full data set is loaded whatever the slice size; HDF5 converts the stored
                // type, such as the shorts written by SaveChannelsH5, to native int.
                H5D.read<int>(dataId, new H5DataTypeId(H5T.H5Type.NATIVE_INT), new H5Array<int>(rawdata));

                data = new double[datalen];
                long i = startindex;
                long j = 0;
                // Requires startindex + datalen to be at most the data set length; an index past
                // the end throws and returns null through the catch.
                while (j < datalen)
                {
                    data[j] = rawdata[i] * factor;
                    i++;
                    j++;
                }
                rawdata = null;
                H5D.close(dataId);
                H5G.close(childgroupId);
                H5G.close(groupId);
                H5F.close(FileId);
            }
            catch (Exception Msg)
            {
                // Closing the file also closes the group and dataset left open in it.
                if (FileId != null) { H5F.close(FileId); }
                MessageBox.Show("Error - reading file: " + Msg.Message
                                +"\nChannel = " + channel, "ReadH5DataCh()", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            Cursor.Current = Cursors.Default;
            return data;
        }

        /// <summary>
        /// Reads an attribute as raw bytes of its type's size and decodes them as ASCII without
        /// trimming. A missing or unreadable attribute returns null silently; other errors show a
        /// message and also return null.
        /// </summary>
        private string H5GetAttr(H5ObjectWithAttributes groupId, string groupName, string attributeName)
        {
            H5AttributeId attrId = null;
            H5DataTypeId attrType = null;
            try
            {
                attrId = H5A.openByName(groupId, groupName, attributeName);
                attrType = H5A.getType(attrId);
                int stringSize = H5T.getSize(attrType);
                Byte[] buffer = new Byte[stringSize];
                H5A.read(attrId, attrType, new H5Array<byte>(buffer));
                return System.Text.Encoding.ASCII.GetString(buffer);
            }
            catch (H5AopenByNameException) { }
            catch (H5AreadException) { }
            catch (Exception Msg)
            {
                MessageBox.Show("Error - reading attribute: " + Msg.Message,
                            "H5GetAttr()", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            finally
            {
                // The finally block runs on both the return and the catch paths, closing whichever
                // handles were opened.
                if(attrType != null) H5T.close(attrType);   //  Terminate access to the datatype
                if (attrId != null) H5A.close(attrId);      //  Terminate access to the attribute
            }
            return null;
        }

        // Write Channel Data to Dmis H5 file
        public bool SaveChannelsH5(string fname, List<TreeNode> chkNodes)
        {
            Form1 f = Form1.TheForm();
            Cursor.Current = Cursors.WaitCursor;
            var progress = new CMsgDlg().ShowProgress(f, "Saving H5 to " + fname + "...", "H5 Export", "Cancel");
            H5FileId fileId = null;

            try
            {
                fileId = H5F.create(fname, H5F.CreateMode.ACC_TRUNC);
                H5GroupId groupId = H5G.create(fileId, "/Datasets");
                int lc = 1;
                CFileData td;
                CFileData.CChData d;
                bool bLoadedHere;
                foreach (TreeNode n in chkNodes)
                {
                    // Progress is the fraction of nodes reached, e.g. the 3rd of 4 reports 0.75;
                    // lc is incremented after use.
                    if (progress.Result((double)lc++ / chkNodes.Count, "") == "Cancel")
                    {
                        H5G.close(groupId);
                        H5F.close(fileId);
                        Cursor.Current = Cursors.Default;
                        progress.Close();
                        f.Status("Cancelled");
                        return false;
                    }
                    // A checked node's parent carries the file data and the node itself the
                    // channel data.
                    td = (CFileData)n.Parent.Tag;
                    d = (CFileData.CChData)n.Tag;
                    // Channels whose data are not in memory are loaded just for the export, and
                    // bLoadedHere makes sure they are released again afterwards.
                    if (bLoadedHere = (d.Data == null))
                    {
                        // A channel whose data cannot be loaded ends the whole export.
                        if ((d.Data = CFileData.ChData(n)) == null)
                        {
                            H5G.close(groupId);
                            H5F.close(fileId);
                            Cursor.Current = Cursors.Default;
                            progress.Close();
                            return false;
                        }
                    }

                    //convert double Data to short (strain)
                    short[] cdata = new short[d.DataLen];
                    // A channel without a scale factor is stored with 1.
                    double.TryParse(d.ScaleFactor, out double sf);
                    // Also covers a failed parse, which yields 0, so the division below never
                    // divides by zero.
                    if (sf == 0) { sf = 1; }
                    for (int i = 0; i < d.DataLen; i++)
                    {
                        // E.g. 12.34 with sf 0.01 becomes 1234; 400 with sf 0.01 gives 40000,
                        // clamped to 32767. Stored value times sf restores the data.
                        double val = d.Data[i] / sf;
                        val = Math.Round(val, 0, MidpointRounding.AwayFromZero);
                        if (val < Int16.MinValue) { val = Int16.MinValue; }
                        else if (val > Int16.MaxValue) { val = Int16.MaxValue; }
                        cdata[i] = Convert.ToInt16(val);
                    }
                    // Releases only data loaded for this export, once converted.
                    if (bLoadedHere) { d.Data = null; }
                    // Named by three-digit channel number, e.g. 7 gives "007"; a second checked
                    // channel with the same number fails to create its group and ends the export
                    // through the catch.
                    var subgroupId = H5G.create(groupId, d.ch.ToString("000"));                      // Create Subgroup
                    var dataspaceId = H5S.create_simple(1, new long[] { cdata.Length });  // Create Dataspace
                    // Stored as 16-bit values; being the only link in the subgroup, it is the one
                    // ReadH5DataCh picks as first by name.
                    var datasetId = H5D.create(subgroupId, ": Strain_RawYData", H5T.H5Type.NATIVE_SHORT, dataspaceId);   // Create Dataset
                    H5D.write<short>(datasetId, new H5DataTypeId(H5T.H5Type.NATIVE_SHORT), new H5Array<short>(cdata));
                    H5D.close(datasetId);
                    H5S.close(dataspaceId);

                    H5WriteAttr(subgroupId, "Comments", td.TestDesc);
                    H5WriteAttr(subgroupId, "Round", td.TestID);
                    H5WriteAttr(subgroupId, "Description", d.ch.ToString("000"));
                    // Writes the "u" sortable format with the trailing Z replaced by a fractional
                    // part, e.g. "2001-02-03 04:05:06.00000000"; a TestTime that is no date
                    // writes an empty time.
                    H5WriteAttr(subgroupId, "Reference Time", DateTime.TryParse(td.TestTime, out DateTime refTime) ? refTime.ToString("u").Replace("Z", ".00000000") : "");
                    if (d.SerNo != null) { H5WriteAttr(subgroupId, "TI:Serial Number", d.SerNo); }
                    H5WriteAttr(subgroupId, "Data Count", d.DataLen.ToString());    // data Count
                    H5WriteAttr(subgroupId, "Reference Index", "2500");
                    H5WriteAttr(subgroupId, "X Description", "Time(ms)");
                    H5WriteAttr(subgroupId, "Y Description", d.Unit);
                    H5WriteAttr(subgroupId, "X Engineering Units", "ms");
                    H5WriteAttr(subgroupId, "Y Engineering Units", d.Unit);
                    H5WriteAttr(subgroupId, "Scale Factor", sf.ToString());
                    H5WriteAttr(subgroupId, "Scale Offset", "0");
                    H5WriteAttr(subgroupId, "Begin Time", d.t0.ToString());
                    H5WriteAttr(subgroupId, "End Time", d.t1.ToString());
                    // Divided by 1000, e.g. 10000 writes 10, while "sampleRate" below keeps the
                    // undivided rate.
                    H5WriteAttr(subgroupId, "Sampling Rate", (d.SampleRate / 1000).ToString());
                    string category;
                    // Units are matched case-insensitively; any other unit is written unchanged as
                    // its own category.
                    switch (d.Unit.ToUpper())
                    {
                        case "N":           category = "Force";      break;
                        case "NM":          category = "Moment";     break;
                        case "G":           category = "Acceleration"; break;
                        case "MV":          category = "Milivolts";  break;
                        case "V":           category = "Volts";      break;
                        case "IN":          category = "Inches"; break;
                        case "DEG":         category = "Degrees"; break;
                        default:            category = d.Unit; break;
                    }

                    H5WriteAttr(subgroupId, "Channel Label:Category", category);

                    // A non-empty anthropomorphic label marks the channel as dummy-mounted.
                    H5WriteAttr(subgroupId, "Channel Label:Modifier", d.ATD != "" ? "Anthropomorphic" : "Structure");
                    H5WriteAttr(subgroupId, "Anthropomorphic Label", d.ATD);
                    // Builds a readable label from fixed ISOcode positions, so ISOcode needs at
                    // least 15 characters. E.g. "1DCHSTLEUP00FOX" gives "Crew
                    // 1Driver,Chest,Left,Upper,FX".
                    string opt = "Crew ";
                    int int_val;
                    // The crew digit is appended only when the first character is a digit.
                    if (int.TryParse(d.ISOcode[0].ToString(), out int_val)) { opt += d.ISOcode[0]; }
                    switch (d.ISOcode[1])
                    {
                        case 'D': opt += "Driver,"; break;
                        case 'A': opt += "Assistant Driver,"; break;
                        default: opt += d.ISOcode[1] + ","; break;
                    }
                    switch (d.ISOcode.Substring(2, 4))
                    {
                        case "CHST": opt += "Chest,"; break;
                        case "LUSP": opt += "Lumbar Spine,"; break;
                        case "PELV": opt += "Pelvis,"; break;
                        case "FEMR": opt += "Femur,"; break;
                        case "TIBI": opt += "Tibia,"; break;
                        default: opt += d.ISOcode.Substring(2, 4) + ','; break;
                    }
                    // Unlisted direction codes add nothing, unlike the two switches above, which
                    // copy unknown text.
                    switch (d.ISOcode.Substring(6, 2))
                    {
                        case "LE": opt += "Left,"; break;
                        case "RI": opt += "Right,"; break;
                        case "UP": opt += "Upper,"; break;
                        case "LO": opt += "Lower,"; break;
                    }
                    switch (d.ISOcode.Substring(8, 2))
                    {
                        case "UP": opt += "Upper,"; break;
                        case "LO": opt += "Lower,"; break;
                    }
                    // Characters 12 and 14 are appended as they are, without a comma.
                    opt += d.ISOcode.Substring(12, 1) + d.ISOcode.Substring(14, 1);
                    H5WriteAttr(subgroupId, "Channel Label:Optional", opt);
                    H5WriteAttr(subgroupId, "Channel Label:Units", d.Unit);
                    H5WriteAttr(subgroupId, "Channel Mode:mode", "Strain");
                    H5WriteAttr(subgroupId, "Channel Notes", d.Descr);
                    H5WriteAttr(subgroupId, "Channel ISOcode", d.ISOcode);
                    H5WriteAttr(subgroupId, "Channel Select", "TRUE");
                    if(d.HWFilter != null)
                    { H5WriteAttr(subgroupId, "Cutoff Frequency", d.HWFilter); }
                    H5WriteAttr(subgroupId, "System Channel", "1");
                    H5WriteAttr(subgroupId, "dataChannel", d.ch.ToString());
                    H5WriteAttr(subgroupId, "Type", "BTSXPeriodicXScalableYDataset");
                    H5WriteAttr(subgroupId, "otrAssertedCount", "0");
                    H5WriteAttr(subgroupId, "retriggerCount", "1");
                    H5WriteAttr(subgroupId, "sampleRate", d.SampleRate.ToString());
                    H5WriteAttr(subgroupId, "samples", d.DataLen.ToString());

                    H5G.close(subgroupId);
                }
                H5G.close(groupId);
                // Flushes buffered writes before the handle is closed.
                H5F.flush(fileId, H5F.Scope.LOCAL);
                H5F.close(fileId);
            }
            catch (Exception Msg)
            {
                // Closing the file also closes the groups and dataset left open in it.
                if (fileId != null) { H5F.close(fileId); }
                progress.Close();
                MessageBox.Show("Error - " + Msg.Message,
                            "SaveChannelsH5()", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
            Cursor.Current = Cursors.Default;
            if (progress != null)
            { progress.Close(); }
            f.Status("H5 file saved");
            return true;
        }

        /// <summary>
        /// Writes a scalar fixed-length ASCII string attribute. Empty or missing text becomes one
        /// space because a zero-size string type cannot be created. The type size is text.Length,
        /// which equals the byte count only for ASCII.
        /// </summary>
        private void H5WriteAttr(H5GroupId group, string name, string text)
        {
            //  Create the attribute
            if (string.IsNullOrEmpty(text)) { text = " "; }
            byte[] textBytes = Encoding.ASCII.GetBytes(text);
            H5DataTypeId attr_type = H5T.create(H5T.CreateClass.STRING, text.Length);
            H5DataSpaceId spaceId = H5S.create(H5S.H5SClass.SCALAR);
            // Creating an attribute that already exists on the group fails, so each name is
            // written once per subgroup.
            H5AttributeId attrId = H5A.create(group, name, attr_type, spaceId);
            H5A.write(attrId, attr_type, new H5Array<byte>(textBytes));
            H5A.close(attrId);  //  Terminate access to the attribute
            H5S.close(spaceId);
            H5T.close(attr_type);
        }
    }

}
