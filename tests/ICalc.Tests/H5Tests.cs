/*
 * Tests that channels saved to HDF5 through CH5 open again with the same metadata and values, that
 * a partial unfiltered read from the saved file returns the channel's tail, and that files lacking
 * a test description or date still save. Each test writes into the temp folder and deletes the
 * file at the end; SaveDtsAsH5AndReopen loads the DTS sample, checks every channel, saves them and
 * loads the result as a second file in the tree.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    public class H5Tests
    {
        // Opens the DTS sample, saves all its channels as H5 the way File > Save Channel As > H5
        // does, and opens the saved file again.
        private static TreeNode[] SaveDtsAsH5AndReopen(Form1 f, string h5, out TreeNode[] dts)
        {
            var file = (TreeNode)TestApp.Call(f, "treeViewAdd", TestApp.Data("dts_headers.csv"), false);
            TestApp.Call(f, "treeViewChkAll", true);
            Assert.True(new CH5().SaveChannelsH5(h5, f.GetChkNodes()));
            dts = ByChannel(file);
            return ByChannel((TreeNode)TestApp.Call(f, "treeViewAdd", h5, false));
        }

        /// <summary>
        /// Orders a file node's channel nodes by their ch number, so the DTS and H5 arrays line up
        /// index by index whatever order the tree shows.
        /// </summary>
        private static TreeNode[] ByChannel(TreeNode file)
        {
            return file.Nodes.Cast<TreeNode>().OrderBy(n => ((CFileData.CChData)n.Tag).ch).ToArray();
        }

        [Fact]
        public void SavedH5OpensWithSameChannelsAndValues()
        {
            string h5 = Path.Combine(Path.GetTempPath(), "icalc_h5_save.h5");
            using (var f = new Form1())
            {
                var h5Nodes = SaveDtsAsH5AndReopen(f, h5, out TreeNode[] dts);
                Assert.Equal(3, h5Nodes.Length);
                var ch = (CFileData.CChData)h5Nodes[2].Tag;
                Assert.Equal("Crew 11 NECK Upper FZ (003)", ch.Descr);
                Assert.Equal("N", ch.Unit);
                Assert.Equal(10000, ch.SampleRate);
                Assert.Equal(((CFileData.CChData)dts[2].Tag).t1, ch.t1, 6);
                for (int i = 0; i < 3; i++)
                {
                    double sf = Convert.ToDouble(((CFileData.CChData)dts[i].Tag).ScaleFactor);
                    double[] want = CFileData.ChData(dts[i]), got = CFileData.ChData(h5Nodes[i]);
                    Assert.Equal(want.Length, got.Length);
                    // A saved value may differ from its source by at most half a ScaleFactor step
                    // plus 1e-9 for rounding; with a scale factor of 0.01 a difference of 0.005
                    // passes and 0.006 fails.
                    Assert.All(want.Zip(got, (w, g) => Math.Abs(w - g)), d => Assert.True(d <= sf / 2 + 1e-9));
                }
            }
            File.Delete(h5);
        }

        [Fact]
        public void UnfilteredReadFromAnOffsetGivesTheTail()
        {
            string h5 = Path.Combine(Path.GetTempPath(), "icalc_h5_offset.h5");
            using (var f = new Form1())
            {
                var node = SaveDtsAsH5AndReopen(f, h5, out TreeNode[] dts)[2];
                double[] all = CFileData.ChData(node);
                // The buffer is three samples shorter than the channel, and the result must equal
                // the channel's values from index 3 on.
                double[] tail = CFileData.GetUNfiltered(60, h5, 3, new double[all.Length - 3], 3, true);
                Assert.Equal(all.Skip(3), tail);
            }
            File.Delete(h5);
        }

        [Fact]
        public void ChannelsWithoutTestDescriptionOrDateSaveAsH5()
        {
            string h5 = Path.Combine(Path.GetTempPath(), "icalc_h5_nodesc.h5");
            using (var f = new Form1())
            {
                foreach (string name in new[] { "dts_nodesc.csv", "exp_early.csv" })
                {
                    var file = (TreeNode)TestApp.Call(f, "treeViewAdd", TestApp.Data(name), false);
                    // Only the just-loaded file's channels are checked, so each save writes that
                    // file alone to the same H5 path.
                    foreach (TreeNode other in TestApp.Field<TreeView>(f, "treeView").Nodes)
                        foreach (TreeNode n in other.Nodes) n.Checked = other == file;
                    Assert.True(new CH5().SaveChannelsH5(h5, f.GetChkNodes()));
                }
            }
            File.Delete(h5);
        }
    }
}
