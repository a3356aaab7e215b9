using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using HDF5DotNet;

namespace ICalc
{
    /// <summary>
    /// Main class and form
    /// </summary>
    public partial class Form1 : System.Windows.Forms.Form
    {
        #region InitializeComponent

        /// <summary>
        /// Creates the form
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.menuStrip = new System.Windows.Forms.MenuStrip();
            this.mnuFile = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile_Open = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile_SaveChannelAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFile_SaveGraphAs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_SetATD = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_SetATD_5th = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_SetATD_50th = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_SetATD_95th = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_SetATD_None = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_SetUnits = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_SetUnits_g = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_SetUnits_N = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_SetUnits_Nm = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_SetUnits_Other = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_TimeRange = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_SampleRate = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_ISOCode = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_RenameCh = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_RebuildDescr = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuEdit_AddSNtoDescr = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_SensorList = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_ISOCodes = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_Descriptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator20 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSettings_SortAnatomically = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_SortByISO1_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_SortWord1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator32 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSettings_Graph = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_Chart_MaxClips = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_Chart_CoDwells = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_Chart_NijsTime = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_Chart_CoVar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSettings_Chart_MinMaxLabels = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_Chart_T0 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_Chart_IARVChartFullNames = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSettings_FilterStd = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_FilterStd_BW = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_FilterStd_FFT = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator33 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSettings_AutoFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_AutoZero = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_AutoConvToMetric = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator31 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSettings_BaselineShift = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSettings_ScriptVel = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuSettings_ScriptDsp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator34 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuSettings_Reset = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions_Zero = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions_Invert = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions_Scale = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions_Transpose = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator30 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFunctions_Velocity = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions_Displacement = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions_Integral = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions_Derivative = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator23 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFunctions_FFT = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions_Dif = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions_Add = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions_MComp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator29 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFunctions_ConvertToMetric = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFunctions_ConvertToEnglish = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilter = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilter_CFC1000 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilter_CFC600 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilter_CFC180 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilter_CFC60 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilter_CFC0 = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilter_CFCin = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuFilter_CutoffFreqIn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator24 = new System.Windows.Forms.ToolStripSeparator();
            this.mnuFilter_BodeData = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScripts = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScripts_FullReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScripts_IARVsOnly = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScripts_WithoutIARVs = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScripts_HILReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuScripts_Compare = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuReport = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp_Usage = new System.Windows.Forms.ToolStripMenuItem();
            this.mnuHelp_About = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.lblStatus = new System.Windows.Forms.ToolStripStatusLabel();
            this.treeView = new System.Windows.Forms.TreeView();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.contextMenuTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxMenuTree_SensorList = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTree_ISOCodes = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTree_Descriptions = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuTree_SortAnatomically = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTree_SortByISO1_2 = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTree_SortWord1 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuTree_SelectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTree_UnselectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuTree_Remove = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTree_RemoveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuTree_EditISOCode = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTree_RenameCh = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuTree_SaveAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuTree_Clipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTree_CBCopyAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTree_CBCopyData = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTree_CBCopyTime = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTree_CBCopyInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuTree_CBPasteData = new System.Windows.Forms.ToolStripMenuItem();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tbnFileOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.tbnGraph = new System.Windows.Forms.ToolStripButton();
            this.tbnGraphAdd = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tbnSaveAs = new System.Windows.Forms.ToolStripButton();
            this.tbnCopy = new System.Windows.Forms.ToolStripButton();
            this.tbnPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator36 = new System.Windows.Forms.ToolStripSeparator();
            this.tbnRemoveAll = new System.Windows.Forms.ToolStripButton();
            this.tbnRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.tbnVelocity = new System.Windows.Forms.ToolStripSplitButton();
            this.tbnVel_RelVel = new System.Windows.Forms.ToolStripMenuItem();
            this.tbnDisp = new System.Windows.Forms.ToolStripSplitButton();
            this.tbnDsp_RelDsp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.tbnHIC = new System.Windows.Forms.ToolStripSplitButton();
            this.tbnHIC_HIC15 = new System.Windows.Forms.ToolStripMenuItem();
            this.tbnHIC_HIC36 = new System.Windows.Forms.ToolStripMenuItem();
            this.tbnHIC_HICd = new System.Windows.Forms.ToolStripMenuItem();
            this.tbnNij = new System.Windows.Forms.ToolStripButton();
            this.tbnDwell = new System.Windows.Forms.ToolStripButton();
            this.tbnDRI = new System.Windows.Forms.ToolStripButton();
            this.tbnAxyz = new System.Windows.Forms.ToolStripButton();
            this.tbnDiff = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tbnIARV = new System.Windows.Forms.ToolStripSplitButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tbnTime = new System.Windows.Forms.ToolStripSplitButton();
            this.tbnTime_Reset = new System.Windows.Forms.ToolStripMenuItem();
            this.tbnTime_ZRange = new System.Windows.Forms.ToolStripMenuItem();
            this.tbnTime_LSRange = new System.Windows.Forms.ToolStripMenuItem();
            this.tbxT0 = new System.Windows.Forms.ToolStripTextBox();
            this.tbxT1 = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.contextMenuTab = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ctxMenuTab_Remove = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTab_RemoveAll = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTab_ZoomOut = new System.Windows.Forms.ToolStripMenuItem();           
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuTab_SaveGraphAs = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTab_CopyImageToClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.ctxMenuTab_CopyGraphDataToClipboard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator28 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuTab_PrintGraph = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator35 = new System.Windows.Forms.ToolStripSeparator();
            this.ctxMenuTab_CofV = new System.Windows.Forms.ToolStripMenuItem();
            this.SplitContainer = new System.Windows.Forms.SplitContainer();
            this.toolStripGraphTabs = new System.Windows.Forms.ToolStrip();
            this.btnTabSave = new System.Windows.Forms.ToolStripButton();
            this.btnTabCopy = new System.Windows.Forms.ToolStripButton();
            this.btnTabPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator21 = new System.Windows.Forms.ToolStripSeparator();
            this.btnTabRemoveAll = new System.Windows.Forms.ToolStripButton();
            this.btnTabRemove = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.btnTabIARVTable = new System.Windows.Forms.ToolStripButton();
            this.btnTabIARVChart = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.btnTabFirst = new System.Windows.Forms.ToolStripButton();
            this.btnTabPrev = new System.Windows.Forms.ToolStripButton();
            this.btnTabNext = new System.Windows.Forms.ToolStripButton();
            this.btnTabLast = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.menuStrip.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.contextMenuTreeView.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.contextMenuTab.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).BeginInit();
            this.SplitContainer.Panel1.SuspendLayout();
            this.SplitContainer.Panel2.SuspendLayout();
            this.SplitContainer.SuspendLayout();
            this.toolStripGraphTabs.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip
            // 
            this.menuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile,
            this.mnuEdit,
            this.mnuSettings,
            this.mnuFunctions,
            this.mnuFilter,
            this.mnuScripts,
            this.mnuReport,
            this.mnuHelp});
            this.menuStrip.Location = new System.Drawing.Point(0, 0);
            this.menuStrip.Name = "menuStrip";
            this.menuStrip.ShowItemToolTips = true;
            this.menuStrip.Size = new System.Drawing.Size(850, 24);
            this.menuStrip.TabIndex = 2;
            this.menuStrip.Text = "menuStrip";
            // 
            // mnuFile
            // 
            this.mnuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFile_Open,
            this.mnuFile_SaveChannelAs,
            this.mnuFile_SaveGraphAs});
            this.mnuFile.Name = "mnuFile";
            this.mnuFile.Size = new System.Drawing.Size(35, 20);
            this.mnuFile.Text = "File";
            this.mnuFile.ToolTipText = "File menu";
            // 
            // mnuFile_Open
            // 
            this.mnuFile_Open.Name = "mnuFile_Open";
            this.mnuFile_Open.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.mnuFile_Open.Size = new System.Drawing.Size(167, 22);
            this.mnuFile_Open.Text = "&Open...";
            this.mnuFile_Open.ToolTipText = "Open file. File types can be:\r\n.CSV (DTS export, TSR style, \"SAE Sign\", MGA style, generic)\r\n.H5 (ATC " +
    "style)\r\n.TSV\r\n.UNF (TDAS style)\r\n.TXT (Analyzer export, TRC style)";
            this.mnuFile_Open.Click += new System.EventHandler(this.mnuFileOpen_Click);
            // 
            // mnuFile_SaveChannelAs
            // 
            this.mnuFile_SaveChannelAs.Enabled = false;
            this.mnuFile_SaveChannelAs.Name = "mnuFile_SaveChannelAs";
            this.mnuFile_SaveChannelAs.Size = new System.Drawing.Size(167, 22);
            this.mnuFile_SaveChannelAs.Text = "Save Channel As...";
            this.mnuFile_SaveChannelAs.ToolTipText = "Save selected channels to a file \r\n(DTS .csv, generic .csv, or .H5)";
            this.mnuFile_SaveChannelAs.Click += new System.EventHandler(this.mnuFile_SaveChannelAs_Click);
            // 
            // mnuFile_SaveGraphAs
            // 
            this.mnuFile_SaveGraphAs.Enabled = false;
            this.mnuFile_SaveGraphAs.Name = "mnuFile_SaveGraphAs";
            this.mnuFile_SaveGraphAs.Size = new System.Drawing.Size(167, 22);
            this.mnuFile_SaveGraphAs.Text = "Save Graph As...";
            this.mnuFile_SaveGraphAs.ToolTipText = "Save current graph to a file as data (.csv) or\r\nas an image (.bmp, .jpg, .png, .t" +
    "if, .gif, .emf)";
            this.mnuFile_SaveGraphAs.Click += new System.EventHandler(this.btnTabSave_Click);
            // 
            // mnuEdit
            // 
            this.mnuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEdit_SetATD,
            this.mnuEdit_SetUnits,
            this.mnuEdit_TimeRange,
            this.mnuEdit_SampleRate,
            this.mnuEdit_ISOCode,
            this.mnuEdit_RenameCh,
            this.mnuEdit_RebuildDescr,
            this.mnuEdit_AddSNtoDescr});
            this.mnuEdit.Enabled = false;
            this.mnuEdit.Name = "mnuEdit";
            this.mnuEdit.Size = new System.Drawing.Size(37, 20);
            this.mnuEdit.Text = "Edit";
            this.mnuEdit.ToolTipText = "Edit various types of information for selected channels";
            // 
            // mnuEdit_SetATD
            // 
            this.mnuEdit_SetATD.AutoToolTip = true;
            this.mnuEdit_SetATD.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEdit_SetATD_5th,
            this.mnuEdit_SetATD_50th,
            this.mnuEdit_SetATD_95th,
            this.mnuEdit_SetATD_None});
            this.mnuEdit_SetATD.Name = "mnuEdit_SetATD";
            this.mnuEdit_SetATD.Size = new System.Drawing.Size(186, 22);
            this.mnuEdit_SetATD.Text = "Set ATD";
            this.mnuEdit_SetATD.ToolTipText = "Assign the type of Anthropomorphic\r\nTest Device (ATD) or test dummy";
            // 
            // mnuEdit_SetATD_5th
            // 
            this.mnuEdit_SetATD_5th.Name = "mnuEdit_SetATD_5th";
            this.mnuEdit_SetATD_5th.Size = new System.Drawing.Size(99, 22);
            this.mnuEdit_SetATD_5th.Text = "5th";
            this.mnuEdit_SetATD_5th.ToolTipText = "Set selected channel\'s ATD to 5th percentile";
            this.mnuEdit_SetATD_5th.Click += new System.EventHandler(this.mnuEdit_SetATD_Click);
            // 
            // mnuEdit_SetATD_50th
            // 
            this.mnuEdit_SetATD_50th.Name = "mnuEdit_SetATD_50th";
            this.mnuEdit_SetATD_50th.Size = new System.Drawing.Size(99, 22);
            this.mnuEdit_SetATD_50th.Text = "50th";
            this.mnuEdit_SetATD_50th.ToolTipText = "Set selected channel\'s ATD to 50th percentile";
            this.mnuEdit_SetATD_50th.Click += new System.EventHandler(this.mnuEdit_SetATD_Click);
            // 
            // mnuEdit_SetATD_95th
            // 
            this.mnuEdit_SetATD_95th.Name = "mnuEdit_SetATD_95th";
            this.mnuEdit_SetATD_95th.Size = new System.Drawing.Size(99, 22);
            this.mnuEdit_SetATD_95th.Text = "95th";
            this.mnuEdit_SetATD_95th.ToolTipText = "Set selected channel\'s ATD to 95th percentile";
            this.mnuEdit_SetATD_95th.Click += new System.EventHandler(this.mnuEdit_SetATD_Click);
            // 
            // mnuEdit_SetATD_None
            // 
            this.mnuEdit_SetATD_None.Name = "mnuEdit_SetATD_None";
            this.mnuEdit_SetATD_None.Size = new System.Drawing.Size(99, 22);
            this.mnuEdit_SetATD_None.Text = "None";
            this.mnuEdit_SetATD_None.ToolTipText = "Set selected channel\'s ATD to none";
            this.mnuEdit_SetATD_None.Click += new System.EventHandler(this.mnuEdit_SetATD_Click);
            // 
            // mnuEdit_SetUnits
            // 
            this.mnuEdit_SetUnits.AutoToolTip = true;
            this.mnuEdit_SetUnits.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuEdit_SetUnits_g,
            this.mnuEdit_SetUnits_N,
            this.mnuEdit_SetUnits_Nm,
            this.mnuEdit_SetUnits_Other});
            this.mnuEdit_SetUnits.Name = "mnuEdit_SetUnits";
            this.mnuEdit_SetUnits.Size = new System.Drawing.Size(186, 22);
            this.mnuEdit_SetUnits.Text = "Set Units";
            this.mnuEdit_SetUnits.ToolTipText = "Set selected channels units";
            // 
            // mnuEdit_SetUnits_g
            // 
            this.mnuEdit_SetUnits_g.Name = "mnuEdit_SetUnits_g";
            this.mnuEdit_SetUnits_g.Size = new System.Drawing.Size(114, 22);
            this.mnuEdit_SetUnits_g.Text = "g";
            this.mnuEdit_SetUnits_g.ToolTipText = "Set selected channel(s) units to g\'s";
            this.mnuEdit_SetUnits_g.Click += new System.EventHandler(this.mnuEdit_SetUnits_Click);
            // 
            // mnuEdit_SetUnits_N
            // 
            this.mnuEdit_SetUnits_N.Name = "mnuEdit_SetUnits_N";
            this.mnuEdit_SetUnits_N.Size = new System.Drawing.Size(114, 22);
            this.mnuEdit_SetUnits_N.Text = "N";
            this.mnuEdit_SetUnits_N.ToolTipText = "Set selected channel(s) units to N\'s";
            this.mnuEdit_SetUnits_N.Click += new System.EventHandler(this.mnuEdit_SetUnits_Click);
            // 
            // mnuEdit_SetUnits_Nm
            // 
            this.mnuEdit_SetUnits_Nm.Name = "mnuEdit_SetUnits_Nm";
            this.mnuEdit_SetUnits_Nm.Size = new System.Drawing.Size(114, 22);
            this.mnuEdit_SetUnits_Nm.Text = "Nm";
            this.mnuEdit_SetUnits_Nm.ToolTipText = "Set selected channel(s) units to Nm\'s";
            this.mnuEdit_SetUnits_Nm.Click += new System.EventHandler(this.mnuEdit_SetUnits_Click);
            // 
            // mnuEdit_SetUnits_Other
            // 
            this.mnuEdit_SetUnits_Other.Name = "mnuEdit_SetUnits_Other";
            this.mnuEdit_SetUnits_Other.Size = new System.Drawing.Size(114, 22);
            this.mnuEdit_SetUnits_Other.Text = "Other...";
            this.mnuEdit_SetUnits_Other.ToolTipText = "Set selected channel(s) units to input value";
            this.mnuEdit_SetUnits_Other.Click += new System.EventHandler(this.mnuEdit_SetUnits_Click);
            // 
            // mnuEdit_TimeRange
            // 
            this.mnuEdit_TimeRange.Name = "mnuEdit_TimeRange";
            this.mnuEdit_TimeRange.Size = new System.Drawing.Size(186, 22);
            this.mnuEdit_TimeRange.Text = "Time Range...";
            this.mnuEdit_TimeRange.ToolTipText = "Set selected channel(s) time range to input values";
            this.mnuEdit_TimeRange.Click += new System.EventHandler(this.mnuEdit_TimeRange_Click);
            // 
            // mnuEdit_SampleRate
            // 
            this.mnuEdit_SampleRate.Name = "mnuEdit_SampleRate";
            this.mnuEdit_SampleRate.Size = new System.Drawing.Size(186, 22);
            this.mnuEdit_SampleRate.Text = "Sample Rate...";
            this.mnuEdit_SampleRate.ToolTipText = "Set selected channel(s) sample rate to input value";
            this.mnuEdit_SampleRate.Click += new System.EventHandler(this.mnuEdit_SampleRate_Click);
            // 
            // mnuEdit_ISOCode
            // 
            this.mnuEdit_ISOCode.Name = "mnuEdit_ISOCode";
            this.mnuEdit_ISOCode.Size = new System.Drawing.Size(186, 22);
            this.mnuEdit_ISOCode.Text = "ISO Code...";
            this.mnuEdit_ISOCode.ToolTipText = "Edit the selected channel(s) ISO code(s)";
            this.mnuEdit_ISOCode.Click += new System.EventHandler(this.mnuEdit_ISOCode_Click);
            // 
            // mnuEdit_RenameCh
            // 
            this.mnuEdit_RenameCh.Name = "mnuEdit_RenameCh";
            this.mnuEdit_RenameCh.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F2)));
            this.mnuEdit_RenameCh.Size = new System.Drawing.Size(186, 22);
            this.mnuEdit_RenameCh.Text = "Rename Channel...";
            this.mnuEdit_RenameCh.ToolTipText = "Rename the selected channel (one at a time only).\r\nIf channel list is in the ISO" +
    " code format then it\r\nmust be 16 characters long - Description list \r\nformat is " +
    "not restricted in length.";
            this.mnuEdit_RenameCh.Click += new System.EventHandler(this.mnuEdit_RenameCh_Click);
            // 
            // mnuEdit_RebuildDescr
            // 
            this.mnuEdit_RebuildDescr.Name = "mnuEdit_RebuildDescr";
            this.mnuEdit_RebuildDescr.Size = new System.Drawing.Size(186, 22);
            this.mnuEdit_RebuildDescr.Text = "Rebuild Description";
            this.mnuEdit_RebuildDescr.ToolTipText = "Automatically rebuilds the channel description\r\nfor selected channel(s) from the" +
    " ISO code";
            this.mnuEdit_RebuildDescr.Click += new System.EventHandler(this.mnuEdit_RebuildDescr_Click);
            // 
            // mnuEdit_AddSNtoDescr
            // 
            this.mnuEdit_AddSNtoDescr.Name = "mnuEdit_AddSNtoDescr";
            this.mnuEdit_AddSNtoDescr.Size = new System.Drawing.Size(186, 22);
            this.mnuEdit_AddSNtoDescr.Text = "Add SN to Description";
            this.mnuEdit_AddSNtoDescr.ToolTipText = "Appends selected channels\' serial numbers to description";
            this.mnuEdit_AddSNtoDescr.Click += new System.EventHandler(this.mnuEdit_AddSNtoDescr_Click);
            // 
            // mnuSettings
            // 
            this.mnuSettings.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSettings_SensorList,
            this.toolStripSeparator32,
            this.mnuSettings_Graph,
            this.toolStripSeparator8,
            this.mnuSettings_FilterStd,
            this.toolStripSeparator33,
            this.mnuSettings_AutoFilter,
            this.mnuSettings_AutoZero,
            this.mnuSettings_AutoConvToMetric,
            this.toolStripSeparator31,
            this.mnuSettings_BaselineShift,
            this.toolStripSeparator26,
            this.mnuSettings_ScriptVel,
            this.mnuSettings_ScriptDsp,
            this.toolStripSeparator34,
            this.mnuSettings_Reset});
            this.mnuSettings.Name = "mnuSettings";
            this.mnuSettings.Size = new System.Drawing.Size(58, 20);
            this.mnuSettings.Text = "Settings";
            this.mnuSettings.ToolTipText = "Settings menu";
            // 
            // mnuSettings_SensorList
            // 
            this.mnuSettings_SensorList.AutoToolTip = true;
            this.mnuSettings_SensorList.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSettings_ISOCodes,
            this.mnuSettings_Descriptions,
            this.toolStripSeparator20,
            this.mnuSettings_SortAnatomically,
            this.mnuSettings_SortByISO1_2,
            this.mnuSettings_SortWord1});
            this.mnuSettings_SensorList.Name = "mnuSettings_SensorList";
            this.mnuSettings_SensorList.Size = new System.Drawing.Size(195, 22);
            this.mnuSettings_SensorList.Text = "Channel List";
            this.mnuSettings_SensorList.ToolTipText = "Channel (sensor) list options";
            // 
            // mnuSettings_ISOCodes
            // 
            this.mnuSettings_ISOCodes.Checked = true;
            this.mnuSettings_ISOCodes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_ISOCodes.Name = "mnuSettings_ISOCodes";
            this.mnuSettings_ISOCodes.Size = new System.Drawing.Size(157, 22);
            this.mnuSettings_ISOCodes.Text = "ISO Codes";
            this.mnuSettings_ISOCodes.ToolTipText = "List channels by ISO code";
            this.mnuSettings_ISOCodes.Click += new System.EventHandler(this.mnuSettings_ISOCodes_Click);
            // 
            // mnuSettings_Descriptions
            // 
            this.mnuSettings_Descriptions.Name = "mnuSettings_Descriptions";
            this.mnuSettings_Descriptions.Size = new System.Drawing.Size(157, 22);
            this.mnuSettings_Descriptions.Text = "Descriptions";
            this.mnuSettings_Descriptions.ToolTipText = "List channels by description";
            this.mnuSettings_Descriptions.Click += new System.EventHandler(this.mnuSettings_Descriptions_Click);
            // 
            // toolStripSeparator20
            // 
            this.toolStripSeparator20.Name = "toolStripSeparator20";
            this.toolStripSeparator20.Size = new System.Drawing.Size(154, 6);
            // 
            // mnuSettings_SortAnatomically
            // 
            this.mnuSettings_SortAnatomically.Checked = true;
            this.mnuSettings_SortAnatomically.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_SortAnatomically.Name = "mnuSettings_SortAnatomically";
            this.mnuSettings_SortAnatomically.Size = new System.Drawing.Size(157, 22);
            this.mnuSettings_SortAnatomically.Text = "Sort Anatomically";
            this.mnuSettings_SortAnatomically.ToolTipText = "Sort channel list head to tibia and axially \r\n(x...z, left...right, upper...lowe" +
    "r)";
            this.mnuSettings_SortAnatomically.Click += new System.EventHandler(this.mnuSettings_SortAnatomically_Click);
            // 
            // mnuSettings_SortByISO1_2
            // 
            this.mnuSettings_SortByISO1_2.Checked = true;
            this.mnuSettings_SortByISO1_2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_SortByISO1_2.Name = "mnuSettings_SortByISO1_2";
            this.mnuSettings_SortByISO1_2.Size = new System.Drawing.Size(157, 22);
            this.mnuSettings_SortByISO1_2.Text = "Sort by ISO 1-2";
            this.mnuSettings_SortByISO1_2.ToolTipText = "Sort channel list by ISO code positions 1-2\r\n(Test Object - Position)";
            this.mnuSettings_SortByISO1_2.Click += new System.EventHandler(this.mnuSettings_SortByISO1_2_Click);
            // 
            // mnuSettings_SortWord1
            // 
            this.mnuSettings_SortWord1.Name = "mnuSettings_SortWord1";
            this.mnuSettings_SortWord1.Size = new System.Drawing.Size(157, 22);
            this.mnuSettings_SortWord1.Text = "Sort by Word 1";
            this.mnuSettings_SortWord1.ToolTipText = "Sort channel list by 1st word\r\n(helps group common ATD\'s)";
            this.mnuSettings_SortWord1.Click += new System.EventHandler(this.mnuSettings_SortByWord1_Click);
            // 
            // toolStripSeparator32
            // 
            this.toolStripSeparator32.Name = "toolStripSeparator32";
            this.toolStripSeparator32.Size = new System.Drawing.Size(192, 6);
            // 
            // mnuSettings_Graph
            // 
            this.mnuSettings_Graph.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSettings_Chart_MaxClips,
            this.mnuSettings_Chart_CoDwells,
            this.mnuSettings_Chart_NijsTime,
            this.mnuSettings_Chart_CoVar,
            this.toolStripSeparator18,
            this.mnuSettings_Chart_MinMaxLabels,
            this.mnuSettings_Chart_T0,
            this.mnuSettings_Chart_IARVChartFullNames});
            this.mnuSettings_Graph.Name = "mnuSettings_Graph";
            this.mnuSettings_Graph.Size = new System.Drawing.Size(195, 22);
            this.mnuSettings_Graph.Text = "Graph";
            this.mnuSettings_Graph.ToolTipText = "Graph settings";
            // 
            // mnuSettings_Chart_MaxClips
            // 
            this.mnuSettings_Chart_MaxClips.CheckOnClick = true;
            this.mnuSettings_Chart_MaxClips.Name = "mnuSettings_Chart_MaxClips";
            this.mnuSettings_Chart_MaxClips.Size = new System.Drawing.Size(184, 22);
            this.mnuSettings_Chart_MaxClips.Text = "Max Clips";
            this.mnuSettings_Chart_MaxClips.ToolTipText = resources.GetString("mnuSettings_Chart_MaxClips.ToolTipText");
            // 
            // mnuSettings_Chart_CoDwells
            // 
            this.mnuSettings_Chart_CoDwells.Checked = true;
            this.mnuSettings_Chart_CoDwells.CheckOnClick = true;
            this.mnuSettings_Chart_CoDwells.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_Chart_CoDwells.Name = "mnuSettings_Chart_CoDwells";
            this.mnuSettings_Chart_CoDwells.Size = new System.Drawing.Size(184, 22);
            this.mnuSettings_Chart_CoDwells.Text = "Combine +/-Dwells";
            this.mnuSettings_Chart_CoDwells.ToolTipText = "Graph +/- dwell curves together in one graph";
            // 
            // mnuSettings_Chart_NijsTime
            // 
            this.mnuSettings_Chart_NijsTime.CheckOnClick = true;
            this.mnuSettings_Chart_NijsTime.Name = "mnuSettings_Chart_NijsTime";
            this.mnuSettings_Chart_NijsTime.Size = new System.Drawing.Size(184, 22);
            this.mnuSettings_Chart_NijsTime.Text = "Nij\'s vs. Time";
            this.mnuSettings_Chart_NijsTime.ToolTipText = "Graph Nij\'s force and moments vs. time";
            // 
            // mnuSettings_Chart_CoVar
            // 
            this.mnuSettings_Chart_CoVar.CheckOnClick = true;
            this.mnuSettings_Chart_CoVar.Name = "mnuSettings_Chart_CoVar";
            this.mnuSettings_Chart_CoVar.Size = new System.Drawing.Size(184, 22);
            this.mnuSettings_Chart_CoVar.Text = "Coefficient of Variation";
            this.mnuSettings_Chart_CoVar.ToolTipText = "Displays coefficient of variation of graphed data in title\r\n(requires at least t" +
    "wo graphed series per graph)";
            // 
            // toolStripSeparator18
            // 
            this.toolStripSeparator18.Name = "toolStripSeparator18";
            this.toolStripSeparator18.Size = new System.Drawing.Size(181, 6);
            // 
            // mnuSettings_Chart_MinMaxLabels
            // 
            this.mnuSettings_Chart_MinMaxLabels.Checked = true;
            this.mnuSettings_Chart_MinMaxLabels.CheckOnClick = true;
            this.mnuSettings_Chart_MinMaxLabels.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_Chart_MinMaxLabels.Name = "mnuSettings_Chart_MinMaxLabels";
            this.mnuSettings_Chart_MinMaxLabels.Size = new System.Drawing.Size(184, 22);
            this.mnuSettings_Chart_MinMaxLabels.Text = "Min-Max Labels";
            this.mnuSettings_Chart_MinMaxLabels.ToolTipText = "Display minimum and maximum data values on graphs";
            // 
            // mnuSettings_Chart_T0
            // 
            this.mnuSettings_Chart_T0.Checked = true;
            this.mnuSettings_Chart_T0.CheckOnClick = true;
            this.mnuSettings_Chart_T0.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_Chart_T0.Name = "mnuSettings_Chart_T0";
            this.mnuSettings_Chart_T0.Size = new System.Drawing.Size(184, 22);
            this.mnuSettings_Chart_T0.Text = "Time Zero Label";
            this.mnuSettings_Chart_T0.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.mnuSettings_Chart_T0.ToolTipText = "Display time = zero vertical dashed line on graphs";
            // 
            // mnuSettings_Chart_IARVChartFullNames
            // 
            this.mnuSettings_Chart_IARVChartFullNames.CheckOnClick = true;
            this.mnuSettings_Chart_IARVChartFullNames.Name = "mnuSettings_Chart_IARVChartFullNames";
            this.mnuSettings_Chart_IARVChartFullNames.Size = new System.Drawing.Size(184, 22);
            this.mnuSettings_Chart_IARVChartFullNames.Text = "IARV Chart Full Names";
            this.mnuSettings_Chart_IARVChartFullNames.ToolTipText = "Show full series names on IARV bar chart";
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(192, 6);
            // 
            // mnuSettings_FilterStd
            // 
            this.mnuSettings_FilterStd.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuSettings_FilterStd_BW,
            this.mnuSettings_FilterStd_FFT});
            this.mnuSettings_FilterStd.Name = "mnuSettings_FilterStd";
            this.mnuSettings_FilterStd.Size = new System.Drawing.Size(195, 22);
            this.mnuSettings_FilterStd.Text = "Filter Standard";
            // 
            // mnuSettings_FilterStd_BW
            // 
            this.mnuSettings_FilterStd_BW.Checked = true;
            this.mnuSettings_FilterStd_BW.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_FilterStd_BW.Name = "mnuSettings_FilterStd_BW";
            this.mnuSettings_FilterStd_BW.Size = new System.Drawing.Size(132, 22);
            this.mnuSettings_FilterStd_BW.Text = "Butterworth";
            this.mnuSettings_FilterStd_BW.ToolTipText = "Set filter to use the traditional SAE J-211\r\nButterworth low-pass filter for a" +
    "ll filtering\r\ntasks (Conforms to SAE J-211 corridors)";
            this.mnuSettings_FilterStd_BW.Click += new System.EventHandler(this.mnuSettings_FilterStd_Click);
            // 
            // mnuSettings_FilterStd_FFT
            // 
            this.mnuSettings_FilterStd_FFT.Name = "mnuSettings_FilterStd_FFT";
            this.mnuSettings_FilterStd_FFT.Size = new System.Drawing.Size(132, 22);
            this.mnuSettings_FilterStd_FFT.Text = "FFT";
            this.mnuSettings_FilterStd_FFT.ToolTipText = "Set filter to use the Fast Fourier Transform\r\nlow-pass filter for all filtering" +
    " tasks";
            this.mnuSettings_FilterStd_FFT.Click += new System.EventHandler(this.mnuSettings_FilterStd_Click);
            // 
            // toolStripSeparator33
            // 
            this.toolStripSeparator33.Name = "toolStripSeparator33";
            this.toolStripSeparator33.Size = new System.Drawing.Size(192, 6);
            // 
            // mnuSettings_AutoFilter
            // 
            this.mnuSettings_AutoFilter.Checked = true;
            this.mnuSettings_AutoFilter.CheckOnClick = true;
            this.mnuSettings_AutoFilter.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_AutoFilter.Name = "mnuSettings_AutoFilter";
            this.mnuSettings_AutoFilter.Size = new System.Drawing.Size(195, 22);
            this.mnuSettings_AutoFilter.Text = "Auto Filter";
            this.mnuSettings_AutoFilter.ToolTipText = resources.GetString("mnuSettings_AutoFilter.ToolTipText");
            // 
            // mnuSettings_AutoZero
            // 
            this.mnuSettings_AutoZero.Checked = true;
            this.mnuSettings_AutoZero.CheckOnClick = true;
            this.mnuSettings_AutoZero.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_AutoZero.Name = "mnuSettings_AutoZero";
            this.mnuSettings_AutoZero.Size = new System.Drawing.Size(195, 22);
            this.mnuSettings_AutoZero.Text = "Auto Zero Data";
            this.mnuSettings_AutoZero.ToolTipText = resources.GetString("mnuSettings_AutoZero.ToolTipText");
            // 
            // mnuSettings_AutoConvToMetric
            // 
            this.mnuSettings_AutoConvToMetric.Checked = true;
            this.mnuSettings_AutoConvToMetric.CheckOnClick = true;
            this.mnuSettings_AutoConvToMetric.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_AutoConvToMetric.Name = "mnuSettings_AutoConvToMetric";
            this.mnuSettings_AutoConvToMetric.Size = new System.Drawing.Size(195, 22);
            this.mnuSettings_AutoConvToMetric.Text = "Auto Convert to Metric";
            this.mnuSettings_AutoConvToMetric.ToolTipText = "Automatically convert units to metric (SI) before graphing";
            // 
            // toolStripSeparator31
            // 
            this.toolStripSeparator31.Name = "toolStripSeparator31";
            this.toolStripSeparator31.Size = new System.Drawing.Size(192, 6);
            // 
            // mnuSettings_BaselineShift
            // 
            this.mnuSettings_BaselineShift.CheckOnClick = true;
            this.mnuSettings_BaselineShift.Name = "mnuSettings_BaselineShift";
            this.mnuSettings_BaselineShift.Size = new System.Drawing.Size(195, 22);
            this.mnuSettings_BaselineShift.Text = "Baseline-shift Integration";
            this.mnuSettings_BaselineShift.ToolTipText = resources.GetString("mnuSettings_BaselineShift.ToolTipText");
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            this.toolStripSeparator26.Size = new System.Drawing.Size(192, 6);
            // 
            // mnuSettings_ScriptVel
            // 
            this.mnuSettings_ScriptVel.Checked = true;
            this.mnuSettings_ScriptVel.CheckOnClick = true;
            this.mnuSettings_ScriptVel.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_ScriptVel.Name = "mnuSettings_ScriptVel";
            this.mnuSettings_ScriptVel.Size = new System.Drawing.Size(195, 22);
            this.mnuSettings_ScriptVel.Text = "Script Velocity";
            this.mnuSettings_ScriptVel.ToolTipText = "Include velocity graphs in scripts for accelerometer channels";
            // 
            // mnuSettings_ScriptDsp
            // 
            this.mnuSettings_ScriptDsp.Checked = true;
            this.mnuSettings_ScriptDsp.CheckOnClick = true;
            this.mnuSettings_ScriptDsp.CheckState = System.Windows.Forms.CheckState.Checked;
            this.mnuSettings_ScriptDsp.Name = "mnuSettings_ScriptDsp";
            this.mnuSettings_ScriptDsp.Size = new System.Drawing.Size(195, 22);
            this.mnuSettings_ScriptDsp.Text = "Script Displacement";
            this.mnuSettings_ScriptDsp.ToolTipText = "Include displacement graphs in scripts for accelerometer channels";
            // 
            // toolStripSeparator34
            // 
            this.toolStripSeparator34.Name = "toolStripSeparator34";
            this.toolStripSeparator34.Size = new System.Drawing.Size(192, 6);
            // 
            // mnuSettings_Reset
            // 
            this.mnuSettings_Reset.Name = "mnuSettings_Reset";
            this.mnuSettings_Reset.Size = new System.Drawing.Size(195, 22);
            this.mnuSettings_Reset.Text = "Reset Defaults";
            this.mnuSettings_Reset.ToolTipText = "Reset all settings to defaults";
            this.mnuSettings_Reset.Click += new System.EventHandler(this.mnuSettings_Reset_Click);
            // 
            // mnuFunctions
            // 
            this.mnuFunctions.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFunctions_Zero,
            this.mnuFunctions_Invert,
            this.mnuFunctions_Scale,
            this.mnuFunctions_Transpose,
            this.toolStripSeparator30,
            this.mnuFunctions_Velocity,
            this.mnuFunctions_Displacement,
            this.mnuFunctions_Integral,
            this.mnuFunctions_Derivative,
            this.toolStripSeparator23,
            this.mnuFunctions_FFT,
            this.mnuFunctions_Dif,
            this.mnuFunctions_Add,
            this.mnuFunctions_MComp,
            this.toolStripSeparator29,
            this.mnuFunctions_ConvertToMetric,
            this.mnuFunctions_ConvertToEnglish});
            this.mnuFunctions.Enabled = false;
            this.mnuFunctions.Name = "mnuFunctions";
            this.mnuFunctions.Size = new System.Drawing.Size(65, 20);
            this.mnuFunctions.Text = "Functions";
            this.mnuFunctions.ToolTipText = "Other functions";
            // 
            // mnuFunctions_Zero
            // 
            this.mnuFunctions_Zero.Name = "mnuFunctions_Zero";
            this.mnuFunctions_Zero.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_Zero.Text = "Zero...";
            this.mnuFunctions_Zero.ToolTipText = "Zero data (remove bias) on selected channel(s)\r\nby number of points or time limi" +
    "t (to be input)";
            this.mnuFunctions_Zero.Click += new System.EventHandler(this.mnuFunctions_Zero_Click);
            // 
            // mnuFunctions_Invert
            // 
            this.mnuFunctions_Invert.Name = "mnuFunctions_Invert";
            this.mnuFunctions_Invert.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_Invert.Text = "Invert";
            this.mnuFunctions_Invert.ToolTipText = "Invert data values on selected channel(s) (* -1)";
            this.mnuFunctions_Invert.Click += new System.EventHandler(this.mnuFunctions_Invert_Click);
            // 
            // mnuFunctions_Scale
            // 
            this.mnuFunctions_Scale.Name = "mnuFunctions_Scale";
            this.mnuFunctions_Scale.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_Scale.Text = "Scale...";
            this.mnuFunctions_Scale.ToolTipText = "Add, subtract, multiply, or divide the selected channel(s)\r\ndata by a number (op" +
    "erator and number to be input)";
            this.mnuFunctions_Scale.Click += new System.EventHandler(this.mnuFunctions_Scale_Click);
            // 
            // mnuFunctions_Transpose
            // 
            this.mnuFunctions_Transpose.Name = "mnuFunctions_Transpose";
            this.mnuFunctions_Transpose.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_Transpose.Text = "Transpose";
            this.mnuFunctions_Transpose.ToolTipText = "Transpose data values on selected channel(s).\r\nFlips about vertical axis (mirror" +
    "s) so 1st data\r\npoint becomes last and vice versa, etc. Does\r\nnot change the ti" +
    "me (x-axis).";
            this.mnuFunctions_Transpose.Click += new System.EventHandler(this.mnuFunctions_Transpose_Click);
            // 
            // toolStripSeparator30
            // 
            this.toolStripSeparator30.Name = "toolStripSeparator30";
            this.toolStripSeparator30.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFunctions_Velocity
            // 
            this.mnuFunctions_Velocity.Name = "mnuFunctions_Velocity";
            this.mnuFunctions_Velocity.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_Velocity.Text = "Velocity";
            this.mnuFunctions_Velocity.ToolTipText = resources.GetString("mnuFunctions_Velocity.ToolTipText");
            this.mnuFunctions_Velocity.Click += new System.EventHandler(this.mnuFunctions_Integral_Click);
            // 
            // mnuFunctions_Displacement
            // 
            this.mnuFunctions_Displacement.Name = "mnuFunctions_Displacement";
            this.mnuFunctions_Displacement.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_Displacement.Text = "Displacement";
            this.mnuFunctions_Displacement.ToolTipText = resources.GetString("mnuFunctions_Displacement.ToolTipText");
            this.mnuFunctions_Displacement.Click += new System.EventHandler(this.mnuFunctions_Integral_Click);
            // 
            // mnuFunctions_Integral
            // 
            this.mnuFunctions_Integral.Name = "mnuFunctions_Integral";
            this.mnuFunctions_Integral.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_Integral.Text = "Integral";
            this.mnuFunctions_Integral.ToolTipText = resources.GetString("mnuFunctions_Integral.ToolTipText");
            this.mnuFunctions_Integral.Click += new System.EventHandler(this.mnuFunctions_Integral_Click);
            // 
            // mnuFunctions_Derivative
            // 
            this.mnuFunctions_Derivative.Name = "mnuFunctions_Derivative";
            this.mnuFunctions_Derivative.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_Derivative.Text = "Derivative";
            this.mnuFunctions_Derivative.ToolTipText = "Differentiates the selected channel(s) data\r\nand returns the result in new chan" +
    "nel(s)";
            this.mnuFunctions_Derivative.Click += new System.EventHandler(this.mnuFunctions_Derivative_Click);
            // 
            // toolStripSeparator23
            // 
            this.toolStripSeparator23.Name = "toolStripSeparator23";
            this.toolStripSeparator23.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFunctions_FFT
            // 
            this.mnuFunctions_FFT.Name = "mnuFunctions_FFT";
            this.mnuFunctions_FFT.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_FFT.Text = "FFT";
            this.mnuFunctions_FFT.ToolTipText = "Converts selected channel(s) to frequency domain by\r\nFast Fourier Transform and" +
    " returns magnitude data\r\nin new channel(s)";
            this.mnuFunctions_FFT.Click += new System.EventHandler(this.mnuFunctions_FFT_Click);
            // 
            // mnuFunctions_Dif
            // 
            this.mnuFunctions_Dif.Name = "mnuFunctions_Dif";
            this.mnuFunctions_Dif.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_Dif.Text = "Difference";
            this.mnuFunctions_Dif.ToolTipText = "Computes the difference of two selected channels\r\nand returns the result in a ne" +
    "w channel";
            this.mnuFunctions_Dif.Click += new System.EventHandler(this.mnuFunctions_AddDif_Click);
            // 
            // mnuFunctions_Add
            // 
            this.mnuFunctions_Add.Name = "mnuFunctions_Add";
            this.mnuFunctions_Add.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_Add.Text = "Add";
            this.mnuFunctions_Add.ToolTipText = "Computes the addition of two selected channels\r\nand returns the result in a new" +
    " channel";
            this.mnuFunctions_Add.Click += new System.EventHandler(this.mnuFunctions_AddDif_Click);
            // 
            // mnuFunctions_MComp
            // 
            this.mnuFunctions_MComp.Name = "mnuFunctions_MComp";
            this.mnuFunctions_MComp.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_MComp.Text = "Mass Compensation...";
            this.mnuFunctions_MComp.ToolTipText = resources.GetString("mnuFunctions_MComp.ToolTipText");
            this.mnuFunctions_MComp.Click += new System.EventHandler(this.mnuFunctions_MComp_Click);
            // 
            // toolStripSeparator29
            // 
            this.toolStripSeparator29.Name = "toolStripSeparator29";
            this.toolStripSeparator29.Size = new System.Drawing.Size(186, 6);
            // 
            // mnuFunctions_ConvertToMetric
            // 
            this.mnuFunctions_ConvertToMetric.Name = "mnuFunctions_ConvertToMetric";
            this.mnuFunctions_ConvertToMetric.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_ConvertToMetric.Text = "Convert to Metric Units";
            this.mnuFunctions_ConvertToMetric.ToolTipText = "Convert selected channel(s) to Metric (SI) units";
            this.mnuFunctions_ConvertToMetric.Click += new System.EventHandler(this.mnuFunctions_ConvertToMetric_Click);
            // 
            // mnuFunctions_ConvertToEnglish
            // 
            this.mnuFunctions_ConvertToEnglish.Name = "mnuFunctions_ConvertToEnglish";
            this.mnuFunctions_ConvertToEnglish.Size = new System.Drawing.Size(189, 22);
            this.mnuFunctions_ConvertToEnglish.Text = "Convert to English Units";
            this.mnuFunctions_ConvertToEnglish.ToolTipText = "Convert selected channel(s) to English units";
            this.mnuFunctions_ConvertToEnglish.Click += new System.EventHandler(this.mnuFunctions_ConvertToEnglish_Click);
            // 
            // mnuFilter
            // 
            this.mnuFilter.AutoToolTip = true;
            this.mnuFilter.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuFilter_CFC1000,
            this.mnuFilter_CFC600,
            this.mnuFilter_CFC180,
            this.mnuFilter_CFC60,
            this.mnuFilter_CFC0,
            this.mnuFilter_CFCin,
            this.mnuFilter_CutoffFreqIn,
            this.toolStripSeparator24,
            this.mnuFilter_BodeData});
            this.mnuFilter.Enabled = false;
            this.mnuFilter.Name = "mnuFilter";
            this.mnuFilter.Size = new System.Drawing.Size(43, 20);
            this.mnuFilter.Text = "Filter";
            this.mnuFilter.ToolTipText = "Filtering options (to set filter standard: Settings>Filter Standard)";
            // 
            // mnuFilter_CFC1000
            // 
            this.mnuFilter_CFC1000.Name = "mnuFilter_CFC1000";
            this.mnuFilter_CFC1000.Size = new System.Drawing.Size(186, 22);
            this.mnuFilter_CFC1000.Text = "CFC 1000 (A)";
            this.mnuFilter_CFC1000.ToolTipText = resources.GetString("mnuFilter_CFC1000.ToolTipText");
            this.mnuFilter_CFC1000.Click += new System.EventHandler(this.mnuFilter_CFC_Click);
            // 
            // mnuFilter_CFC600
            // 
            this.mnuFilter_CFC600.Name = "mnuFilter_CFC600";
            this.mnuFilter_CFC600.Size = new System.Drawing.Size(186, 22);
            this.mnuFilter_CFC600.Text = "CFC 600 (B)";
            this.mnuFilter_CFC600.ToolTipText = resources.GetString("mnuFilter_CFC600.ToolTipText");
            this.mnuFilter_CFC600.Click += new System.EventHandler(this.mnuFilter_CFC_Click);
            // 
            // mnuFilter_CFC180
            // 
            this.mnuFilter_CFC180.Name = "mnuFilter_CFC180";
            this.mnuFilter_CFC180.Size = new System.Drawing.Size(186, 22);
            this.mnuFilter_CFC180.Text = "CFC 180 (C)";
            this.mnuFilter_CFC180.ToolTipText = resources.GetString("mnuFilter_CFC180.ToolTipText");
            this.mnuFilter_CFC180.Click += new System.EventHandler(this.mnuFilter_CFC_Click);
            // 
            // mnuFilter_CFC60
            // 
            this.mnuFilter_CFC60.Name = "mnuFilter_CFC60";
            this.mnuFilter_CFC60.Size = new System.Drawing.Size(186, 22);
            this.mnuFilter_CFC60.Text = "CFC 60 (D)";
            this.mnuFilter_CFC60.ToolTipText = resources.GetString("mnuFilter_CFC60.ToolTipText");
            this.mnuFilter_CFC60.Click += new System.EventHandler(this.mnuFilter_CFC_Click);
            // 
            // mnuFilter_CFC0
            // 
            this.mnuFilter_CFC0.Name = "mnuFilter_CFC0";
            this.mnuFilter_CFC0.Size = new System.Drawing.Size(186, 22);
            this.mnuFilter_CFC0.Text = "CFC 0";
            this.mnuFilter_CFC0.ToolTipText = "Fetch the unfiltered data for selected channels and\r\nleave unfiltered. The unfi" +
    "ltered data file must be \r\nable to be found in the data folder.";
            this.mnuFilter_CFC0.Click += new System.EventHandler(this.mnuFilter_CFC_Click);
            // 
            // mnuFilter_CFCin
            // 
            this.mnuFilter_CFCin.Name = "mnuFilter_CFCin";
            this.mnuFilter_CFCin.Size = new System.Drawing.Size(186, 22);
            this.mnuFilter_CFCin.Text = "CFC...";
            this.mnuFilter_CFCin.ToolTipText = resources.GetString("mnuFilter_CFCin.ToolTipText");
            this.mnuFilter_CFCin.Click += new System.EventHandler(this.mnuFilter_CFCin_Click);
            // 
            // mnuFilter_CutoffFreqIn
            // 
            this.mnuFilter_CutoffFreqIn.Name = "mnuFilter_CutoffFreqIn";
            this.mnuFilter_CutoffFreqIn.Size = new System.Drawing.Size(186, 22);
            this.mnuFilter_CutoffFreqIn.Text = "Cutoff Frequency...";
            this.mnuFilter_CutoffFreqIn.ToolTipText = resources.GetString("mnuFilter_CutoffFreqIn.ToolTipText");
            this.mnuFilter_CutoffFreqIn.Click += new System.EventHandler(this.mnuFilter_CutoffFreqIn_Click);
            // 
            // toolStripSeparator24
            // 
            this.toolStripSeparator24.Name = "toolStripSeparator24";
            this.toolStripSeparator24.Size = new System.Drawing.Size(183, 6);
            // 
            // mnuFilter_BodeData
            // 
            this.mnuFilter_BodeData.Name = "mnuFilter_BodeData";
            this.mnuFilter_BodeData.Size = new System.Drawing.Size(186, 22);
            this.mnuFilter_BodeData.Text = "Construct Bode Data...";
            this.mnuFilter_BodeData.ToolTipText = "Construct data using Grenke\'s equations for\r\ngraphing a frequency response Bode" +
    " graph";
            this.mnuFilter_BodeData.Click += new System.EventHandler(this.mnuFilter_BodeData_Click);
            // 
            // mnuScripts
            // 
            this.mnuScripts.AutoToolTip = true;
            this.mnuScripts.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuScripts_FullReport,
            this.mnuScripts_IARVsOnly,
            this.mnuScripts_WithoutIARVs,
            this.mnuScripts_HILReport,
            this.mnuScripts_Compare});
            this.mnuScripts.Enabled = false;
            this.mnuScripts.Name = "mnuScripts";
            this.mnuScripts.Size = new System.Drawing.Size(51, 20);
            this.mnuScripts.Text = "Scripts";
            this.mnuScripts.ToolTipText = "Run script selection";
            // 
            // mnuScripts_FullReport
            // 
            this.mnuScripts_FullReport.Name = "mnuScripts_FullReport";
            this.mnuScripts_FullReport.Size = new System.Drawing.Size(191, 22);
            this.mnuScripts_FullReport.Text = "Full Report Script";
            this.mnuScripts_FullReport.ToolTipText = "Graphs selected channels for reports: first without IARVs one at a time,\r\nthen w" +
    "ith IARVs. Check Settings>Script Velocity/Displacement options\r\nto include velo" +
    "city and displacement graphs.";
            this.mnuScripts_FullReport.Click += new System.EventHandler(this.mnuScripts_Click);
            // 
            // mnuScripts_IARVsOnly
            // 
            this.mnuScripts_IARVsOnly.Name = "mnuScripts_IARVsOnly";
            this.mnuScripts_IARVsOnly.Size = new System.Drawing.Size(191, 22);
            this.mnuScripts_IARVsOnly.Text = "IARVs Only";
            this.mnuScripts_IARVsOnly.ToolTipText = "Graphs all selected channels that have IARVs";
            this.mnuScripts_IARVsOnly.Click += new System.EventHandler(this.mnuScripts_Click);
            // 
            // mnuScripts_WithoutIARVs
            // 
            this.mnuScripts_WithoutIARVs.Name = "mnuScripts_WithoutIARVs";
            this.mnuScripts_WithoutIARVs.Size = new System.Drawing.Size(191, 22);
            this.mnuScripts_WithoutIARVs.Text = "Without IARVs";
            this.mnuScripts_WithoutIARVs.ToolTipText = "Graphs all selected channels ignoring IARVs";
            this.mnuScripts_WithoutIARVs.Click += new System.EventHandler(this.mnuScripts_Click);
            // 
            // mnuScripts_HILReport
            // 
            this.mnuScripts_HILReport.Name = "mnuScripts_HILReport";
            this.mnuScripts_HILReport.Size = new System.Drawing.Size(191, 22);
            this.mnuScripts_HILReport.Text = "HIL Report Script";
            this.mnuScripts_HILReport.ToolTipText = "Head Impact Lab. script graphs selected Head-AC channels with\r\nvelocity, HIC(15)" +
    ", HIC(36), and HIC(d) - IARVs are not calculated";
            this.mnuScripts_HILReport.Click += new System.EventHandler(this.mnuScripts_Click);
            // 
            // mnuScripts_Compare
            // 
            this.mnuScripts_Compare.Name = "mnuScripts_Compare";
            this.mnuScripts_Compare.Size = new System.Drawing.Size(191, 22);
            this.mnuScripts_Compare.Text = "Group Compare Script...";
            this.mnuScripts_Compare.ToolTipText = "Graphs selected channels for comparison that match\r\nthe input ISO code patter" +
    "n onto the same graph";
            this.mnuScripts_Compare.Click += new System.EventHandler(this.mnuScripts_Click);
            // 
            // mnuReport
            // 
            this.mnuReport.AutoToolTip = true;
            this.mnuReport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.mnuReport.Enabled = false;
            this.mnuReport.Name = "mnuReport";
            this.mnuReport.Size = new System.Drawing.Size(52, 20);
            this.mnuReport.Text = "Report";
            this.mnuReport.ToolTipText = "Generates a report (in MS Word) of all current graphs\r\nwith option to save as a " +
    "PDF, XPS, or DOCX file";
            // 
            // mnuHelp
            // 
            this.mnuHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.mnuHelp_Usage,
            this.mnuHelp_About});
            this.mnuHelp.Name = "mnuHelp";
            this.mnuHelp.Size = new System.Drawing.Size(40, 20);
            this.mnuHelp.Text = "Help";
            // 
            // mnuHelp_Usage
            // 
            this.mnuHelp_Usage.Name = "mnuHelp_Usage";
            this.mnuHelp_Usage.Size = new System.Drawing.Size(104, 22);
            this.mnuHelp_Usage.Text = "Usage";
            this.mnuHelp_Usage.ToolTipText = "General application help";
            this.mnuHelp_Usage.Click += new System.EventHandler(this.mnuHelp_Usage_Click);
            // 
            // mnuHelp_About
            // 
            this.mnuHelp_About.Name = "mnuHelp_About";
            this.mnuHelp_About.Size = new System.Drawing.Size(104, 22);
            this.mnuHelp_About.Text = "About";
            this.mnuHelp_About.Click += new System.EventHandler(this.mnuHelpAbout_Click);
            // 
            // statusStrip
            // 
            this.statusStrip.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.statusStrip.GripMargin = new System.Windows.Forms.Padding(0);
            this.statusStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.lblStatus});
            this.statusStrip.Location = new System.Drawing.Point(0, 539);
            this.statusStrip.Name = "statusStrip";
            this.statusStrip.ShowItemToolTips = true;
            this.statusStrip.Size = new System.Drawing.Size(850, 25);
            this.statusStrip.SizingGrip = false;
            this.statusStrip.TabIndex = 3;
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = false;
            this.lblStatus.BorderSides = ((System.Windows.Forms.ToolStripStatusLabelBorderSides)((((System.Windows.Forms.ToolStripStatusLabelBorderSides.Left | System.Windows.Forms.ToolStripStatusLabelBorderSides.Top)
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Right)
            | System.Windows.Forms.ToolStripStatusLabelBorderSides.Bottom)));
            this.lblStatus.BorderStyle = System.Windows.Forms.Border3DStyle.SunkenOuter;
            this.lblStatus.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.lblStatus.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(835, 20);
            this.lblStatus.Spring = true;
            this.lblStatus.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblStatus.ToolTipText = "Status";
            // 
            // treeView
            // 
            this.treeView.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.treeView.CheckBoxes = true;
            this.treeView.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.treeView.Location = new System.Drawing.Point(3, 0);
            this.treeView.Name = "treeView";
            this.treeView.ShowNodeToolTips = true;
            this.treeView.Size = new System.Drawing.Size(258, 485);
            this.treeView.TabIndex = 5;
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog";
            this.openFileDialog.ReadOnlyChecked = true;
            // 
            // contextMenuTreeView
            // 
            this.contextMenuTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuTree_SensorList,
            this.toolStripSeparator11,
            this.ctxMenuTree_SelectAll,
            this.ctxMenuTree_UnselectAll,
            this.toolStripSeparator12,
            this.ctxMenuTree_Remove,
            this.ctxMenuTree_RemoveAll,
            this.toolStripSeparator27,
            this.ctxMenuTree_EditISOCode,
            this.ctxMenuTree_RenameCh,
            this.toolStripSeparator9,
            this.ctxMenuTree_SaveAs,
            this.toolStripSeparator19,
            this.ctxMenuTree_Clipboard});
            this.contextMenuTreeView.Name = "contextMenu1";
            this.contextMenuTreeView.Size = new System.Drawing.Size(187, 232);
            // 
            // ctxMenuTree_SensorList
            // 
            this.ctxMenuTree_SensorList.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuTree_ISOCodes,
            this.ctxMenuTree_Descriptions,
            this.toolStripSeparator14,
            this.ctxMenuTree_SortAnatomically,
            this.ctxMenuTree_SortByISO1_2,
            this.ctxMenuTree_SortWord1});
            this.ctxMenuTree_SensorList.Name = "ctxMenuTree_SensorList";
            this.ctxMenuTree_SensorList.Size = new System.Drawing.Size(186, 22);
            this.ctxMenuTree_SensorList.Text = "Channel List";
            // 
            // ctxMenuTree_ISOCodes
            // 
            this.ctxMenuTree_ISOCodes.Checked = true;
            this.ctxMenuTree_ISOCodes.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ctxMenuTree_ISOCodes.Name = "ctxMenuTree_ISOCodes";
            this.ctxMenuTree_ISOCodes.Size = new System.Drawing.Size(157, 22);
            this.ctxMenuTree_ISOCodes.Text = "ISO Codes";
            this.ctxMenuTree_ISOCodes.ToolTipText = "List channels by ISO code";
            this.ctxMenuTree_ISOCodes.Click += new System.EventHandler(this.mnuSettings_ISOCodes_Click);
            // 
            // ctxMenuTree_Descriptions
            // 
            this.ctxMenuTree_Descriptions.Name = "ctxMenuTree_Descriptions";
            this.ctxMenuTree_Descriptions.Size = new System.Drawing.Size(157, 22);
            this.ctxMenuTree_Descriptions.Text = "Descriptions";
            this.ctxMenuTree_Descriptions.ToolTipText = "List channels by description";
            this.ctxMenuTree_Descriptions.Click += new System.EventHandler(this.mnuSettings_Descriptions_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(154, 6);
            // 
            // ctxMenuTree_SortAnatomically
            // 
            this.ctxMenuTree_SortAnatomically.Checked = true;
            this.ctxMenuTree_SortAnatomically.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ctxMenuTree_SortAnatomically.Name = "ctxMenuTree_SortAnatomically";
            this.ctxMenuTree_SortAnatomically.Size = new System.Drawing.Size(157, 22);
            this.ctxMenuTree_SortAnatomically.Text = "Sort Anatomically";
            this.ctxMenuTree_SortAnatomically.ToolTipText = "Sort channel list head to tibia and axially \r\n(x...z, left...right, upper...lowe" +
    "r)";
            this.ctxMenuTree_SortAnatomically.Click += new System.EventHandler(this.mnuSettings_SortAnatomically_Click);
            // 
            // ctxMenuTree_SortByISO1_2
            // 
            this.ctxMenuTree_SortByISO1_2.Checked = true;
            this.ctxMenuTree_SortByISO1_2.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ctxMenuTree_SortByISO1_2.Name = "ctxMenuTree_SortByISO1_2";
            this.ctxMenuTree_SortByISO1_2.Size = new System.Drawing.Size(157, 22);
            this.ctxMenuTree_SortByISO1_2.Text = "Sort by ISO 1-2";
            this.ctxMenuTree_SortByISO1_2.ToolTipText = "Sort channel list by ISO code positions 1-2\r\n(Test Object - Position)";
            this.ctxMenuTree_SortByISO1_2.Click += new System.EventHandler(this.mnuSettings_SortByISO1_2_Click);
            // 
            // ctxMenuTree_SortWord1
            // 
            this.ctxMenuTree_SortWord1.Name = "ctxMenuTree_SortWord1";
            this.ctxMenuTree_SortWord1.Size = new System.Drawing.Size(157, 22);
            this.ctxMenuTree_SortWord1.Text = "Sort by Word 1";
            this.ctxMenuTree_SortWord1.ToolTipText = "Sort channel list by 1st word\r\n(helps group common ATD\'s)";
            this.ctxMenuTree_SortWord1.Click += new System.EventHandler(this.mnuSettings_SortByWord1_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(183, 6);
            // 
            // ctxMenuTree_SelectAll
            // 
            this.ctxMenuTree_SelectAll.Name = "ctxMenuTree_SelectAll";
            this.ctxMenuTree_SelectAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.A)));
            this.ctxMenuTree_SelectAll.Size = new System.Drawing.Size(186, 22);
            this.ctxMenuTree_SelectAll.Text = "Select All";
            this.ctxMenuTree_SelectAll.ToolTipText = "Select all channels";
            this.ctxMenuTree_SelectAll.Click += new System.EventHandler(this.ctxMenuTree_SelectAll_Click);
            // 
            // ctxMenuTree_UnselectAll
            // 
            this.ctxMenuTree_UnselectAll.Name = "ctxMenuTree_UnselectAll";
            this.ctxMenuTree_UnselectAll.Size = new System.Drawing.Size(186, 22);
            this.ctxMenuTree_UnselectAll.Text = "Unselect All";
            this.ctxMenuTree_UnselectAll.ToolTipText = "Unselect all channels";
            this.ctxMenuTree_UnselectAll.Click += new System.EventHandler(this.ctxMenuTree_SelectAll_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(183, 6);
            // 
            // ctxMenuTree_Remove
            // 
            this.ctxMenuTree_Remove.Name = "ctxMenuTree_Remove";
            this.ctxMenuTree_Remove.ShortcutKeys = System.Windows.Forms.Keys.Delete;
            this.ctxMenuTree_Remove.Size = new System.Drawing.Size(186, 22);
            this.ctxMenuTree_Remove.Text = "Remove";
            this.ctxMenuTree_Remove.ToolTipText = "Remove selected channel(s) from list";
            this.ctxMenuTree_Remove.Click += new System.EventHandler(this.tbnTreeViewNodeRemove_Click);
            // 
            // ctxMenuTree_RemoveAll
            // 
            this.ctxMenuTree_RemoveAll.Name = "ctxMenuTree_RemoveAll";
            this.ctxMenuTree_RemoveAll.Size = new System.Drawing.Size(186, 22);
            this.ctxMenuTree_RemoveAll.Text = "Remove All";
            this.ctxMenuTree_RemoveAll.ToolTipText = "Remove (clear) all files/channels from list";
            this.ctxMenuTree_RemoveAll.Click += new System.EventHandler(this.tbnRemoveAll_Click);
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            this.toolStripSeparator27.Size = new System.Drawing.Size(183, 6);
            // 
            // ctxMenuTree_EditISOCode
            // 
            this.ctxMenuTree_EditISOCode.Name = "ctxMenuTree_EditISOCode";
            this.ctxMenuTree_EditISOCode.Size = new System.Drawing.Size(186, 22);
            this.ctxMenuTree_EditISOCode.Text = "Edit ISO Code...";
            this.ctxMenuTree_EditISOCode.ToolTipText = "Opens a dialog to edit all the selected channel\'s\r\nISO code (fields left empty" +
    " will not be changed)";
            this.ctxMenuTree_EditISOCode.Click += new System.EventHandler(this.mnuEdit_ISOCode_Click);
            // 
            // ctxMenuTree_RenameCh
            // 
            this.ctxMenuTree_RenameCh.Name = "ctxMenuTree_RenameCh";
            this.ctxMenuTree_RenameCh.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F2)));
            this.ctxMenuTree_RenameCh.Size = new System.Drawing.Size(186, 22);
            this.ctxMenuTree_RenameCh.Text = "Rename Channel...";
            this.ctxMenuTree_RenameCh.ToolTipText = "Rename the selected channel. Note: ISO \r\ncodes must be 16 characters in length.";
            this.ctxMenuTree_RenameCh.Click += new System.EventHandler(this.mnuEdit_RenameCh_Click);
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(183, 6);
            // 
            // ctxMenuTree_SaveAs
            // 
            this.ctxMenuTree_SaveAs.Name = "ctxMenuTree_SaveAs";
            this.ctxMenuTree_SaveAs.Size = new System.Drawing.Size(186, 22);
            this.ctxMenuTree_SaveAs.Text = "Save As...";
            this.ctxMenuTree_SaveAs.ToolTipText = "Save selected channels to a file \r\n(DTS .csv, generic .csv, or .H5)";
            this.ctxMenuTree_SaveAs.Click += new System.EventHandler(this.mnuFile_SaveChannelAs_Click);
            // 
            // toolStripSeparator19
            // 
            this.toolStripSeparator19.Name = "toolStripSeparator19";
            this.toolStripSeparator19.Size = new System.Drawing.Size(183, 6);
            // 
            // ctxMenuTree_Clipboard
            // 
            this.ctxMenuTree_Clipboard.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuTree_CBCopyAll,
            this.ctxMenuTree_CBCopyData,
            this.ctxMenuTree_CBCopyTime,
            this.ctxMenuTree_CBCopyInfo,
            this.toolStripSeparator15,
            this.ctxMenuTree_CBPasteData});
            this.ctxMenuTree_Clipboard.Name = "ctxMenuTree_Clipboard";
            this.ctxMenuTree_Clipboard.Size = new System.Drawing.Size(186, 22);
            this.ctxMenuTree_Clipboard.Text = "Clipboard";
            // 
            // ctxMenuTree_CBCopyAll
            // 
            this.ctxMenuTree_CBCopyAll.Name = "ctxMenuTree_CBCopyAll";
            this.ctxMenuTree_CBCopyAll.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.ctxMenuTree_CBCopyAll.Size = new System.Drawing.Size(165, 22);
            this.ctxMenuTree_CBCopyAll.Text = "Copy All";
            this.ctxMenuTree_CBCopyAll.ToolTipText = "Copy selected channel\'s data, time, and info. to the clipboard\r\nfor pasting to a" +
    "nother application (or back to ICalc).";
            this.ctxMenuTree_CBCopyAll.Click += new System.EventHandler(this.ctxMenuTree_ClipboardCopyAll_Click);
            // 
            // ctxMenuTree_CBCopyData
            // 
            this.ctxMenuTree_CBCopyData.Name = "ctxMenuTree_CBCopyData";
            this.ctxMenuTree_CBCopyData.Size = new System.Drawing.Size(165, 22);
            this.ctxMenuTree_CBCopyData.Text = "Copy Data";
            this.ctxMenuTree_CBCopyData.ToolTipText = "Copy selected channel\'s data to the clipboard\r\nfor pasting to another applicatio" +
    "n.";
            this.ctxMenuTree_CBCopyData.Click += new System.EventHandler(this.ctxMenuTree_ClipboardCopyData_Click);
            // 
            // ctxMenuTree_CBCopyTime
            // 
            this.ctxMenuTree_CBCopyTime.Name = "ctxMenuTree_CBCopyTime";
            this.ctxMenuTree_CBCopyTime.Size = new System.Drawing.Size(165, 22);
            this.ctxMenuTree_CBCopyTime.Text = "Copy Time";
            this.ctxMenuTree_CBCopyTime.ToolTipText = "Copy selected channel\'s time data to the clipboard\r\nfor pasting to another applica" +
    "tion.";
            this.ctxMenuTree_CBCopyTime.Click += new System.EventHandler(this.ctxMenuTree_ClipboardCopyTime_Click);
            // 
            // ctxMenuTree_CBCopyInfo
            // 
            this.ctxMenuTree_CBCopyInfo.Name = "ctxMenuTree_CBCopyInfo";
            this.ctxMenuTree_CBCopyInfo.Size = new System.Drawing.Size(165, 22);
            this.ctxMenuTree_CBCopyInfo.Text = "Copy Information";
            this.ctxMenuTree_CBCopyInfo.ToolTipText = "Copy selected channel\'s text information to the \r\nclipboard for copying to anot" +
    "her application.";
            this.ctxMenuTree_CBCopyInfo.Click += new System.EventHandler(this.ctxMenuTree_ClipboardCopyInfo_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(162, 6);
            // 
            // ctxMenuTree_CBPasteData
            // 
            this.ctxMenuTree_CBPasteData.Name = "ctxMenuTree_CBPasteData";
            this.ctxMenuTree_CBPasteData.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.ctxMenuTree_CBPasteData.Size = new System.Drawing.Size(165, 22);
            this.ctxMenuTree_CBPasteData.Text = "Paste Data";
            this.ctxMenuTree_CBPasteData.ToolTipText = "Paste from the clipboard";
            this.ctxMenuTree_CBPasteData.Click += new System.EventHandler(this.ctxMenuTree_ClipboardPasteData_Click);
            // 
            // tabControl
            // 
            this.tabControl.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tabControl.HotTrack = true;
            this.tabControl.ItemSize = new System.Drawing.Size(58, 18);
            this.tabControl.Location = new System.Drawing.Point(2, 25);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.ShowToolTips = true;
            this.tabControl.Size = new System.Drawing.Size(581, 460);
            this.tabControl.TabIndex = 6;
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbnFileOpen,
            this.toolStripSeparator6,
            this.tbnGraph,
            this.tbnGraphAdd,
            this.toolStripSeparator1,
            this.tbnSaveAs,
            this.tbnCopy,
            this.tbnPaste,
            this.toolStripSeparator36,
            this.tbnRemoveAll,
            this.tbnRemove,
            this.toolStripSeparator17,
            this.tbnVelocity,
            this.tbnDisp,
            this.toolStripSeparator16,
            this.tbnHIC,
            this.tbnNij,
            this.tbnDwell,           
            this.tbnDRI,
            this.tbnAxyz,
            this.tbnDiff,
            this.toolStripSeparator4,
            this.tbnIARV,
            this.toolStripSeparator2,
            this.tbnTime,
            this.tbxT0,
            this.tbxT1,
            this.toolStripSeparator3});
            this.toolStrip.Location = new System.Drawing.Point(0, 24);
            this.toolStrip.Name = "toolStrip";
            this.toolStrip.Size = new System.Drawing.Size(850, 25);
            this.toolStrip.TabIndex = 7;
            this.toolStrip.Text = "toolStrip";
            // 
            // tbnFileOpen
            // 
            this.tbnFileOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbnFileOpen.Image = ((System.Drawing.Image)(resources.GetObject("tbnFileOpen.Image")));
            this.tbnFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnFileOpen.Name = "tbnFileOpen";
            this.tbnFileOpen.Size = new System.Drawing.Size(23, 22);
            this.tbnFileOpen.Text = "Open file";
            this.tbnFileOpen.ToolTipText = "Open file. File types can be:\r\n.CSV (DTS export, TSR style, MGA style, generic)\r\n.H5 (ATC styl" +
    "e)\r\n.TSV\r\n.UNF (TDAS style)\r\n.TXT (Analyzer.jar export)";
            this.tbnFileOpen.Click += new System.EventHandler(this.mnuFileOpen_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // tbnGraph
            // 
            this.tbnGraph.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbnGraph.Enabled = false;
            this.tbnGraph.Image = ((System.Drawing.Image)(resources.GetObject("tbnGraph.Image")));
            this.tbnGraph.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnGraph.Name = "tbnGraph";
            this.tbnGraph.Size = new System.Drawing.Size(23, 22);
            this.tbnGraph.Text = "Graph";
            this.tbnGraph.ToolTipText = "Graph the selected channel(s) (including any IARVs)\r\n(Ctrl-click this button to" +
    " add to current graph tab)";
            this.tbnGraph.Click += new System.EventHandler(this.tbnGraph_Click);
            // 
            // tbnGraphAdd
            // 
            this.tbnGraphAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbnGraphAdd.Enabled = false;
            this.tbnGraphAdd.Image = ((System.Drawing.Image)(resources.GetObject("tbnGraphAdd.Image")));
            this.tbnGraphAdd.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnGraphAdd.Name = "tbnGraphAdd";
            this.tbnGraphAdd.Size = new System.Drawing.Size(23, 22);
            this.tbnGraphAdd.Text = "Graph Add";
            this.tbnGraphAdd.ToolTipText = "Add graph (overlay) the selected channel(s)\r\nto current graph (including any I" +
    "ARVs).\r\n(Same as ctrl-click on graph button).";
            this.tbnGraphAdd.Click += new System.EventHandler(this.tbnGraphAdd_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tbnSaveAs
            // 
            this.tbnSaveAs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbnSaveAs.Enabled = false;
            this.tbnSaveAs.Image = ((System.Drawing.Image)(resources.GetObject("tbnSaveAs.Image")));
            this.tbnSaveAs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnSaveAs.Name = "tbnSaveAs";
            this.tbnSaveAs.Size = new System.Drawing.Size(23, 22);
            this.tbnSaveAs.Text = "Save as";
            this.tbnSaveAs.ToolTipText = "Save selected channels to a file \r\n(DTS .csv, generic .csv, or .H5)";
            this.tbnSaveAs.Click += new System.EventHandler(this.mnuFile_SaveChannelAs_Click);
            // 
            // tbnCopy
            // 
            this.tbnCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbnCopy.Enabled = false;
            this.tbnCopy.Image = ((System.Drawing.Image)(resources.GetObject("tbnCopy.Image")));
            this.tbnCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnCopy.Name = "tbnCopy";
            this.tbnCopy.Size = new System.Drawing.Size(23, 22);
            this.tbnCopy.Text = "Copy channel(s)";
            this.tbnCopy.ToolTipText = "Copy selected channel\'s data, time, and info. to the clipboard\r\nfor pasting to a" +
    "nother application (or back to ICalc).";
            this.tbnCopy.Click += new System.EventHandler(this.tbnCopy_Click);
            // 
            // tbnPaste
            // 
            this.tbnPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbnPaste.Enabled = false;
            this.tbnPaste.Image = ((System.Drawing.Image)(resources.GetObject("tbnPaste.Image")));
            this.tbnPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnPaste.Name = "tbnPaste";
            this.tbnPaste.Size = new System.Drawing.Size(23, 22);
            this.tbnPaste.Text = "toolStripButton1";
            this.tbnPaste.ToolTipText = "Paste copied data channels from\r\nthe clipboard to channel list";
            this.tbnPaste.Click += new System.EventHandler(this.tbnPaste_Click);
            // 
            // toolStripSeparator36
            // 
            this.toolStripSeparator36.Name = "toolStripSeparator36";
            this.toolStripSeparator36.Size = new System.Drawing.Size(6, 25);
            // 
            // tbnRemoveAll
            // 
            this.tbnRemoveAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbnRemoveAll.Enabled = false;
            this.tbnRemoveAll.Image = ((System.Drawing.Image)(resources.GetObject("tbnRemoveAll.Image")));
            this.tbnRemoveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnRemoveAll.Name = "tbnRemoveAll";
            this.tbnRemoveAll.Size = new System.Drawing.Size(23, 22);
            this.tbnRemoveAll.Text = "&New";
            this.tbnRemoveAll.ToolTipText = "Remove (clear) all files/channels from list";
            this.tbnRemoveAll.Click += new System.EventHandler(this.tbnRemoveAll_Click);
            // 
            // tbnRemove
            // 
            this.tbnRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tbnRemove.Enabled = false;
            this.tbnRemove.Image = ((System.Drawing.Image)(resources.GetObject("tbnRemove.Image")));
            this.tbnRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnRemove.Name = "tbnRemove";
            this.tbnRemove.Size = new System.Drawing.Size(23, 22);
            this.tbnRemove.Text = "toolStripButton1";
            this.tbnRemove.ToolTipText = "Remove selected channel(s) or files\r\nfrom list (shortcut key = Delete)";
            this.tbnRemove.Click += new System.EventHandler(this.tbnTreeViewNodeRemove_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            this.toolStripSeparator17.Size = new System.Drawing.Size(6, 25);
            // 
            // tbnVelocity
            // 
            this.tbnVelocity.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnVelocity.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbnVel_RelVel});
            this.tbnVelocity.Enabled = false;
            this.tbnVelocity.Font = new System.Drawing.Font("Cambria", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbnVelocity.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnVelocity.Name = "tbnVelocity";
            this.tbnVelocity.Size = new System.Drawing.Size(44, 22);
            this.tbnVelocity.Text = "∫adt";
            this.tbnVelocity.ToolTipText = "Graph velocity of selected accelerometer channel(s)\r\n(Ctrl-click to add to curre" +
    "nt graph tab). Uses the\r\nbaseline-shift algorithm if Settings>Baseline-shift\r\nInte" +
    "gration is selected.";
            this.tbnVelocity.Click += new System.EventHandler(this.tbnVelocity_Click);
            // 
            // tbnVel_RelVel
            // 
            this.tbnVel_RelVel.Enabled = false;
            this.tbnVel_RelVel.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbnVel_RelVel.Name = "tbnVel_RelVel";
            this.tbnVel_RelVel.Size = new System.Drawing.Size(156, 22);
            this.tbnVel_RelVel.Text = "Relative Velocity";
            this.tbnVel_RelVel.ToolTipText = "Graphs the relative velocity of two selected accelerometer\r\nchannels. Two channe" +
    "ls must be selected. (Ctrl-click to add\r\nto selected tab).";
            this.tbnVel_RelVel.Click += new System.EventHandler(this.tbnVel_RelVel_Click);
            // 
            // tbnDisp
            // 
            this.tbnDisp.BackColor = System.Drawing.SystemColors.Control;
            this.tbnDisp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnDisp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbnDsp_RelDsp});
            this.tbnDisp.Enabled = false;
            this.tbnDisp.Font = new System.Drawing.Font("Cambria", 9F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbnDisp.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbnDisp.Name = "tbnDisp";
            this.tbnDisp.Size = new System.Drawing.Size(44, 22);
            this.tbnDisp.Text = "∫vdt";
            this.tbnDisp.ToolTipText = "Graph displacement of selected accelerometer or velocity channel(s)\r\n(Ctrl-click" +
    " to add to current graph tab).  Uses the baseline-shift\r\nalgorithm if Settings>B" +
    "aseline-shift Integration is selected.";
            this.tbnDisp.Click += new System.EventHandler(this.tbnDsp_Click);
            // 
            // tbnDsp_RelDsp
            // 
            this.tbnDsp_RelDsp.Enabled = false;
            this.tbnDsp_RelDsp.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbnDsp_RelDsp.Name = "tbnDsp_RelDsp";
            this.tbnDsp_RelDsp.Size = new System.Drawing.Size(182, 22);
            this.tbnDsp_RelDsp.Text = "Relative Displacement";
            this.tbnDsp_RelDsp.ToolTipText = "Graphs the relative displacement of two selected accelerometer \r\nor velocity cha" +
    "nnels. Two channels must be selected. (Ctrl-click\r\nto add to selected tab).";
            this.tbnDsp_RelDsp.Click += new System.EventHandler(this.tbnDsp_RelDsp_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(6, 25);
            // 
            // tbnHIC
            // 
            this.tbnHIC.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnHIC.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbnHIC_HIC15,
            this.tbnHIC_HIC36,
            this.tbnHIC_HICd});
            this.tbnHIC.Enabled = false;
            this.tbnHIC.Image = ((System.Drawing.Image)(resources.GetObject("tbnHIC.Image")));
            this.tbnHIC.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnHIC.Name = "tbnHIC";
            this.tbnHIC.Size = new System.Drawing.Size(41, 22);
            this.tbnHIC.Text = "HIC";
            this.tbnHIC.ToolTipText = "Graph selected channels with head injury criterion (HIC),\r\nor if none selected, " +
    "search for and graph all found HIC \r\nchannels. (Ctrl-click to add to current gr" +
    "aph tab).";
            this.tbnHIC.Click += new System.EventHandler(this.tbnHIC_Click);
            // 
            // tbnHIC_HIC15
            // 
            this.tbnHIC_HIC15.Name = "tbnHIC_HIC15";
            this.tbnHIC_HIC15.Size = new System.Drawing.Size(112, 22);
            this.tbnHIC_HIC15.Text = "HIC(15)";
            this.tbnHIC_HIC15.ToolTipText = "Calculate and graph HIC(15)";
            this.tbnHIC_HIC15.Click += new System.EventHandler(this.tbnHIC_HIC15_Click);
            // 
            // tbnHIC_HIC36
            // 
            this.tbnHIC_HIC36.Name = "tbnHIC_HIC36";
            this.tbnHIC_HIC36.Size = new System.Drawing.Size(112, 22);
            this.tbnHIC_HIC36.Text = "HIC(36)";
            this.tbnHIC_HIC36.ToolTipText = "Calculate and graph HIC(36)";
            this.tbnHIC_HIC36.Click += new System.EventHandler(this.tbnHIC_HIC36_Click);
            // 
            // tbnHIC_HICd
            // 
            this.tbnHIC_HICd.Name = "tbnHIC_HICd";
            this.tbnHIC_HICd.Size = new System.Drawing.Size(112, 22);
            this.tbnHIC_HICd.Text = "HIC(d)";
            this.tbnHIC_HICd.ToolTipText = "Calculate and graph HIC(d) (weighted HIC criterion)";
            this.tbnHIC_HICd.Click += new System.EventHandler(this.tbnHIC_HICd_Click);
            // 
            // tbnNij
            // 
            this.tbnNij.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnNij.Enabled = false;
            this.tbnNij.Image = ((System.Drawing.Image)(resources.GetObject("tbnNij.Image")));
            this.tbnNij.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnNij.Name = "tbnNij";
            this.tbnNij.Size = new System.Drawing.Size(23, 22);
            this.tbnNij.Text = "Nij";
            this.tbnNij.ToolTipText = resources.GetString("tbnNij.ToolTipText");
            this.tbnNij.Click += new System.EventHandler(this.tbnNij_Click);
            // 
            // tbnDwell
            // 
            this.tbnDwell.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnDwell.Enabled = false;
            this.tbnDwell.Image = ((System.Drawing.Image)(resources.GetObject("tbnDwell.Image")));
            this.tbnDwell.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnDwell.Name = "tbnDwell";
            this.tbnDwell.Size = new System.Drawing.Size(36, 22);
            this.tbnDwell.Text = "Dwell";
            this.tbnDwell.ToolTipText = "Graph dwell curves for the selected channel(s)\r\n(Ctrl-click to add to selected ta" +
    "b)";
            this.tbnDwell.Click += new System.EventHandler(this.tbnDwell_Click);
            // 
            // tbnDRI
            // 
            this.tbnDRI.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnDRI.Enabled = false;
            this.tbnDRI.Image = ((System.Drawing.Image)(resources.GetObject("tbnDRI.Image")));
            this.tbnDRI.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnDRI.Name = "tbnDRI";
            this.tbnDRI.Size = new System.Drawing.Size(29, 22);
            this.tbnDRI.Text = "DRI";
            this.tbnDRI.ToolTipText = "Graph Dynamic Response Index for the selected pelvis\r\nchannel(s) (Ctrl-click to " +
    "add to selected tab)";
            this.tbnDRI.Click += new System.EventHandler(this.tbnDRI_Click);
            // 
            // tbnAxyz
            // 
            this.tbnAxyz.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnAxyz.Enabled = false;
            this.tbnAxyz.Font = new System.Drawing.Font("Cambria", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tbnAxyz.Image = ((System.Drawing.Image)(resources.GetObject("tbnAxyz.Image")));
            this.tbnAxyz.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnAxyz.Name = "tbnAxyz";
            this.tbnAxyz.Size = new System.Drawing.Size(56, 22);
            this.tbnAxyz.Text = "√x²+y²+z²";
            this.tbnAxyz.ToolTipText = "Graph the resultant of three selected channels, or if none selected, \r\nsearch f" +
    "or and graph all found resultant |R| IARV channels.\r\n(Ctrl-click to add to curren" +
    "t graph tab).";
            this.tbnAxyz.Click += new System.EventHandler(this.tbnAxyz_Click);
            // 
            // tbnDiff
            // 
            this.tbnDiff.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnDiff.Enabled = false;
            this.tbnDiff.Image = ((System.Drawing.Image)(resources.GetObject("tbnDiff.Image")));
            this.tbnDiff.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tbnDiff.Name = "tbnDiff";
            this.tbnDiff.Size = new System.Drawing.Size(28, 22);
            this.tbnDiff.Text = "Diff";
            this.tbnDiff.ToolTipText = "Graphs the difference of two selected channels (select only two)\r\n(Ctrl-click to" +
    " add to current graph tab)";
            this.tbnDiff.Click += new System.EventHandler(this.tbnDiff_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tbnIARV
            // 
            this.tbnIARV.BackColor = System.Drawing.SystemColors.Control;
            this.tbnIARV.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tbnIARV.Image = ((System.Drawing.Image)(resources.GetObject("tbnIARV.Image")));
            this.tbnIARV.ImageTransparentColor = System.Drawing.Color.Transparent;
            this.tbnIARV.Name = "tbnIARV";
            this.tbnIARV.Size = new System.Drawing.Size(59, 22);
            this.tbnIARV.Text = "IARV...";
            this.tbnIARV.ToolTipText = "Injury Assessment Reference Value \r\nstandards as found in file IARV.icalc";
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tbnTime
            // 
            this.tbnTime.BackColor = System.Drawing.SystemColors.Control;
            this.tbnTime.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tbnTime_Reset,
            this.tbnTime_ZRange,
            this.tbnTime_LSRange});
            this.tbnTime.Name = "tbnTime";
            this.tbnTime.Size = new System.Drawing.Size(73, 22);
            this.tbnTime.Text = "Time (ms):";
            this.tbnTime.ToolTipText = "Time menu options";
            // 
            // tbnTime_Reset
            // 
            this.tbnTime_Reset.Name = "tbnTime_Reset";
            this.tbnTime_Reset.Size = new System.Drawing.Size(167, 22);
            this.tbnTime_Reset.Text = "Reset";
            this.tbnTime_Reset.ToolTipText = "Reset time range to channel\'s default time\r\nrange (complete range - all data)";
            this.tbnTime_Reset.Click += new System.EventHandler(this.tbnTime_Reset_Click);
            // 
            // tbnTime_ZRange
            // 
            this.tbnTime_ZRange.Enabled = false;
            this.tbnTime_ZRange.Name = "tbnTime_ZRange";
            this.tbnTime_ZRange.Size = new System.Drawing.Size(167, 22);
            this.tbnTime_ZRange.Text = "Zoom Range";
            this.tbnTime_ZRange.ToolTipText = "Set time range to current graph\'s zoomed time range";
            this.tbnTime_ZRange.Click += new System.EventHandler(this.tbnTime_ZRange_Click);
            // 
            // tbnTime_LSRange
            // 
            this.tbnTime_LSRange.Enabled = false;
            this.tbnTime_LSRange.Name = "tbnTime_LSRange";
            this.tbnTime_LSRange.Size = new System.Drawing.Size(167, 22);
            this.tbnTime_LSRange.Text = "Last Session Range";
            this.tbnTime_LSRange.ToolTipText = "Set time range to last session\'s modified time range";
            this.tbnTime_LSRange.Click += new System.EventHandler(this.tbnTime_LSRange_Click);
            // 
            // tbxT0
            // 
            this.tbxT0.BackColor = System.Drawing.SystemColors.Window;
            this.tbxT0.Margin = new System.Windows.Forms.Padding(1, 2, 1, 2);
            this.tbxT0.MaxLength = 10;
            this.tbxT0.Name = "tbxT0";
            this.tbxT0.Size = new System.Drawing.Size(52, 21);
            this.tbxT0.ToolTipText = "Edit to change graphed starting time. \r\nChanges affect subsequent graphs\r\n(non-va" +
    "lid range will be in red text).";
            // 
            // tbxT1
            // 
            this.tbxT1.Margin = new System.Windows.Forms.Padding(3, 2, 1, 2);
            this.tbxT1.MaxLength = 10;
            this.tbxT1.Name = "tbxT1";
            this.tbxT1.Size = new System.Drawing.Size(52, 21);
            this.tbxT1.ToolTipText = "Edit to change graphed ending time.\r\nChanges affect subsequent graphs\r\n(non-vali" +
    "d range will be in red text). \r\n";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // contextMenuTab
            // 
            this.contextMenuTab.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ctxMenuTab_Remove,
            this.ctxMenuTab_RemoveAll,
            this.ctxMenuTab_ZoomOut,
            this.toolStripSeparator10,
            this.ctxMenuTab_SaveGraphAs,
            this.ctxMenuTab_CopyImageToClipboard,
            this.ctxMenuTab_CopyGraphDataToClipboard,
            this.toolStripSeparator28,
            this.ctxMenuTab_PrintGraph,
            this.toolStripSeparator35,
            this.ctxMenuTab_CofV});
            this.contextMenuTab.Name = "contextMenuTab";
            this.contextMenuTab.Size = new System.Drawing.Size(226, 220);
            // 
            // ctxMenuTab_Remove
            // 
            this.ctxMenuTab_Remove.Name = "ctxMenuTab_Remove";
            this.ctxMenuTab_Remove.Size = new System.Drawing.Size(225, 22);
            this.ctxMenuTab_Remove.Text = "Remove Graph";
            this.ctxMenuTab_Remove.ToolTipText = "Remove selected graph";
            this.ctxMenuTab_Remove.Click += new System.EventHandler(this.btnTabRemove_Click);
            // 
            // ctxMenuTab_RemoveAll
            // 
            this.ctxMenuTab_RemoveAll.Name = "ctxMenuTab_RemoveAll";
            this.ctxMenuTab_RemoveAll.Size = new System.Drawing.Size(225, 22);
            this.ctxMenuTab_RemoveAll.Text = "Remove All Graphs";
            this.ctxMenuTab_RemoveAll.ToolTipText = "Remove all graphs";
            this.ctxMenuTab_RemoveAll.Click += new System.EventHandler(this.btnTabRemoveAll_Click);
            // 
            // ctxMenuTab_ZoomOut
            // 
            this.ctxMenuTab_ZoomOut.Name = "ctxMenuTab_ZoomOut";
            this.ctxMenuTab_ZoomOut.Size = new System.Drawing.Size(225, 22);
            this.ctxMenuTab_ZoomOut.Text = "Zoom Out";
            this.ctxMenuTab_ZoomOut.ToolTipText = "Resets zoom levels";
            this.ctxMenuTab_ZoomOut.Visible = false;
            this.ctxMenuTab_ZoomOut.Click += new System.EventHandler(this.ctxMenuTab_ZoomOut_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(222, 6);
            // 
            // ctxMenuTab_SaveGraphAs
            // 
            this.ctxMenuTab_SaveGraphAs.Name = "ctxMenuTab_SaveGraphAs";
            this.ctxMenuTab_SaveGraphAs.Size = new System.Drawing.Size(225, 22);
            this.ctxMenuTab_SaveGraphAs.Text = "Save Graph As...";
            this.ctxMenuTab_SaveGraphAs.ToolTipText = "Save current graph to a file as data (.csv) or\r\nas an image (.bmp, .jpg, .png, .t" +
    "if, .gif, .emf)";
            this.ctxMenuTab_SaveGraphAs.Click += new System.EventHandler(this.btnTabSave_Click);
            // 
            // ctxMenuTab_CopyImageToClipboard
            // 
            this.ctxMenuTab_CopyImageToClipboard.Name = "ctxMenuTab_CopyImageToClipboard";
            this.ctxMenuTab_CopyImageToClipboard.Size = new System.Drawing.Size(225, 22);
            this.ctxMenuTab_CopyImageToClipboard.Text = "Copy Graph Image to Clipboard";
            this.ctxMenuTab_CopyImageToClipboard.ToolTipText = "Copy graph image to the clipboard\r\nfor pasting to another application";
            this.ctxMenuTab_CopyImageToClipboard.Click += new System.EventHandler(this.btnTabCopy_Click);
            // 
            // ctxMenuTab_CopyGraphDataToClipboard
            // 
            this.ctxMenuTab_CopyGraphDataToClipboard.Name = "ctxMenuTab_CopyGraphDataToClipboard";
            this.ctxMenuTab_CopyGraphDataToClipboard.Size = new System.Drawing.Size(225, 22);
            this.ctxMenuTab_CopyGraphDataToClipboard.Text = "Copy Graph Data to Clipboard";
            this.ctxMenuTab_CopyGraphDataToClipboard.ToolTipText = "Copy graph data to the clipboard\r\nfor pasting to another application";
            this.ctxMenuTab_CopyGraphDataToClipboard.Click += new System.EventHandler(this.ctxMenuTab_CopyGraphDataToClipboard_Click);
            // 
            // toolStripSeparator28
            // 
            this.toolStripSeparator28.Name = "toolStripSeparator28";
            this.toolStripSeparator28.Size = new System.Drawing.Size(222, 6);
            // 
            // ctxMenuTab_PrintGraph
            // 
            this.ctxMenuTab_PrintGraph.Name = "ctxMenuTab_PrintGraph";
            this.ctxMenuTab_PrintGraph.Size = new System.Drawing.Size(225, 22);
            this.ctxMenuTab_PrintGraph.Text = "Print Graph...";
            this.ctxMenuTab_PrintGraph.ToolTipText = "Print the graph";
            this.ctxMenuTab_PrintGraph.Click += new System.EventHandler(this.btnTabPrint_Click);
            // 
            // toolStripSeparator35
            // 
            this.toolStripSeparator35.Name = "toolStripSeparator35";
            this.toolStripSeparator35.Size = new System.Drawing.Size(222, 6);
            // 
            // ctxMenuTab_CofV
            // 
            this.ctxMenuTab_CofV.Name = "ctxMenuTab_CofV";
            this.ctxMenuTab_CofV.Size = new System.Drawing.Size(225, 22);
            this.ctxMenuTab_CofV.Text = "Coefficent of Variation";
            this.ctxMenuTab_CofV.ToolTipText = "Calculate coefficient of variation of graphed data and displays\r\nresults in tit" +
    "le (requires at least two graphed series)";
            this.ctxMenuTab_CofV.Click += new System.EventHandler(this.ctxMenuTab_CofV_Click);
            // 
            // SplitContainer
            // 
            this.SplitContainer.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.SplitContainer.FixedPanel = System.Windows.Forms.FixedPanel.Panel1;
            this.SplitContainer.Location = new System.Drawing.Point(0, 52);
            this.SplitContainer.Name = "SplitContainer";
            // 
            // SplitContainer.Panel1
            // 
            this.SplitContainer.Panel1.Controls.Add(this.treeView);
            // 
            // SplitContainer.Panel2
            // 
            this.SplitContainer.Panel2.Controls.Add(this.toolStripGraphTabs);
            this.SplitContainer.Panel2.Controls.Add(this.tabControl);
            this.SplitContainer.Size = new System.Drawing.Size(848, 484);
            this.SplitContainer.SplitterDistance = 260;
            this.SplitContainer.TabIndex = 8;
            // 
            // toolStripGraphTabs
            // 
            this.toolStripGraphTabs.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnTabSave,
            this.btnTabCopy,
            this.btnTabPrint,
            this.toolStripSeparator21,
            this.btnTabRemoveAll,
            this.btnTabRemove,
            this.toolStripSeparator13,
            this.btnTabIARVTable,
            this.btnTabIARVChart,
            this.toolStripSeparator22,
            this.btnTabFirst,
            this.btnTabPrev,
            this.btnTabNext,
            this.btnTabLast,
            this.toolStripSeparator25});
            this.toolStripGraphTabs.Location = new System.Drawing.Point(0, 0);
            this.toolStripGraphTabs.Name = "toolStripGraphTabs";
            this.toolStripGraphTabs.Size = new System.Drawing.Size(584, 25);
            this.toolStripGraphTabs.TabIndex = 11;
            this.toolStripGraphTabs.Text = "toolStrip1";
            // 
            // btnTabSave
            // 
            this.btnTabSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTabSave.Enabled = false;
            this.btnTabSave.Image = ((System.Drawing.Image)(resources.GetObject("btnTabSave.Image")));
            this.btnTabSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabSave.Name = "btnTabSave";
            this.btnTabSave.Size = new System.Drawing.Size(23, 22);
            this.btnTabSave.Text = "&Save";
            this.btnTabSave.ToolTipText = "Save current graph to a file as data (.csv) or\r\nas an image (.bmp, .jpg, .png, .t" +
    "if, .gif, .emf)";
            this.btnTabSave.Click += new System.EventHandler(this.btnTabSave_Click);
            // 
            // btnTabCopy
            // 
            this.btnTabCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTabCopy.Enabled = false;
            this.btnTabCopy.Image = ((System.Drawing.Image)(resources.GetObject("btnTabCopy.Image")));
            this.btnTabCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabCopy.Name = "btnTabCopy";
            this.btnTabCopy.Size = new System.Drawing.Size(23, 22);
            this.btnTabCopy.Text = "toolStripButton1";
            this.btnTabCopy.ToolTipText = "Copy current graph image to clipboard\r\nfor pasting to another application";
            this.btnTabCopy.Click += new System.EventHandler(this.btnTabCopy_Click);
            // 
            // btnTabPrint
            // 
            this.btnTabPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTabPrint.Enabled = false;
            this.btnTabPrint.Image = ((System.Drawing.Image)(resources.GetObject("btnTabPrint.Image")));
            this.btnTabPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabPrint.Name = "btnTabPrint";
            this.btnTabPrint.Size = new System.Drawing.Size(23, 22);
            this.btnTabPrint.Text = "&Print";
            this.btnTabPrint.ToolTipText = "Print the current graph";
            this.btnTabPrint.Click += new System.EventHandler(this.btnTabPrint_Click);
            // 
            // toolStripSeparator21
            // 
            this.toolStripSeparator21.Name = "toolStripSeparator21";
            this.toolStripSeparator21.Size = new System.Drawing.Size(6, 25);
            // 
            // btnTabRemoveAll
            // 
            this.btnTabRemoveAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTabRemoveAll.Enabled = false;
            this.btnTabRemoveAll.Image = ((System.Drawing.Image)(resources.GetObject("btnTabRemoveAll.Image")));
            this.btnTabRemoveAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabRemoveAll.Name = "btnTabRemoveAll";
            this.btnTabRemoveAll.Size = new System.Drawing.Size(23, 22);
            this.btnTabRemoveAll.Text = "toolStripButton1";
            this.btnTabRemoveAll.ToolTipText = "Remove all graphs";
            this.btnTabRemoveAll.Click += new System.EventHandler(this.btnTabRemoveAll_Click);
            // 
            // btnTabRemove
            // 
            this.btnTabRemove.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTabRemove.Enabled = false;
            this.btnTabRemove.Image = ((System.Drawing.Image)(resources.GetObject("btnTabRemove.Image")));
            this.btnTabRemove.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabRemove.Name = "btnTabRemove";
            this.btnTabRemove.Size = new System.Drawing.Size(23, 22);
            this.btnTabRemove.Text = "Remove";
            this.btnTabRemove.ToolTipText = "Remove current graph";
            this.btnTabRemove.Click += new System.EventHandler(this.btnTabRemove_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 25);
            // 
            // btnTabIARVTable
            // 
            this.btnTabIARVTable.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTabIARVTable.Enabled = false;
            this.btnTabIARVTable.Image = ((System.Drawing.Image)(resources.GetObject("btnTabIARVTable.Image")));
            this.btnTabIARVTable.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabIARVTable.Name = "btnTabIARVTable";
            this.btnTabIARVTable.Size = new System.Drawing.Size(23, 22);
            this.btnTabIARVTable.Text = "toolStripButton1";
            this.btnTabIARVTable.ToolTipText = "Go to the table tab";
            this.btnTabIARVTable.Click += new System.EventHandler(this.btnTabIARVTable_Click);
            // 
            // btnTabIARVChart
            // 
            this.btnTabIARVChart.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTabIARVChart.Enabled = false;
            this.btnTabIARVChart.Image = ((System.Drawing.Image)(resources.GetObject("btnTabIARVChart.Image")));
            this.btnTabIARVChart.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabIARVChart.Name = "btnTabIARVChart";
            this.btnTabIARVChart.Size = new System.Drawing.Size(23, 22);
            this.btnTabIARVChart.Text = "IARV Chart";
            this.btnTabIARVChart.ToolTipText = "Go to the IARV bar chart tab";
            this.btnTabIARVChart.Click += new System.EventHandler(this.btnTabIARVChart_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            this.toolStripSeparator22.Size = new System.Drawing.Size(6, 25);
            // 
            // btnTabFirst
            // 
            this.btnTabFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTabFirst.Enabled = false;
            this.btnTabFirst.Image = ((System.Drawing.Image)(resources.GetObject("btnTabFirst.Image")));
            this.btnTabFirst.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabFirst.Name = "btnTabFirst";
            this.btnTabFirst.Size = new System.Drawing.Size(23, 22);
            this.btnTabFirst.Text = "|◄";
            this.btnTabFirst.ToolTipText = "Go to first tab";
            this.btnTabFirst.Click += new System.EventHandler(this.btnTabFirst_Click);
            // 
            // btnTabPrev
            // 
            this.btnTabPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTabPrev.Enabled = false;
            this.btnTabPrev.Image = ((System.Drawing.Image)(resources.GetObject("btnTabPrev.Image")));
            this.btnTabPrev.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabPrev.Name = "btnTabPrev";
            this.btnTabPrev.Size = new System.Drawing.Size(23, 22);
            this.btnTabPrev.Text = "◄";
            this.btnTabPrev.ToolTipText = "Go to previous tab";
            this.btnTabPrev.Click += new System.EventHandler(this.btnTabPrev_Click);
            // 
            // btnTabNext
            // 
            this.btnTabNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTabNext.Enabled = false;
            this.btnTabNext.Image = ((System.Drawing.Image)(resources.GetObject("btnTabNext.Image")));
            this.btnTabNext.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabNext.Name = "btnTabNext";
            this.btnTabNext.Size = new System.Drawing.Size(23, 22);
            this.btnTabNext.Text = "►";
            this.btnTabNext.ToolTipText = "Go to next tab";
            this.btnTabNext.Click += new System.EventHandler(this.btnTabNext_Click);
            // 
            // btnTabLast
            // 
            this.btnTabLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnTabLast.Enabled = false;
            this.btnTabLast.Image = ((System.Drawing.Image)(resources.GetObject("btnTabLast.Image")));
            this.btnTabLast.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.btnTabLast.Name = "btnTabLast";
            this.btnTabLast.Size = new System.Drawing.Size(23, 22);
            this.btnTabLast.Text = "►|";
            this.btnTabLast.ToolTipText = "Go to last tab";
            this.btnTabLast.Click += new System.EventHandler(this.btnTabLast_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            this.toolStripSeparator25.Size = new System.Drawing.Size(6, 25);
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(850, 564);
            this.Controls.Add(this.SplitContainer);
            this.Controls.Add(this.toolStrip);
            this.Controls.Add(this.statusStrip);
            this.Controls.Add(this.menuStrip);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStrip;
            this.Name = "Form1";
            this.Text = "ICalc";
            this.menuStrip.ResumeLayout(false);
            this.menuStrip.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.contextMenuTreeView.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.contextMenuTab.ResumeLayout(false);
            this.SplitContainer.Panel1.ResumeLayout(false);
            this.SplitContainer.Panel2.ResumeLayout(false);
            this.SplitContainer.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SplitContainer)).EndInit();
            this.SplitContainer.ResumeLayout(false);
            this.toolStripGraphTabs.ResumeLayout(false);
            this.toolStripGraphTabs.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
    }
}
