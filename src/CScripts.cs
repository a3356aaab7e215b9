/*
 * Runs batch graphing scripts over a list of channel tree nodes, each of whose Tag must hold a
 * CFileData.CChData. Each script unchecks every node, then checks one node or a small group at a
 * time and calls Form1.Graph to draw what is checked. A cancellable progress dialog is updated as
 * it goes. FullReport and HILReport clear the IARV standard with SetIARVsOff and bring it back
 * with RestoreIARVs, sharing the _iarv_std field, so their first pass draws plain channels. Every
 * path out rechecks all nodes and refreshes the form's buttons, and GroupCompare groups channels
 * whose ISO codes agree under a user-edited pattern checked by MatchISO.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using Cursor = System.Windows.Forms.Cursor;

using StringSpace;
using static StringSpace.CStr;


namespace ICalc
{
    class CScripts
    {
        /// <summary>
        /// Holds the standard saved by SetIARVsOff for RestoreIARVs. It is assigned only when a
        /// non-empty standard is in effect and is never cleared here.
        /// </summary>
        string _iarv_std = "";

        /// <summary>
        /// Options are combined with bitwise OR and each script tests single bits. For example,
        /// Velocity | Displacement (3) asks for both derived graphs on acceleration channels.
        /// </summary>
        [Flags]
        public enum ScriptAttributes
        {
            None = 0,
            Velocity = 1,
            Displacement = 2,
            IARVsOnly = 4,
            NoIARVs = 8
        }

        /// <summary>
        /// Clears the active standard only when one is set, so a run that starts with no standard
        /// leaves CIARVbtn untouched.
        /// </summary>
        void SetIARVsOff()
        {
            if (CIARVbtn.Standard() != "")
            {
                _iarv_std = CIARVbtn.Standard();
                CIARVbtn.Set("");
            }
        }

        /// <summary>
        /// Reapplies the saved standard. An empty saved value means nothing was saved, so no call
        /// is made.
        /// </summary>
        void RestoreIARVs()
        {
            if (_iarv_std != "")
                CIARVbtn.Set(_iarv_std);
        }

        /// <summary>
        /// Runs up to two passes over chkNodes. Unless IARVsOnly is set, each channel is graphed
        /// alone with the standard cleared, plus velocity and displacement for acceleration
        /// channels when requested. Then, if a standard is active and NoIARVs is not set, channels
        /// are graphed again, grouped by IARV type. A Cancel or a false return from Graph stops the
        /// run at once through Exit.
        /// </summary>
        public void FullReport(Form1 f1, List<TreeNode> chkNodes, ScriptAttributes attr)
        {
            f1.Status("Running script", Color.ForestGreen);
            Cursor.Current = Cursors.WaitCursor;
            var msgDlg = new CMsgDlg().ShowProgress(f1, "Running Full Report script...", "Script", "Cancel");

            // Start with nothing checked so that each Graph call sees only the nodes this script
            // checks.
            foreach (var node in chkNodes)
                node.Checked = false;

            bool getV = (attr & ScriptAttributes.Velocity) == ScriptAttributes.Velocity;
            bool getD = (attr & ScriptAttributes.Displacement) == ScriptAttributes.Displacement;

            // Pass one runs unless the IARVsOnly bit is set.
            if ((attr & ScriptAttributes.IARVsOnly) != ScriptAttributes.IARVsOnly)
            {
                SetIARVsOff();

                int i = 0;
                foreach (var node in chkNodes)
                {
                    // Progress is the fraction of nodes reached, counted before the node is
                    // graphed: the 3rd of 12 nodes reports 0.25. A Cancel result ends the run with
                    // the standard restored.
                    if (msgDlg.Result((double)(++i) / chkNodes.Count) == "Cancel")
                    {
                        RestoreIARVs();
                        Exit();
                        return;
                    }
                    node.Checked = true;
                    // A false return from Graph is treated as a stop. The standard is restored
                    // here because this Exit does not restore it.
                    if (!f1.Graph())
                    {
                        RestoreIARVs();
                        Exit();
                        return;
                    }

                    CFileData.CChData ch = (CFileData.CChData)node.Tag;
                    // Velocity ("v") and displacement ("d") graphs are requested only for
                    // acceleration channels.
                    if (CFileData.IsAccCh(ch.ISOcode))
                    {
                        if (getV && !f1.Graph("v"))
                        {
                            RestoreIARVs();
                            Exit();
                            return;
                        }
                        if (getD && !f1.Graph("d"))
                        {
                            RestoreIARVs();
                            Exit();
                            return;
                        }
                    }

                    // Uncheck before moving on so that the next Graph draws only the next node.
                    node.Checked = false;
                }

                // Restore before pass two, which reads CIARVbtn.Standard() to decide whether to
                // run.
                RestoreIARVs();
            }

            // Pass two skips channels whose IARV is null and collects the rest into per-type
            // batches. A batch is graphed together once it is full: 3 for |R|, HIC, Nij, |Clip|
            // and |BCor|, 2 for RBCor and RTCor, and 6 for MCBCor. Channels of any other type are
            // graphed one at a time.
            if (CIARVbtn.Standard() != "" && (attr & ScriptAttributes.NoIARVs) != ScriptAttributes.NoIARVs)
            {
                var HICnodes = new List<TreeNode>();
                var niNodes = new List<TreeNode>();
                var remNodes = new List<TreeNode>();
                var clipNodes = new List<TreeNode>();
                var rbcNodes = new List<TreeNode>();
                var rtcNodes = new List<TreeNode>();
                var bcorNodes = new List<TreeNode>();
                var mcbcorNodes = new List<TreeNode>();
                // Only the progress label depends on this. A standard name containing Corridor is
                // shown as Corridors.
                string iarvs = CIARVbtn.Standard().Contains("Corridor") ? "Corridors" : "IARVs";
                msgDlg.SetLabelText("Running " + iarvs + " Only script...");

                int j = 0;
                foreach (var node in chkNodes)
                {
                    // The same progress fraction as pass one, with the count restarted at zero.
                    if (msgDlg.Result((double)(++j) / chkNodes.Count) == "Cancel")
                    {
                        Exit();
                        return;
                    }

                    CFileData.CChData data = (CFileData.CChData)node.Tag;
                    if (data.IARV == null)
                        continue;

                    // The else-if chain is tested in this order and the first matching type wins,
                    // so reordering the tests can move a channel into a different batch.
                    if (CIARV.IsIARVtype(data.IARV, "|R|"))
                    {
                        remNodes.Add(node);
                        if (remNodes.Count == 3)
                        {
                            foreach (var n in remNodes) n.Checked = true;
                            if (!f1.Graph())
                            {
                                Exit();
                                return;
                            }
                            foreach (var n in remNodes) n.Checked = false;
                            remNodes.Clear();
                        }
                    }
                    else if (CIARV.IsIARVtype(data.IARV, "HIC"))
                    {
                        // Example: three HIC channels in a row fill the batch on the third, are
                        // drawn together, and the list is then cleared for the next three.
                        HICnodes.Add(node);
                        if (HICnodes.Count == 3)
                        {
                            foreach (var n in HICnodes) n.Checked = true;
                            // HIC and Nij batches pass a name to Graph, while the other batches
                            // use the plain overload.
                            if (!f1.Graph("HIC"))
                            {
                                Exit();
                                return;
                            }
                            foreach (var n in HICnodes) n.Checked = false;
                            HICnodes.Clear();
                        }
                    }
                    else if (CIARV.IsIARVtype(data.IARV, "Nij"))
                    {
                        // An Nij channel with more than one IARV entry is also graphed alone
                        // before it joins its batch of three.
                        if (data.IARV.Count > 1)
                        {
                            node.Checked = true;
                            if (!f1.Graph())
                            {
                                Exit();
                                return;
                            }
                            node.Checked = false;
                        }

                        niNodes.Add(node);
                        if (niNodes.Count == 3)
                        {
                            foreach (var n in niNodes) n.Checked = true;
                            if (!f1.Graph("Nij"))
                            {
                                Exit();
                                return;
                            }
                            foreach (var n in niNodes) n.Checked = false;
                            niNodes.Clear();
                        }
                    }
                    else if (CIARV.IsIARVtype(data.IARV, "|Clip|"))
                    {
                        clipNodes.Add(node);
                        if (clipNodes.Count == 3)
                        {
                            foreach (var n in clipNodes) n.Checked = true;
                            if (!f1.Graph())
                            {
                                Exit();
                                return;
                            }
                            foreach (var n in clipNodes) n.Checked = false;
                            clipNodes.Clear();
                        }
                    }
                    else if (CIARV.IsIARVtype(data.IARV, "RBCor"))
                    {
                        rbcNodes.Add(node);
                        if (rbcNodes.Count == 2)
                        {
                            foreach (var n in rbcNodes) n.Checked = true;
                            if (!f1.Graph())
                            {
                                Exit();
                                return;
                            }
                            foreach (var n in rbcNodes) n.Checked = false;
                            rbcNodes.Clear();
                        }
                    }
                    else if (CIARV.IsIARVtype(data.IARV, "RTCor"))
                    {
                        rtcNodes.Add(node);
                        if (rtcNodes.Count == 2)
                        {
                            foreach (var n in rtcNodes) n.Checked = true;
                            if (!f1.Graph())
                            {
                                Exit();
                                return;
                            }
                            foreach (var n in rtcNodes) n.Checked = false;
                            rtcNodes.Clear();
                        }
                    }
                    else if (CIARV.IsIARVtype(data.IARV, "|BCor|"))
                    {
                        bcorNodes.Add(node);
                        if (bcorNodes.Count == 3)
                        {
                            foreach (var n in bcorNodes) n.Checked = true;
                            if (!f1.Graph())
                            {
                                Exit();
                                return;
                            }
                            foreach (var n in bcorNodes) n.Checked = false;
                            bcorNodes.Clear();
                        }
                    }
                    else if (CIARV.IsIARVtype(data.IARV, "MCBCor"))
                    {
                        mcbcorNodes.Add(node);
                        if (mcbcorNodes.Count == 6)
                        {
                            foreach (var n in mcbcorNodes) n.Checked = true;
                            if (!f1.Graph())
                            {
                                Exit();
                                return;
                            }
                            foreach (var n in mcbcorNodes) n.Checked = false;
                            mcbcorNodes.Clear();
                        }
                    }
                    else
                    {
                        // Any type not tested above is graphed alone.
                        node.Checked = true;
                        if (!f1.Graph())
                        {
                            Exit();
                            return;
                        }
                        node.Checked = false;
                    }
                }
            }

            // Reached only when every enabled pass has run to the end.
            f1.Status("Script completed");
            Exit();

            // Shared by every way out. It resets the cursor, closes the progress dialog, rechecks
            // all nodes so the tree looks as it did before the run, and lets Form1 refresh its
            // button states. It does not touch the IARV standard.
            void Exit()
            {
                Cursor.Current = Cursors.Default;
                msgDlg.Close();

                foreach (var node in chkNodes)
                    node.Checked = true;
                f1.btnState();
            }
        }

        /// <summary>
        /// Graphs each head acceleration channel alone with the standard cleared, along with its
        /// velocity when Velocity is set. A channel counts as head acceleration when
        /// CFileData.ISOSubCode for ANATSEN returns HEADAC. Displacement and the other bits are not
        /// read. The three HIC graphs are then drawn over all nodes.
        /// </summary>
        public void HILReport(Form1 f1, List<TreeNode> chkNodes, ScriptAttributes attr)
        {
            f1.Status("Running script", Color.ForestGreen);
            Cursor.Current = Cursors.WaitCursor;
            var msgDlg = new CMsgDlg().ShowProgress(f1, "Running HIL Report script...", "Script", "Cancel");

            foreach (var node in chkNodes)
                node.Checked = false;

            bool getV = (attr & ScriptAttributes.Velocity) == ScriptAttributes.Velocity;

            SetIARVsOff();
            int i = 0;
            foreach (var node in chkNodes)
            {
                // Progress counts every node, including those skipped for not being head channels.
                if (msgDlg.Result((double)(++i) / chkNodes.Count) == "Cancel")
                {
                    RestoreIARVs();
                    Exit();
                    return;
                }

                var data = (CFileData.CChData)node.Tag;
                if (CFileData.ISOSubCode("ANATSEN", data.ISOcode) != "HEADAC")
                    continue;

                node.Checked = true;
                // The failure paths need no separate RestoreIARVs call because this Exit restores
                // the standard itself.
                if (!f1.Graph())
                {
                    Exit();
                    return;
                }
                if (getV && !f1.Graph("v"))
                {
                    Exit();
                    return;
                }
                node.Checked = false;
            }

            // These run before Exit restores the standard, so the standard is still cleared while
            // they are drawn. They take the checked channels, or every channel when none is.
            foreach (var node in chkNodes)
                node.Checked = true;
            f1.Graph3Nodes("HIC(15)");
            f1.Graph3Nodes("HIC(36)");
            f1.Graph3Nodes("HIC(d)");

            f1.Status("Script completed");
            Exit();

            // Unlike FullReport's Exit, this one also restores the standard, so every path out of
            // HILReport restores it.
            void Exit()
            {
                Cursor.Current = Cursors.Default;
                msgDlg.Close();
                RestoreIARVs();

                foreach (var node in chkNodes)
                    node.Checked = true;
                f1.btnState();
            }
        }
        /// <summary>
        /// Default match pattern, kept static so the pattern the user last entered is offered on
        /// the next Group Compare run. Its '?' positions are 2 to 7 and 12 to 14.
        /// </summary>
        static string _GCompISOPattern = "  ??????    ??? ";

        /// <summary>
        /// Returns a key shared by two 16-character ISO codes under a 16-character pattern, or null
        /// when any length differs or the codes disagree. A space in the pattern ignores that
        /// position. A '?' copies that position from each code into its own key, and the two keys
        /// must end up equal. Any other character must appear at that position in both codes and is
        /// copied into the key.
        /// </summary>
        string MatchISO(string ISOcode1, string ISOcode2, string patterncode)
        {
            if (patterncode.Count() != 16 || ISOcode1.Count() != 16 || ISOcode2.Count() != 16)
                return null;

            // When CIARV.EqAnatISO gives different characters for index 2 to 7, the code is
            // rewritten with them. Codes that EqAnatISO maps to the same characters then compare
            // equal there.
            string tmpISO = CIARV.EqAnatISO(ISOcode1);
            if (ISOcode1.Substring(2, 6) != tmpISO)
                ISOcode1 = ISOcode1.ReplaceAt(2, tmpISO);

            tmpISO = CIARV.EqAnatISO(ISOcode2);
            if (ISOcode2.Substring(2, 6) != tmpISO)
                ISOcode2 = ISOcode2.ReplaceAt(2, tmpISO);

            string match1 = "";
            string match2 = "";
            for (int i = 0; i < 16; i++)
            {
                if (patterncode[i] == '?')
                {
                    match1 += ISOcode1[i];
                    match2 += ISOcode2[i];
                }

                else if (patterncode[i] == ' ')
                    continue;

                else
                {
                    if (ISOcode1[i] == patterncode[i])
                        match1 += patterncode[i];
                    else
                        return null;
                    if (ISOcode2[i] == patterncode[i])
                        match2 += patterncode[i];
                    else
                        return null;
                }
            }

            // With the default pattern, the key is the 6 characters at 2 to 7 plus the 3 at 12 to
            // 14, 9 in all. Codes differing only at a blank position give the same key, while a
            // difference at index 13 makes the keys differ and returns null.
            if (match1 != match2)
                return null;

            return match1;
        }

        /// <summary>
        /// Takes each node in order and checks it together with every later node that matches it
        /// under the pattern and whose key has not been graphed yet. It draws that group and
        /// records the key so a later member of the group does not start it again. Nodes with no
        /// partner are not graphed.
        /// </summary>
        public void GroupCompare(Form1 f1, List<TreeNode> chkNodes, ScriptAttributes attr)
        {
            string result = new CDlgISO().ShowDialog("ISO Match Pattern", _GCompISOPattern, 
                "Enter characters to match, '?' = match similar, blank = match any");
            // A null result means the dialog was dismissed. The script does not run and the stored
            // pattern is kept.
            if (result == null)
                return;
            _GCompISOPattern = result;

            f1.Status("Running script", Color.ForestGreen);
            Cursor.Current = Cursors.WaitCursor;
            var msgDlg = new CMsgDlg().ShowProgress(f1, "Running Group Compare script...", "Script", "Cancel");

            bool wasCanceled = false;
            bool groupFound = false;

            bool getV = (attr & ScriptAttributes.Velocity) == ScriptAttributes.Velocity;
            bool getD = (attr & ScriptAttributes.Displacement) == ScriptAttributes.Displacement;

            foreach (var node in chkNodes)
                node.Checked = false;

            int j = 0;
            var matchlist = new List<string>();

            for (int i = 0; i < chkNodes.Count; i++)
            {
                chkNodes[i].Checked = true;
                // j always equals i + 1, the number of nodes reached, and is used only for the
                // progress fraction.
                j++;

                var data1 = (CFileData.CChData)chkNodes[i].Tag;
                string match1 = "";
                string match2 = "";
                groupFound = false;
                int endj = i;

                for (int k = i + 1; k < chkNodes.Count; k++)
                {
                    var data2 = (CFileData.CChData)chkNodes[k].Tag;
                    // MatchISO builds the key from data1's characters, so every match found for
                    // node i yields the same key, and match1 keeps it for matchlist.
                    match2 = MatchISO(data1.ISOcode, data2.ISOcode, _GCompISOPattern);
                    // A key already in matchlist means that group was drawn from an earlier node,
                    // so this later node is left out.
                    if (match2 != null && !matchlist.Contains(match2))
                    {
                        chkNodes[k].Checked = true;
                        endj = k;
                        groupFound = true;
                        match1 = match2;
                    }
                }

                // Progress and the cancel check happen only when a group is found, so a run of
                // unmatched nodes shows no progress.
                if (groupFound)
                {
                    if (msgDlg.Result((double)j / chkNodes.Count) == "Cancel")
                    {
                        wasCanceled = true;
                        break;
                    }

                    // A false return from Graph is reported the same way as Cancel.
                    if (!f1.Graph())
                    {
                        wasCanceled = true;
                        break;
                    }
                    // The v and d graphs follow data1, the first node of the group.
                    if (CFileData.IsAccCh(data1.ISOcode))
                    {
                        if (getV && !f1.Graph("v"))
                        {
                            wasCanceled = true;
                            break;
                        }
                        if (getD && !f1.Graph("d"))
                        {
                            wasCanceled = true;
                            break;
                        }
                    }

                    // Example: nodes A, B and C, where A and C share key K. At i = 0, A and C are
                    // checked and graphed and K is stored. At i = 2, C has no later nodes, so it
                    // gets no second graph.
                    matchlist.Add(match1);
                }

                // Unchecks from i to the last matched node. Nodes in between that did not match
                // were never checked, so this clears only the group.
                for (int k = i; k <= endj; k++)
                    chkNodes[k].Checked = false;
            }

            // The same cleanup as the other scripts' Exit functions, followed by a cancelled or
            // completed status.
            Cursor.Current = Cursors.Default;
            msgDlg.Close();

            foreach (var node in chkNodes)
                node.Checked = true;
            f1.btnState();

            if (wasCanceled)
                f1.Status("Script cancelled", Color.Red);
            else
                f1.Status("Script completed");
        }
    }
}
