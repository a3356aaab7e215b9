using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ICalc;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Drawing.Printing;

using System.Windows.Forms.DataVisualization.Charting;
using ICalc.Properties;
using StringSpace;

namespace ICalc
{
    /// <summary>
    /// Class to display graphs and data rendered from crash test instrument data
    /// </summary>
    public partial class Form1 : Form
    {
        /// <summary>
        /// Viewer Add Sensor roll-over text
        /// </summary>
        /// <param name="node">Tree-view node to generate serial tool-tip text string</param>
        /// <param name="strCFC">CFC field roll-over text</param>
        /// <param name="strZero">Zero shift field roll-over text</param>
        /// <returns></returns>
        private string SerToolTip(TreeNode node, string strCFC = "", string strZero = "")
        {
            // An empty string means "not supplied", so the text is read from the node's own
            // tool-tip; a caller wanting a blank field cannot express that.
            if (strCFC == "") strCFC = GetNodeToolTipInfo(node, "CFC");
            if (strZero == "") strZero = GetNodeToolTipInfo(node, "Zero");
            // Produces file, channel, CFC and zero-shift fields separated by fDlim, ending in a
            // newline, e.g. "a.h5|CH1|CFC180|0\n" when fDlim is "|".
            return string.Format("{0}{1}{2}{1}{3}{1}{4}\n",
                Path.GetFileName(((CFileData)node.Parent.Tag).FName), fDlim,
                node.Text, strCFC, strZero);
        }

        /// <summary>
        /// Create or Update an IARV Summary Chart
        /// </summary>
        public void UpdateIARVChart()
        {
            // Both the table and the chart tab must exist; the chart is only a view of the IARV
            // table, so without the table there is nothing to draw.
            if (tabControl.TabPages.Count == 0
                || !tabControl.TabPages.ContainsKey("IARV Table")
                || !tabControl.TabPages.ContainsKey("IARV Chart")) return;
            // The previous chart control is disposed before a new CGraph is built on the same
            // page, so the page holds a single chart at Controls[0].
            if (tabControl.TabPages["IARV Chart"].Controls.Count > 0) tabControl.TabPages["IARV Chart"].Controls[0].Dispose();

            TabPage pg = tabControl.TabPages["IARV Chart"];

            CGraph gg = new CGraph(pg);
            gg.Zoom(false);
            gg.Title("IARV Summary\n(" + new CIARVTable().Exceeded() + " exceeded)", Docking.Top);
            if (CIARVbtn.IsIARV_FOUO(null)) gg.Title("For Official Use Only", Docking.Bottom);
            DataTable dt = CIARVTable.Table();

            pg.AutoScroll = true;
            int tHeight = TextRenderer.MeasureText("M", pg.Font).Height;
            // The scroll height grows with one text line per table row, e.g. 40 rows at a 13-pixel
            // line height gives 520 pixels, keeping bar labels legible.
            pg.AutoScrollMinSize = new Size(pg.Width, dt.Rows.Count * tHeight);

            string curIARV = "";
            string curCh = "";

            Series seriesBar = null;
            int nFiles = GraphedFiles().Count;
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                string iarv = (string)dt.Rows[i]["IARV"];
                // A cell holding a single double-quote is a ditto mark meaning "same as the row
                // above", so curIARV keeps the last real value.
                if (iarv != "\"") // print the iarv value for next series
                {
                    // Strips the trailing parenthesised part and the character before it, e.g.
                    // "HIC (ms)" becomes "HIC"; isub is only positive when a "(" exists past index
                    // 1.
                    int isub = iarv.LastIndexOf("(") - 1;
                    if (isub > 0) iarv = iarv.Substring(0, isub);
                    curIARV = iarv; // update for chInfo
                }

                string ch = (string)dt.Rows[i]["Channel"];
                if (ch == "\"") // print the channel descriptor for next series
                {
                    // With full names on, a ditto row repeats the last channel name; otherwise the
                    // ditto is padded to that name's width so bar labels stay aligned.
                    if (mnuSettings_Chart_IARVChartFullNames.Checked) ch = curCh;
                    else if (!curCh.Contains("\"")) // pad to length of current ch for alignment 
                        ch = ch.PadRight(curCh.Length);
                }
                else curCh = ch; // update for iarv info
                string chInfo = ch + " - " + curIARV;
                // The file prefix is only added when more than one file is graphed, since with one
                // file it would be the same on every bar.
                if (nFiles > 1) // print the file-order descriptor for next series
                {
                    string sf = (string)dt.Rows[i]["File"];
                    if (sf != "\"") chInfo = sf + fDlim + chInfo;
                }

                // Each call passes the previous series back in so all rows become points on one
                // bar series; an unparsable %IARV value is drawn as zero.
                seriesBar = gg.GraphBarSeries(
                    seriesBar,
                    chInfo,
                    StringSpace.CStr.ToInt(((string)dt.Rows[i]["%IARV"])) ?? 0);
            }
        }

