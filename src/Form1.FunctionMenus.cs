/*
 * Menu handlers on the main form take the checked channel nodes from the tree (GetChkNodes) and
 * run a numeric operation on each: integration, differentiation, unit conversion, sum or
 * difference, or mass compensation. Each handler reloads a channel's samples with
 * CFileData.ChData, derives the new unit and sensor type code, and computes the result. Most
 * handlers then reserve a fresh name with treeViewUNodeName, register the result under it with
 * InitFData, and add it with treeViewAdd, in that order. Script dispatch, window-setting
 * persistence on close, the status bar and help dialogs are here too, and Status is shared by all
 * the loops for progress and error text.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Linq;
using System.Security.Permissions;
using ICalc.Properties;
using StringSpace;

namespace ICalc
{
    public partial class Form1 : Form
    {

        private void mnuFunctions_Integral_Click(object sender, EventArgs e)
        {
            // The mode comes from the sender's string form. Text containing "Velocity" integrates
            // to velocity, text containing "Integral" does one plain integration, and any other
            // text integrates to displacement.
            bool bVelocity = sender.ToString().Contains("Velocity");
            bool bIntegral = sender.ToString().Contains("Integral");

            List<TreeNode> Nodes = GetChkNodes();
            if (Nodes == null) { return; }

            CMsgDlg progress = null; progress = new CMsgDlg().ShowProgress(this, "Integrating data...", "Integral", "Cancel");
            int nDone = 0;
            foreach(TreeNode nd in Nodes)
            {

                if (progress != null)
                {
                    // The progress fraction is computed after incrementing, so with 4 nodes it
                    // reports 0.25, 0.5, 0.75, 1.0. Cancel leaves the loop at once, and channels
                    // already processed keep their new nodes.
                    if ((progress.Result((double)(nDone += 1) / Nodes.Count, "")) == "Cancel") { return; }
                }
                // Clears the status line so the "\\" messages below start a fresh list for this
                // channel.
                Status("");
                // This is a per-channel copy of the velocity flag, because the "AC" case can
                // switch it on for one channel without affecting the others.
                bool bGsMPS2 = bVelocity;
                CFileData.CChData ch = (CFileData.CChData)nd.Tag;
                double[] data = CFileData.ChData(nd);
                string unit = "", newtyp = ""; string typ = "";
                // The SEN sub-code of the ISO code picks the case. A null sub-code becomes "" and
                // falls to the default case.
                object ISOsub = CFileData.ISOSubCode("SEN", ch.ISOcode); typ = ISOsub == null ? "" : (string)ISOsub;
                switch (typ)
                {
                    case "AC":
                        // In Integral mode an "AC" channel is still integrated once with the
                        // g-to-m/s² flag, so it lands in the velocity branch below.
                        if (bIntegral) { bGsMPS2 = true; }
                        unit = bGsMPS2 ? "m/s" : "m";
                        newtyp = bGsMPS2 ? "VE" : "DS"; //velocity or displacement
                        break;
                    case "VE": case "AV":
                        // "VE" and "AV" channels can only go one step further, to displacement or
                        // angle. The unit keeps its text before the '/', so "m/s" becomes "m".
                        if (!(bGsMPS2))
                        {
                            unit = ch.Unit.Substring(0, ch.Unit.IndexOf('/'));
                            newtyp = typ == "VE" ? "DS" : "AN";
                        }
                        else
                        {
                            Status("Error - units are already type velocity");
                            // The channel is skipped, but it still counts toward the progress
                            // fraction.
                            continue;
                        }
                        break;
                    default:
                        Status("Warning - unrecognized units...");
                        // The "∫" prefix marks a generic integral. The derivative handler strips
                        // it, so "N" becomes "∫N" and then returns to "N".
                        unit = "∫" + ch.Unit;
                        newtyp = "00"; //generic
                        break;
                }

                // Builds a time array for this channel's t0..t1 window from the parent file's time
                // channel. A null array stops the whole loop, not just this channel.
                double[] timedata = CFileData.TimeData(((CFileData)nd.Parent.Tag).TimeCh, ch.t0, ch.t1, ch.DataLen);
                if (timedata == null)
                {
                    Status("Error - invalid time range");
                    break;
                }
                // This reads the same setting that Integral() reads, so the node name and label
                // suffix match the integration method actually used.
                bool bShift = this.mnuSettings_BaselineShift.Checked;
                string nodename = "", label = "";
                if (bGsMPS2)
                {
                    data = Integral(data, timedata, true);
                    nodename = treeViewUNodeName("Data_vel" + (bShift ? "_b" : "")); label = (bShift ? "v_b:" : "v:") + ch.Descr;
                    Status("\\Velocity " + (bShift ? "(Baseline-shift) " : "") + nd.Text);
                }
                else if (bIntegral)
                {
                    data = Integral(data, timedata, false);
                    nodename = treeViewUNodeName("Data_integral" + (bShift ? "_b" : "")); label = (bShift ? "Integral_b:" : "Integral:") + ch.Descr;
                    Status("\\Integral " + (bShift ? "(Baseline-shift) " : "") + nd.Text);
                }
                else //displacement
                {
                    // Displacement from acceleration needs two passes. The first converts g to
                    // m/s² and gives velocity, and the second gives displacement. Other types get
                    // a single pass.
                    if (typ == "AC") //acceleration is integrated to velocity first
                    {
                        data = Integral(data, timedata, true); 
                    }
                    data = Integral(data, timedata, false);
                    nodename = treeViewUNodeName("Data_disp" + (bShift ? "_b" : "")); label = (bShift ? "d_b:" : "d:") + ch.Descr;
                    Status("\\Displacement " + (bShift ? "(Baseline-shift) " : "") + nd.Text);
                }
                if (data == null)
                {
                    // Continue/Cancel buttons are offered only while more nodes remain. For the
                    // last node the dialog gets null buttons.
                    if (new CMsgDlg().ShowDialog("Error - operation failed!", "mnuFunctions_Integrate_Click", nDone < Nodes.Count ? new string[] { "Continue", "Cancel" } : null) == "Cancel")
                    {
                        break;
                    }
                    continue;
                }
                // ReplaceAt puts the new type code at position 12 and "X" at position 0 of the
                // copied ISO code.
                string isocode = ch.ISOcode.ReplaceAt(12, typ = newtyp);
                isocode = isocode.ReplaceAt(0, typ = "X");
                // The new channel copies CFC, sample rate, time window and zeroed state from its
                // source and is registered under nodename, which treeViewAdd then uses to create
                // the tree node.
                new CFileData().InitFData(nodename, isocode, label, ch.CFC, unit, "", ch.SampleRate.ToString(), ch.t0, ch.t1, data, ch.Zeroed);
                treeViewAdd(nodename, true);
            }
            if (progress != null) { progress.Close(); }
        }

        /// <summary>
        /// With baseline shift on, the full time array is passed. Otherwise a uniform step is
        /// assumed from the first two samples, for example times 0.0 and 0.1 give a step of 0.1.
        /// That path needs at least two time values.
        /// </summary>
        public double[] Integral(double[] indata, double[] timedata, bool bGsToMPS2 = false, bool bMsecToSec = true)
        {
            return mnuSettings_BaselineShift.Checked ?
            new CFunctions().Integral_BaselineShift(indata, timedata, bGsToMPS2, bMsecToSec) : 
            new CFunctions().Integral(indata, timedata[1]-timedata[0], bGsToMPS2, bMsecToSec);
        }




        private void mnuFunctions_Derivative_Click(object sender, EventArgs e)
        {
            List<TreeNode> Nodes = GetChkNodes();
            if (Nodes == null) { return; }
            CMsgDlg progress = new CMsgDlg().ShowProgress(this, "Differentiating data...", "Derivative", "Cancel");
            int i = 0;
            foreach (TreeNode nd in Nodes)
            {
                if (progress != null)
                {
                    if ((progress.Result((double)(i += 1) / Nodes.Count, "")) == "Cancel") { return; }
                }
                CFileData.CChData ch = (CFileData.CChData)nd.Tag;
                // The freshly loaded samples are also stored back on the channel before
                // differentiating.
                double[] data = ch.Data = CFileData.ChData(nd);
                string unit = "", newtyp = "", typ = "";
                bool bGsFirst = false;
                object ISOsub = CFileData.ISOSubCode("SEN", ch.ISOcode); typ = ISOsub == null ? "" : (string)ISOsub;
                switch (typ)
                {
                    case "VE": case "AV":
                        newtyp = "AC";
                        // Velocity in "m/s" differentiates to acceleration reported in "g", with
                        // the g flag passed to Derivative. Any other velocity unit becomes
                        // "d(unit)/dt".
                        if (ch.Unit == "m/s") { unit = "g"; bGsFirst = true; } else { unit = "d(" + ch.Unit + ")/dt"; }
                        break;
                    case "DS":
                        newtyp = "VE";
                        // Displacement gains a "/s", so "m" becomes "m/s".
                        unit = ch.Unit + "/s";
                        break;
                    default:
                        Status("Warning - unrecognized units...");
                        newtyp = "00";
                        // A leading "∫" from the integral handler is removed, which undoes that
                        // handler's unit. Other units are wrapped as "d(unit)/dt".
                        if (ch.Unit[0] == '∫') { unit = ch.Unit.Remove(0, 1); }
                        else { unit = "d(" + ch.Unit + ")/dt"; }
                        break;                    
                }
            
                double[] timedata = CFileData.TimeData(((CFileData)nd.Parent.Tag).TimeCh, ch.t0, ch.t1, ch.DataLen);
                if (timedata == null)
                {
                    Status("Error - invalid time range");
                    // An invalid time range ends the loop for all remaining channels. The progress
                    // dialog is still closed below.
                    break;
                }
                data = new CFunctions().Derivative(data, timedata[1] - timedata[0], bGsFirst);
                if (data == null)
                {
                    if (new CMsgDlg().ShowDialog("Error - operation failed!", "mnuFunctions_Derivative_Click", i < Nodes.Count ? new string[] { "Continue", "Cancel" } : null) == "Cancel")
                    {
                        break;
                    }
                    continue;
                }
                // Every derivative node gets the fixed label "V", unlike the integral labels,
                // which include the source description.
                string nodename = treeViewUNodeName("Data_derivative");
                string isocode = ch.ISOcode.ReplaceAt(12, typ = newtyp);
                isocode = isocode.ReplaceAt(0, typ = "X");

                new CFileData().InitFData(nodename, isocode, "V", ch.CFC, unit, "", ch.SampleRate.ToString(), ch.t0, ch.t1, data, ch.Zeroed);
                treeViewAdd(nodename, true);
                Status("\\Derivative " + nd.Text);                
            }
            if (progress != null) { progress.Close(); }
        }


        private void mnuFunctions_ConvertToMetric_Click(object sender, EventArgs e)
        {
            List<TreeNode> Nodes = GetChkNodes();
            if (Nodes == null) { return; }
            // Metric conversion is done in place by CheckUnits on freshly loaded samples. No new
            // node is created and no progress dialog is shown.
            foreach (TreeNode nd in Nodes)
            {
                CFileData.CChData ch = (CFileData.CChData)nd.Tag;
                CFunctions.CheckUnits(ch.Data = CFileData.ChData(nd), true, nd);
            }
        }




        private void mnuFunctions_ConvertToEnglish_Click(object sender, EventArgs e)
        {
            List<TreeNode> Nodes = GetChkNodes();
            if (Nodes == null) { return; }
            CMsgDlg progress = new CMsgDlg().ShowProgress(this, "Converting units...", "Convert to English", "Cancel");
            int i = 0;
            foreach (TreeNode nd in Nodes)
            {
                if (progress != null)
                {
                    if ((progress.Result((double)(i += 1) / Nodes.Count, "")) == "Cancel") { return; }
                }
                CFileData.CChData ch = (CFileData.CChData)nd.Tag;
                double[] data = ch.Data;
                // The unit match ignores case, so "n" and "Nm" are converted too. Any other unit
                // is left untouched, and converted samples replace the channel's data in place.
                switch (ch.Unit.ToUpper())
                {
                    case "N":
                        data = CFileData.ChData(nd);
                        data = new CFunctions().NTolbf(data, nd, false);
                        // On a null result the old ch.Data stays. The NM case below does the same
                        // with an if instead of continue.
                        if (data == null) { continue; }; ch.Data = data;
                        break;
                    case "NM":
                        data = CFileData.ChData(nd);
                        data = new CFunctions().NmToinlbs(data, nd, false);
                        if (data != null) { ch.Data = data; }
                        break;
                    default:
                        break;
                }
            }
            if (progress != null) { progress.Close(); }
        }


        private void mnuFunctions_AddDif_Click(object sender, EventArgs e)
        {
            List<TreeNode> Nodes = GetChkNodes();
            // Exactly two checked channels are required. The first is the left operand for the
            // difference.
            if ((Nodes == null) || (Nodes.Count != 2))
            {
                MessageBox.Show("Error - Two channels must be selected for this function.", "mnuFunctions_AddDif_Click()", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            CFileData.CChData ch0 = ((CFileData.CChData)Nodes[0].Tag);
            ch0.Data = CFileData.ChData(Nodes[0]);
            CFileData.CChData ch1 = ((CFileData.CChData)Nodes[1].Tag);
            ch1.Data = CFileData.ChData(Nodes[1]);

            string s = sender.ToString();
            double[] data = null;
            // Only the exact sender text "Add" sums. Any other text takes the difference, and the
            // same text names the node and labels it.
            if (s == "Add") { data = new CFunctions().Add(ch0.Data, ch1.Data); }
            else { data = new CFunctions().Difference(ch0.Data, ch1.Data); }
            if (data == null) { return; }
            string nodename = treeViewUNodeName("Data_" + s);
            string isocode = ""; 
            // The merged ISO code keeps matching characters and writes '0' where they differ, so
            // "ABC" and "ABD" give "AB0". The second code must be at least as long as the first.
            for (int i = 0; i < ch0.ISOcode.Length; i++)
            {
                if (ch0.ISOcode[i] == ch1.ISOcode[i]) { isocode += (ch0.ISOcode[i]); }
                else { isocode += "0"; }
            }
            // The CFC carries over only when both channels share it, otherwise 0. The new channel
            // is zeroed only if both inputs were.
            int cfc = ch0.CFC == ch1.CFC ? ch0.CFC : 0;
            new CFileData().InitFData(nodename, isocode, s, cfc, ch0.Unit, "", ch0.SampleRate.ToString(), ch0.t0, ch0.t1, data, ch0.Zeroed && ch1.Zeroed);
            treeViewAdd(nodename, true);
        }

        private void mnuFunctions_MComp_Click(object sender, EventArgs e)
        {
            double[] ACZ = null;            
            double[] FOZ = null;
            CFileData.CChData ch0 = null, ch1 = null;
            string unit = "";
            List<TreeNode> Nodes = GetChkNodes();
            if ((Nodes != null) && (Nodes.Count == 2))
            {
                ch0 = ((CFileData.CChData)Nodes[0].Tag); ch0.Data = CFileData.ChData(Nodes[0]);
                ch1 = ((CFileData.CChData)Nodes[1].Tag); ch1.Data = CFileData.ChData(Nodes[1]);
                // Characters 12 to 14 of each ISO code decide the role. If both channels have the
                // same code, or one matches neither, one array stays null and the error below is
                // shown.
                string typ0 = ch0.ISOcode.Substring(12, 3), typ1 = ch1.ISOcode.Substring(12, 3);
                if (typ0 == "ACZ") { ACZ = ch0.Data; }
                else if (typ0 == "FOZ") { FOZ = ch0.Data; unit = ch0.Unit; }
                if (typ1 == "ACZ") { ACZ = ch1.Data; }
                else if (typ1 == "FOZ") { FOZ = ch1.Data; unit = ch1.Unit; }

            }
            if ((ACZ == null) || (FOZ == null))
            {
                MessageBox.Show("Error - One pair of ACZ and FOZ channels must be selected for this function.", "mnuFunctions_MComp_Click()", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Element 0 of the reply is the button pressed and element 1 is the typed text.
            List<string> input = new CMsgDlg().ShowDialogTextBox("Mass Compensation", "Mass compensation factor (kg)\n(9.81 will be factored):", string.Format("{0, -10}", ""), null);
            if (input[0] == "Cancel") { return; }
            double mass;
            if (!(double.TryParse(input[1], out mass))) { Status("Error - invalid entry"); return; }

            // The acceleration is scaled by 9.81 times the entered mass. For example, 2 kg gives a
            // factor of 19.62 before it is differenced with the force channel.
            ACZ = new CFunctions().ScaleMult(ACZ, 9.81 * mass);
            double[] dat = new CFunctions().Difference(FOZ, ACZ);
            if (dat == null) { Status("Error calculating Mass Compensation"); return; }
            string nodename = treeViewUNodeName("Data_MComp");
            string isocode = "";
            for (int i = 0; i < ch0.ISOcode.Length; i++)
            {
                if (ch0.ISOcode[i] == ch1.ISOcode[i]) { isocode += (ch0.ISOcode[i]); }
                else { isocode += "0"; }
            }
            // The ISO code is merged the same way as in AddDif, then "MCOM" goes in at position 2.
            // Metadata comes from the second channel and the unit from the FOZ channel.
            isocode = isocode.ReplaceAt(2, "MCOM");
            new CFileData().InitFData(nodename, isocode, "Mass Compensated FOZ", ch1.CFC, unit, "", ch1.SampleRate.ToString(), ch1.t0, ch1.t1, dat, ch0.Zeroed && ch1.Zeroed);
            treeViewAdd(nodename, true);
        }
        private void mnuScripts_Click(object sender, EventArgs e)
        {
            List<TreeNode> Nodes = GetChkNodes();
            if (Nodes == null) { return; }
            // This flag stays set for the duration of the script, and the IARV chart is refreshed
            // once afterwards instead of during the run.
            _bRunScript = true;
            // The Velocity and Displacement settings are OR-ed in as flag bits, and the menu
            // choice below may add NoIARVs or IARVsOnly.
            CScripts.ScriptAttributes attr = mnuSettings_ScriptVel.Checked ?
                CScripts.ScriptAttributes.Velocity : CScripts.ScriptAttributes.None;
            attr = mnuSettings_ScriptDsp.Checked ?
                CScripts.ScriptAttributes.Displacement | attr : attr;
            switch (sender.ToString())
            {
                // Both the IARV and Corridor captions are matched because SetmnuScripts renames
                // these items. Sender text matching no case runs no script.
                case "Without IARVs": case "Without Corridors":                    
                    attr = CScripts.ScriptAttributes.NoIARVs | attr;
                    new CScripts().FullReport(_theForm, Nodes, attr);
                    break;
                case "IARVs Only": case "Corridors Only":                    
                    attr = CScripts.ScriptAttributes.IARVsOnly | attr;
                    new CScripts().FullReport(_theForm, Nodes, attr);
                    break;
                case "Full Report Script":                    
                    new CScripts().FullReport(_theForm, Nodes, attr);
                    break;
                case "HIL Report Script":
                    new CScripts().HILReport(_theForm, Nodes, attr);
                    break;
                case "Group Compare Script...":
                    new CScripts().GroupCompare(_theForm, Nodes, attr);
                    break;
            }
            _bRunScript = false;
            UpdateIARVChart();
        }

        public void SetmnuScripts(string std)
        {
            // A standard name containing "Corridor" switches both captions and tooltips to
            // Corridor wording, and any other name switches them back. Tooltips are edited by word
            // replacement, so repeated calls toggle cleanly.
            if (std.Contains("Corridor"))
            {
                mnuScripts_IARVsOnly.Text = "Corridors Only";
                mnuScripts_IARVsOnly.ToolTipText = mnuScripts_IARVsOnly.ToolTipText.Replace("IARV", "Corridor");
                mnuScripts_WithoutIARVs.Text = "Without Corridors";
                mnuScripts_WithoutIARVs.ToolTipText = mnuScripts_WithoutIARVs.ToolTipText.Replace("IARV", "Corridor");
            }
            else
            {
                mnuScripts_IARVsOnly.Text = "IARVs Only";
                mnuScripts_IARVsOnly.ToolTipText = mnuScripts_IARVsOnly.ToolTipText.Replace("Corridor", "IARV");
                mnuScripts_WithoutIARVs.Text = "Without IARVs";
                mnuScripts_WithoutIARVs.ToolTipText = mnuScripts_WithoutIARVs.ToolTipText.Replace("Corridor", "IARV");
            }
        }
        private void mnuReport_Click(object sender, EventArgs e)
        {
            // The report is built from the sender's text alone. Nothing from the selected nodes is
            // passed.
            new CReport(sender.ToString());
        }

        private void Form_Closing(object sender, CancelEventArgs e)
        {
            switch (WindowState)
            {
            // In the normal state size and position are saved. When maximized, only position and
            // state are saved, so the last normal size is restored later.
            case FormWindowState.Normal:
                Settings.Default.WindowWidth = this.Width;
                Settings.Default.WindowHeight = this.Height;
                Settings.Default.WindowPosX = this.Location.X;
                Settings.Default.WindowPosY = this.Location.Y;
                Settings.Default.WindowState = Convert.ToString(WindowState);
                break;
            case FormWindowState.Maximized:
                Settings.Default.WindowPosX = this.Location.X;
                Settings.Default.WindowPosY = this.Location.Y;
                Settings.Default.WindowState = Convert.ToString(WindowState);
                break;
            default:
                // Reset to normal, otherwise it can reappear hidden on the desktop
                Settings.Default.WindowState = Convert.ToString(FormWindowState.Normal);
                break;
            }

            Settings.Default.WindowSplitterDistance = this.SplitContainer.SplitterDistance;

            
            // The tree's Tag holds the channel list type as a string.
            Settings.Default.ChannelListType = (string)this.treeView.Tag;





            Settings.Default.IARV = CIARVbtn.Standard();
            // The time range is saved only if it was changed this session, so the earlier stored
            // values otherwise stay.
            if (CTimeRange.Modified)
            {
                Settings.Default.t0 = CTimeRange.t0();
                Settings.Default.t1 = CTimeRange.t1();
            }
            Settings.Default.AutoFilter = mnuSettings_AutoFilter.Checked;
            Settings.Default.AutoZero = mnuSettings_AutoZero.Checked;
            Settings.Default.AutoConvMetric = mnuSettings_AutoConvToMetric.Checked;
            Settings.Default.FilterStd = _filter_std;
            Settings.Default.BaseLineShift = mnuSettings_BaselineShift.Checked;
            // Settings are saved before Application.Exit, which closes this form again without
            // this handler.
            Settings.Default.Save();
            Closing -= Form_Closing;
            Application.Exit();
        }

        public void Status(string str)
        {
            // Text containing "error" or "warning" in any case is shown in red, and all other text
            // in black.
            if (str.ToUpper().Contains("ERROR") || str.ToUpper().Contains("WARNING")) { Status(str, Color.Red); }
            else { Status(str, Color.Black); }
        }

        public void Status(string str, Color colr )
        {
            // A leading backslash appends the rest to the current text with ". ". For example
            // "\\Velocity a" then "\\Derivative b" gives "Velocity a. Derivative b". Any other
            // string replaces the text.
            if ((str != "") && (str[0] == '\\')) 
            {
                if (lblStatus.Text == "") { lblStatus.Text = str.Substring(1); }
                else { lblStatus.Text += ". " + str.Substring(1); }
            }
            else { lblStatus.Text = str;  }
            lblStatus.ForeColor = colr;
            // DoEvents lets the label repaint while the long per-channel loops above keep the UI
            // thread busy.
            Application.DoEvents();
        }
        private void mnuHelpAbout_Click(object sender, EventArgs e)
        {
            string strCopr = Application.ProductVersion.Substring(0, 4);            
            MessageBox.Show(Application.ProductName + " Ver. " + Application.ProductVersion + "\r"
                + "\rInjury Calculator\r" + Application.CompanyName + " - no Copyright " + strCopr + "\r"                
                + "\rThis application enables the user to graph sensor data from crash tests and analyze crash test dummy data automatically using pertinent injury criteria.\r"
                + "\rPOC: contact@support.example"
                , Application.ProductName);

        }
        private void mnuHelp_Usage_Click(object sender, EventArgs e)
        {
            // When a help provider is set, its help file opens at the table of contents. Otherwise
            // the built-in usage text below is shown.
            if (HelpPro != null)
            {
                Help.ShowHelp(this, HelpPro.HelpNamespace, HelpNavigator.TableOfContents);
                return;
            }
            MessageBox.Show(
            Application.ProductName + " Ver. " + Application.ProductVersion + "\r"
                + "\rUse the File>Open (or Folder tool) to open a data file (hover File>Open to see file types). "
                + "File or channel information is displayed when pausing the mouse over a file or channel. "
                + "Channels may be listed by ISO code or description, and sorted anatomically or other ways (see Settings>Channel List for options)."
                + "\n\nClick the IARV... drop down to select an injury criterion standard. Channels that have associated IARVs will be highlighted in red."
                + "\n\nTo graph a channel, select it and click the Graph tool icon. Use the graph '+' tool icon to add the graph to current selected graph. "
                + "Data is automatically zeroed before graphing, converted to metric units,and filtered if needed (see Settings menu to change defaults). "
                + "If the channel has an associated IARV it will be graphed also. "
                + "More than one channel may be selected and graphed on the same graph. Use ctrl-click to select more than one channel, shift-click to select a sequence of channels, and ctrl-a to select all. Right-click in the channel list window to see more options."
                + "\n\nThe toolbar buttons (HIC, Nij...) may be used to automatically graph just those IARVs. Ctrl-click the tool button to add the graph to the current selected graph."
                + "\n\nEdit the Time range fields to graph data in the selected time range (see Time drop-down for more options)."
                + "\n\nClick+drag in the graph view to zoom a region of interest. Click undo button (round icon on scroll bar) to undo the zoom. "
                + "Right-click on graph items for other context menu options."
                + "\n\nUse the Filter menu to filter a channel by CFC. Turn off Auto Filter (Settings menu) if selecting a non-standard CFC or it will be re-filtered prior to graphing."
                + "\n\nSee the Scripts menu to automatically generate a series of graphs from selected channels."
                + "\n\nThe Report tool will automatically generate a MS Word document containing all the current graphs (and IARV table/chart if present)."
                + "\n\nTips for very large data sets to conserve memory:\n"
                + "- Change the Time range to reduce data graphed.\n"
                + "- Break scripts/reports into small groups of channels then removethe graphs and channels when no longer needed.\n"
                + "- Make separate reports with and without IARVs, and remove graphs after saving each report."                
                , Application.ProductName + " Help", MessageBoxButtons.OK);
        }



    }
}
