using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ICalc;
using Xunit;
using Xunit.Abstractions;

namespace ICalc.Tests
{
    public class ChartTests
    {
        readonly ITestOutputHelper o;
        public ChartTests(ITestOutputHelper o) { this.o = o; }

        private static TreeNode Open(Form1 f, string file)
        {
            return (TreeNode)TestApp.Call(f, "treeViewAdd", TestApp.Data(file), false);
        }

        [Fact]
        public void Explore()
        {
            using (var f = new Form1())
            {
                f.Show();
                var file = Open(f, "dts_headers.csv");
                foreach (TreeNode n in file.Nodes) o.WriteLine(n.Text);
                file.Nodes[0].Checked = file.Nodes[2].Checked = true;
                TestApp.Call(f, "tbnGraph_Click", null, EventArgs.Empty);
                var tc = TestApp.Field<TabControl>(f, "tabControl");
                foreach (TabPage p in tc.TabPages) o.WriteLine("tab " + p.Text + " " + p.Controls[0].GetType() + " " + p.Controls[0].Size);
                var chart = (Chart)tc.SelectedTab.Controls[0];
                foreach (var s in chart.Series) o.WriteLine(s.Name + " " + s.Points.Count + " " + s.IsVisibleInLegend + " " + s.Color);
                foreach (var t in chart.Titles) o.WriteLine("title " + t.Text);
                o.WriteLine(chart.ChartAreas[0].AxisX.Title + " | " + chart.ChartAreas[0].AxisY.Title);
                chart.SaveImage("/tmp/chart_explore.png", ChartImageFormat.Png);
            }
        }
    }
}