        /// <summary>
        /// Create and render up to 3 corresponding channels as a single trace (|R|, HIC, Nij, etc.)
        /// if selected nodes have less than the necessary corresponding channels to calculate |R|
        /// force-check the appropriate corresponding channels, if existing, close to the operation
        /// </summary>
        /// <param name="graph_type">Select graph type from (|R|, HIC, HIC(d), HIC(15), HIC(36), Nij)</param>
        /// <param name="bAdd">Add/render to active graph or new</param>
        public void Graph3Nodes(string graph_type, bool bAdd = false)
        {
            int nXYZ = 0;
            bool bGraphed = false;

            // A null result means nothing is checked, in which case every node is checked to use
            // as the search set and the original empty selection is restored afterwards.
            List<TreeNode> chkNodes = GetChkNodes(); // original selection
            List<TreeNode> theNodes;
            if (chkNodes == null)
            {
                treeViewChkAll(true);
                theNodes = GetChkNodes(); // all nodes
            }
            else theNodes = chkNodes; // point to selected

            if (theNodes != null)
            {
                // All checks are cleared so that only the current group of three is checked when
                // Graph is called.
                treeViewChkAll(false);
                foreach (TreeNode tn in theNodes) // graph already selected |R| triplets
                {
                    CFileData.CChData chd = ((CFileData.CChData)tn.Tag);
                    if (CIARV.IsIARVtype(chd.IARV, graph_type))
                    {
                        tn.Checked = true;
                        // Every third matching channel completes a triplet, which is graphed at
                        // once; a leftover group of one or two is never graphed.
                        if (++nXYZ == 3)
                        {
                            bGraphed = Graph(graph_type, bAdd);
                            nXYZ = 0;
                            treeViewChkAll(false);
                        }
                    }
                    else if (graph_type.StartsWith("HIC(") // the data is a head accel so force select all possible |R|
                        && chd.ISOcode.Substring(2, 4) == "HEAD" && chd.ISOcode.Substring(12, 2) == "AC")
                    {
                        tn.Checked = true;
                        if (++nXYZ == 3)
                        {
                            bGraphed = Graph(graph_type, bAdd);
                            nXYZ = 0;
                            treeViewChkAll(false);
                        }
                    }
                }
            }
            // Restores the user's original check state, which the triplet loop overwrote.
            if (chkNodes != null) foreach (TreeNode tn in chkNodes) tn.Checked = true;

            // Under a script no status is reported, and for |R| a plain Graph call is still
            // attempted when no full triplet was found.
            if (!bGraphed && !_bRunScript) // graph erroneous selection or graph_type == |R|
            {
                if (graph_type == "|R|") Graph("|R|", bAdd);
                // else display an error message
                else Status("Error - incomplete number of corresponding channels for " + graph_type);
            }

            btnState();
        }

        /// <summary>
        /// Gets a list of the filenames that are graphed in any of the chart controls
        /// </summary>
        /// <returns>Graphed filename list</returns>
        public List<string> GraphedFiles()
        {
            List<string> fnames = new List<string>();
            foreach (TabPage pg in tabControl.TabPages)
            {
                // look for chart control
                if (pg.Controls.Count > 0 && pg.Controls[0] is Chart)
                {
                    // A file is listed once even if it appears in several charts or series.
                    List<string> serfnames = new CGraph((Chart)pg.Controls[0]).SeriesFilenames();
                    foreach (string fn in serfnames) if (!fnames.Contains(fn)) fnames.Add(fn);
                }
            }
            return fnames;
        }

        /// <summary>
        /// Copy all selected tree view graph data and headers to clipboard
        /// </summary>
        private void tbnCopy_Click(object sender, EventArgs e)
        {
            ctxMenuTree_ClipboardCopyAll_Click(sender, e);
        }

