/*
 * Checks Form1's Graph over several channels at once: an IARV limit line read from a temporary
 * .icalc file, HIC(15) over two head triples and over one triple sharing a serial number, and Nij
 * over time for two neck groups. OpenTwice loads a file and a renamed copy, so two groups of the
 * same channels stand side by side, and Charts collects the chart on each tab. CloseDialogs closes
 * every modal form it finds each 100 ms and records its title, so a test can run past error boxes
 * and still assert that none came up.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    /// <summary>
    /// Form1's Graph over several channels: limit lines from IARV.icalc, HIC triples and Nij groups.
    /// </summary>
    public class GraphTests
    {
        /// <summary>Opens the file, and a copy of it under another name, with all channels checked.</summary>
        private static void OpenTwice(Form1 f, string name)
        {
            // The copy gets a prefixed name, so its node and series names differ from the
            // original's.
            string copy = Path.Combine(Path.GetTempPath(), "graph_copy_" + name);
            File.Copy(TestApp.Data(name), copy, true);
            foreach (string path in new[] { TestApp.Data(name), copy })
                foreach (TreeNode n in ((TreeNode)TestApp.Call(f, "treeViewAdd", path, false)).Nodes) n.Checked = true;
        }

        private static IEnumerable<Chart> Charts(Form1 f)
        {
            // Reads the public tabControl field and skips tabs whose first control is not a chart,
            // such as the IARV table.
            return f.tabControl.TabPages.Cast<TabPage>().Select(t => t.Controls[0]).OfType<Chart>();
        }

        /// <summary>Closes any modal dialog, such as an error box, and keeps its text.</summary>
        private static Timer CloseDialogs(List<string> seen)
        {
            var t = new Timer { Interval = 100 };
            t.Tick += (s, e) =>
            {
                // ToList takes a snapshot first, since closing a form changes
                // Application.OpenForms while it is walked.
                foreach (Form dlg in Application.OpenForms.Cast<Form>().Where(d => d.Modal).ToList())
                {
                    seen.Add(dlg.Text);
                    dlg.Close();
                }
            };
            t.Start();
            return t;
        }

        [Fact]
        public void LimitWithAnUnpairedLastValueStepsToItAtTheLastTime()
        {
            string iarv = Path.Combine(Path.GetTempPath(), "graph_odd.icalc");
            // A one-entry menu whose line carries dt0, a value 30 paired with 0.3, and a last
            // value 20 with no time.
            File.WriteAllText(iarv, "<menu=Odd>\n\nOdd 00HEAD0000H3AC00 dt0 30 0.3 20\n");
            var seen = new List<string>();
            using (var f = new Form1())
            using (CloseDialogs(seen))
            {
                f.Show();
                // The temporary file rebuilds the IARV menu, and Set selects its Odd entry for the
                // graph.
                Assert.True(new CIARVbtn().BuildIARVMenu(iarv, TestApp.Field<ToolStripSplitButton>(f, "tbnIARV")));
                CIARVbtn.Set("Odd");
                TreeNode file = (TreeNode)TestApp.Call(f, "treeViewAdd", TestApp.Data("dts_headers.csv"), false);
                file.Nodes[0].Checked = true;
                TestApp.Call(f, "tbnGraph_Click", null, EventArgs.Empty);
                Series limit = Charts(f).SelectMany(c => c.Series).Single(s => s.Name.StartsWith("IARV Odd"));
                // The line holds 30 at 0.3, drops to the unpaired 20 at that same time and runs on
                // to 0.7; X is rounded to six places before comparing.
                Assert.Equal(new[] { 0.3, 0.3, 0.7 }, limit.Points.Select(p => Math.Round(p.XValue, 6)));
                Assert.Equal(new[] { 30.0, 20, 20 }, limit.Points.Select(p => p.YValues[0]));
            }
            // No modal box may have come up while graphing.
            Assert.Empty(seen);
        }

        [Fact]
        public void HICOfTwoTriplesNamesEachFromItsOwnChannels()
        {
            using (var f = new Form1())
            {
                OpenTwice(f, "dts_head3.csv");
                // Graph is public and called directly with the HIC(15) name.
                f.Graph("HIC(15)");
                Series second = Charts(f).SelectMany(c => c.Series).Where(s => s.Name.StartsWith("|R|:")).ElementAt(1);
                // The second resultant must carry the copy's name, not the first file's.
                Assert.StartsWith("|R|:graph_copy_dts_head3.csv", second.Name);
                Assert.DoesNotContain("|R|:dts_head3.csv", second.Name);
            }
        }

        [Fact]
        public void HIC15OfATriaxWithOneSerialNumberNamesEachChannelWithIt()
        {
            string path = Path.Combine(Path.GetTempPath(), "graph_one_sn.csv");
            // Rewriting SN012 and SN013 to SN011 gives all three head channels one serial number.
            File.WriteAllLines(path, File.ReadAllLines(TestApp.Data("dts_head3.csv")).Select(l => l.Replace("SN012", "SN011").Replace("SN013", "SN011")));
            using (var f = new Form1())
            {
                f.Show();
                TestApp.Call(f, "treeViewAdd", path, false);
                TestApp.Call(f, "tbnHIC_HIC15_Click", null, EventArgs.Empty);
                var table = (DataGridView)f.tabControl.TabPages["IARV Table"].Controls[0];
                // The IARV table row must list each channel of the triple with that shared serial
                // number.
                Assert.Equal("11HEAD0000H3ACXA SN:SN011,  11HEAD0000H3ACYA SN:SN011,  11HEAD0000H3ACZA SN:SN011", table.Rows[0].Cells["Channel"].Value);
            }
        }

        [Fact]
        public void NijOverTimeOfTwoNeckGroupsGivesEachGroupItsForceAndMomentTabs()
        {
            using (var f = new Form1())
            {
                f.Show();
                // Auto filter is off, Nij over time is on, and FMVSS208 is the chosen standard.
                TestApp.Field<ToolStripMenuItem>(f, "mnuSettings_AutoFilter").Checked = false;
                TestApp.Field<ToolStripMenuItem>(f, "mnuSettings_Chart_NijsTime").Checked = true;
                CIARVbtn.Set("FMVSS208");
                OpenTwice(f, "graph_neck.csv");
                TestApp.Call(f, "tbnGraph_Click", null, EventArgs.Empty);
                List<Chart> nij = Charts(f).Where(c => c.Series.Any(s => s.Name == "Nt" || s.Name == "Nf")).ToList();
                // Two neck groups must give four charts holding Nt or Nf, and no chart may hold
                // both.
                Assert.Equal(4, nij.Count);
                Assert.All(nij, c => Assert.False(c.Series.Any(s => s.Name == "Nt") && c.Series.Any(s => s.Name == "Nf")));
            }
        }
    }
}
