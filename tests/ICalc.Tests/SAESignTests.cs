/*
 * Reads the sae_sign CSV samples and checks their channel names, units, times and sample rate, and
 * that the channel count is right when the file has no test date.
 */
using System.Linq;
using System.Windows.Forms;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    public class SAESignTests
    {
        [Fact]
        public void OpensThreeChannelsWithNamesUnitsAndTimesInMs()
        {
            using (var f = new Form1())
            {
                // With the tree tagged "Descriptions", node text shows each channel's description,
                // which is what the name assertion compares.
                TestApp.Field<TreeView>(f, "treeView").Tag = "Descriptions";
                var file = (TreeNode)TestApp.Call(f, "treeViewAdd", TestApp.Data("sae_sign.csv"), false);
                var nodes = file.Nodes.Cast<TreeNode>().OrderBy(n => ((CFileData.CChData)n.Tag).ch).ToList();
                Assert.Equal(new[] { "Head Accel X", "Chest Accel X", "Upper Neck Force Z" }, nodes.Select(n => n.Text));
                Assert.Equal(new[] { "g", "g", "N" }, nodes.Select(n => ((CFileData.CChData)n.Tag).Unit));
                var ch = (CFileData.CChData)nodes[2].Tag;
                Assert.Equal(-0.2, ch.t0, 6);
                Assert.Equal(0.7, ch.t1, 6);
                Assert.Equal(10000, ch.SampleRate);
                Assert.Equal(-840.0, CFileData.ChData(nodes[2]).Last());
            }
        }

        [Fact]
        public void ChannelCountComesFromDataWithoutTestDate()
        {
            Assert.True(new CFileData().ReadFile(TestApp.Data("sae_sign_nodate.csv")));
            // The newest entry in FData is taken as the file just read.
            Assert.Equal(new[] { "Head Accel X", "Chest Accel X" }, CFileData.FData.Last().Channel.Select(c => c.Descr));
        }
    }
}