        /// <summary>
        /// Paste Clipboard data to end of selected file, or open new 
        /// </summary>
        private void tbnPaste_Click(object sender, EventArgs e)
        {
            ctxMenuTree_ClipboardPasteData_Click(sender, e);
        }

        /// <summary>
        /// Remove file, or individual file channel data from the tree view
        /// </summary>
        private void tbnTreeViewNodeRemove_Click(object sender, EventArgs e)
        {
            bool updTime = false;
            // Iterating backwards keeps the lower indices valid while nodes above them are
            // removed, which a foreach over the collection would not allow.
            for (int i = treeView.Nodes.Count - 1; i >= 0; i--) // to remove - cannot use foreach
            {
                TreeNode fixNode = treeView.Nodes[i];
                if (fixNode.Checked) // remove all file data
                {
                    // The tree's top-level nodes and CFileData.FData are kept index-aligned, so
                    // node i and FData[i] must be removed together; removing one without the other
                    // shifts every later pairing.
                    CFileData.FData.Remove(CFileData.FData[i]);
                    fixNode.Remove();

                    updTime = true;
                }
                else
                {
                    for (int j = fixNode.Nodes.Count - 1; j >= 0; j--) // to remove - cannot use foreach
                    {
                        if (fixNode.Nodes[j].Checked)
                        {
                            CFileData.CChData chNode = (CFileData.CChData)fixNode.Nodes[j].Tag;
                            // Nulling Data releases the sample array even if something else still
                            // holds this CChData, so any such holder sees no data rather than
                            // stale values.
                            chNode.Data = null; // set data to null in case reference to node exists
                            CFileData.FData[i].Channel.Remove(chNode);
                            fixNode.Nodes[j].Remove();

                            updTime = true;
                        }
                    }
                    // A file node left with no channels is dropped along with its FData entry, so
                    // the tree never shows an empty file.
                    if (fixNode.Nodes.Count == 0)
                    {
                        CFileData.FData.Remove(CFileData.FData[i]); // also remove from static FData.Channel list
                        fixNode.Remove();
                    }
                }
            }
            // Any removal invalidates the time range computed from the old channel set, so it is
            // cleared once after all removals rather than per node.
            if (updTime) CTimeRange.Clear();
            btnState();
        }

        /// <summary>
        /// Clear entire tree-view
        /// </summary>
        private void tbnRemoveAll_Click(object sender, EventArgs e)
        {
            foreach (TreeNode node in treeView.Nodes)
            {
                // Each pass removes the current head of FData, so one removal per tree node
                // empties the list in step with the Nodes.Clear below; the loop variable itself is
                // unused.
                CFileData.FData.Remove(CFileData.FData[0]);
            }
            treeView.Nodes.Clear();
            CTimeRange.Clear();
            btnState();
        }

        #region Graph Button Events
        /// <summary>
        /// Create and render a graph of all selected channels
        /// </summary>
        private void tbnGraph_Click(object sender, EventArgs e)
        {
            Graph("", Control.ModifierKeys == Keys.Control);
        }

        /// <summary>
        /// Add all selected trace to the current graph in the active tab
        /// </summary>
        private void tbnGraphAdd_Click(object sender, EventArgs e)
        {
            TabPage pg = tabControl.SelectedTab;
            Control ctl = pg.Controls[0];
            // The IARV chart is a summary bar chart, so traces are never added to it even though
            // it is a Chart control.
            if (pg.Text != "IARV Chart" && ctl is Chart)
                Graph("", true);
            else Status("Error - cannot graph to the selected tab");
        }

        /// <summary>
        /// Create and render a graph of all selected velocity channels
        /// </summary>
        private void tbnVelocity_Click(object sender, EventArgs e)
        {
            ToolStripDropDownItem tbV = (ToolStripDropDownItem)sender;
            if (!tbV.DropDown.Visible)
                Graph("v", Control.ModifierKeys == Keys.Control);
        }

        /// <summary>
        /// Create and render a graph of all relative velocity channels
        /// </summary>
        private void tbnVel_RelVel_Click(object sender, EventArgs e)
        {
            Graph("vR", Control.ModifierKeys == Keys.Control);
        }

