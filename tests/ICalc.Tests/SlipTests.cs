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
        private static TreeNode Open(Form1 f, string name)
        {
            TreeNode file = (TreeNode)TestApp.Call(f, "treeViewAdd", TestApp.Data(name), false);
            foreach (TreeNode ch in file.Nodes) ch.Checked = true;
            return file;
        }

        private static CFileData Read(string path)
        {
            Assert.True(new CFileData().ReadFile(path));
            return CFileData.FData.Last();
        }

        [Fact]
        public void HIC15OfConstant60gFor20msAt10kHzIs418()
        {
            using (new Form1())
            {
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
                foreach (TreeNode n in Open(f, "dts_headers.csv").Nodes) n.Checked = ((CFileData.CChData)n.Tag).Unit == "g";
                TestApp.Field<ToolStripMenuItem>(f, "mnuSettings_BaselineShift").Checked = true;
                TestApp.Call(f, "tbnVelocity_Click", TestApp.Field<ToolStripSplitButton>(f, "tbnVelocity"), EventArgs.Empty);
                Chart chart = (Chart)f.tabControl.TabPages[0].Controls[0];
                Assert.Equal(2, chart.Series.Count(s => s.Name.StartsWith("v_b:")));
            }
        }

        [Fact]
        public void ConvertToMetricConvertsAnUngraphedLbfChannel()
        {
            using (Form1 f = new Form1())
            {
                TreeNode node = Open(f, "dts_lbf.csv").Nodes.Cast<TreeNode>().Single(n => ((CFileData.CChData)n.Tag).Unit == "lbf");
                TestApp.Call(f, "mnuFunctions_ConvertToMetric_Click", null, EventArgs.Empty);
                CFileData.CChData ch = (CFileData.CChData)node.Tag;
                Assert.Equal("N", ch.Unit);
                Assert.Equal(-5.0 * 4.4482216152605, ch.Data[1], 9);
            }
        }

        [Fact]
        public void TestDateBlocksTakeEachDescriptionFromItsColumn()
        {
            CFileData fd = Read(TestApp.Data("testdate_descr7.csv"));
            Assert.Equal(new[] { "Head Accel X", "Chest Accel X", "Upper Neck Force Z" }, fd.Channel.Select(c => c.Descr));
        }

        [Fact]
        public void MGADecimalCsvGetsCodesAndUnitsFromItsHeader()
        {
            CFileData fd = Read(TestApp.Data("mga_decimal.csv"));
            Assert.Equal(new[] { "g", "g", "N" }, fd.Channel.Select(c => c.Unit));
            Assert.Equal(new[] { "00HEAD000000ACX0", "00CHST000000ACX0", "00NECKUP0000FOZ0" }, fd.Channel.Select(c => c.ISOcode));
        }

        [Fact]
        public void DTSChannelsSavedAsCsvReadBackTheSame()
        {
            using (Form1 f = new Form1())
            {
                TreeNode file = Open(f, "dts_headers.csv");
                string path = Path.Combine(Path.GetTempPath(), "slip_roundtrip.csv");
                Assert.True(new CFileData().SaveChannelsCSV(path, f.GetChkNodes()));
                TreeNode back = (TreeNode)TestApp.Call(f, "treeViewAdd", path, false);
                foreach (TreeNode n in file.Nodes)
                {
                    TreeNode rd = back.Nodes.Cast<TreeNode>().Single(r => ((CFileData.CChData)r.Tag).ISOcode == ((CFileData.CChData)n.Tag).ISOcode);
                    Assert.Equal(CFileData.ChData(n), CFileData.ChData(rd));
                }
            }
        }
    }
}
