/*
 * Regression tests for separate features: HIC, velocity and relative velocity graphs, metric
 * conversion, several CSV and TSV readers, CSV save round trips, FFT and Butterworth filters,
 * clipboard copy and the HIL report script. Most tests drive a Form1 through its handlers with
 * sample files and then check the resulting tree nodes, chart series or tab pages.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    public class SlipTests
    {
        [Fact]
        public void HIC15OfConstant60gFor20msAt10kHzIs418()
        {
            using (new Form1())
            {
                // 201 samples taken 0.1 ms apart span 0 to 20 ms. For a constant 60 g, the best 15
                // ms window gives 0.015 s × 60^2.5 ≈ 0.015 × 27886 ≈ 418.3.
                double[] t = Enumerable.Range(0, 201).Select(i => i / 10.0).ToArray();
                double[] g = Enumerable.Repeat(60.0, 201).ToArray();
                CIARV.HICVars hic = CIARV.HIC(g, t, 15);
                Assert.InRange(hic.maxHIC, 417.0, 419.0);
                Assert.Equal(60, hic.max_abar);
            }
        }

        [Fact]
        public void VelocityWithBaselineShiftIntegratesEveryChannel()
        {
            using (Form1 f = new Form1())
            {
                // Only channels in g are checked, so only those are integrated.
                foreach (TreeNode n in TestApp.Open(f, "dts_headers.csv").Nodes) n.Checked = ((CFileData.CChData)n.Tag).Unit == "g";
                TestApp.Field<ToolStripMenuItem>(f, "mnuSettings_BaselineShift").Checked = true;
                TestApp.Call(f, "tbnVelocity_Click", TestApp.Field<ToolStripSplitButton>(f, "tbnVelocity"), EventArgs.Empty);
                Chart chart = (Chart)f.tabControl.TabPages[0].Controls[0];
                // Each integrated channel adds one series whose name starts with v_b:, so the two
                // checked g channels must give two.
                Assert.Equal(2, chart.Series.Count(s => s.Name.StartsWith("v_b:")));
            }
        }

        [Fact]
        public void ConvertToMetricConvertsAnUngraphedLbfChannel()
        {
            using (Form1 f = new Form1())
            {
                // The lbf channel is never graphed, so the conversion must reach channels in the
                // tree directly.
                TreeNode node = TestApp.Open(f, "dts_lbf.csv").Nodes.Cast<TreeNode>().Single(n => ((CFileData.CChData)n.Tag).Unit == "lbf");
                TestApp.Call(f, "mnuFunctions_ConvertToMetric_Click", null, EventArgs.Empty);
                CFileData.CChData ch = (CFileData.CChData)node.Tag;
                Assert.Equal("N", ch.Unit);
                // Index 1 held -5 lbf, which at 4.4482216152605 N per lbf becomes about -22.241 N
                // and is compared to 9 decimals.
                Assert.Equal(-5.0 * 4.4482216152605, ch.Data[1], 9);
            }
        }

        [Fact]
        public void TestDateBlocksTakeEachDescriptionFromItsColumn()
        {
            CFileData fd = TestApp.Read("testdate_descr7.csv");
            Assert.Equal(new[] { "Head Accel X", "Chest Accel X", "Upper Neck Force Z" }, fd.Channel.Select(c => c.Descr));
        }

        [Fact]
        public void MGADecimalCsvGetsCodesAndUnitsFromItsHeader()
        {
            CFileData fd = TestApp.Read("mga_decimal.csv");
            Assert.Equal(new[] { "g", "g", "N" }, fd.Channel.Select(c => c.Unit));
            Assert.Equal(new[] { "00HEAD000000ACX0", "00CHST000000ACX0", "00NECKUP0000FOZ0" }, fd.Channel.Select(c => c.ISOcode));
        }

        [Fact]
        public void DTSChannelsSavedAsCsvReadBackTheSame()
        {
            using (Form1 f = new Form1())
            {
                TreeNode file = TestApp.Open(f, "dts_headers.csv");
                string path = Path.Combine(Path.GetTempPath(), "slip_roundtrip.csv");
                Assert.True(new CFileData().SaveChannelsCSV(path, f.GetChkNodes()));
                TreeNode back = (TreeNode)TestApp.Call(f, "treeViewAdd", path, false);
                foreach (TreeNode n in file.Nodes)
                {
                    // Read-back channels are matched by ISO code rather than by position, so a
                    // different order in the saved file does not matter.
                    TreeNode rd = back.Nodes.Cast<TreeNode>().Single(r => ((CFileData.CChData)r.Tag).ISOcode == ((CFileData.CChData)n.Tag).ISOcode);
                    Assert.Equal(CFileData.ChData(n), CFileData.ChData(rd));
                }
            }
        }
            [Fact]
        public void FFTFilterKeepsAConstantSignal()
        {
            double[] data = new CFFT().FFTFilter(Enumerable.Repeat(5.0, 1000).ToArray(), 10000, 180);
            // A constant 5 at a 10000 sample rate must come through unchanged to within ±0.1.
            Assert.All(data, d => Assert.InRange(d, 4.9, 5.1));
        }

        [Fact]
        public void ButterworthFiltersTheLastSample()
        {
            // Alternating 4 and 2 at a 10000 rate is a 5000 Hz tone with a mean of 3; after
            // low-pass filtering in place, the last sample must settle near that mean.
            double[] data = Enumerable.Range(0, 1000).Select(i => i % 2 == 0 ? 4.0 : 2.0).ToArray();
            CFilter.Butterworth(data, 10000, 60);
            Assert.InRange(data.Last(), 2.9, 3.1);
        }

        [Fact]
        public void RelativeVelocityNamesBothChannels()
        {
            using (Form1 f = new Form1())
            {
                TreeNode[] g = TestApp.Open(f, "dts_headers.csv").Nodes.Cast<TreeNode>().Where(n => ((CFileData.CChData)n.Tag).Unit == "g").ToArray();
                // Only the two g channels are checked, and the series name lists them in tree
                // order.
                foreach (TreeNode n in g[0].Parent.Nodes) n.Checked = g.Contains(n);
                TestApp.Call(f, "tbnVel_RelVel_Click", null, EventArgs.Empty);
                Chart chart = (Chart)f.tabControl.TabPages[0].Controls[0];
                Assert.Equal("vR:" + g[0].Text + " - " + g[1].Text, chart.Series[0].Name);
            }
        }

        [Fact]
        public void TsvChannelTimesAreInMs()
        {
            CFileData.CChData ch = TestApp.Read("dts_tab.tsv").Channel[0];
            Assert.Equal(-0.2, ch.t0, 9);
            Assert.Equal(0.7, ch.t1, 9);
        }

        [Fact]
        public void TrcChannelsSaveAsDtsCsvWithDateAndTime()
        {
            using (Form1 f = new Form1())
            {
                TestApp.Open(f, "trc.txt");
                string path = Path.Combine(Path.GetTempPath(), "slip_trc.csv");
                Assert.True(new CFileData().SaveChannelsCSV_DTS(path, f.GetChkNodes()));
                string[] lines = File.ReadAllLines(path);
                // The second and third lines of the saved CSV must carry the TRC file's date in
                // year-month-day form and its time.
                Assert.StartsWith("Test Date,2021-03-04,", lines[1]);
                Assert.StartsWith("Test Time,10:11:12,", lines[2]);
            }
        }

        [Fact]
        public void CopyDataKeepsColumnsPastAShortChannel()
        {
            using (Form1 f = new Form1())
            {
                // A copy holding only the first 28 lines of the sample gives a shorter head
                // channel; the two head channels are then copied side by side.
                File.WriteAllLines(TestApp.Data("dts_short.csv"), File.ReadAllLines(TestApp.Data("dts_headers.csv")).Take(28));
                TreeNode[] heads = { TestApp.Open(f, "dts_short.csv").Nodes[0], TestApp.Open(f, "dts_headers.csv").Nodes[0] };
                foreach (TreeNode file in TestApp.Field<TreeView>(f, "treeView").Nodes)
                    foreach (TreeNode n in file.Nodes) n.Checked = heads.Contains(n);
                TestApp.Call(f, "ctxMenuTree_ClipboardCopyData_Click", null, EventArgs.Empty);
                string[] rows = Clipboard.GetText().Split(new[] { Environment.NewLine }, StringSplitOptions.None);
                // Row 6 of the clipboard text has an empty first column, so it starts with a tab
                // followed by the longer channel's value at index 6.
                Assert.Equal("\t" + CFileData.ChData(heads[1])[6], rows[6]);
            }
        }
            [Fact]
        public void HILReportTakesHICOfTheCheckedFileOnly()
        {
            using (Form1 f = new Form1())
            {
                TestApp.Open(f, "dts_head3.csv");
                TreeNode file = TestApp.Open(f, "report_head.csv");
                // The first opened file's channels are unchecked, so exactly one HIC(15) tab must
                // come from report_head.
                foreach (TreeNode n in TestApp.Field<TreeView>(f, "treeView").Nodes[0].Nodes) n.Checked = false;
                TestApp.Call(f, "mnuScripts_Click", new ToolStripMenuItem("HIL Report Script"), EventArgs.Empty);
                Assert.Single(f.tabControl.TabPages.Cast<TabPage>(), t => t.Text.StartsWith("HIC(15)"));
            }
        }
    }
}