        /// <summary>
        /// Create and render a graph of all selected displacement channels
        /// </summary>
        private void tbnDsp_Click(object sender, EventArgs e)
        {
            ToolStripDropDownItem tbD = (ToolStripDropDownItem)sender;
            if (!tbD.DropDown.Visible)
                Graph("d", Control.ModifierKeys == Keys.Control);
        }

        /// <summary>
        /// Create and render a graph of all relative selected displacement channels
        /// </summary>
        private void tbnDsp_RelDsp_Click(object sender, EventArgs e)
        {
            Graph("dR", Control.ModifierKeys == Keys.Control);
        }

        /// <summary>
        /// Create and render a graph of any 3 selected and corresponding Acceleration channels
        /// HIC data is traced over the frame with the maximum value and all of the entire recorded trace 
        /// the next two channels following a selected |R|, or an entire recorded trace
        /// </summary>
        private void tbnHIC_Click(object sender, EventArgs e)
        {
            ToolStripDropDownItem tbHIC = (ToolStripDropDownItem)sender;
            if (!tbHIC.DropDown.Visible) Graph3Nodes("HIC", Control.ModifierKeys == Keys.Control);
        }

        /// <summary>
        /// Graph the active HIC(d) over the intra-frame
        /// </summary>
        private void tbnHIC_HICd_Click(object sender, EventArgs e)
        {
            Graph3Nodes("HIC(d)", Control.ModifierKeys == Keys.Control);
        }

        /// <summary>
        /// Graph max frame HIC(15)
        /// </summary>
        private void tbnHIC_HIC15_Click(object sender, EventArgs e)
        {
            Graph3Nodes("HIC(15)", Control.ModifierKeys == Keys.Control);
        }

        /// <summary>
        /// Graph max frame HIC(36)
        /// </summary>
        private void tbnHIC_HIC36_Click(object sender, EventArgs e)
        {
            Graph3Nodes("HIC(36)", Control.ModifierKeys == Keys.Control);
        }

        /// <summary>
        /// Graph Nij of the selected channels; these channels can either be:
        /// 
        /// 1. force-time, axis-time with the OIV; -or -
        /// 
        /// 2. moment-time, axis-time with the OIM
        /// 
        /// If the graphed channels do not match these options the Nij will not be rendered
        /// </summary>
        private void tbnNij_Click(object sender, EventArgs e)
        {
            Graph3Nodes("Nij", Control.ModifierKeys == Keys.Control);
        }

        /// <summary>
        /// Calculate |R| of any 3 selected but corresponding acceleration channels
        /// </summary>
        private void tbnAxyz_Click(object sender, EventArgs e)
        {
            Graph3Nodes("|R|", Control.ModifierKeys == Keys.Control);
        }

        /// <summary>
        /// Create and render Neck Dwell Time Curve
        /// Available T10 if more than 1 channel selected
        /// </summary>
        private void tbnDwell_Click(object sender, EventArgs e)
        {
            Graph("Dwell", Control.ModifierKeys == Keys.Control);
        }

        private void tbnDRI_Click(object sender, EventArgs e)
        {
            Graph("DRI", Control.ModifierKeys == Keys.Control);
        }

        private void tbnDiff_Click(object sender, EventArgs e)
        {
            Graph("Diff", Control.ModifierKeys == Keys.Control);
        }

        private void tbnTime_DropDownClick(object sender, EventArgs e)
        {
            // The zoom-range item is enabled only when the active tab's chart is zoomed, because
            // it reads the zoomed view bounds.
            if (tabControl.TabCount > 0 && tabControl.SelectedTab.Controls[0] is Chart)
            {
                Chart ch = (Chart)tabControl.SelectedTab.Controls[0];
                tbnTime_ZRange.Enabled = ch.ChartAreas[0].AxisX.ScaleView.IsZoomed;
            }
            else tbnTime_ZRange.Enabled = false;
        }

        private void tbnTime_Reset_Click(object sender, EventArgs e)
        {
            bool bRangeSet = false;
            // The reset starts from the first checked channel's range and widens it with each
            // further checked channel.
            CTimeRange.UserModOff();
            CTimeRange.Clear();

            foreach (TreeNode fileNode in treeView.Nodes)
            {
                CFileData file = (CFileData)fileNode.Tag;

                foreach (TreeNode chNode in fileNode.Nodes)
                {
                    if (chNode.Checked)
                    {
                        CFileData.CChData chData = (CFileData.CChData)chNode.Tag;
                        if (bRangeSet) CTimeRange.MultiTimeRange(chData.t0, chData.t1);
                        else
                        {
                            CTimeRange.TimeRange(chData.t0, chData.t1);
                            bRangeSet = true;
                        }
                    }
                }
            }
        }

