/*
 * Draws every checked channel node into chart tabs and, for the modes that need it, adds result
 * rows to the IARV and corridor tables. Each node passes through the same steps: its data is
 * loaded and cached, a time axis is built, and the data may be auto-filtered, unit-checked, zeroed
 * and trimmed to the time panel. Xopt then picks a mode. With no mode, the channel's own IARV
 * entries decide what is drawn. Locals such as Data1–Data6, strChanName, strRhoCh, SerNo, Desc,
 * ISO and Nijord carry data from one node to the next. Pair, triple and six-channel results are
 * produced when the running count i reaches a multiple of 2, 3 or 6, so the order of the checked
 * nodes decides which channels are combined.
 */
using System;
using System.IO;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Media;
using System.IO.Compression;
using System.Xml.Serialization;

using System.Windows.Forms.DataVisualization.Charting;
using Cursor = System.Windows.Forms.Cursor;
using HDF5DotNet;

using StringSpace;

namespace ICalc
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// Xopt picks the graph mode: "v", "d", "dR", "vR", "Dwell", "DRI", "Diff", "HIC(...)",
        /// "|R|" or an IARV type name. An empty Xopt draws each IARV the channel carries. bAdd
        /// draws into the selected tab instead of opening a new one. Returns false only when there
        /// are no checked nodes. A cancel or an error stops the loop early but still returns true.
        /// </summary>
        public bool Graph(string Xopt = "", bool bAdd = false)
        {
            // i counts the nodes handled so far and is 1-based once incremented. The pair, triple
            // and six-channel groupings test it with i % 2, i % 3 and i % 6. n is the total node
            // count, and ind receives the index that PercIARV reports.
            int i = 0, n, ind;
            // T0ind is the index of the first sample kept after time-panel trimming (0 when
            // nothing is trimmed) and is passed to Filter in the Nij case. Tlen comes from
            // GetChkNodes and, when above 1, puts the file name in front of series names.
            int T0ind, Tlen;
            // Nijord counts how many of the three Nij roles (FOX, FOZ, MOY) have been stored in
            // DataY, DataN and DataM since the last Nij result.
            int Nijord = 0; double[] DataX = null, DataY = null, DataN = null, DataM = null;
            // Data1–Data6 hold channels from earlier iterations until a pair, triple or
            // six-channel group is complete. Their meaning depends on the mode that filled them.
            double[] Data1 = null, Data2 = null, Data3 = null, Data4 = null, Data5 = null, Data6 = null;
            // cg is the main target graph. The other CGraph locals keep one tab per result kind,
            // so later channels of the same kind are added to it rather than opening new tabs.
            CGraph cg = null, cgd = null, cgv = null, cgHIC = null, cgcl = null, cgDwell = null, cgDRI = null, cgCorr = null;
            double max_HIC;
            double[] xdata;

            // Holds the first channel of a pair. Its Unit, DataLen, t0 and t1 are used when the
            // second channel arrives, mainly to rebuild the time axis when the lengths differ.
            CFileData.CChData XData = null;

            // The menu states are read once, so every series drawn in this call uses the same
            // label, t0 and coefficient-of-variation settings.
            bool bState_Char_MinMaxLabels = mnuSettings_Chart_MinMaxLabels.Checked;
            bool bState_Char_t0 = mnuSettings_Chart_T0.Checked;
            bool bState_Char_CoVar = mnuSettings_Chart_CoVar.Checked;

            // bCWRv is set when a HEAD00 or THSP05 corridor channel brings a new data array. It
            // makes the second channel of the pair integrate both channels and take their
            // difference.
            bool bCWRv = false; string strChanName = "";
            // These accumulate comma-joined descriptions, serial numbers and ISO codes across
            // grouped channels for the corridor table rows.
            string Desc = "", SerNo = "", ISO = "";
            string strHIC = "";
            string strRhoCh = "";
            // Used only when bAdd is set, on the plain-graph path, to skip a series whose name
            // contains the one drawn just before it.
            string strPrevSeries = null;
            string msg;
            string unit;
            string series, strGraphType;
            bool bStop = false;

            // corridorTable is created fresh for each row it adds. pd and perc hold percentages of
            // an IARV limit.
            CMsgDlg dlgProgress = null; string strPassFail;
            CCorrTable corridorTable; double pd, perc;

            // The wait cursor covers the whole loop and is reset to the default cursor after it.
            Cursor.Current = Cursors.WaitCursor;
            Status("");

            // Returns the checked channel nodes; each parent node's Tag is a CFileData and each
            // node's Tag a CChData.
            List<TreeNode> li = GetChkNodes(out Tlen);

            // Nothing has been created yet, so returning here leaves no tab or dialog behind.
            if (li == null) return false;
            n = li.Count;

            // When adding, the selected tab's first control is taken as a Chart and wrapped, so cg
            // already exists and the first channel does not open a new tab.
            if (bAdd && tabControl.SelectedTab != null)
            {
                cg = new CGraph((Chart)tabControl.SelectedTab.Controls[0]);
                // The "..." suffix marks a tab that has had series added to it. The EndsWith test
                // keeps repeated adds from stacking the suffix.
                if (!cg.Tab.Text.EndsWith("...")) cg.Tab.Text += "...";
            }

            // A cancellable progress dialog appears only for more than three nodes and never while
            // a script runs.
            if (n > 3 && !_bRunScript)
                dlgProgress = new CMsgDlg().ShowProgress(this, "Graphing...", "Graph", "Cancel");

            foreach(TreeNode tn in li)
            {
                // The fraction uses i before it is incremented, so the first report is 0. Cancel
                // sets bStop, which later suppresses the coefficient-of-variation title.
                if (dlgProgress != null && dlgProgress.Result((double)i / (double)n, "") == "Cancel")
                {
                    bStop = true;
                    break;
                }
                // Counting from 1 after this line means nodes 1 and 2 form the first pair, and
                // nodes 1–3 the first triple.
                i++;

                CFileData cFD = (CFileData)tn.Parent.Tag;
                CFileData.CChData cCh = (CFileData.CChData)tn.Tag;

                // Channel data is cached on the CChData. Only the first graph of a channel reads
                // the file.
                double[] data = cCh.Data; unit = cCh.Unit;

                // get the data
                if (cCh.Data == null)
                {
                    // A load failure ends the whole run, not just this node.
                    if ((data = CFileData.ChData(tn)) == null)
                    {
                        bStop = true;
                        break;
                    }
                    cCh.Data = data;
                }

                //get the time data
                if ((DataX = CFileData.TimeData(cFD.TimeCh, cCh.t0, cCh.t1, cCh.DataLen)) == null)
                {
                    // TimeData builds the time axis from the file's stored time channel and the
                    // channel's t0, t1 and DataLen. A null result means the range is unusable; the
                    // message box is skipped under scripts.
                    Status("Error - invalid time range");
                    if (!_bRunScript)
                        MessageBox.Show("Error - invalid time range", "Graph()", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    bStop = true;
                    break;
                }
                // The time array is stored back on the file object, so the next channel of the
                // same file starts from it.
                cFD.TimeCh = DataX;

                // **********  AUTO FILTER ***************
                if (mnuSettings_AutoFilter.Checked)
                {
                    // StdCFC gives the standard filter class for the ISO code, with 0 meaning
                    // none. Filtering happens only when that class is non-zero, differs from the
                    // channel's CFC, and the node's CFC tooltip holds no '?'.
                    int cfc = CFilter.StdCFC(cCh.ISOcode);
                    if (cCh.CFC != cfc && cfc != 0 &&
                        GetNodeToolTipInfo(tn, "CFC").Contains('?') == false)
                    {
                        string rc = "";
                        // The prompt appears only when the channel already has a different
                        // non-zero CFC. A channel with CFC 0 is filtered without asking, and
                        // scripts never prompt. An empty rc means "filter".
                        if (cCh.CFC != 0 && cCh.CFC != cfc && _bRunScript == false)
                        {
                            rc = new CMsgDlg().ShowDialog("Warning - incorrect filter (per SAE J211) - data should be re-filtered.", "Graph()", "Filter", "Skip");
                        }
                        if (rc != "Skip")
                        {
                            double[] dataCopy = null;
                            // For ISO codes starting with 'X', the pre-filter values are copied,
                            // so a failed filter can restore them without reading the file again.
                            if (cCh.ISOcode[0] == 'X')
                            {
                                dataCopy = (double[])data.Clone();
                            }
                            // The result counts as failed when Filter returns null or the first
                            // sample is NaN or infinite. Only sample 0 is tested.
                            if ((data = Filter(data, cfc, tn, _bRunScript)) == null || 
                                double.IsNaN(data[0]) || double.IsInfinity(data[0]))
                            {
                                // With no copy available, the cached array is dropped and the
                                // channel is reloaded from the file. If the reload fails, the run
                                // stops.
                                if (dataCopy == null)
                                {
                                    cCh.Data = null;
                                    if ((data = CFileData.ChData(tn)) == null)
                                    {
                                        bStop = true;
                                        break;
                                    }
                                    cCh.Data = data;
                                }
                                else
                                {
                                    // The restored array is cloned again so the channel does not
                                    // share storage with dataCopy.
                                    cCh.Data = data = (double[])dataCopy.Clone();
                                    dataCopy = null;
                                }
                            }
                        }
                    }
                }

                //**** CHECK UNITS       ****
                data = CFunctions.CheckUnits(data, mnuSettings_AutoConvToMetric.Checked, tn);

                // ****    AUTO ZERO     ****
                if (mnuSettings_AutoZero.Checked && cCh.Zeroed == false)
                {
                    // Zeroing runs only once per channel, for channels not already marked Zeroed.
                    // A non-null result writes its message to the node info and the status bar.
                    if ((data = CFunctions.Zero(data, out msg)) != null)
                    {
                        UpdateNodeInfo(tn, "Zero", msg);
                        Status("Zeroed " + tn.Text + " " + msg);
                    }
                }
                // The filtered, converted and zeroed array is cached before time trimming, so the
                // cache keeps the channel's full length.
                cCh.Data = data;

                // *************  SERIES LEGEND ****************
                UpdateNodeInfo(tn, "Data range", "");
                // Series name: with Tlen above 1, the file name and fDlim come first, e.g.
                // "run1.dat" + fDlim + node text.
                string file = Path.GetFileName(cFD.FName);
                series = tn.Text; if (Tlen > 1) series = series.Insert(0, file + fDlim);

                // *************  SERIES TOOLTIP ***************
                string title = cFD.TestID.UConcat(cFD.TestDesc, ", ");

                // *************  RESET TIME RANGE FROM TIME PANEL ***************
                if (CTimeRange.Modified)
                {
                    // Trimming applies only when the time panel was changed and its range differs
                    // from the channel's own t0/t1.
                    if (CTimeRange.t0() != cCh.t0 || CTimeRange.t1() != cCh.t1)
                    {
                        if (DataX.Count() > 1) // time slider must be checked
                        {   // update time
                            // The panel range is clamped to the channel's range. Example: channel
                            // 0–200 ms, panel −10–150 ms gives 0–150 ms.
                            double t0 = CTimeRange.t0(), t1 = CTimeRange.t1();
                            if (t0 < cCh.t0) t0 = cCh.t0;
                            if (t1 > cCh.t1) t1 = cCh.t1;

                            // A clamped range that is empty or reversed stops the run.
                            if (t0 >= t1)
                            {
                                Status("Error - invalid time range");
                                bStop = true;
                                break;
                            }

                            // Both ends are inclusive. Example: DataX starting at 0 with a 0.1 ms
                            // step, t0 = 10 and t1 = 150 give i0 = 100 and xlen1 = 1500 − 100 + 1
                            // = 1401.
                            int i0 = new CFunctions().IndexAtTime(DataX, t0);
                            int xlen1 = new CFunctions().IndexAtTime(DataX, t1) - i0 + 1;

                            double[] DataY2 = new double[xlen1], DataX2 = new double[xlen1];

                            // Copies the kept window of samples and times into new arrays, leaving
                            // the cached channel data whole.
                            for (int ii = 0, ij = i0; ii < xlen1; ii++, ij++)
                            {
                                DataY2[ii] = data[ij];
                                DataX2[ii] = DataX[ij];
                            }

                            data = new double[xlen1];
                            data = DataY2;
                            DataX = new double[xlen1];
                            DataX = DataX2;
                            // Records where the kept window starts in the full record, for the Nij
                            // re-filter call.
                            T0ind = i0;
                        }
                        else T0ind = 0;
                    }
                    else T0ind = 0;
                }
                else T0ind = 0;

                // ************** INTEGRATE VELOCITY *********
                if (Xopt == "v" || Xopt == "v_b")
                {
                    // With baseline shift on, "v" becomes "v_b" once. Xopt is the parameter
                    // itself, so every later channel sees "v_b".
                    if (mnuSettings_BaselineShift.Checked && Xopt == "v")
                        Xopt += "_b";

                    // One Integral pass gives the velocity curve; the flags match those used for
                    // the first integration in the displacement and resultant cases.
                    data = Integral(data, DataX, true, true);

                    // The first channel names the new tab. Later channels only extend the tab's
                    // text.
                    if (cg == null) cg = NewGraphTab(Xopt + ":" + tn.Text);
                    else AddTabText(cg.Tab, tn.Text, "");

                    cg.GraphLineSeries(cg.UniqueSeries(Xopt + ":" + series), SerToolTip(tn), DataX, data, title, "Time (ms)", "Velocity (m/s)", bState_Char_MinMaxLabels, bState_Char_t0);
                }
                // ************** INTEGRATE TWICE FOR DISPLACEMENT ************    
                else if (Xopt == "d" || Xopt == "d_b")
                {
                    if (mnuSettings_BaselineShift.Checked && Xopt == "d")
                        Xopt += "_b";

                    // Acceleration channels are integrated twice. Other channels get only the
                    // second, false-flagged pass.
                    if (CFileData.IsAccCh(cCh.ISOcode)) 
                        data = Integral(data, DataX, true, true);
                    data = Integral(data, DataX, false, true);

                    if (cg == null) cg = NewGraphTab(Xopt + ":" + tn.Text);
                    else AddTabText(cg.Tab, tn.Text, "");

                    // The axis unit is taken from the channel unit at "/". A unit of "g" is shown
                    // as "m".
                    unit = cCh.Unit.SubstringAt("/", false);
                    if (unit.ToLower() == "g") unit = "m";
                    cg.GraphLineSeries(cg.UniqueSeries(Xopt + ":" + series), SerToolTip(tn), DataX, data, title, "Time (ms)", "Displacement (" + unit + ")", bState_Char_MinMaxLabels, bState_Char_t0);
                }

                // ************** COMBINED RESULTANTS *********
                else if (Xopt == "dR" || Xopt == "vR")
                {
                    // Odd i is the first channel of a pair. It is integrated once or twice and
                    // kept in Data3, with its name, tooltip and CChData saved for the even step.
                    if (i % 2 == 1)
                    {
                        strChanName = tn.Text;
                        strRhoCh = SerToolTip(tn);
                        if (CFileData.IsAccCh(cCh.ISOcode))
                            Data3 = Integral(data, DataX, true, true);
                        else Data3 = data;
                        if (Xopt == "dR")
                            Data3 = Integral(Data3, DataX, false, true);
                        // XData supplies the first channel's length and range if the two time
                        // bases do not match.
                        XData = (CFileData.CChData)tn.Tag;     // record for later on provisio that the Dts aren't the same
                    }
                    else if (i % 2 == 0)
                    {
                        if (CFileData.IsAccCh(cCh.ISOcode))
                            Data4 = Integral(data, DataX, true, true);
                        else Data4 = data;
                        if (Xopt == "dR")
                            Data4 = Integral(Data4, DataX, false, true);
                        // Even i completes the pair: the second channel is integrated the same way
                        // and its difference with Data3 is plotted.
                        data = new CFunctions().Difference(Data3, Data4);
                        // If the lengths differ, the time axis is rebuilt from the channel with
                        // fewer samples. Example: DataLen 1200 against XData.DataLen 1000 uses
                        // 1000 samples and XData's t0 and t1.
                        if (DataX.Length != data.Length)
                        {
                            double Time0 = cCh.t0, t1 = cCh.t1; long len = cCh.DataLen;
                            if (len > XData.DataLen)
                            { len = XData.DataLen; Time0 = XData.t0; t1 = XData.t1; }

                            DataX = CFileData.TimeData(DataX, Time0, t1, len);
                        }

                        if (cg == null) cg = NewGraphTab(Xopt + ":" + strChanName + "...");
                        else AddTabText(cg.Tab, tn.Text, "");

                        // The series is named after both channels, e.g. "dR:first - second", so
                        // each pair stays distinct on a shared tab.
                        series = Xopt + ":" + strChanName.UConcat(series, " - ");
                        string strYTitle = Xopt == "dR" ? "Relative Displacement (m)" : "Relative Velocity (m/s)";
                        cg.GraphLineSeries(cg.UniqueSeries(series), strRhoCh.UConcat(SerToolTip(tn), ""), DataX, data, title, "Time (ms)", strYTitle, bState_Char_MinMaxLabels, bState_Char_t0);
                    }
                }

                // ************** DWELL **************************
                else if (Xopt == "Dwell" && CIARV.IsIARVtype(cCh.IARV, "Dwell") == false)
                {
                    // The sample interval is taken from the first two time points. The first call
                    // measures from the maximum, the second (below) from the minimum. A channel
                    // that carries its own Dwell IARV skips this branch and falls through to the
                    // IARV path.
                    double[] xx = CIARV.Dwell(DataX[1] - DataX[0], data, data.Max(), out xdata);

                    // The tab is named "+Dwell:" when dwells are split over two tabs, and "Dwell:"
                    // when both curves share one.
                    if (cg == null) cg = NewGraphTab((!mnuSettings_Chart_CoDwells.Checked ? "+Dwell:" : "Dwell:") + tn.Text);
                    else AddTabText(cg.Tab, tn.Text, "");
                    cg.GraphLineSeries(cg.UniqueSeries("+Dwell:" + series), SerToolTip(tn), xdata, xx, title, "Duration (ms)", cCh.Unit, bState_Char_MinMaxLabels);

                    xx = CIARV.Dwell(DataX[1] - DataX[0], data, data.Min(), out xdata);

                    // With co-dwells on, the minimum curve joins the same tab. Otherwise it goes
                    // to its own "-Dwell:" tab held in cgd across channels.
                    if (mnuSettings_Chart_CoDwells.Checked)
                        cg.GraphLineSeries(cg.UniqueSeries("-Dwell:" + series), SerToolTip(tn), xdata, xx, bState_Char_MinMaxLabels);
                    else
                    {
                        if (cgd == null) cgd = NewGraphTab("-Dwell:" + tn.Text);
                        else AddTabText(cgd.Tab, tn.Text, "-Dwell:");
                        cgd.GraphLineSeries(cgd.UniqueSeries("-Dwell:" + series), SerToolTip(tn), xdata, xx, title, "Duration (ms)", cCh.Unit, bState_Char_MinMaxLabels);
                    }
                }

                // *********** DRI           ***********
                else if (Xopt == "DRI" && CIARV.IsIARVtype(cCh.IARV, "DRI") == false)
                {
                    // The axis letter comes from the ISO code's AXIS sub-code; the IARV-driven DRI
                    // case further down takes ISO character 14 instead.
                    data = CIARV.DRI(data, DataX[1] - DataX[0], CFileData.ISOSubCode("AXIS", cCh.ISOcode));

                    if (cg == null) cg = NewGraphTab("DRI:" + tn.Text);
                    else AddTabText(cg.Tab, tn.Text, "");

                    cg.GraphLineSeries(cg.UniqueSeries("DRI:" + series), SerToolTip(tn), DataX, data, title, "Time (ms)", "DRI", bState_Char_MinMaxLabels, bState_Char_t0);
                }

                // *********** RELATIVE DIFFERENCE **********
                else if (Xopt == "Diff")
                {
                    // Odd i stores the first channel, its series name and tooltip. The difference
                    // is drawn when the even channel arrives.
                    if (i % 2 == 1)
                    {
                        Data3 = data;
                        strChanName = series;
                        XData = (CFileData.CChData)tn.Tag;     // record tag for time code below
                        strRhoCh = SerToolTip(tn);
                    }
                    else if (i % 2 == 0)
                    {
                        Data4 = data;
                        series = "Diff:" + strChanName + " - " + series;

                        // If Difference returns null, the error goes to the status bar and the
                        // loop moves on, skipping the tab selection for this node.
                        if ((data = new CFunctions().Difference(Data3, Data4)) == null)
                        {
                            Status("Error");
                            continue;
                        }

                        // Units are compared without regard to case. A mismatch only warns; the
                        // difference is still drawn.
                        if (XData.Unit.ToUpper() != cCh.Unit.ToUpper())
                            Status("Warning - units?");

                        if (DataX.Length != data.Length)
                        {
                            double Time0 = cCh.t0, t1 = cCh.t1; long len = cCh.DataLen;
                            if (len > XData.DataLen)
                            { len = XData.DataLen; Time0 = XData.t0; t1 = XData.t1; }

                            DataX = CFileData.TimeData(DataX, Time0, t1, len);
                        }

                        if (cg == null) cg = NewGraphTab("Diff:" + strChanName + "...");
                        else AddTabText(cg.Tab, tn.Text, "");

                        // The Y title is set from the first channel's unit before the series is
                        // added with the second channel's unit.
                        cg.AxisYTitle(XData.Unit);
                        cg.GraphLineSeries(cg.UniqueSeries(series), strRhoCh.UConcat(SerToolTip(tn), ""), DataX, data, title, "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels);
                    }
                }

                // *********** HIC --> uses separate series                           ***********
                else if ( Xopt.StartsWith("HIC(") || (Xopt == "|R|" && !CIARV.IsIARVtype(cCh.IARV, "|R|")))
                {
                    // Serial numbers are collected only for HIC, because they feed the table name
                    // built below; one per channel, even when a triaxial sensor repeats it. Each
                    // triple starts its names afresh.
                    if (i % 3 == 1) strChanName = SerNo = strRhoCh = "";
                    // Serial numbers are joined with commas, and the first channel of a triple
                    // adds no leading comma.
                    if (Xopt.StartsWith("HIC(")) SerNo += (i % 3 == 1 ? "" : ",") + cCh.SerNo;
                    strChanName = strChanName.UConcat(series, ", ");
                    strRhoCh = strRhoCh.UConcat(SerToolTip(tn), "");

                    // The first two channels of a triple are only stored. The third triggers the
                    // resultant.
                    if (i % 3 == 1) Data1 = data;
                    else if (i % 3 == 2) Data2 = data;
                    else if (i % 3 == 0)
                    {
                        // A null resultant skips the rest of this triple, including the tab
                        // selection.
                        Data3 = new CFunctions().Resultant(Data1, Data2, data);
                        if (Data3 == null) { Status("Error - calculating resultant"); continue; }

                        strGraphType = "|R|:" + strChanName;
                        if (cg == null) cg = NewGraphTab(strGraphType);

                        cg.GraphLineSeries(cg.UniqueSeries(strGraphType), strRhoCh.UConcat(SerToolTip(tn), ""), DataX, Data3, title, "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);

                        if (Xopt.StartsWith("HIC("))
                        {
                            // The window is 15 unless Xopt is "HIC(d)" or "HIC(36)", which use 36.
                            int nHIC = 15; if (Xopt == "HIC(d)" || Xopt == "HIC(36)") nHIC = 36;
                            CIARV.HICVars hic = CIARV.HIC(Data3, DataX, nHIC);
                            max_HIC = hic.maxHIC;
                            // For "HIC(d)", the maximum is rescaled linearly. Example: maxHIC 1000
                            // gives 0.75446 × 1000 + 166.4 = 920.86.
                            if (Xopt == "HIC(d)")
                                max_HIC = 0.75446 * hic.maxHIC + 166.4;
                            // Produces a label such as "HIC(15) = 850 @42 ms [12 ms]", with all
                            // three numbers rounded to whole values.
                            strHIC = string.Format("{0} = {1:F0} @{2:F0} ms [{3:F0} ms]", Xopt, max_HIC, hic.maxt0, hic.maxdt);
                            AddTabText(cg.Tab, Xopt + ":", "");
                            // The red box spans from maxt0 to maxt0 + maxdt on the time axis and
                            // from 0 to max_abar on the Y axis.
                            cg.GraphBox(strHIC, hic.maxt0, 0, hic.maxt0 + hic.maxdt, hic.max_abar, Color.Red);

                            // *****   build name for table
                            if (SerNo.Trim(',') != "")
                            {
                                // Both strings are split on commas and indices 0–2 are read, so
                                // three channel names and three serial entries are expected. Names
                                // split from ", " keep their leading space.
                                string[] num = SerNo.Split(','); string[] chn = strChanName.Split(',');
                                strChanName = string.Format("{0} SN:{1}, {2} SN:{3}, {4} SN:{5}", chn[0], num[0], chn[1], num[1], chn[2], num[2]);
                            }
                            // The table row gets a leading part of the HIC label, the maximum to
                            // one decimal and the window length.
                            new CIARVTable().Add(file, strChanName, strHIC.SubstringAt(0, 3), max_HIC.ToString("F1"), hic.maxdt.ToString("[0]"), "-");
                        }
                    }
                }

                // DECIDE FROM CHANNEL NAME
                else if (cCh.ISOcode.Substring(12, 3) == "FR0")
                {
                    // ISO characters 2–5 equal to "BODE" mark a magnitude response. Other FR0
                    // channels are drawn as power spectra.
                    if (cCh.ISOcode.Substring(2, 4) == "BODE")
                    {
                        if (cg == null) cg = NewGraphTab(tn.Text);
                        cg.GraphLineSeries(cg.UniqueSeries(series), SerToolTip(tn), DataX, data, title, "Frequency (Hz)", "Magnitude (dB)", bState_Char_MinMaxLabels);

                        // Lower and upper corridor lines for the channel's CFC come from CBode,
                        // named by CFC so that each filter class gets its own pair.
                        cg.GraphLineSeries("LoCFC" + cCh.CFC, new CBode().Corridor(cCh.CFC, "XL"), new CBode().Corridor(cCh.CFC, "YL"),
                            false, Color.Red, false, false);
                        cg.GraphLineSeries("UpCFC" + cCh.CFC, new CBode().Corridor(cCh.CFC, "XU"), new CBode().Corridor(cCh.CFC, "YU"),
                            false, Color.Red, false, false);
                        // A log scale is needed for the frequency axis.
                        cg.AxisXLog();

                        // The Y ceiling is 5 above the truncated MinMax value, never below 5.
                        // Example: 2.3 gives 7; −1 gives 4, raised to 5.
                        int yMax = ((int)CFunctions.MinMax(data, 1.0)) + 5;
                        yMax = yMax < 5 ? 5 : yMax;
                        cg.AxisRange(null, null, -50, yMax);

                        // Frequency at which the −3 dB mark is drawn: CFC × 5/3, so CFC 60 gives
                        // 100 Hz. CFC 1000 is fixed at 1650.
                        double fcfc = cCh.CFC == 1000 ? 1650 : (cCh.CFC * 5.0 / 3.0);
                        // A horizontal −3 dB line spans ±20 % around that frequency, e.g. 80–120
                        // Hz for CFC 60. A short vertical tick from −5 to −1 marks the frequency
                        // itself.
                        cg.GraphLine("-3dB CFC" + cCh.CFC, fcfc * 0.8, -3, fcfc * 1.2, -3, Color.Black, true);

                        cg.GraphLine("-3dBv" + cCh.CFC, fcfc, -5, fcfc, -1, Color.Black, false);
                    }
                    else
                    {
                        if (cg == null) cg = NewGraphTab(tn.Text);
                        cg.GraphLineSeries(cg.UniqueSeries(series), SerToolTip(tn), DataX, data, title, "Frequency (Hz)", "Power", bState_Char_MinMaxLabels);
                        // Power spectra start the X axis at zero and leave the other limits
                        // automatic.
                        cg.AxisRange(0, null, null, null);
                    }
                }

                // *********** ALL NON HIC GRAPHS ***********
                else // single channel
                {
                    // Each IARV on the channel is handled separately, so one channel can yield
                    // several graphs and table rows.
                    if (cCh.IARV != null)
                    {   // IARVs present, but iterate thru each IARV
                        foreach (CIARV.CIARVvars iarvvar in cCh.IARV)
                        {
                            // With a non-empty Xopt, only IARVs of that type are drawn.
                            if (Xopt != "" && iarvvar.Type != Xopt) continue;

                            // A case sets bPlain when it cannot use the channel. The channel is
                            // then drawn as an ordinary time series after the switch.
                            bool bPlain = false;

                            switch (iarvvar.Type)
                            {
                                // ################     BCOR, HIC, CLIP, RESULTANT      #################
                                case "|BCor|":  // x=time y=data-bch (no data for model)
                                case "HIC": // x=time y=data-bch (no data for model)
                                case "|Clip|":  // x=time y=data-bch (no data for model)
                                case "|R|": // x=time y=data-bch (no data for model)
                                    // |BCor| collects channel metadata before the group-size
                                    // check, so every channel is included in the corridor row.
                                    if (iarvvar.Type == "|BCor|")
                                    {
                                        Desc = Desc.UConcat(cCh.Descr, ", ");
                                        SerNo = SerNo.UConcat(cCh.SerNo, ", ");
                                        ISO = ISO.UConcat(cCh.ISOcode, ", ");
                                    }

                                    // These types need a total node count divisible by 3. Any
                                    // other count draws each channel plainly.
                                    if (n % 3 != 0) { bPlain = true; break; }
                                    if (cgHIC != null) break;

                                    // Names that are already resultants are not appended again.
                                    if (!series.StartsWith("|R|:")) strChanName = strChanName.UConcat(series, ", ");
                                    strRhoCh = strRhoCh.UConcat(SerToolTip(tn), "");

                                    if (i % 3 == 1) { Data1 = data; break; }
                                    if (i % 3 == 2) { Data2 = data; break; }

                                    // The third channel completes the triple; the resultant in
                                    // Data3 feeds whichever of the four types is active.
                                    Data3 = new CFunctions().Resultant(Data1, Data2, data);
                                    if (Data3 == null) { Status("Error - calculating resultant"); break; }

                                    strGraphType = "|R|:" + strChanName;

                                    if (iarvvar.Type == "|R|")
                                    {
                                        if (cg == null) cg = NewGraphTab(strGraphType);
                                        cg.GraphIARVSeries(DataX, iarvvar);
                                        cg.GraphLineSeries(cg.UniqueSeries(strGraphType), strRhoCh.UConcat(SerToolTip(tn), ""), DataX, Data3, title,
                                                            "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);

                                        // PercIARV gives the peak as a percentage of the limit
                                        // val[0] and outputs an index in ind. The table row holds
                                        // the resultant's maximum.
                                        perc = CIARV.PercIARV(DataX, Data3, iarvvar.val[0], out ind);
                                        new CIARVTable().Add(file, cg.Tab.Text, iarvvar.Name, Data3.Max().ToString("N1"), ind.ToString("0"), perc.ToString());
                                    }
                                    else if (iarvvar.Type == "HIC")
                                    {
                                        // When adding, the HIC series goes onto the selected
                                        // graph. Otherwise a dedicated tab is opened.
                                        if (bAdd) cgHIC = cg;
                                        else if (cgHIC == null) cgHIC = NewGraphTab(strGraphType);

                                        AddTabText(cgHIC.Tab, "HIC(" + iarvvar.val[1] + "):", "");
                                        cgHIC.GraphLineSeries(cgHIC.UniqueSeries(strGraphType), strRhoCh.UConcat(SerToolTip(tn), ""), DataX, Data3, title,
                                                            "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels);

                                        // val[1] is the HIC window and val[0] the limit. Example:
                                        // maxHIC 700 against a limit of 1000 gives 70 %.
                                        CIARV.HICVars hic = CIARV.HIC(Data3, DataX, (int)iarvvar.val[1]);
                                        perc = hic.maxHIC / iarvvar.val[0] * 100.0;
                                        strHIC = string.Format("IARV {0}\n= {1:N0} @{2:F0} ms [{3:F0} ms] ({4:N0}% of IARV)", iarvvar.Name, hic.maxHIC, hic.maxt0, hic.maxdt, perc);
                                        cgHIC.GraphBox(strHIC, hic.maxt0, 0, hic.maxt0 + hic.maxdt, hic.max_abar, Color.Red);

                                        new CIARVTable().Add(file, strGraphType, iarvvar.Name, hic.maxHIC.ToString("N1"), hic.maxdt.ToString("[0]"), perc.ToString());

                                        // reset this - consecutive HICs, RHS silder change HICs, new channel
                                        cgHIC = null;
                                    }
                                    else if (iarvvar.Type == "|Clip|")
                                    {
                                        // The first element of the returned clip list supplies the
                                        // table values. A null list writes dashes.
                                        List<CIARV.Clips> Clip = CIARV.Clip(DataX, Data3, iarvvar, mnuSettings_Chart_MaxClips.Checked);
                                        if (cg == null) cg = NewGraphTab("|Clip|:" + strChanName);
                                        else AddTabText(cg.Tab, "|Clip|:", "");

                                        cg.GraphLineSeries(strGraphType, strRhoCh.UConcat(SerToolTip(tn), ""), DataX, Data3, title,
                                            "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);

                                        if (Clip != null)
                                        {
                                            cg.GraphClips(DataX, Clip);
                                            new CIARVTable().Add(file, tn.Text, iarvvar.Name, Clip[0].max.ToString("N1"), Clip[0].dt.ToString("[0.0]"), Clip[0].pIA.ToString());
                                        }
                                        else new CIARVTable().Add(file, tn.Text, iarvvar.Name, "-", "-", "-");
                                    }
                                    else
                                    {
                                        // The corridor box runs from val[1] to val[3] on the time
                                        // axis and from val[0] to val[2] on the Y axis, the same
                                        // order GraphBox uses for the HIC box.
                                        if (bAdd) cgCorr = cg;
                                        else if (cgCorr == null) cgCorr = NewGraphTab("|BCor|:" + strChanName);
                                        else AddTabText(cgCorr.Tab, "|BCor|:", "");

                                        cgCorr.GraphLineSeries(strGraphType, strRhoCh.UConcat(SerToolTip(tn), ""), DataX, Data3, title,
                                            "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);

                                        //picture box
                                        cgCorr.GraphBox(iarvvar.Name, iarvvar.val[1], iarvvar.val[0], iarvvar.val[3], iarvvar.val[2], Color.Red);

                                        // Pass or fail depends on whether the resultant's peak
                                        // point, at its time, falls inside the same rectangle.
                                        int nMax = CFunctions.IndexAtMax(Data3, 0, -1, -1);
                                        corridorTable = new CCorrTable();
                                        corridorTable.Add(Desc, SerNo, ISO, iarvvar.Type, cCh.Unit, iarvvar.val[0].ToString("F1"), Data3[nMax].ToString("F1"),
                                            iarvvar.val[2].ToString("F1"), iarvvar.val[1].ToString("F1"), DataX[nMax].ToString("F1"), iarvvar.val[3].ToString("F1"),
                                            new CFunctions().InRect(DataX[nMax], Data3[nMax], iarvvar.val[1], iarvvar.val[0], iarvvar.val[3], iarvvar.val[2]) ? "Pass" : "Fail");
                                    }
                                    // Clearing Data3 makes the next triple start without a stale
                                    // resultant, for all four types.
                                    Data3 = null;
                                    break;

                                // ################     NIJ      #################
                                case "Nij":     // channel name has nature, but x-axis=DataX and y=data (no data for model)
                                    if (n % 3 != 0) { bPlain = true; break; }  // must be 3 - some data not used and would cause if to fail for multi channeled model runs

                                    // val[0] is the CFC used for Nij. If auto-filter is on and the
                                    // channel differs, a clone is re-filtered. On failure the
                                    // current data is kept. strFilterInfo is then passed into the
                                    // tooltip.
                                    int nCFC = (int)iarvvar.val[0];
                                    string[] strFilterInfo = new string[] { "", "" };
                                    if (mnuSettings_AutoFilter.Checked && cCh.CFC != nCFC)
                                    {
                                        double[] d1 = Filter(ref strFilterInfo, (double[])data.Clone(), nCFC, tn, false, _bRunScript, T0ind);
                                        if (d1 == null)
                                        {
                                            Status("Error - re-filtering " + tn.Text + " for Nij, proceeding with current filter");
                                        }
                                        else data = d1;
                                    }

                                    // ISO characters 12–14 give the channel's role. Other codes
                                    // are not stored and do not advance Nijord.
                                    switch (cCh.ISOcode.Substring(12, 3))
                                    {
                                        case "FOX": Nijord++; DataY = data; break;
                                        case "FOZ": Nijord++; DataN = data; break;
                                        case "MOY": Nijord++; DataM = data; break;
                                    }

                                    strChanName = strChanName.UConcat(series, ", ");
                                    strRhoCh = strRhoCh.UConcat(SerToolTip(tn, strFilterInfo[0], strFilterInfo[1]), "");

                                    // Nothing is computed until all three roles are in. Earlier
                                    // channels of the group only add to the names and tooltips.
                                    if (Nijord != 3) break;

                                    var nij = CIARV.Nij(DataX, DataY, DataN, DataM, iarvvar);
                                    var words = iarvvar.Name.Split();
                                    // The second word of the IARV name keeps its first 12
                                    // characters, followed by "[FxFzMy]". This label names all Nij
                                    // series and table rows.
                                    string Name_ = iarvvar.Name.Replace(words[1], words[1].Remove(12) + "[FxFzMy]");

                                    // When CIARV.Nij returns null, the last channel of the group
                                    // is drawn plainly instead.
                                    if (nij == null)
                                    {
                                        if (cg == null) cg = NewGraphTab(series);
                                        cg.GraphLineSeries(series, strRhoCh, DataX, data, title, "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);
                                    }
                                    else
                                    {
                                        strGraphType = "Nij:" + strChanName;

                                        new CIARVTable().Add(file, strChanName.SubstringAt(0, 1) + "...", Name_, nij.maxNij.ToString("F2"), nij.tmaxNij.ToString("0"), nij.pIA.ToString());

                                        // Kite onto Multiple - xNij graph or Multiple-in-One
                                        if (bAdd) cgv = cg;
                                        else if (cgv == null) cgv = NewGraphTab(strGraphType);

                                        // Nij Kite not Kite-in-one
                                        if (!mnuSettings_Chart_NijsTime.Checked)
                                        {
                                            cgv.GraphNijKite(Name_, strRhoCh, nij);
                                            cgv.Title(title, Docking.Top);
                                        }
                                        // Nij - Ft/c, Nij - Me/f
                                        else
                                        {
                                            // strNij is split on commas. Entries 0 and 2 label the
                                            // force criteria and entries 1 and 3 the moment
                                            // criteria.
                                            string[] split = nij.strNij.Split(',');
                                            string strNijCrit_F = ' ' + split[0] + ", " + split[2];
                                            string strNijCrit_M = ' ' + split[1] + ", " + split[3];

                                            AddTabText(cgv.Tab, "Nij-F:", "");
                                            // The force tab draws thresholds val[1] and val[3]
                                            // with the Nt and Nc curves. The moment tab opened
                                            // below uses val[2] and val[4] with Nf and Ne.
                                            cgv.GraphIARVSeries(Name_.Replace("Nij", "Nij-Ft") + strNijCrit_F, DataX, iarvvar.val[1]);
                                            cgv.GraphIARVSeries(Name_.Replace("Nij", "Nij-Fc") + strNijCrit_F, DataX, iarvvar.val[3]);
                                            cgv.GraphLineSeries("Nt", strRhoCh, DataX, nij.T, bState_Char_MinMaxLabels);
                                            cgv.GraphLineSeries("Nc", strRhoCh, DataX, nij.C, title, "Time (ms)", "Force (N)", bState_Char_MinMaxLabels, bState_Char_t0);

                                            cgv = NewGraphTab(strGraphType);
                                            AddTabText(cgv.Tab, "Nij-M:", "");
                                            cgv.GraphIARVSeries(Name_.Replace("Nij", "Nij-Mf") + strNijCrit_M, DataX, iarvvar.val[2]);
                                            cgv.GraphIARVSeries(Name_.Replace("Nij", "Nij-Me") + strNijCrit_M, DataX, iarvvar.val[4]);
                                            cgv.GraphLineSeries("Nf", strRhoCh, DataX, nij.F, bState_Char_MinMaxLabels);
                                            cgv.GraphLineSeries("Ne", strRhoCh, DataX, nij.E, title, "Time (ms)", "Moment (Nm)", bState_Char_MinMaxLabels, bState_Char_t0);
                                            // The next group of three opens its own force tab.
                                            cgv = null;
                                        }
                                    }
                                    // Resetting names, stored channels and Nijord lets the next
                                    // three channels form a fresh group.
                                    strChanName = strRhoCh = "";
                                    nij = null;
                                    DataY = null;
                                    DataN = null; DataM = null;
                                    Nijord = 0;
                                    break;

                                // ################     DWELL      #################
                                case "Dwell":   // time on x and data on y (no data for model)
                                    string strSign = "";
                                    // The tab name gets a sign only when dwells go to separate
                                    // tabs. A name containing "Dwell (-" marks the minimum side.
                                    if (!mnuSettings_Chart_CoDwells.Checked)
                                        strSign = iarvvar.Name.Contains("Dwell (-") ? "-" : "+";

                                    // When adding, the selected graph is used. With co-dwells on,
                                    // one tab is shared. With it off, every Dwell IARV opens its
                                    // own tab.
                                    if (bAdd == true) cgDwell = cg;
                                    else if (cgDwell == null) cgDwell = NewGraphTab(strSign + "Dwell:" + tn.Text);
                                    else if (mnuSettings_Chart_CoDwells.Checked == false)
                                        cgDwell = NewGraphTab(strSign + "Dwell:" + tn.Text);

                                    // On a shared tab, each channel after the first adds its name
                                    // to the tab text.
                                    if (i > 1 && mnuSettings_Chart_CoDwells.Checked) AddTabText(cgDwell.Tab, tn.Text, "");

                                    double[] x1, x2, x3; int sInd; double pIA;
                                    // The sample interval again comes from the first two time
                                    // points. x3 positions the IARV series and x1 the dwell curve;
                                    // sInd and pIA go to the table.
                                    double[] dwell = CIARV.DwellIARV(DataX[1] - DataX[0], data, iarvvar, out x1, out x2, out x3, out sInd, out pIA);

                                    cgDwell.GraphIARVSeries(x3, iarvvar);

                                    // The sign is recomputed without the co-dwell test, so series
                                    // names always carry "+" or "-".
                                    strSign = iarvvar.Name.Contains("Dwell (-") ? "-" : "+";

                                    cgDwell.GraphLineSeries(strSign + "Dwell:" + series, SerToolTip(tn), x1, dwell, title, "Duration (ms)", "N", bState_Char_MinMaxLabels);

                                    new CIARVTable().Add(file, tn.Text, iarvvar.Name, CFunctions.MinMax(dwell, iarvvar.val[0]).ToString("N1"), sInd.ToString("[0]"), pIA.ToString());
                                    break;

                                // ################     CLIP       #################
                                case "Clip":    // x=time y=lat accn
                                    if (bAdd == true) cgcl = cg;
                                    else if (cgcl == null) cgcl = NewGraphTab("Clip:" + tn.Text);
                                    else AddTabText(cgcl.Tab, tn.Text, "");

                                    cgcl.GraphLineSeries(series, SerToolTip(tn), DataX, data, title, "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);

                                    // The first clip in the list gives the table values. A null
                                    // list writes dashes.
                                    List<CIARV.Clips> clips = CIARV.Clip(DataX, data, iarvvar, mnuSettings_Chart_MaxClips.Checked);
                                    if (clips != null)
                                    {
                                        cgcl.GraphClips(DataX, clips);
                                        new CIARVTable().Add(file, tn.Text, iarvvar.Name, clips[0].max.ToString("N1"), clips[0].dt.ToString("[0.0]"), clips[0].pIA.ToString());
                                    }
                                    else new CIARVTable().Add(file, tn.Text, iarvvar.Name, "-", "-", "-");

                                    break;

                                // ################     DRI        #################
                                case "DRI":     // x=time, (no data for model)
                                    if (bAdd == true) cgDRI = cg;
                                    else if (cgDRI == null) cgDRI = NewGraphTab("DRI:" + tn.Text);
                                    else AddTabText(cgDRI.Tab, tn.Text, "");

                                    // The axis letter is ISO character 14.
                                    double[] dri = CIARV.DRI(data, DataX[1] - DataX[0], cCh.ISOcode.Substring(14, 1));
                                    // IARVs with no values draw no limit series and get no
                                    // percentage row.
                                    if (iarvvar.val.Count != 0) cgDRI.GraphIARVSeries(DataX, iarvvar);    // skip - no data for model IARVs
                                    cgDRI.GraphLineSeries("DRI:" + series, SerToolTip(tn), DataX, dri, title, "Time (ms)", "DRI", bState_Char_MinMaxLabels, bState_Char_t0);

                                    if (iarvvar.val.Count != 0)
                                    {   // real IARV value
                                        // The percentage is taken against val[0]. The maximum
                                        // index is found with val[0] passed as an int.
                                        pd = CIARV.PercIARV(DataX, dri, iarvvar.val[0], out ind);
                                        int mxD = CFunctions.IndexAtMax(dri, (int)iarvvar.val[0]);
                                        new CIARVTable().Add(file, tn.Text, iarvvar.Name, dri[mxD].ToString("N1"), ind.ToString("0"), pd.ToString());
                                    }
                                    else if (iarvvar.Name.ToLower().Contains("(monitor)"))    // DRI 0.0 (monitor)
                                        new CIARVTable().Add(file, tn.Text, iarvvar.Name, "-", "-", "-");
                                    break;

                                // ################## CORRIDORS #########################  // need data for model
                                case "RBCor":   // x=time, y=test res_time_history (data)
                                case "RTCor":   // x=time, y=test xcross channel data_0.2 sec (data1)
                                    if (n % 2 != 0) { bPlain = true; break; } // combined resultant - n may be unused channels which throws off the count, so this triggers failure

                                    // ISO characters 2–7 decide whether the pair starts fresh.
                                    // HEAD00 or THSP05 with a new array, compared by reference,
                                    // resets names and metadata to this channel, drops cg and sets
                                    // bCWRv.
                                    switch (cCh.ISOcode.Substring(2, 6))
                                    {
                                        case "HEAD00":
                                        case "THSP05":
                                            if (data != Data1)
                                            {   // data has been re-filtered
                                                bCWRv = true;
                                                Data1 = data;
                                                if (cg != null) cg = null;
                                                Desc = cCh.Descr; SerNo = cCh.SerNo; ISO = cCh.ISOcode; strChanName = tn.Text;
                                                strRhoCh = SerToolTip(tn);
                                            }
                                            break;
                                    }

                                    Desc = Desc.UConcat(cCh.Descr, ", ");
                                    SerNo = SerNo.UConcat(cCh.SerNo, ", ");
                                    ISO = ISO.UConcat(cCh.ISOcode, ", ");
                                    strChanName = strChanName.UConcat(tn.Text, ", ");
                                    strRhoCh = strRhoCh.UConcat(SerToolTip(tn), "");

                                    // Odd-numbered channels only add their metadata. The pair is
                                    // evaluated at the even channel.
                                    if (i % 2 != 0) break;

                                    // Both channels get the false-flagged integral before the
                                    // difference. Clearing bCWRv afterwards means the next pair
                                    // needs a new HEAD00/THSP05 array to recompute.
                                    if (bCWRv)
                                    {
                                        Data1 = Integral(Data1, DataX, false, true);
                                        Data2 = Integral(data, DataX, false, true);

                                        Desc = Desc.UConcat(cCh.Descr, ", ");
                                        SerNo = SerNo.UConcat(cCh.SerNo, ", ");
                                        ISO = ISO.UConcat(cCh.ISOcode, ", ");
                                        strChanName = strChanName.UConcat(tn.Text, " - ");

                                        if ((Data3 = new CFunctions().Difference(Data1, Data2)) == null)
                                        {
                                            Status("Error - null Data");
                                            break;
                                        }
                                        else
                                        {
                                            bCWRv = false;
                                        }
                                    }
                                    // START GRAPHING STUFF                                    
                                    strGraphType = "dR:" + strChanName;
                                    if (cg == null) cg = NewGraphTab(strGraphType);

                                    // The axis unit is taken from the channel unit at "/", as in
                                    // the displacement case.
                                    unit = cCh.Unit.SubstringAt("/", false);
                                    cg.GraphLineSeries(strGraphType, strRhoCh.UConcat(SerToolTip(tn), ""), DataX, Data3, title, "Time (ms)", unit, bState_Char_MinMaxLabels, bState_Char_t0);

                                    if (iarvvar.Type == "RBCor")
                                    {
                                        // Rectangle order matches the |BCor| case: time from
                                        // val[1] to val[3], values from val[0] to val[2].
                                        cg.GraphBox(iarvvar.Name, iarvvar.val[1], iarvvar.val[0], iarvvar.val[3], iarvvar.val[2], Color.Red);

                                        int nMaxRB = CFunctions.IndexAtMax(Data3, 0, -1, -1);
                                        corridorTable = new CCorrTable();
                                        corridorTable.Add(Desc, SerNo, ISO, iarvvar.Type, unit, iarvvar.val[0].ToString("F1"), Data3[nMaxRB].ToString("F1"),
                                            iarvvar.val[2].ToString("F1"), iarvvar.val[1].ToString("F1"), DataX[nMaxRB].ToString("F1"), iarvvar.val[3].ToString("F1"),
                                            new CFunctions().InRect(DataX[nMaxRB], Data3[nMaxRB], iarvvar.val[1], iarvvar.val[0], iarvvar.val[3], iarvvar.val[2]) ? "Pass" : "Fail");
                                    }
                                    // CROSSING POINT
                                    else if (iarvvar.Type == "RTCor")
                                    {
                                        // The two vertical markers at val[0] and val[1] are ±4 %
                                        // of the peak tall. Example: a peak of 50 draws them from
                                        // −2 to 2.
                                        int mxR = CFunctions.IndexAtMax(Data3, 0, -1, -1);
                                        double Ht = Data3[mxR] * 0.04;
                                        cg.GraphLine(iarvvar.Name + ".1", iarvvar.val[0], -Ht, iarvvar.val[0], Ht, Color.Red, true);
                                        cg.GraphLine(iarvvar.Name + ".2", iarvvar.val[1], -Ht, iarvvar.val[1], Ht, Color.Red, false);

                                        // The crossing search starts at the middle of the window.
                                        // Example: val 40 and 80 start the search at 60 ms.
                                        int i0 = new CFunctions().IndexAtTime(DataX, (iarvvar.val[1] - iarvvar.val[0]) / 2.0 + iarvvar.val[0]);
                                        int? point = new CFunctions().NearestXaxisIntersect(Data3, i0);
                                        // With no crossing, continue moves on to the next IARV,
                                        // skipping both the table row and the plain graph.
                                        if (point == null) continue;
                                        cg.MarkPoint(strGraphType, point.Value, string.Format("X-axis cross pt.\n{0:F0} ms", DataX[point.Value]), Color.Red, MarkerStyle.Circle, 4);
                                        corridorTable = new CCorrTable();
                                        // Passes when the crossing time lies between val[0] and
                                        // val[1].
                                        corridorTable.Add(Desc, SerNo, ISO, iarvvar.Type, unit, "-", "0", "-", iarvvar.val[0].ToString("F1"), DataX[point.Value].ToString("F1"), iarvvar.val[1].ToString("F1"),
                                            new CFunctions().InRange(DataX[point.Value], iarvvar.val[0], iarvvar.val[1]) ? "Pass" : "Fail");

                                    }
                                    break;

                                // ############### MCB CORRIDOR ##############
                                case "MCBCor":
                                    // Needs a node count divisible by 6; otherwise the channel is
                                    // drawn plainly.
                                    if (n % 6 != 0) { bPlain = true; break; } // combined resultant

                                    switch (cCh.ISOcode.Substring(12, 3))
                                    {
                                        // three channels side by side in one graph window
                                        case "ACZ":
                                            // ACZ channels are scaled by 9.81 × val[0]. ISO
                                            // characters 6–7 (LE, MI, RI) put acceleration in the
                                            // odd Data slots and FOZ force in the even slot of the
                                            // same side.
                                            data = new CFunctions().ScaleMult(data, 9.81 * iarvvar.val[0]);
                                            switch (cCh.ISOcode.Substring(6, 2))
                                            {
                                                case "LE": Data1 = data; break;
                                                case "MI": Data3 = data; break;
                                                case "RI": Data5 = data; break;
                                            }
                                            break;
                                        case "FOZ":
                                            switch (cCh.ISOcode.Substring(6, 2))
                                            {
                                                case "LE": Data2 = data; break;
                                                case "MI": Data4 = data; break;
                                                case "RI": Data6 = data; break;
                                            }
                                            break;
                                    }
                                    Desc = Desc.UConcat(cCh.Descr, ", ");
                                    SerNo = SerNo.UConcat(cCh.SerNo, ", ");
                                    ISO = ISO.UConcat(cCh.ISOcode, ", ");
                                    strChanName = strChanName.UConcat(tn.Text, ", ");
                                    strRhoCh = strRhoCh.UConcat(SerToolTip(tn), "");

                                    // On the sixth channel, each side's difference is formed, and
                                    // the three differences are summed into one curve.
                                    if (i % 6 != 0) break;

                                    Data2 = new CFunctions().Difference(Data2, Data1);
                                    Data4 = new CFunctions().Difference(Data4, Data3);
                                    Data6 = new CFunctions().Difference(Data6, Data5);
                                    data = new CFunctions().Add(Data2, Data4);
                                    data = new CFunctions().Add(data, Data6);

                                    // Only the final sum is checked for null.
                                    if (data == null) { Status("Error - data null calculating MCBCor"); break; }

                                    strGraphType = "MC:" + strChanName;

                                    if (cg == null) cg = NewGraphTab(strGraphType);
                                    cg.GraphLineSeries(strGraphType, strRhoCh.UConcat(SerToolTip(tn), ""), DataX, data, title, "Time (ms)", "N", bState_Char_MinMaxLabels, bState_Char_t0);

                                    // Here the rectangle uses val[1]–val[4]; val[0] only scales
                                    // the ACZ channels.
                                    cg.GraphBox(iarvvar.Name, iarvvar.val[2], iarvvar.val[1], iarvvar.val[4], iarvvar.val[3], Color.Red);

                                    int nMaxMC = CFunctions.IndexAtMax(data, 0, -1, -1);

                                    corridorTable = new CCorrTable();
                                    corridorTable.Add(Desc, SerNo, ISO, iarvvar.Type, "N", iarvvar.val[1].ToString("F1"), data[nMaxMC].ToString("F1"), iarvvar.val[3].ToString("F1"),
                                            iarvvar.val[2].ToString("F1"), DataX[nMaxMC].ToString("F1"), iarvvar.val[4].ToString("F1"),
                                            new CFunctions().InRect(DataX[nMaxMC], data[nMaxMC], iarvvar.val[2], iarvvar.val[1], iarvvar.val[4], iarvvar.val[3]) ? "Pass" : "Fail");

                                    break;

                                // ################# BCOR ############
                                case "BCor":    // x=time, y=rwc

                                    if (bAdd) cgCorr = cg;
                                    else if (cgCorr == null) cgCorr = NewGraphTab(iarvvar.Type + ":" + tn.Text);

                                    cgCorr.GraphLineSeries(series, SerToolTip(tn), DataX, data, title, "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);
                                    cgCorr.GraphBox(iarvvar.Name, iarvvar.val[1], iarvvar.val[0], iarvvar.val[3], iarvvar.val[2], Color.Red);

                                    // Sample indices of the corridor's start and end times, val[1]
                                    // and val[3].
                                    int[] oords = new int[] { new CFunctions().IndexAtTime(DataX, iarvvar.val[1]),
                                        new CFunctions().IndexAtTime(DataX, iarvvar.val[3]) };

                                    // Finds the peak inside the corridor window, with val[0]
                                    // passed as an int.
                                    int mx = CFunctions.IndexAtMax(data, (int)iarvvar.val[0], oords[0], oords[1]);
                                    // A peak on a window edge is treated as no true peak. The
                                    // nearest outside peak is used instead. Example: window
                                    // 100–200 with peaks at 230 and 90 compares 30 with 10 and
                                    // picks 90.
                                    if (mx == oords[0] || mx == oords[1])
                                    {
                                        int mnRt = new CFunctions().IndexAtNextPeak(data, (int)iarvvar.val[0], oords[1] + 1, -1);
                                        int mnLt = new CFunctions().IndexAtNextPeak(data, (int)iarvvar.val[0], oords[0] - 1, 0);
                                        if (mnRt - oords[1] <= oords[0] - mnLt)
                                            mx = mnRt;
                                        else mx = mnLt;
                                    }

                                    strPassFail = !new CFunctions().InRect(DataX[mx], data[mx], iarvvar.val[1], iarvvar.val[0], iarvvar.val[3], iarvvar.val[2]) ? "Fail" : "Pass";

                                    corridorTable = new CCorrTable();
                                    // Unlike the grouped corridors, this row uses only this
                                    // channel's own description, serial number and ISO code.
                                    corridorTable.Add(cCh.Descr, cCh.SerNo, cCh.ISOcode, iarvvar.Type, cCh.Unit, iarvvar.val[0].ToString("F1"), data[mx].ToString("F1"),
                                        iarvvar.val[2].ToString("F1"), iarvvar.val[1].ToString("F1"), DataX[mx].ToString("F1"), iarvvar.val[3].ToString("F1"), strPassFail);
                                    break;

                                // ################# TCOR ############
                                case "TCor":    // x=time, y=rwc_fx, ft

                                    if (bAdd) cgCorr = cg;
                                    else if (cgCorr == null) cgCorr = NewGraphTab(iarvvar.Type + ":" + tn.Text);

                                    cgCorr.GraphLineSeries(series, SerToolTip(tn), DataX, data, title, "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);

                                    // Works like RTCor but on the channel itself. Here a missing
                                    // crossing breaks out of the switch; with bPlain still false,
                                    // no plain graph follows.
                                    int mxT = CFunctions.IndexAtMax(data, 0, -1, -1);
                                    double HtT = data[mxT] * 0.04;
                                    cgCorr.GraphLine(iarvvar.Name + ".1", iarvvar.val[0], -HtT, iarvvar.val[0], HtT, Color.Red, true);
                                    cgCorr.GraphLine(iarvvar.Name + ".2", iarvvar.val[1], -HtT, iarvvar.val[1], HtT, Color.Red, false);

                                    int i0T = new CFunctions().IndexAtTime(DataX, (iarvvar.val[1] - iarvvar.val[0]) / 2.0 + iarvvar.val[0]);
                                    int? pointT = new CFunctions().NearestXaxisIntersect(data, i0T);
                                    if (pointT == null) break;
                                    double tCross = DataX[pointT.Value];
                                    cgCorr.MarkPoint(series, pointT.Value, string.Format("X-axis cross pt.\n{0:F0} ms", tCross), Color.Red, MarkerStyle.Circle, 4);
                                    corridorTable = new CCorrTable();
                                    corridorTable.Add(cCh.Descr, cCh.SerNo, cCh.ISOcode, iarvvar.Type, cCh.Unit, "-", "0", "-", iarvvar.val[0].ToString("F1"), tCross.ToString("F1"), iarvvar.val[1].ToString("F1"),
                                        new CFunctions().InRange(tCross, iarvvar.val[0], iarvvar.val[1]) ? "Pass" : "Fail");
                                    break;

                                // ################# B & V CORRIDOR STUFF ##############
                                case "vLG":
                                    if (cg == null) cg = NewGraphTab(tn.Text);
                                    else AddTabText(cg.Tab, tn.Text, "");

                                    cg.GraphLineSeries(series, SerToolTip(tn), DataX, data, title, "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);

                                    // VelofPulse works from the data, its time axis and val[0].
                                    // The result is shown in the title and passes when it lies
                                    // between val[1] and val[2].
                                    double val = new CFunctions().VelofPulse(data, DataX, iarvvar.val[0]);
                                    cg.Title("Velocity = " + val.ToString("F2") + " m/s", Docking.Top);

                                    corridorTable = new CCorrTable();
                                    corridorTable.Add(cCh.Descr, cCh.SerNo, cCh.ISOcode, iarvvar.Type, "m/s", iarvvar.val[1].ToString("F2"), val.ToString("F2"), iarvvar.val[2].ToString("F2"), "-", "-", "-", 
                                        new CFunctions().InRange(val, iarvvar.val[1], iarvvar.val[2]) ? "Pass" : "Fail");
                                    break;

                                // #################### dt0 ####################
                                case "dt0":

                                    if (cg == null) cg = NewGraphTab(tn.Text);
                                    else AddTabText(cg.Tab, tn.Text, "");

                                    cg.GraphIARVSeries(DataX, iarvvar);
                                    cg.GraphLineSeries(series, SerToolTip(tn), DataX, data, title, "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);

                                    // A positive val[0] is an upper limit checked against the
                                    // maximum; otherwise a lower limit checked against the
                                    // minimum. "Corridor" IARVs pass below 100 %, and others go to
                                    // the IARV table.
                                    perc = CIARV.PercIARV(DataX, data, iarvvar.val[0], out ind);
                                    if (iarvvar.Name.Contains("Corridor"))
                                    {
                                        if (iarvvar.val[0] > 0)
                                        {
                                            corridorTable = new CCorrTable();
                                            corridorTable.Add(cCh.Descr, cCh.SerNo, cCh.ISOcode, iarvvar.Type, cCh.Unit, "-", data.Max().ToString("F1"), iarvvar.val[0].ToString("F1"), "-", ind.ToString("F1"), "-", perc < 100 ? "Pass" : "Fail");
                                        }
                                        else
                                        {
                                            corridorTable = new CCorrTable();
                                            corridorTable.Add(cCh.Descr, cCh.SerNo, cCh.ISOcode, iarvvar.Type, cCh.Unit, iarvvar.val[0].ToString("F1"), data.Min().ToString("F1"), "-", "-", ind.ToString("F1"), "-", perc < 100 ? "Pass" : "Fail");
                                        }
                                    }
                                    else new CIARVTable().Add(file, tn.Text, iarvvar.Name, (iarvvar.val[0] > 0 ? data.Max() : data.Min()).ToString("N1"), ind.ToString(), perc.ToString());
                                    break;

                                default:
                                    // Unknown types fall back to the plain graph.
                                    bPlain = true;
                                    break;
                            }

                            // Cases that produced their own graph move straight to the next IARV.
                            if (!bPlain) continue;

                            // ########### PLAIN GRAPH FOR THIS IARV #############
                            if (bAdd)
                            {
                                // When adding, a series whose name contains the one just drawn is
                                // skipped, and the rest are given unique names on the selected
                                // graph.
                                if (strPrevSeries != null && series.Contains(strPrevSeries)) continue;
                                strPrevSeries = series;
                                series = cg.UniqueSeries(series);
                            }
                            else if (cg == null) cg = NewGraphTab(tn.Text);

                            cg.GraphLineSeries(series, SerToolTip(tn), DataX, data, title, "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);
                        } // end foreach( IARVvar iarvvar in cCh.IARV)
                    }
                    else  // ########### NO IARVs - DEFAULT GRAPH #############
                    {
                        // Channels without IARVs share one tab, each series under a unique name.
                        if (cg == null) cg = NewGraphTab(tn.Text);
                        else AddTabText(cg.Tab, tn.Text, "");

                        cg.GraphLineSeries(cg.UniqueSeries(series), SerToolTip(tn), DataX, data, title, "Time (ms)", cCh.Unit, bState_Char_MinMaxLabels, bState_Char_t0);
                    }
                }   // end else single channel

                // After each node, the tab for cg is brought to the front, or the last tab if cg
                // is null.
                if (tabControl.TabCount > 0)
                {
                    if (cg != null) tabControl.SelectedTab = cg.Tab;
                    else tabControl.SelectedTab = tabControl.TabPages[tabControl.TabCount - 1];
                }

            } // end foreach( tn)

            // Skipped when the run stopped early or nothing was drawn into cg.
            if (!bStop && bState_Char_CoVar && cg != null) cg.CofVarTitle();

            Cursor.Current = Cursors.Default;
            // Scripts skip refreshing the IARV chart.
            if (!_bRunScript) UpdateIARVChart();
            btnState();

            if (dlgProgress != null)
                dlgProgress.Close();

            // Reached after a cancel or a failed channel as well, so true only means that nodes
            // were found.
            return true;
        }
    }
}
