/*
 * Checks the order channel nodes take when a file is added under the default sort, and after
 * switching to word sort. Open and Channels are helpers that return the added file node and its
 * channel numbers in display order.
 */
using System.Linq;
using System.Windows.Forms;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    public class SortTests
    {
        private static TreeNode Open(Form1 f, string file)
        {
            return (TreeNode)TestApp.Call(f, "treeViewAdd", TestApp.Data(file), false);
        }

        private static int[] Channels(TreeNode file)
        {
            return file.Nodes.Cast<TreeNode>().Select(n => ((CFileData.CChData)n.Tag).ch).ToArray();
        }

        [Fact]
        public void DefaultSortsListHeadNeckChest()
        {
            using (var f = new Form1())
            {
                TreeNode file = Open(f, "dts_headers.csv");
                // Characters 2 to 5 of the ISO code hold the body region, as HEAD does in
                // 00HEAD000000ACX0.
                Assert.Equal(new[] { "HEAD", "NECK", "CHST" }, file.Nodes.Cast<TreeNode>().Select(n => ((CFileData.CChData)n.Tag).ISOcode.Substring(2, 4)));
            }
        }

        [Fact]
        public void AnatomicThenISOKeepsAxesAndSidesTogetherPerOccupant()
        {
            using (var f = new Form1())
            {
                // 11: head X Y Z, neck upper, lower, femur left, right; then 13: head, chest
                Assert.Equal(new[] { 5, 9, 3, 8, 7, 4, 2, 6, 1 }, Channels(Open(f, "sort_mixed.csv")));
            }
        }

        [Fact]
        public void WordSortIgnoresCaseAndKeepsChecks()
        {
            using (var f = new Form1())
            {
                TestApp.Field<TreeView>(f, "treeView").Tag = "Descriptions";
                TreeNode file = Open(f, "sort_mixed.csv");
                file.Nodes.Cast<TreeNode>().First(n => n.Text == "Head Y").Checked = true;
                // Anatomic and ISO sorting are turned off and word sorting is turned on; the
                // checked Head Y node must then sit at index 6, so checks move with their nodes.
                TestApp.Call(f, "mnuSettings_SortAnatomically_Click", false, null);
                TestApp.Call(f, "mnuSettings_SortByISO1_2_Click", false, null);
                TestApp.Call(f, "mnuSettings_SortByWord1_Click", true, null);
                Assert.Equal(new[] { 1, 2, 4, 3, 5, 6, 9, 7, 8 }, Channels(file));
                Assert.True(file.Nodes[6].Checked);
            }
        }
    }
}
