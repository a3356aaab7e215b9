/*
 * Builds and runs the main form's channel tree: the constructor restores window geometry and menu
 * choices from saved settings, fills the MRU list, IARV and ATD menus, report templates and help,
 * and then hooks the tree, menu and tab events. treeViewAdd turns each file that is read into a
 * root node tagged with its CFileData, with one child per channel tagged with its CChData.
 * treeViewIARVs then marks channels that have IARV criteria and calls btnState, which enables
 * commands from the set of checked channels. The click handlers keep that checked set and the
 * shared CTimeRange in step, using the _bBoxClicked flag that BeforeCheck sets and NodeMouseClick
 * clears. treeView.Tag holds the channel list type that node texts and label edits follow.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Security.Principal;

using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

using StringSpace;

namespace ICalc
{
    public partial class Form1 : Form
    {
        public string fDlim = " | ";
        /// <summary>
        /// Text of whichever filter standard menu item (FFT or BW) was checked when the form was
        /// built.
        /// </summary>
        private string _filter_std = "";

        /// <summary>
        /// InitializeComponent must run before any control is touched below, and _theForm is set
        /// right after so that TheForm() returns this instance.
        /// </summary>
        public Form1()
        {
            // Upper-cased so the later "LAB.ADMIN" test matches however the account name is cased.
            string strUserName = WindowsIdentity.GetCurrent().Name.ToUpper();

            InitializeComponent();
            _theForm = this;
            Closing += new CancelEventHandler(Form_Closing);

            // With KeyPreview on, the form's KeyDown sees keys before the focused control does, so
            // Escape can reach MsgDlg from anywhere on the form.
            KeyPreview = true;
            KeyDown += new KeyEventHandler(Form1_KeyDown);

            // Event handlers ---------------
            treeView.MouseUp += new MouseEventHandler(treeView_MouseUp);
            treeView.NodeMouseClick += new TreeNodeMouseClickEventHandler(treeView_NodeMouseClick);
            treeView.BeforeCheck += new TreeViewCancelEventHandler(treeView_BeforeCheck);
            treeView.KeyUp += new KeyEventHandler(treeView_KeyUp);
            treeView.AfterLabelEdit += new NodeLabelEditEventHandler(treeView_AfterLabelEdit);
            // The settings drop-downs and the tree's sensor list submenu all share one Closing
            // handler.
            mnuSettings.DropDown.Closing += new ToolStripDropDownClosingEventHandler(mnuSettingsDropDown_Closing);
            mnuSettings_SensorList.DropDown.Closing += new ToolStripDropDownClosingEventHandler(mnuSettingsDropDown_Closing);
            mnuSettings_Graph.DropDown.Closing += new ToolStripDropDownClosingEventHandler(mnuSettingsDropDown_Closing);
            mnuSettings_FilterStd.DropDown.Closing += new ToolStripDropDownClosingEventHandler(mnuSettingsDropDown_Closing);
            ctxMenuTree_SensorList.DropDown.Closing += new ToolStripDropDownClosingEventHandler(mnuSettingsDropDown_Closing);
            tabControl.MouseUp += new MouseEventHandler(tabControl_MouseUp);

            new CTimeRange(tbxT0, tbxT1);
            // Mono lays a toolbar text box out no wider than its text box's minimum size.
            tbxT0.TextBox.MinimumSize = tbxT1.TextBox.MinimumSize = new Size(52, 0);
            // Re-lays out the toolbar so the new minimum widths of the two time boxes take effect.
            toolStrip.PerformLayout();
            tbnTime.DropDownOpened += new System.EventHandler(tbnTime_DropDownClick);
            // ------------------------------

            Text = Application.ProductName + " <" + Application.ProductVersion + ">";

            Rectangle rDesktop;
            int nX, nY, nW, nH;
            bool bFnd;
            List<string> slistATDs;
            string HelpFile;
            ToolTip tip;

            // A saved width and height of zero means no size has been stored, and a saved position
            // of (0,0) is also treated as unset; in either case the designer layout is kept.
            if (Properties.Settings.Default.WindowHeight != 0 || Properties.Settings.Default.WindowWidth != 0)
            {
                if (Properties.Settings.Default.WindowPosX != 0 || Properties.Settings.Default.WindowPosY != 0)
                {
                    // The extreme values serve as an empty starting rectangle, so the loop's
                    // unions end up spanning the bounds of all monitors.
                    rDesktop = new Rectangle(Int32.MaxValue, Int32.MaxValue, Int32.MinValue, Int32.MinValue);
                    foreach (Screen s in Screen.AllScreens)
                        rDesktop = Rectangle.Union(rDesktop, s.Bounds);

                    nX = Properties.Settings.Default.WindowPosX;
                    nY = Properties.Settings.Default.WindowPosY;
                    nW = Properties.Settings.Default.WindowWidth;
                    nH = Properties.Settings.Default.WindowHeight;

                    // Clamps the size first so the position clamp below always has room to place
                    // the whole window.
                    if (nW > rDesktop.Width) nW = rDesktop.Width;
                    if (nH > rDesktop.Height) nH = rDesktop.Height;   // app height can't be greater than screen height

                    // Keeps the window on the desktop; e.g. desktop 0..1920 wide, nW 800 and saved
                    // nX 1500 give Min(1120, 1500) = 1120, and a saved nX of -50 becomes 0.
                    nX = Math.Min(rDesktop.Right - nW, Math.Max(nX, rDesktop.Left));
                    nY = Math.Min(rDesktop.Bottom - nH, Math.Max(nY, rDesktop.Top));

                    Location = new Point(nX, nY);
                    Width = nW;
                    Height = nH;

                    // Without Manual the form ignores Location and uses its default start
                    // position.
                    StartPosition = FormStartPosition.Manual;
                }
            }

            // Any stored state other than these two, such as an empty value, leaves the designer's
            // WindowState.
            if (Properties.Settings.Default.WindowState == "Normal")
                WindowState = FormWindowState.Normal;
            else
            {
                if (Properties.Settings.Default.WindowState == "Maximized")
                    WindowState = FormWindowState.Maximized;
            }

            // Zero means no splitter position was saved.
            if (Properties.Settings.Default.WindowSplitterDistance != 0)
                SplitContainer.SplitterDistance = Properties.Settings.Default.WindowSplitterDistance;

            // Channel list types --------
            switch (Properties.Settings.Default.ChannelListType)
            {
                case "ISO Codes":       // ... else check if set to ISO codes
                    mnuSettings_ISOCodes.Checked = ctxMenuTree_ISOCodes.Checked = true;
                    mnuSettings_Descriptions.Checked = ctxMenuTree_Descriptions.Checked = false;
                    break;
                // Descriptions, and unknown or empty values falling back to it, are checked and
                // written back, so treeView.Tag always holds one of the two names tested elsewhere.
                case "Descriptions":
                default:
                    mnuSettings_Descriptions.Checked = ctxMenuTree_Descriptions.Checked = true;
                    mnuSettings_ISOCodes.Checked = ctxMenuTree_ISOCodes.Checked = false;
                    Properties.Settings.Default.ChannelListType = "Descriptions";
                    break;
            }
            // treeViewAdd and treeView_AfterLabelEdit compare this tag with the literal names "ISO
            // Codes" and "Descriptions".
            treeView.Tag = Properties.Settings.Default.ChannelListType;
            // ---------------------------

            // MRU --------------------
            if (Properties.Settings.Default.MRUfiles != null)
            {
                // Adding "-" creates a separator; MRUAdd finds the MRU block by looking for the
                // first item with empty text, so this separator must come right before the paths.
                mnuFile.DropDownItems.Add("-");
                foreach (string MRUpath in Properties.Settings.Default.MRUfiles)
                    mnuFile.DropDownItems.Add(MRUpath, null, mnuMRUOpen_Click);
            }
            // ------------------------

            // IARV Tags and ATDs --------------------------
            if (new CIARVbtn().BuildIARVMenu(Application.StartupPath + "\\IARV.icalc", tbnIARV))
            {
                // Applies the saved IARV choice once the IARV menu has been built from the file.
                CIARVbtn.Set(Properties.Settings.Default.IARV);

                slistATDs = new CIARV().GetATDsFromFile(Application.StartupPath + "\\IARV.icalc");
                // Adds each ATD from the IARV file to the Set ATD menu unless an item with the
                // same text is already there.
                foreach (string iATD in slistATDs)
                {
                    bFnd = false;
                    foreach (ToolStripDropDownItem ti in mnuEdit_SetATD.DropDownItems)
                    {
                        if (ti.Text == iATD)
                        {
                            bFnd = true;
                            break;
                        }
                    }
                    if (!bFnd)
                    {
                        // Inserts before the last item, so that item stays at the bottom; after
                        // the insert the new item sits at Count - 2, which is where its tooltip is
                        // set.
                        mnuEdit_SetATD.DropDownItems.Insert(mnuEdit_SetATD.DropDownItems.Count - 1, new ToolStripMenuItem(iATD, null, mnuEdit_SetATD_Click));
                        mnuEdit_SetATD.DropDownItems[mnuEdit_SetATD.DropDownItems.Count - 2].ToolTipText = "Set selected channel's ATD to " + iATD;
                    }
                }
            }
            else
                Status("No IARV file found", Color.Red);
            // ---------------------------------------------

            // Report templates ---------------
            List<string> tFiles = FilesInDir(Application.StartupPath, new string[] { "*.dotx" }, false);
            // FilesInDir returns null rather than an empty list when nothing matches, which
            // selects the single default report entry.
            if (tFiles != null)
            {
                foreach (string tf in tFiles)
                {
                    string templateName = Path.GetFileNameWithoutExtension(tf);
                    mnuReport.DropDownItems.Add(templateName, null, mnuReport_Click);
                    mnuReport.DropDownItems[mnuReport.DropDownItems.Count - 1].ToolTipText = "Report template file: " + templateName;
                }
            }
            else // default report
                mnuReport.DropDownItems.Add("Default Report Format", null, mnuReport_Click);
            // --------------------------------

            // Application help in CHM format. Note that products generated with this
            // program must have the CHM file in the same folder, usually /bin/debug.
            // Since it is not linked to the executable at compile time, it can be changed as
            // necessary at any time.
            HelpFile = Application.StartupPath + "\\ICalcHelp.chm";
            // The fallback is a relative path, so it is resolved against the current working
            // directory.
            if (!File.Exists(HelpFile))
                HelpFile = "..\\..\\Help\\ICalcHelp.chm"; // for VS debug
            // HelpPro is only created when one of the two help paths exists.
            if (File.Exists(HelpFile))
            {
                HelpPro = new HelpProvider();
                HelpPro.HelpNamespace = HelpFile;
                HelpPro.SetHelpNavigator(this, HelpNavigator.TableOfContents);
            }

            // Reads the check state before the saved FilterStd is applied further down, so it
            // reflects the designer defaults at this point.
            _filter_std = mnuSettings_FilterStd_FFT.Checked ? mnuSettings_FilterStd_FFT.Text : mnuSettings_FilterStd_BW.Text;

            // Time range lock/set ---------
            if (Properties.Settings.Default.t0 != Int16.MaxValue)
            {
                tbnTime_LSRange.Enabled = true;
                tbnTime_LSRange.Text += " (" + Properties.Settings.Default.t0 + "... " + Properties.Settings.Default.t1 + ")";
            }
            
            // Accounts whose name contains LAB.ADMIN get the same initialisation as Settings >
            // Reset instead of restoring the saved auto options.
            if (strUserName.Contains("LAB.ADMIN"))
            {
                // If loaded first time on fresh ws make sure same init is done as Reset
                mnuSettings_Reset_Click(null, null);
            }
            else
            {
                mnuSettings_AutoFilter.Checked = Properties.Settings.Default.AutoFilter;
                mnuSettings_AutoZero.Checked = Properties.Settings.Default.AutoZero;
                mnuSettings_AutoConvToMetric.Checked = Properties.Settings.Default.AutoConvMetric;
                mnuSettings_BaselineShift.Checked = Properties.Settings.Default.BaseLineShift;
                // The saved filter standard value is passed as the sender, so the click handler
                // receives the stored setting rather than a menu item.
                mnuSettings_FilterStd_Click(Properties.Settings.Default.FilterStd, null);
            }
            // -------------------------------

            tip = new ToolTip();
            // Tooltips stay up for 30 s and appear after 1 s, which leaves time to read the
            // multi-line tree hint.
            tip.AutoPopDelay = 30000;
            tip.InitialDelay = 1000;
            tip.ReshowDelay = 1000;
            tip.SetToolTip(treeView, "Ctrl-click to select more than one.\nShift-click to select in sequence.\nRight-click for context menu.\n(Channels in red have IARV criteria)");
            tip.SetToolTip(tabControl, "Right-click for\ncontext menu");
        }

        /// <summary>
        /// Static access to the form instance stored in _theForm by the constructor.
        /// </summary>
        public static Form1 TheForm()
        {   // Can't otherwise see parent outside of instance
            return _theForm;
        }

        private void Form1_KeyDown(object sender, KeyEventArgs e)
        {   // For a long operation this is only seen after another key is pressed
            if (e.KeyCode == Keys.Escape)
                if (MsgDlg != null)
                    MsgDlg.Cancel(true);
        }

        /// <summary>
        /// Walks every channel node under every file node and counts only checked channels; the
        /// file nodes' own check state plays no part. Each checked channel's ISOcode must be at
        /// least 14 characters long, because positions 2-5 (location) and 12-13 (dimension) are
        /// read with Substring.
        /// </summary>
        public void btnState()
        {   // Enables buttons accordingly
            int nHeadAccel = 0, nIARVnij = 0, nIARVvec = 0;
            int nSelN = 0;
            bool bIARVisAccelOrVel = false, bIARVisAccel = false, bIARVisPELV = false;
            // An empty standard means no IARV standard is selected, which also disables the PELV,
            // Nij, Axyz and IARV-only script options.
            bool bIARVstd = (CIARVbtn.Standard() != "");

            foreach (TreeNode nl1 in treeView.Nodes)
                foreach (TreeNode i in nl1.Nodes)
                {
                    CFileData.CChData cc = (CFileData.CChData)i.Tag;
                    if (i.Checked)
                    {
                        nSelN += 1;
                        string strDim = cc.ISOcode.Substring(12, 2);
                        // These flags gather over the checked channels, so the velocity,
                        // displacement and DRI buttons follow any of them.
                        bIARVisAccel |= (strDim == "AC");
                        bIARVisAccelOrVel |= (bIARVisAccel || strDim == "VE" || strDim == "AV");
                        bIARVisPELV |= (bIARVstd && (cc.ISOcode.Substring(2, 4) == "PELV"));
                        // A head acceleration channel counts only toward nHeadAccel, even if it
                        // also carries an Nij IARV, because of the else-if below.
                        if (CIARV.IsIARVtype(cc.IARV, "|R|")) nIARVvec++;
                        if ((cc.ISOcode.Substring(2, 4) == "HEAD") && (cc.ISOcode.Substring(12, 2) == "AC"))
                            nHeadAccel++;
                        else if (CIARV.IsIARVtype(cc.IARV, "Nij"))
                            nIARVnij++;
                    }
                }

            tbnVelocity.Enabled = mnuFunctions_Velocity.Enabled = bIARVisAccel;
            tbnDisp.Enabled = mnuFunctions_Displacement.Enabled = bIARVisAccelOrVel;
            tbnDRI.Enabled = bIARVisPELV;

            bool bSelected = (nSelN > 0);
            // Every channel-dependent command needs at least one checked channel.
            mnuFunctions.Enabled = mnuFilter.Enabled = mnuScripts.Enabled = mnuFile_SaveChannelAs.Enabled = bSelected;
            // toolbar buttons that need a channel selected
            tbnRemove.Enabled = tbnCopy.Enabled = tbnPaste.Enabled = tbnGraph.Enabled = tbnDwell.Enabled = tbnSaveAs.Enabled = bSelected;
            mnuEdit.Enabled = ctxMenuTree_EditISOCode.Enabled = ctxMenuTree_RenameCh.Enabled = bSelected;

            mnuScripts_IARVsOnly.Enabled = bIARVstd;
            bool HasChannels = !(treeView.Nodes.Count == 0);
            tbnRemoveAll.Enabled = HasChannels;

            // Regardless of file load enable if CFC or IARV in file (result of two operations), enable neck button if any single neck IARV
            tbnHIC.Enabled = (HasChannels && nSelN == 0) || (nHeadAccel != 0 && (nHeadAccel % 3) == 0);
            tbnNij.Enabled = (HasChannels && bIARVstd && (nSelN == 0)) || (nIARVnij != 0 && (nIARVnij % 3) == 0);

            tbnAxyz.Enabled = (HasChannels && bIARVstd && (nSelN == 0)) || (nIARVvec != 0 && (nIARVvec % 3) == 0) || (nSelN == 3);

            // Difference, add, relative velocity and relative displacement all work on a pair of
            // channels, so they need exactly two checked.
            bool bExactly_2 = (nSelN == 2);
            tbnVel_RelVel.Enabled = bIARVisAccel && bExactly_2;
            tbnDsp_RelDsp.Enabled = bIARVisAccelOrVel && bExactly_2;
            tbnDiff.Enabled = bExactly_2;
            mnuFunctions_Dif.Enabled = mnuFunctions_Add.Enabled = mnuFunctions_MComp.Enabled = bExactly_2;

            bool hasGraphs = tabControl.TabCount > 0;
            tbnGraphAdd.Enabled = bSelected && hasGraphs;
            mnuFile_SaveGraphAs.Enabled = hasGraphs;
            mnuReport.Enabled = hasGraphs;
            // Tab page buttons
            btnTabFirst.Enabled = btnTabPrev.Enabled = btnTabNext.Enabled = btnTabLast.Enabled
                = btnTabRemoveAll.Enabled = btnTabRemove.Enabled = hasGraphs;
            btnTabCopy.Enabled = btnTabSave.Enabled = btnTabPrint.Enabled = hasGraphs;
            // The IARV table button only needs one of the two table pages, looked up by key.
            btnTabIARVTable.Enabled = hasGraphs && (tabControl.TabPages.ContainsKey("IARV Table")
                || tabControl.TabPages.ContainsKey("Corridor Table"));
            btnTabIARVChart.Enabled = hasGraphs && tabControl.TabPages.ContainsKey("IARV Chart");
        }

        private void mnuFileOpen_Click(object sender, EventArgs e)
        {   // Open file(s) via the File, Open menu
            // Each chosen path is passed to treeViewAdd, which rejects files already open and
            // records the path in the MRU list on success.
            OpenFileDialog dlgFile = new OpenFileDialog();
            dlgFile.Filter = "All Files (*.*)|*.*|CSV (Comma delimited) (.csv)|*.csv|H5 (HDF5) (.h5)|*.h5|Hdf5 (HDF5) (.hdf5)|*.hdf5";
            dlgFile.Multiselect = true;
            if (dlgFile.ShowDialog() == DialogResult.OK)
            {
                foreach (string FPath in dlgFile.FileNames)
                {
                    treeViewAdd(FPath);
                }
            }
            else
                return;
        }

        private void mnuMRUOpen_Click(object sender, System.EventArgs e)
        {   // Can be either CSV or H5
            // The MRU menu item's ToString gives its text, which MRUAdd sets to the full path.
            string FPath = sender.ToString();
            treeViewAdd(FPath);
        }

        /// <summary>
        /// The MRU items follow the first empty-text item (the separator) in the File menu and are
        /// kept in the same order as MRUfiles, so menu index j maps to collection index j - i. A
        /// path that is already listed moves to the top, and the list is capped at nine entries.
        /// </summary>
        private void MRUAdd(string FPath)
        {   // Adds a MRU if not already there, will move to top
            int i, j;

            // Clipboard and Bode pseudo-paths are not files that can be reopened, so they are
            // never listed.
            if (FPath.StartsWith("Clipboard") || FPath.StartsWith("Bode")) return;
            // Nothing to add if nothing for path
            if (FPath != "")
            {
                for (i = 0; i < mnuFile.DropDownItems.Count; i++)
                {
                    if (mnuFile.DropDownItems[i].Text == "") break;
                }
                // If no separator exists yet, the loop ends at Count, so i becomes Count + 1; with
                // n items the separator added below lands at index n and the first path at n + 1.
                i++; // advance beyond separator

                if (Properties.Settings.Default.MRUfiles == null)
                {   // Null, create new collection and add separator
                    Properties.Settings.Default.MRUfiles = new System.Collections.Specialized.StringCollection();
                    mnuFile.DropDownItems.Add("-");
                }
                else
                {   // Check if already in collection and remove, will re-add at top of MRU list
                    for (j = i; j < mnuFile.DropDownItems.Count; j++)
                    {
                        if (mnuFile.DropDownItems[j].Text == FPath)
                        {
                            mnuFile.DropDownItems[j].Dispose();
                            // Relies on menu and collection staying aligned; e.g. separator at 4
                            // gives i = 5, and a match at menu index 7 is collection index 2.
                            Properties.Settings.Default.MRUfiles.RemoveAt(j - i);
                            break;
                        }
                    }
                }
                // Inserting at 0 in the collection and at i in the menu keeps the two in the same
                // order.
                Properties.Settings.Default.MRUfiles.Insert(0, FPath);
                mnuFile.DropDownItems.Insert(i, new ToolStripMenuItem(FPath));
                // Event handler can't get added from collection via serialization
                mnuFile.DropDownItems[i].Click += new System.EventHandler(mnuMRUOpen_Click);
                // Remove last MRU if over 9
                if (Properties.Settings.Default.MRUfiles.Count > 9)
                {
                    Properties.Settings.Default.MRUfiles.RemoveAt(9);
                    mnuFile.DropDownItems[i + 9].Dispose();
                }
                Properties.Settings.Default.Save();
            }
        }

        /// <summary>
        /// Returns bare file names, not full paths, that match any of the masks. Hidden files are
        /// skipped, names found by more than one mask appear once, and the list is sorted. Errors
        /// are shown in a message box and the names gathered so far are kept; an empty result
        /// becomes null, which callers test for.
        /// </summary>
        private List<string> FilesInDir(string dir, string[] fmask, bool bSubs = false)
        {
            List<string> matches = new List<string>();
            try
            {
                DirectoryInfo directory = new DirectoryInfo(dir);
                var searchOption = bSubs ? SearchOption.AllDirectories : SearchOption.TopDirectoryOnly;
                foreach (string m in fmask)
                {
                    foreach (FileInfo file in directory.GetFiles(m, searchOption))
                        if (!file.Attributes.HasFlag(FileAttributes.Hidden) && !matches.Contains(file.Name))
                            matches.Add(file.Name);
                }
            }
            catch (ThreadAbortException) { }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, "FilesInDir()", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            matches.Sort();
            if (matches.Count == 0) return null;
            return matches;
        }

        private void mnuFile_SaveChannelAs_Click(object sender, EventArgs e)
        {
            int nFiles;
            // GetChkNodes returns null when there is nothing to save, and the handler then does
            // nothing.
            List<TreeNode> nlCH = GetChkNodes(out nFiles);
            if (nlCH == null) return;

            SaveFileDialog sDlg = new SaveFileDialog();
            sDlg.Filter = "DTS (Comma delimited) (*.csv)|*.csv|CSV (Comma delimited) (*.csv)|*.csv|Bode (Comma delimited) (*.csv)|*.csv|H5 (HDF5) (*.H5)|*.H5";
            // The suggested name comes from the first checked channel's file: one channel adds "
            // (name)", a subset adds " (first...)", and all of that file's channels leave the bare
            // file name.
            CFileData fData = (CFileData)nlCH[0].Parent.Tag;
            sDlg.FileName = Path.GetFileNameWithoutExtension(fData.FName);
            if (nlCH.Count == 1)
                sDlg.FileName += " (" + nlCH[0].Text + ")";
            else if (nlCH.Count != fData.nChs)
                sDlg.FileName += " (" + nlCH[0].Text + "...)";
            if (sDlg.ShowDialog() != DialogResult.OK)
                return;

            string fPathSave = sDlg.FileName;
            // Filter entries alternate between description and pattern, so the chosen description
            // sits at (FilterIndex - 1) * 2; e.g. FilterIndex 3 gives index 4, the Bode entry. DTS
            // and CSV have the same *.csv pattern, so only the description can tell them apart.
            string Ext = sDlg.Filter.Split('|')[(sDlg.FilterIndex - 1) * 2];
            // Any result other than the four cases saves nothing.
            switch (Ext.SubstringAt(0, 1))
            {
                case "DTS":
                    new CFileData().SaveChannelsCSV_DTS(fPathSave, nlCH);
                    break;
                case "CSV":
                    new CFileData().SaveChannelsCSV(fPathSave, nlCH);
                    break;
                case "Bode":
                    new CFileData().SaveChannelsCSV_Bode(fPathSave, nlCH);
                    break;
                case "H5": // HDF5
                    new CH5().SaveChannelsH5(fPathSave, nlCH);
                    break;
                default:
                    break;
            }
        }

        /******************/
        /* Tree View      */
        /******************/

        private TreeNode treeViewAdd(string FPath, bool bNonFile = false)
        {   // Add data to tree view, returns first node or null se No data
            string fName = Path.GetFileName(FPath);
            if (treeView.Nodes.ContainsKey(fName))
            {
                foreach (TreeNode nl in treeView.Nodes)
                {
                    CFileData fci = (CFileData)nl.Tag;
                    if (fci.FName == FPath)
                    {
                        Status("File already opened", Color.Red);
                        return null;
                    }
                }
            }

            TreeNode rtNode = null;
            if (!bNonFile) Status("Opening " + FPath);
            if (bNonFile || new CFileData().ReadFile(FPath))
            {
                // Channel child nodes get keys "1".."n", and their text follows the list type held
                // in treeView.Tag.
                rtNode = treeView.Nodes.Add(fName, fName); // key, text
                CFileData fData = CFileData.FData.Last();
                rtNode.Tag = fData;
                rtNode.ToolTipText = "File: " + fName + "\nTest ID: " + fData.TestID
                    + "\nTest description: " + fData.TestDesc + "\nTest date: " + fData.TestTime
                    + "\nNo. of channels: " + fData.nChs;
                for (int i = 0; i < fData.nChs; i++)
                {
                    string NodeText = ((string)treeView.Tag == "ISO Codes") ? fData.Channel[i].ISOcode : fData.Channel[i].Descr;
                    TreeNode u = rtNode.Nodes.Add((i + 1).ToString(), NodeText); // node key, text
                    u.Tag = fData.Channel[i];
                    CFileData.CChData ch = (CFileData.CChData)u.Tag;
                    u.ToolTipText = ch.Descr + '\n' + ch.ISOcode
                       + "\nChannel: " + ch.ch + "\nS/N: " + ch.SerNo + "\nATD: " + ch.ATD
                       + "\nCFC: " + ch.CFC + "\nUnit: " + ch.Unit + "\nZero: "
                       + "\nData size: " + string.Format("{0:N0}", ch.DataLen)
                       + "\nSample rate: " + ((ch.SampleRate.ToString() == "") ? "" : string.Format("{0:N0} Hz", ch.SampleRate))
                       + string.Format("\nTime range: {0:N0} to {1:N0} {2}", ch.t0, ch.t1, (ch.Unit == "dB" ? "Hz" : "ms"))
                       + "\nData range:"
                       ;
                }
                rtNode.ExpandAll();
                // Sorting comes before the IARV pass, and that pass ends with btnState, so the
                // buttons reflect the new file.
                treeViewSort(false);
                treeViewIARVs();
            }
            if (!bNonFile)
            {
                // Only files that were really read go into the MRU list.
                if (rtNode != null) MRUAdd(FPath);
                Status("");
            }
            return (rtNode);
        }

        /// <summary>
        /// Setting Checked raises the tree's check events, so each node is only assigned when its
        /// state actually changes. When checking, every channel's time range is added to
        /// CTimeRange.MultiTimeRange.
        /// </summary>
        private void treeViewChkAll(bool chk_state)
        {   // Set check state of all channels in all file nodes on tree view
            foreach (TreeNode fl in treeView.Nodes)
            {
                if (fl.Checked != chk_state) fl.Checked = chk_state;  // if not to state unless automatic
                foreach (TreeNode ch in fl.Nodes)
                {
                    if (ch.Checked != chk_state) ch.Checked = chk_state;
                    if (chk_state) // when false only 1 entry allowed in list so no need to reset
                    {
                        CFileData.CChData cc = (CFileData.CChData)ch.Tag;
                        CTimeRange.MultiTimeRange(cc.t0, cc.t1);
                    }
                }
            }
        }

        /// <summary>
        /// Recomputes IARV criteria for every channel from its ISO code under the current standard.
        /// A previous result is cleared first, and the tooltip is cut at its first "\nIARV" line,
        /// so repeated calls do not pile up entries. Channels that match turn DarkRed, matching the
        /// tree's tooltip hint, and btnState runs at the end.
        /// </summary>
        public void treeViewIARVs()
        {   // Check for IARVs
            foreach (TreeNode nl in treeView.Nodes)
            {
                foreach (TreeNode ch in nl.Nodes)
                {
                    CFileData.CChData cc = (CFileData.CChData)ch.Tag;
                    if (cc.IARV != null) // reset
                    {
                        cc.IARV.Clear();
                        cc.IARV = null;
                        ch.ForeColor = System.Drawing.Color.Black;
                        int nlen = ch.ToolTipText.IndexOf("\nIARV");
                        if (nlen >= 0) ch.ToolTipText = ch.ToolTipText.Substring(0, nlen);
                    }
                    if (CIARVbtn.Standard() != "")
                    {
                        if ((cc.IARV = CIARV.GetIARV(cc.ISOcode)) != null)
                        {
                            foreach (CIARV.CIARVvars ii in cc.IARV)
                                ch.ToolTipText += "\nIARV: " + ii.Name;
                            ch.ForeColor = System.Drawing.Color.DarkRed;
                        }
                    }
                }
            }
            btnState();
        }
        
        /*****************************************/
        /* Tree view events                      */
        /*****************************************/

        private void treeView_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right) return; // context menu only on treeView_MouseUp
            // When the checkbox itself was toggled, the new state is already in Checked; a click
            // on the label instead means the state is to be flipped, hence the two forms of
            // bNodeState below. Clicks outside the node's bounds are ignored.
            if (_bBoxClicked)
                treeView.SelectedNode = e.Node;
            else
                if (!e.Node.Bounds.Contains(e.Location)) return; // discard as not hitting checkbox or name in node

            /* Node selection: Single - uncheck all else and remove first CTimeRange.MultiTimeRange
             * Ctrl: Add if not already there. Updates CTimeRange.MultiTimeRange
             * Shift: Walk all but last checked and set to true, removing those that are unchecked above or below. Updates CTimeRange.MultiTimeRange
             * (Double click also checks node and does Ctrl-like behavior)
             */
            bool bNodeState = _bBoxClicked ? e.Node.Checked : !e.Node.Checked;
            // A plain click on a file node clears every other check first; with Ctrl or Shift,
            // checks already made in other files are kept. Only the first channel's time range is
            // passed on when checking.
            if (e.Node.Parent == null) // root node with checkbox
            {
                if (!((Control.ModifierKeys == Keys.Control) || (Control.ModifierKeys == Keys.Shift)))
                    treeViewChkAll(false);  // uncheck everything
                e.Node.Checked = bNodeState;
                bool bTimeRangeSet = false;
                foreach (TreeNode f in e.Node.Nodes)
                {
                    f.Checked = bNodeState;
                    if (!bTimeRangeSet)
                        if (bNodeState)
                        {
                            CFileData.CChData cc = (CFileData.CChData)f.Tag;
                            CTimeRange.MultiTimeRange(cc.t0, cc.t1);
                            bTimeRangeSet = true;
                        }
                }
            }
            else
            {
                if (Control.ModifierKeys == Keys.Control) // CTRL + node: adds one more independently
                {
                    // After a checkbox click the node has already toggled, so only a label click
                    // changes it here; the time range is added either way.
                    if (!_bBoxClicked) e.Node.Checked = bNodeState;
                    CFileData.CChData cc = (CFileData.CChData)e.Node.Tag;
                    CTimeRange.MultiTimeRange(cc.t0, cc.t1);
                }
                else
                {
                    // Finds the topmost checked channel in the clicked file. If that is the
                    // clicked node, the walk goes down until it meets a checked channel; otherwise
                    // it fills from there down to the clicked node. E.g. with channel 2 checked,
                    // Shift-clicking 5 checks 3, 4 and 5. The walk stops before the file's last
                    // channel.
                    if (Control.ModifierKeys == Keys.Shift)
                    { // Shift select intermediate among CTRL selected
                        e.Node.Checked = true;
                        CFileData.CChData cc = (CFileData.CChData)e.Node.Tag;
                        CTimeRange.MultiTimeRange(cc.t0, cc.t1);
                        TreeNode nl = e.Node.Parent;
                        foreach (TreeNode t1 in nl.Nodes)
                        {
                            if (t1.Checked)
                            {
                                for (TreeNode t2 = t1.NextNode; t2 != nl.LastNode; t2 = t2.NextNode)
                                {
                                    if (t2 == null) break;
                                    if (t1 == e.Node) // select Down from here
                                    {
                                        if (t2.Checked) break;
                                    }
                                    else if ((t2 == e.Node)) break;
                                    t2.Checked = true;
                                    cc = (CFileData.CChData)t2.Tag;
                                    CTimeRange.MultiTimeRange(cc.t0, cc.t1);
                                }
                                break;
                            }
                        }
                    }
                    else
                    {
                        /* No CTRL: remove previous node(s) and check this alone, otherwise it'll
                         * accumulate across several files and are indistinguishable
                         * To discard any and all checked nodes from everywhere, CTRL-click ONLY on the last one */
                        bool bKeepThis = false;
                        // Clears every check in all files. bKeepThis records whether some other
                        // channel had been checked, so a plain click that leaves several checked
                        // nodes behind always ends with only the clicked node checked.
                        foreach (TreeNode nl in treeView.Nodes)
                        {
                            if (nl.Checked) nl.Checked = false;
                            foreach (TreeNode ch in nl.Nodes)
                                if (ch.Checked)
                                {
                                    ch.Checked = false;
                                    if (ch != e.Node) bKeepThis = true; // used below to override CTRL state
                                }
                        }
                        e.Node.Checked = bKeepThis ? true : bNodeState;

                        CFileData.CChData cc = (CFileData.CChData)e.Node.Tag;
                        // TimeRange, not MultiTimeRange, so the range restarts from this channel
                        // alone.
                        CTimeRange.TimeRange(cc.t0, cc.t1);
                    }
                }
            }
            // Cleared so the next click is judged afresh.
            _bBoxClicked = false;
            btnState();
            Status("");
        }

        private void treeView_BeforeCheck(object sender, TreeViewCancelEventArgs e)
        {
            // Action is Unknown when Checked is set in code, so only user toggles set the flag; it
            // stays set until the next NodeMouseClick clears it.
            if (e.Action != TreeViewAction.Unknown)
                _bBoxClicked = true; // set var for MultiSel to see if clicked on check state in tree view
        }

        private void treeView_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right) // right click for context menu
            {
                // Selecting the node under the pointer gives the context menu commands their
                // target; on empty space Remove and Unselect All are disabled.
                TreeNode r = treeView.GetNodeAt(e.X, e.Y); // set selected node for use in edit, remove, et al which use it
                if (r != null)
                {
                    ctxMenuTree_Remove.Enabled = true;
                    ctxMenuTree_UnselectAll.Enabled = true;
                    treeView.SelectedNode = r;
                }
                else
                {
                    ctxMenuTree_Remove.Enabled = false;
                    ctxMenuTree_UnselectAll.Enabled = false;
                }
                contextMenuTreeView.Show(treeView, new Point(e.X, e.Y));
            }
        }

        private void treeView_KeyUp(object sender, KeyEventArgs e)
        {
            // Delete removes nodes, Ctrl+C copies, Ctrl+V pastes, Ctrl+A selects all and F2 starts
            // a rename.
            if (e.KeyCode == Keys.Delete)
                tbnTreeViewNodeRemove_Click(sender, e);
            else
                if (e.KeyCode == Keys.C && e.Control)
                    ctxMenuTree_ClipboardCopyAll_Click(sender, e);
                else
                    if (e.KeyCode == Keys.V && e.Control)
                        ctxMenuTree_ClipboardPasteData_Click(sender, e);
                    else
                        if (e.KeyCode == Keys.A && e.Control)
                            ctxMenuTree_SelectAll_Click(sender, e);
                        else
                            if (e.KeyCode == Keys.F2)
                                mnuEdit_RenameCh_Click(sender, e);
        }

        private void treeView_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {   // Edit node, single only. Updates file struct and tooltips accordingly
            // Label is null when the edit ended without a change, so there is nothing to store.
            if (e.Label == null) return;
            // An empty name is rejected and the editor reopens on the same node.
            if (e.Label.Length <= 0)
            {
                e.CancelEdit = true;
                Status("Error - invalid channel name");
                e.Node.BeginEdit();
                return;
            }
            switch ((string)treeView.Tag)
            {
                case "Descriptions":
                    // The label is committed and stored as the channel's description.
                    e.Node.EndEdit(false);
                    UpdateNodeInfo(e.Node, @"Descr", e.Label);
                    treeView.LabelEdit = false;
                    break;
                case "ISO Codes":
                    // ISO codes are trimmed and upper-cased and must be exactly 16 characters. The
                    // edit is cancelled and the normalised text written to the node directly, so
                    // the tree shows the cleaned code rather than what was typed. IARVs are then
                    // recomputed because they depend on the code.
                    string isoCode = e.Label.Trim().ToUpper();
                    if (isoCode.Length == 16)
                    {
                        e.CancelEdit = true;
                        e.Node.Text = isoCode;
                        UpdateNodeInfo(e.Node, @"ISOcode", isoCode);
                        treeViewIARVs();
                        // Label editing is switched off again after each successful rename.
                        treeView.LabelEdit = false;
                    }
                    else
                    {
                        e.CancelEdit = true;
                        Status("Error - ISO codes must be 16 characters");
                        e.Node.BeginEdit();
                    }
                    break;
                default:
                    break;
            }
        }
    }
}
