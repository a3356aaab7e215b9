using System;
using System.Linq;
using System.Windows.Forms;
using StringSpace;

namespace ICalc
{
    /// <summary>
    /// Reorders the channel nodes inside each file node in place. The sorts are stable, so sorts
    /// run one after another combine, the last one giving the major order.
    /// </summary>
    public class CSort
    {
        // ISO locations head to tibia; other locations follow, by code
        private static readonly string[] _locations = { "HEAD", "FACE", "NECK", "CESP", "SHLD", "CLAV", "THSP", "CHST", "ABDO", "LUSP", "PELV", "ILAC", "ACTB", "FEAC", "FEMR", "KNEE", "TIBI" };
        private static readonly string[] _levels = { "LE", "RI", "UP", "LO" };
        private static readonly string[] _axes = { "X", "Y", "Z" };

        public TreeView AnatomicSort(TreeView treeView)
        {
            // Location, levels, ATD and sensor type before the axis, so the X, Y, Z of one
            // location end up next to each other
            return Sort(treeView, n =>
            {
                string iso = ((CFileData.CChData)n.Tag).ISOcode;
                return Rank(_locations, iso.Substring(2, 4)) + Rank(_levels, iso.Substring(6, 2))
                    + Rank(_levels, iso.Substring(8, 2)) + iso.Substring(10, 4) + Rank(_axes, iso.Substring(14, 1));
            });
        }

        public TreeView SortByISO(TreeView treeView, int start, int length)
        {
            return Sort(treeView, n => ((CFileData.CChData)n.Tag).ISOcode.Substring(start, length));
        }

        // first is 1-based
        public TreeView SortByWords(TreeView treeView, int first, int n)
        {
            return Sort(treeView, node => node.Text.SubstringAt(first - 1, n));
        }

        // Position in the list, then the code itself; codes not in the list go last
        private static string Rank(string[] order, string code)
        {
            int i = Array.IndexOf(order, code);
            return (i < 0 ? order.Length : i).ToString("D2") + code;
        }

        private static TreeView Sort(TreeView treeView, Func<TreeNode, string> key)
        {
            treeView.BeginUpdate();
            foreach (TreeNode file in treeView.Nodes)
            {
                // OrderBy is stable. Nodes are moved one at a time, so the file node stays expanded.
                TreeNode[] sorted = file.Nodes.Cast<TreeNode>().OrderBy(key, StringComparer.OrdinalIgnoreCase).ToArray();
                for (int i = 0; i < sorted.Length; i++)
                {
                    if (sorted[i].Index != i)
                    {
                        sorted[i].Remove();
                        file.Nodes.Insert(i, sorted[i]);
                    }
                }
            }
            treeView.EndUpdate();
            return treeView;
        }
    }
}
