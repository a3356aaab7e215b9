/*
 * Checks CFunctions through Form1's Functions and Filter menus: FFT on a power-of-two channel, the
 * naming of an integral of a force, the peak search at a rising window end and a CFC filter that
 * diverges. OpenHead builds each synthetic file from the header of a real DTS head file, so the
 * reader sees a known layout with new samples. Data is compared before and after each operation on
 * a cloned copy, since the channel's array is read again afterwards.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    public class FunctionTests
    {
        /// <summary>
        /// Writes a DTS file of three head channels at 2000 Hz with n samples of f(i) each, opens it
        /// and checks its first channel only.
        /// </summary>
        private static TreeNode OpenHead(Form1 f, string name, int n, Func<int, double> fn)
        {
            string path = Path.Combine(Path.GetTempPath(), name);
            // The first 23 lines of the head file are its header; the generated samples follow.
            var lines = File.ReadAllLines(TestApp.Data("dts_head3.csv")).Take(23).ToList();
            for (int i = 0; i < n; i++)
            {
                string v = fn(i).ToString(CultureInfo.InvariantCulture);
                // Time starts four samples before zero at 2000 Hz, so i = 0 gives -0.0020 and i =
                // 4 gives 0.0000; the three channels share each value.
                lines.Add(string.Format(CultureInfo.InvariantCulture, "{0:0.0000},{1},{1},{1}", (i - 4) / 2000.0, v));
            }
            File.WriteAllLines(path, lines);
            TreeNode file = (TreeNode)TestApp.Call(f, "treeViewAdd", path, false);
            file.Nodes[0].Checked = true;
            return file.Nodes[0];
        }

        [Fact]
        public void FFTOfAPowerOfTwoLongChannelLeavesItsData()
        {
            using (Form1 f = new Form1())
            {
                // Sixteen samples of 0, 1, 2, 3 repeating, a power-of-two length.
                TreeNode node = OpenHead(f, "fft_16pts.csv", 16, i => i % 4);
                TestApp.Call(f, "tbnGraph_Click", null, EventArgs.Empty);
                double[] before = (double[])CFileData.ChData(node).Clone();
                TestApp.Call(f, "mnuFunctions_FFT_Click", null, EventArgs.Empty);
                // The FFT must leave the channel's own samples exactly as they were.
                Assert.Equal(before, CFileData.ChData(node));
            }
        }

        [Fact]
        public void IntegralOfAForceAfterAnAccelerationIsAPlainIntegral()
        {
            using (Form1 f = new Form1())
            {
                TreeNode file = (TreeNode)TestApp.Call(f, "treeViewAdd", TestApp.Data("dts_headers.csv"), false);
                foreach (TreeNode n in file.Nodes) n.Checked = true;
                // All channels are integrated; the last channel whose description ends in Upper
                // Neck Force Z is the force's integral, so its unit must be the integral sign
                // before N.
                TestApp.Call(f, "mnuFunctions_Integral_Click", new ToolStripMenuItem("Integral"), EventArgs.Empty);
                CFileData.CChData ch = CFileData.FData.Select(d => d.Channel[0]).Last(c => c.Descr.EndsWith("Upper Neck Force Z"));
                Assert.Equal("∫N", ch.Unit);
                Assert.StartsWith("Integral:", ch.Descr);
            }
        }

        [Fact]
        public void NextPeakOfDataRisingToTheWindowEndIsTheEnd()
        {
            double[] data = { 0, 0, 1, 2, 3, 4, 5, 6, 7, 8 };
            // The data keeps rising to the last index, so the next peak after index 1 is index 9,
            // the end of the window.
            Assert.Equal(9, new CFunctions().IndexAtNextPeak(data, 1));
        }

        [Fact]
        public void FilterThatBlowsUpKeepsTheRawData()
        {
            using (Form1 f = new Form1())
            {
                // CFC 600 at 2000 Hz puts the corner past the Nyquist frequency, so the
                // recursion grows without bound.
                TreeNode node = OpenHead(f, "filter_1000pts.csv", 1000, i => Math.Sin(i / 10.0));
                // Auto filter is turned off so only the explicit CFC 600 call acts on the data.
                TestApp.Field<ToolStripMenuItem>(f, "mnuSettings_AutoFilter").Checked = false;
                double[] before = (double[])CFileData.ChData(node).Clone();
                // Any modal form that comes up is answered by its OK button.
                using (TestApp.OnDialog<Form>(d => d.Controls.OfType<Button>().Single(b => b.Text == "OK").PerformClick()))
                {
                    TestApp.Call(f, "mnuFilter_CFC_Click", new ToolStripMenuItem("CFC 600"), EventArgs.Empty);
                }
                // The channel must still hold the samples copied before the filter ran.
                Assert.Equal(before, ((CFileData.CChData)node.Tag).Data);
            }
        }
    }
}