        private void tbnTime_ZRange_Click(object sender, EventArgs e)
        {
            Chart chart = (Chart)tabControl.SelectedTab.Controls[0];
            // View bounds are truncated to int, so fractional limits are cut toward zero.
            int a = (int)chart.ChartAreas[0].AxisX.ScaleView.ViewMinimum;
            int b = (int)chart.ChartAreas[0].AxisX.ScaleView.ViewMaximum;
            CTimeRange.UserTimeRange(a, b);
        }

        private void tbnTime_LSRange_Click(object sender, EventArgs e)
        {
            CTimeRange.UserTimeRange(Properties.Settings.Default.t0, Properties.Settings.Default.t1);
        }
        #endregion

        #region Tab Button Events

        /// <summary>
        /// Go to the IARV or corridor table in the active tab if any tables are currently rendered
        /// </summary>
        private void btnTabIARVTable_Click(object sender, EventArgs e)
        {
            if (tabControl.TabPages.Count > 1)
            {
                if (tabControl.TabPages.ContainsKey("IARV Table"))
                    tabControl.SelectTab("IARV Table");
                else if (tabControl.TabPages.ContainsKey("Corridor Table"))
                    tabControl.SelectTab("Corridor Table");
                else Status("No table", Color.Red);
            }
        }

        /// <summary>
        /// Go to the IARV chart in the active tab if graph is currently rendered
        /// </summary>
        private void btnTabIARVChart_Click(object sender, EventArgs e)
        {
            if (tabControl.TabPages.Count > 1
                && tabControl.TabPages.ContainsKey("IARV Chart"))
                tabControl.SelectTab("IARV Chart");
            else Status("No IARV Chart", Color.Red);
        }

