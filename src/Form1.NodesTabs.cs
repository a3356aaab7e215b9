/*
 * Manages the form's channel tree and its tab pages. The tree has top-level nodes, each with child
 * nodes that carry a CFileData.CChData in their Tag. treeViewSort restores the children's numeric
 * order and then applies whichever sorts are checked in the settings menu. GetChkNodes gathers the
 * checked children for other actions. UpdateNodeInfo writes a changed property into the CChData
 * and into the matching labelled line of the node's multi-line tooltip, and GetNodeToolTipInfo
 * reads such a line back. The tab helpers insert table pages at the front or graph pages at the
 * end, and keep tab titles to at most 25 characters.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using StringSpace;

namespace ICalc
{
    public partial class Form1 : Form
    {
        /// <summary>
        /// With bReset, each file's children are first put back in order of their CChData.ch
        /// numbers, counting from 1. Then every checked sort runs in the fixed order anatomic, ISO,
        /// words, so a later sort acts on the result of an earlier one.
        /// </summary>
        private void treeViewSort(bool bReset = true)
        {
            if (bReset)
            {
                // Reset the sorting: in the forward order (this is not a comparison sort)
                treeView.BeginUpdate();
                foreach (TreeNode node1 in treeView.Nodes)
                {
                    // The outer loop over node2 serves only as a counter. For each value of c, the
                    // inner loop finds the child whose ch equals c and moves it to position c-1.
                    // For example, children with ch 3,1,2 end up as 1,2,3.
                    int c = 1; // Expected index of the next node
                    foreach (TreeNode node2 in node1.Nodes)
                    {
                        foreach (TreeNode node in node1.Nodes)
                        {
                            CFileData.CChData ch = (CFileData.CChData)node.Tag;
                            if (ch.ch == c)
                            {
                                node1.Nodes.Remove(node);
                                node1.Nodes.Insert(c - 1, node);
                                // Leave the inner loop right after the collection has been
                                // modified.
                                break;
                            }
                        }
                        ++c;
                    }
                }
                treeView.EndUpdate();
            }

            // Sort
            if (mnuSettings_SortAnatomically.Checked)
            {
                CSort sortClass = new CSort();
                // Each sort returns the tree view, and that result replaces treeView.
                treeView = sortClass.AnatomicSort(treeView);
            }
            if (mnuSettings_SortByISO1_2.Checked)
            {
                CSort sortClass = new CSort();
                treeView = sortClass.SortByISO(treeView, 0, 2);
            }
            if (mnuSettings_SortWord1.Checked)
            {
                CSort sortClass = new CSort();
                treeView = sortClass.SortByWords(treeView, 1, 1);
            }
        }

        // Returns all checked nodes
        public List<TreeNode> GetChkNodes()
        {
            // Shorthand for callers that do not need the file count. It also returns null and sets
            // the red status when nothing is checked.
            return GetChkNodes(out int _);
        }
        /// <summary>
        /// Only second-level nodes are examined. nfiles counts top-level nodes that have at least
        /// one checked child. For example, two files with checks under only one of them give nfiles
        /// = 1.
        /// </summary>
        public List<TreeNode> GetChkNodes(out int nfiles)
        {
            List<TreeNode> oNodes = new List<TreeNode>();

            nfiles = 0;
            bool newFile = false;
            foreach (TreeNode node1 in this.treeView.Nodes)
            {
                newFile = true;
                foreach (TreeNode node2 in node1.Nodes)
                {
                    if (node2.Checked)
                    {
                        oNodes.Add(node2);
                        if (newFile)
                        {
                            ++nfiles;
                            newFile = false;
                        }
                    }
                }
            }

            // Callers get null rather than an empty list, so they must check for null before using
            // the result.
            if (oNodes.Count == 0)
            {
                Status("No channels selected", Color.Red);
                return null;
            }
            
            return oNodes;
        }

        
        // Updates tree view node and it's data, options:
        // Data range, Data size, Time range, Sample rate, Unit, CFC, ATD, Descr, Zero, ISOcode
        public void UpdateNodeInfo(TreeNode node, string opt, string mod = "")
        {
            if (node == null) return;
            CFileData.CChData ch = (CFileData.CChData)node.Tag;
            switch (opt)
            {
                case "Data range":
                    if (ch.Data != null)
                    {
                        string sUnit = ch.Unit;
                        // 12 is the length of "\nData range:". A trailing newline is added to the
                        // unit only when more tooltip text follows the range, so the line break is
                        // kept when this is not the last line.
                        int i1 = node.ToolTipText.IndexOf("\nData range:") + 12;
                        if (node.ToolTipText.IndexOf('\n', i1) >= 0) sUnit += '\n';
                        node.ToolTipText = node.ToolTipText.ReplaceAt(
                            "\nData range:", "\n", string.Format(
                                "\nData range: {0:#,##0.000} to {1:#,##0.000} {2}",
                                ch.Data.Min(), ch.Data.Max(), sUnit));
                    }
                    break;
                case "Data size":
                    // A non-empty mod that is not numeric makes Convert.ToInt32 throw. An empty
                    // mod keeps the current DataLen and only redraws the line.
                    if (mod != "") ch.DataLen = Convert.ToInt32(mod);
                    node.ToolTipText = node.ToolTipText.ReplaceAt(
                        "\nData size: ", "\n", string.Format(
                            "\nData size: {0:N0}\n", ch.DataLen));
                    break;
                case "Time range":
                    string msec = mod;
                    // For this option mod is the time unit, and it defaults to "ms".
                    if (msec == "") msec = "ms";
                    node.ToolTipText = node.ToolTipText.ReplaceAt(
                        "\nTime range:", "\n", string.Format(
                            "\nTime range: {0:#,##0.0} to {1:#,##0.0} {2}\n", ch.t0, ch.t1, msec));
                    break;
                case "Sample rate":
                    if (mod != "") ch.SampleRate = Convert.ToInt32(mod);
                    node.ToolTipText = node.ToolTipText.ReplaceAt(
                        "\nSample rate:", "\n", string.Format(
                            "\nSample rate: {0:N0} Hz\n", ch.SampleRate));
                    break;
                case "Unit":
                    if (mod != "") ch.Unit = mod;
                    node.ToolTipText = node.ToolTipText.ReplaceAt(
                        "\nUnit:", "\n", string.Format(
                            "\nUnit: {0}\n", ch.Unit));
                    break;
                case "CFC":
                    // Unparseable or empty text gives CFC 0, but the tooltip shows mod exactly as
                    // given.
                    ch.CFC = mod.ToInt() ?? 0;
                    node.ToolTipText = node.ToolTipText.ReplaceAt(
                        "\nCFC: ", "\n", string.Format(
                            "\nCFC: {0}\n", mod));
                    break;
                case "ATD":
                    ch.ATD = mod;
                    node.ToolTipText = node.ToolTipText.ReplaceAt(
                        "\nATD: ", "\n", string.Format(
                            "\nATD: {0}\n", ch.ATD));
                    // The node's visible text follows the tree's display mode, which is stored in
                    // treeView.Tag.
                    if ((string)treeView.Tag == "ISO Codes") node.Text = ch.ISOcode;
                    break;
                case "Descr":
                    if (mod != "") ch.Descr = mod;
                    // An empty label targets the text before the first newline, so the description
                    // is the tooltip's first line.
                    node.ToolTipText = node.ToolTipText.ReplaceAt(
                        "", "\n", string.Format(
                            "{0}\n", ch.Descr));
                    if ((string)treeView.Tag == "Descriptions") node.Text = ch.Descr;
                    break;
                case "ISOcode":
                    if (mod != "")
                    {
                        string newISOcode = mod;
                        // A new code must be exactly 16 characters. Any other length returns
                        // without changing the channel or the tooltip.
                        if (newISOcode.Length == 16)
                        {
                            // When characters 10-11 differ, the ATD is rebuilt from the new code
                            // by a recursive call before the code itself is stored.
                            if (ch.ISOcode.Substring(10, 2) != newISOcode.Substring(10, 2))
                            {
                                UpdateNodeInfo(node, "ATD", CFileData.ATDtoStr(newISOcode, null));
                            }
                            ch.ISOcode = newISOcode;
                        }
                        else return;
                    }
                    // Using "\n" as the label targets the line right after the description.
                    node.ToolTipText = node.ToolTipText.ReplaceAt(
                        "\n", "\n", string.Format(
                            "\n{0}\n", ch.ISOcode));
                    if ((string)treeView.Tag == "ISO Codes") node.Text = ch.ISOcode;
                    break;
                case "Zero":
                    node.ToolTipText = node.ToolTipText.ReplaceAt(
                        "\nZero: ", "\n", string.Format(
                            "\nZero: {0}\n", mod));
                    // An empty mod clears the Zeroed flag.
                    ch.Zeroed = (mod != "");
                    break;
            }
        }


        /// <summary>
        /// Returns the whole line, from the label up to the next newline or the end of the tooltip.
        /// For example, opt "Unit" gives "Unit: g". The result is "" when the label is absent.
        /// </summary>
        public string GetNodeToolTipInfo(TreeNode node, string opt)
        {
            string s = "";
            int i1 = node.ToolTipText.IndexOf(opt + ':');
            if (i1 >= 0)
            {
                int i2 = node.ToolTipText.IndexOf('\n', i1);
                if (i2 < 0) i2 = node.ToolTipText.Length;
                s = node.ToolTipText.Substring(i1, i2 - i1);
            }

            return s;
        }


        /// <summary>
        /// Builds a key that is unused among top-level nodes by adding a suffix to the base name.
        /// For example, if "A" and "A_1" exist, the result is "A_2".
        /// </summary>
        public string treeViewUNodeName(string basename)
        {
            string name = basename;
            int i0 = 1;
            while (treeView.Nodes.ContainsKey(name))
            {
                name = string.Format("{0}_{1}", basename, i0.ToString());
                ++i0;
            }
            return name;
        }

        // Insert a new tab page with a IARV table, but don't fill
        public void NewIARVtab()
        {
            // Mono keeps the selected index on an insert in front, leaving the old page showing.
            if (tabControl.SelectedTab != null) tabControl.SelectedTab.Hide();
            // The chart page is created here, but only the table at index 0 is built. The chart
            // page stays empty.
            tabControl.TabPages.Insert(0, "IARV Table", "IARV Table");
            tabControl.TabPages.Insert(1, "IARV Chart", "IARV Chart");
            CIARVTable ta = new CIARVTable(tabControl.TabPages[0]);
            tabControl.SelectedTab = tabControl.TabPages[0];
        }

        // The main tab with the Corridor table
        public void NewCorrTab()
        {
            if (tabControl.SelectedTab != null) tabControl.SelectedTab.Hide();
            tabControl.TabPages.Insert(0, "Corridor Table", "Corridor Table");
            CCorrTable ta = new CCorrTable(tabControl.TabPages[0]);
            tabControl.SelectedTab = tabControl.TabPages[0]; // Must re-select, otherwise some texts will not be drawn
        }


        public CGraph NewGraphTab(string sName)
        {
            // Graph pages are appended at the end, unlike table pages, which are inserted at the
            // front.
            TabPage tab = new TabPage();
            tabControl.TabPages.Add(tab);
            if (sName != "")
            {
                int i1;
                // Title trimming keeps the text after " | ", cuts at the first comma and adds
                // "...", then limits the title to 25 characters. For example, "Run 5 | Head accel,
                // chest" becomes "Head accel...".
                if ((i1 = sName.IndexOf(" | ")) >= 0)
                {
                    sName = sName.Substring(i1 + 3);
                }
                if ((i1 = sName.IndexOf(',')) >= 0)
                {
                    sName = sName.Substring(0, i1) + "...";
                }
                if (sName.Length > 25) sName = sName.Remove(22).TrimEnd(' ', '.') + "...";
                tab.Text = sName;
            }
            return new CGraph(tab);
        }


        /// <summary>
        /// A colon in sNewText makes the part up to and including it the prefix, which overrides
        /// sPre. An empty title takes the new text. Otherwise "..." is appended once to show that
        /// there are more entries.
        /// </summary>
        public void AddTabText(TabPage tab, string sNewText, string sPre = "")
        {
            if (tab == null) return;
            string sText = tab.Text;
            int i1 = sNewText.IndexOf(':');
            if (i1 >= 0)
            {
                sPre = sNewText.Substring(0, i1 + 1);
                sNewText = sNewText.Substring(i1 + 1);
            }

            if (sText == "")
            {
                sText = sNewText;
            }
            else if (!(sText.Contains(sNewText) || sText.Contains("...")))
            {
                sText += "...";
            }

            if (sPre != "" && !sText.Contains(sPre))
            {
                // Text up to the first colon is replaced by the prefix. When there is no colon,
                // IndexOf gives -1 and the whole title is kept. For example, an empty tab with "X:
                // speed" ends up as "X: speed".
                sText = sText.Substring(sText.IndexOf(":") + 1).Insert(0, sPre);
            }

            // Titles longer than 25 characters keep their first 22, lose any trailing spaces and
            // dots, and then get "...".
            if (sText.Length > 25) sText = sText.Remove(22).TrimEnd(' ', '.') + "...";
            tab.Text = sText;
        }
    }
}