        private void btnTabSave_Click(object sender, EventArgs e)
        {
            Control ctl = tabControl.SelectedTab.Controls[0];
            if (ctl is Chart)
                new CGraph((Chart)ctl).SaveChart();
            else MessageBox.Show(
                "Error - non-graph selected",
                "btnTabSave_Click()",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        private void btnTabCopy_Click(object sender, EventArgs e)
        {
            Control ctl = tabControl.SelectedTab.Controls[0];
            if (ctl is Chart)
            {
                using (MemoryStream stream = new MemoryStream())
                {
                    // The chart is rendered to an in-memory bitmap because Chart has no direct
                    // clipboard copy.
                    Chart chd = (Chart)ctl; // copy the chart using a stream
                    chd.SaveImage(stream, ChartImageFormat.Bmp);
                    Bitmap bmp = new System.Drawing.Bitmap(stream);
                    Clipboard.SetImage(bmp);
                }
            }
            else if (ctl is DataGridView) // copy the table data to clipboard
            {
                DataGridView dgv = (DataGridView)ctl;
                dgv.SelectAll();
                Clipboard.SetDataObject(dgv.GetClipboardContent());
            }
        }

        private void btnTabPrint_Click(object sender, EventArgs e)
        {
            Control ctl = tabControl.SelectedTab.Controls[0];
            if (ctl is Chart) // print the chart
            {
                Chart chd = (Chart)ctl;
                // The border is forced solid black for the printout and its dash style put back
                // afterwards; the border colour is not put back.
                ChartDashStyle dashType = chd.BorderDashStyle;
                chd.BorderDashStyle = ChartDashStyle.Solid;
                chd.BorderColor = Color.Black;
                chd.Printing.PrintDocument.DefaultPageSettings.Landscape = true;
                chd.Printing.Print(true);
                chd.BorderDashStyle = dashType;
            }
            else MessageBox.Show(
                "Error - non-graph selected",
                "btnTabPrint_Click()",
                MessageBoxButtons.OK,
                MessageBoxIcon.Error);
        }

        private void btnTabRemoveAll_Click(object sender, EventArgs e)
        {
            tabControl.TabPages.Clear();
            new CIARVTable().Remove();
            new CCorrTable().Remove();
            btnState();
        }

        private void btnTabRemove_Click(object sender, EventArgs e)
        {
            int k;
            if (tabControl.SelectedTab.Controls[0] is DataGridView) // active tab is a table
            {
                if (tabControl.SelectedTab.Name == "IARV Table")
                {
                    new CIARVTable().Remove();
                    if (tabControl.TabCount > 0 && tabControl.TabPages.ContainsKey("IARV Chart"))
                        tabControl.TabPages.RemoveByKey("IARV Chart");
                }
                else if (tabControl.SelectedTab.Name == "Corridor Table") 
                    new CCorrTable().Remove();

                tabControl.TabPages.Remove(tabControl.SelectedTab);
                btnState();
                return;
            }
            else
            {
                // k is the tab's position before removal and is used both to drop that graph's
                // rows from the IARV or corridor tables and to choose the next tab.
                k = tabControl.Controls.IndexOf(tabControl.SelectedTab);

                if (tabControl.SelectedTab.Name == "IARV Chart")
                {
                    tabControl.SelectedTab.Controls[0].Dispose();
                    tabControl.TabPages.Remove(tabControl.SelectedTab);
                    new CIARVTable().Remove(k);
                    btnState();
                }
                else // check if deleted graph is to be removed from IARV/Corridor tables
                {
                    if (tabControl.TabPages.ContainsKey("IARV Table"))
                    {
                        CIARVTable tbl = new CIARVTable();
                        // Remove returns the rows left, so zero means the table is empty and it
                        // and the IARV chart that depends on it are removed.
                        if (tbl.Remove(k) == 0) // no more entries on the table, so remove the table
                        {
                            if (tabControl.TabCount > 0 && tabControl.TabPages.ContainsKey("IARV Table"))
                            {
                                tabControl.TabPages.RemoveByKey("IARV Table");
                                if (tabControl.TabCount > 0 && tabControl.TabPages.ContainsKey("IARV Chart"))
                                    tabControl.TabPages.RemoveByKey("IARV Chart");
                            }
                            btnState();
                        }
                        else if (tabControl.TabPages.ContainsKey("IARV Chart")) // update chart anyway
                            UpdateIARVChart();
                    }

                    if (tabControl.TabPages.ContainsKey("Corridor Table")
                        && new CCorrTable().Remove(k) == 0) // no more entries, table
                    {
                        tabControl.TabPages.RemoveByKey("Corridor Table");
                        btnState();
                    }

                    tabControl.SelectedTab.Controls[0].Dispose();
                    tabControl.TabPages.Remove(tabControl.SelectedTab);
                }
            }

            if (tabControl.TabCount > 0)
            {
                // Selects the tab that moved into the removed tab's place, or the last tab when
                // the removed one was last.
                if (k < tabControl.TabCount) tabControl.SelectTab(tabControl.TabPages[k]);
                else tabControl.SelectTab(tabControl.TabPages[tabControl.TabCount - 1]);
            }
        }

        private void btnTabFirst_Click(object sender, EventArgs e)
        {
            // saturates at first
            if (tabControl.TabCount > 0) tabControl.SelectTab(tabControl.TabPages[0]);
        }

        private void btnTabPrev_Click(object sender, EventArgs e)
        {
            // saturates at first
            int k = tabControl.SelectedIndex;
            if (k > 0) tabControl.SelectTab(tabControl.TabPages[k - 1]);
        }

        private void btnTabNext_Click(object sender, EventArgs e)
        {
            // saturates at last
            int k = tabControl.SelectedIndex;
            if (k < tabControl.TabCount - 1) tabControl.SelectTab(tabControl.TabPages[k + 1]);
        }

        private void btnTabLast_Click(object sender, EventArgs e)
        {
            // saturates at last
            if (tabControl.TabCount > 0)
                tabControl.SelectTab(tabControl.TabPages[tabControl.TabCount - 1]);
        }
        #endregion

        #region Context menu events
        /// Trigger select/unselect all menu events
        private void ctxMenuTree_SelectAll_Click(object sender, EventArgs e)
        {
            treeViewChkAll(!sender.ToString().Contains("Unselect"));
            btnState();
        }

        /// Copy all selected data to clipboard in tab-delimited format
        private void ctxMenuTree_ClipboardCopyData_Click(object sender, EventArgs e)
        {
            List<TreeNode> chkNodes = GetChkNodes();
            if (chkNodes is null) return;

            long maxRows = 0;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
            // first find the maximum size of the nodes to copy
            foreach (TreeNode node in chkNodes)
            {
                CFileData.CChData nData = (CFileData.CChData)node.Tag;
                // Data is loaded for every checked node first so that maxRows is known; one failed
                // load aborts the whole copy and leaves the wait cursor showing.
                nData.Data = CFileData.ChData(node);
                if (nData.Data == null) return;
                if (maxRows < nData.DataLen) maxRows = nData.DataLen;
            }
            StringBuilder strB = new StringBuilder();
            CFileData.CChData nD;
            for (int k = 0; k < maxRows; k++)
            {
                foreach (TreeNode node in chkNodes)
                {
                    nD = (CFileData.CChData)node.Tag;
                    if (node != chkNodes[0]) strB.Append("\t");
                    // Shorter channels get blank cells once their data runs out, so all columns
                    // stay row-aligned.
                    if (k < nD.Data.Length) strB.Append(nD.Data[k]);
                }
                strB.AppendLine();
            }
            Clipboard.SetText(strB.ToString());
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// Copy selected time data to clipboard in tab-delimited format
        private void ctxMenuTree_ClipboardCopyTime_Click(object sender, EventArgs e)
        {
            long maxRows = 0;
            List<TreeNode> chkNodes = GetChkNodes();
            if (chkNodes is null) return;

            // first find the maximum size of the nodes to copy
            foreach (TreeNode node in chkNodes)
            {
                CFileData.CChData nData = (CFileData.CChData)node.Tag;
                if (maxRows < nData.DataLen) maxRows = nData.DataLen;
            }
            StringBuilder strB = new StringBuilder();
            CFileData.CChData nData2;
            for (int k = 0; k < maxRows; k++)
            {
                foreach (TreeNode node in chkNodes)
                {
                    nData2 = (CFileData.CChData)node.Tag;
                    // Time is rebuilt for every cell of every row, so the cost grows with rows
                    // times channels.
                    double[] timeData = CFileData.TimeData(
                        ((CFileData)node.Parent.Tag).TimeCh,
                        nData2.t0, nData2.t1, nData2.DataLen);
                    if (timeData == null)
                    {
                        MessageBox.Show(
                            "Error - unable to retrieve time, \nChannel = " + nData2.ch,
                            "ctxMenuTree_ClipboardCopyTime_Click()",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                    if (node != chkNodes[0]) strB.Append("\t");
                    if (k < timeData.Length) strB.Append(timeData[k]);
                }
                strB.AppendLine();
            }
            Clipboard.SetText(strB.ToString());
        }

        /// Copy selected descriptor data to clipboard in tab-delimited format
        private void ctxMenuTree_ClipboardCopyInfo_Click(object sender, EventArgs e)
        {
            int rows;
            int maxRows = 0;
            List<TreeNode> chkNodes = GetChkNodes();
            if (chkNodes is null) return;

            // first find the maximum size of the descriptor rows
            foreach (TreeNode node in chkNodes)
            {
                // Each tool-tip line becomes one clipboard row, so the row count is the longest
                // tool-tip.
                rows = node.ToolTipText.Split('\n').Length;
                if (maxRows < rows) maxRows = rows;
            }
            StringBuilder strB = new StringBuilder();
            for (int k = 0; k < maxRows; k++)
            {
                foreach (TreeNode node in chkNodes)
                {
                    if (node != chkNodes[0]) strB.Append("\t");
                    String[] nodeToolTips = node.ToolTipText.Split('\n');
                    if (k < nodeToolTips.Length) strB.Append(nodeToolTips[k]);
                }
                strB.AppendLine();
            }
            Clipboard.SetText(strB.ToString());
        }

        /// Copy selected data to clipboard in tab-delimited format
        private void ctxMenuTree_ClipboardCopyAll_Click(object sender, EventArgs e)
        {
            List<TreeNode> chkNodes = GetChkNodes();
            if (chkNodes is null) return;

            long maxRows = 0;
            long maxTime = 0;
            System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;

            foreach (TreeNode node in chkNodes)
            {
                long rows = node.ToolTipText.Split('\n').Length;
                if (maxRows < rows) maxRows = rows;
                CFileData.CChData nData = (CFileData.CChData)node.Tag;
                nData.Data = CFileData.ChData(node);
                if (nData.Data == null) return;
                if (maxTime < nData.DataLen) maxTime = nData.DataLen;
                Status("Copied " + node.Text + " to clipboard");
            }
            StringBuilder strB = new StringBuilder();
            // Layout is a version line, a file-name row, tool-tip rows, a "Time(ms) Data" header,
            // then one row per sample, with two columns per channel.
            strB.AppendLine(Application.ProductName + " < Ver. " + Application.ProductVersion + ">");
            foreach (TreeNode node in chkNodes)
            {
                if (node != chkNodes[0]) strB.Append("\t");
                strB.Append("\t" + GetNodeToolTipInfo(node.Parent, "File"));
            }
            strB.AppendLine();
            for (int k = 0; k < maxRows; k++)
            {
                foreach (TreeNode node in chkNodes)
                {
                    strB.Append("\t");
                    if (node != chkNodes[0]) strB.Append("\t");
                    String[] nodeToolTips = node.ToolTipText.Split('\n');
                    if (k < nodeToolTips.Length) strB.Append(nodeToolTips[k]);
                }
                strB.AppendLine();
            }
            foreach (TreeNode node in chkNodes)
            {
                if (node != chkNodes[0]) strB.Append("\t");
                strB.Append("Time(ms)\tData");
            }
            strB.AppendLine();
            for (int k = 0; k < maxTime; k++)
            {
                foreach (TreeNode node in chkNodes)
                {
                    if (node != chkNodes[0]) strB.Append("\t");
                    CFileData.CChData nData = (CFileData.CChData)node.Tag;
                    double[] timeData = CFileData.TimeData(
                        ((CFileData)node.Parent.Tag).TimeCh,
                        nData.t0, nData.t1, nData.DataLen);
                    if (timeData == null)
                    {
                        MessageBox.Show(
                            "Error - unable to retrieve time, \nChannel = " + nData.ch,
                            "ctxMenuTree_ClipboardCopyAll_Click()",
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                        return;
                    }
                    // Past a channel's end a blank cell is written so later channels keep their
                    // column positions.
                    if (k < nData.Data.Length)
                        strB.AppendFormat("{0}\t{1}",
                            timeData[k].ToString(),
                            nData.Data[k].ToString());
                    else strB.Append("\t");
                }
                strB.AppendLine();
            }
            Clipboard.SetText(strB.ToString());
            System.Windows.Forms.Cursor.Current = Cursors.Default;
        }

        /// Paste Clipboard data to end of selected file, or open new 
        private void ctxMenuTree_ClipboardPasteData_Click(object sender, EventArgs e)
        {
            treeViewAdd(treeViewUNodeName("Clipboard"), false);
        }
        #endregion

        #region Active Tab Changed Events
        /// Mouse-up can change tabs when right-clicked the button appearance must follow
        public void tabControl_MouseUp(object sender, MouseEventArgs e)
        {
            if (tabControl.SelectedTab == null)
            {
                return;
            }
            // A right-click first selects the tab under the pointer so the context menu acts on
            // that tab and not the one that was active before.
            if (e.Button == MouseButtons.Right) // select the right clicked tab for context
            {
                // Loop through and look at the tab rectangle
                for (int i = 0; i <= tabControl.TabCount - 1; i++)
                {
                    Rectangle r = tabControl.GetTabRect(i);
                    if (r.Contains(e.Location))
                    {
                        tabControl.SelectTab(tabControl.TabPages[i]);
                        break;
                    }
                }
                TabPage pg = tabControl.SelectedTab;
                bool isChart = pg.Controls[0] is Chart;
                ctxMenuTab_SaveGraphAs.Enabled = ctxMenuTab_PrintGraph.Enabled = isChart;
                btnTabSave.Enabled = btnTabPrint.Enabled = isChart;
                var ctl = pg.Controls[0];
                // The CofV item needs at least two series to compare.
                ctxMenuTab_CofV.Enabled = isChart && new CGraph((Chart)ctl).SeriesCount() > 1;
                ctxMenuTab_ZoomOut.Visible = isChart && new CGraph((Chart)ctl).IsZoomed();
                contextMenuTab.Show(tabControl, e.X, e.Y);
            }
            else
            {
                TabPage pg = tabControl.SelectedTab;
                // buttons must be the same state as its tab chart/table context
                bool isChart = pg.Controls[0] is Chart;
                btnTabSave.Enabled = btnTabPrint.Enabled = isChart;
            }
        }
        #endregion
    }
}
