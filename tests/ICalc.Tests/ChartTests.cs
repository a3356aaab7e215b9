/*
 * Drives Form1, and the CGraph held in each chart's Tag, through reflection and checks the graphs
 * they build: curves, titles and legend from checked channels, the HIC(15) resultant with its box,
 * right-click delete, Graph Add naming, drag zoom and zoom out, PNG export and switching the X
 * axis between log and linear. GraphChecked opens a file, checks chosen channels, presses Graph
 * and hands back the chart on the selected tab, which later steps reach again through
 * SelectedChart. Mouse raises the chart's protected mouse handlers directly, so no real input or
 * focus is needed. Each test shows the form before any chart is hit-tested or rendered.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using ICalc;
using Xunit;

namespace ICalc.Tests
{
    /// <summary>
    /// Graph tabs as Form1's Graph, Graph Add, HIC(15), tab buttons and the chart's mouse handling
    /// make them.
    /// </summary>
    public class ChartTests
    {
        /// <summary>
        /// Unlike TestApp.Open, only the listed channel indices are checked, so the graph holds
        /// just those curves.
        /// </summary>
        private static Chart GraphChecked(Form1 f, string file, params int[] channels)
        {
            TreeNode fn = (TreeNode)TestApp.Call(f, "treeViewAdd", TestApp.Data(file), false);
            foreach (int i in channels) fn.Nodes[i].Checked = true;
            TestApp.Call(f, "tbnGraph_Click", null, EventArgs.Empty);
            // DoEvents runs the queued window messages before the chart is handed back.
            Application.DoEvents();
            return SelectedChart(f);
        }

        /// <summary>
        /// The cast throws if the selected tab's first control is anything other than a chart, so
        /// call this only after a graph tab was made.
        /// </summary>
        private static Chart SelectedChart(Form1 f)
        {
            return (Chart)TestApp.Field<TabControl>(f, "tabControl").SelectedTab.Controls[0];
        }

        /// <summary>
        /// The name must be a protected Control method taking one MouseEventArgs, such as
        /// OnMouseDown; the event carries one click at the given point with no wheel delta.
        /// </summary>
        private static void Mouse(Chart chart, string on, MouseButtons button, Point at)
        {
            typeof(Control).GetMethod(on, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(chart, new object[] { new MouseEventArgs(button, 1, at.X, at.Y, 0) });
        }

        /// <summary>First pixel of the colour down the middle of the chart's image: a curve there, clear
        /// of the min/max labels and legend lines.</summary>
        private static Point MidPixel(Chart chart, Color colr)
        {
            // Renders the chart to a bitmap in memory, so the search does not depend on what the
            // screen shows.
            using (var ms = new MemoryStream())
            {
                chart.SaveImage(ms, ChartImageFormat.Bmp);
                // Scans the middle column from the top and stops at the first exact ARGB match.
                using (var bmp = new Bitmap(ms))
                    for (int y = 0; y < bmp.Height; y++)
                        if (bmp.GetPixel(bmp.Width / 2, y).ToArgb() == colr.ToArgb()) return new Point(bmp.Width / 2, y);
            }
            // Point.Empty means no pixel of that colour lies in the middle column.
            return Point.Empty;
        }

        /// <summary>
        /// Graphing channels 0 and 2 of the sorted header file must give two ten-point curves, the
        /// file's title, time and acceleration axis titles, and a legend that hit testing can find.
        /// </summary>
        [Fact]
        public void GraphTwoChannelsGivesTabWithBothCurvesTitlesAndLegend()
        {
            using (var f = new Form1())
            {
                f.Show();
                // sorted: head X, neck Z, chest X
                Chart chart = GraphChecked(f, "dts_headers.csv", 0, 2);
                // Only series shown in the legend count as curves; indices 0 and 2 pick head X and
                // chest X from the sorted order.
                var curves = chart.Series.Where(s => s.IsVisibleInLegend).ToList();
                Assert.Equal(new[] { "11HEAD0000H3ACXA", "11CHST0000H3ACXC" }, curves.Select(s => s.Name));
                Assert.All(curves, s => Assert.Equal(10, s.Points.Count));
                Assert.Equal("T123, Sled test", chart.Titles[0].Text);
                Assert.Equal("Time (ms)", chart.ChartAreas[0].AxisX.Title);
                Assert.Equal("Acceleration (g)", chart.ChartAreas[0].AxisY.Title);
                // A point ten pixels below the top centre must hit the title.
                Assert.Equal(ChartElementType.Title, chart.HitTest(chart.Width / 2, 10).ChartElementType);
                // Near the bottom edge, 30 pixels right of centre, the hit must resolve to the
                // second curve, which pins where the legend lays out its entries.
                Assert.Equal(curves[1], chart.HitTest(chart.Width / 2 + 30, chart.Height - 10).Series);
            }
        }

        [Fact]
        public void HIC15OnHeadXYZGraphsResultantWithHICBox()
        {
            using (var f = new Form1())
            {
                f.Show();
                TestApp.Call(f, "treeViewAdd", TestApp.Data("dts_head3.csv"), false);
                // The button is pressed with no channel checked, so the result rests on the loaded
                // head triple alone.
                TestApp.Call(f, "tbnHIC_HIC15_Click", null, EventArgs.Empty);
                Chart chart = SelectedChart(f);
                Series r = chart.Series.Single(s => s.IsVisibleInLegend);
                Assert.StartsWith("|R|:", r.Name);
                // The box series is found by its name, which starts with the HIC(15) value text;
                // that same name must also appear as a text annotation.
                Series box = chart.Series.Single(s => s.Name.StartsWith("HIC(15) = "));
                Assert.Equal(5, box.Points.Count);
                Assert.Equal(Color.Red, box.Color);
                Assert.Contains(chart.Annotations.OfType<TextAnnotation>(), a => a.Text == box.Name);
            }
        }

        [Fact]
        public void RightClickOnCurveOffersSeriesMenuWhoseDeleteRemovesIt()
        {
            using (var f = new Form1())
            {
                f.Show();
                Chart chart = GraphChecked(f, "dts_headers.csv", 0, 2);
                // Blue is taken as the first curve's colour, and the middle column finds a pixel
                // on it.
                Point on = MidPixel(chart, Color.Blue);
                HitTestResult hit = chart.HitTest(on.X, on.Y);
                Assert.Equal(ChartElementType.DataPoint, hit.ChartElementType);
                Assert.Equal("11HEAD0000H3ACXA", hit.Series.Name);
                // Object must be the very point that PointIndex names in the hit series.
                Assert.Same(hit.Series.Points[hit.PointIndex], hit.Object);

                // A right mouse-up over the curve stores the hit element in the CGraph, which the
                // menu handler then acts on.
                Mouse(chart, "OnMouseUp", MouseButtons.Right, on);
                var cg = (CGraph)chart.Tag;
                // The stored element's Tag carries the series name.
                Assert.Equal("11HEAD0000H3ACXA", TestApp.Field<ChartElement>(cg, "mouseUpHitObj").Tag);
                // Only the item's text is supplied, so the choice of action rests on that text.
                TestApp.Call(cg, "chartElement_Click", new ToolStripMenuItem("Delete Series"), EventArgs.Empty);
                Assert.Equal(new[] { "11CHST0000H3ACXC" }, chart.Series.Where(s => s.IsVisibleInLegend).Select(s => s.Name));
            }
        }

        [Fact]
        public void GraphAddPutsChannelOntoOpenGraphUnderUniqueName()
        {
            using (var f = new Form1())
            {
                f.Show();
                Chart chart = GraphChecked(f, "dts_headers.csv", 0);
                // With a graph tab selected, Graph Add puts the checked channel onto that same
                // chart instead of a new tab.
                TestApp.Call(f, "tbnGraphAdd_Click", null, EventArgs.Empty);
                Assert.Same(chart, SelectedChart(f));
                // The same channel a second time gets .1 appended, keeping series names unique.
                Assert.Equal(new[] { "11HEAD0000H3ACXA", "11HEAD0000H3ACXA.1" }, chart.Series.Where(s => s.IsVisibleInLegend).Select(s => s.Name));
            }
        }

        [Fact]
        public void DragZoomsTimeAndZoomOutUndoesIt()
        {
            using (var f = new Form1())
            {
                f.Show();
                Chart chart = GraphChecked(f, "dts_headers.csv", 0);
                AxisScaleView view = chart.ChartAreas[0].AxisX.ScaleView;
                // The unzoomed range is kept to bound the zoomed view and to compare after zoom
                // out.
                double min = view.ViewMinimum, max = view.ViewMaximum;
                var from = new Point(chart.Width / 3, chart.Height / 2);
                var to = new Point(chart.Width / 2, chart.Height / 2);
                // Pressing at a third of the width, dragging to the centre and releasing selects a
                // time span to zoom to.
                Mouse(chart, "OnMouseDown", MouseButtons.Left, from);
                Mouse(chart, "OnMouseMove", MouseButtons.Left, to);
                Mouse(chart, "OnMouseUp", MouseButtons.Left, to);
                Assert.True(view.IsZoomed);
                // The zoomed view must lie inside the old range.
                Assert.InRange(view.ViewMinimum, min, view.ViewMaximum);
                Assert.InRange(view.ViewMaximum, view.ViewMinimum, max);

                // Zoom Out from the tab menu must clear the zoom and restore the old minimum.
                TestApp.Call(f, "ctxMenuTab_ZoomOut_Click", null, EventArgs.Empty);
                Assert.False(view.IsZoomed);
                Assert.Equal(min, view.ViewMinimum);
            }
        }

        [Fact]
        public void SaveGraphAsPngWritesTheDrawnGraph()
        {
            using (var f = new Form1())
            {
                f.Show();
                Chart chart = GraphChecked(f, "dts_headers.csv", 0, 2);
                string png = Path.Combine(Path.GetTempPath(), "icalc_graph.png");
                // SaveChartImage is called on the CGraph and must return true for the file it
                // writes.
                Assert.True((bool)TestApp.Call(chart.Tag, "SaveChartImage", png, ChartImageFormat.Png));
                using (var img = Image.FromFile(png))
                {
                    Assert.Equal(System.Drawing.Imaging.ImageFormat.Png, img.RawFormat);
                    // The image keeps the chart's pixel size.
                    Assert.Equal(chart.Size, img.Size);
                }
                // DarkRed is sought in a fresh render of the chart, taken as the second curve's
                // colour.
                Assert.NotEqual(Point.Empty, MidPixel(chart, Color.DarkRed));
                File.Delete(png);
            }
        }

        /// <summary>
        /// Runs an axis menu action by its item text, then renders the chart to memory so the axis
        /// limits are worked out before the test reads them.
        /// </summary>
        private static void AxisMenu(Chart chart, string item)
        {
            TestApp.Call(chart.Tag, "chartElement_Click", new ToolStripMenuItem(item), EventArgs.Empty);
            chart.SaveImage(new MemoryStream(), ChartImageFormat.Bmp);
        }

        [Fact]
        public void LogXAxisMovesACurveFromNegativeTimeAboveZero()
        {
            using (var f = new Form1())
            {
                f.Show();
                Chart chart = GraphChecked(f, "dts_headers.csv", 0);
                AxisMenu(chart, "Log X-Axis");
                // After Log X-Axis every point's X must sit at or above the axis minimum, so no
                // point with negative time falls off the axis.
                Assert.All(chart.Series.SelectMany(s => s.Points), p => Assert.True(p.XValue >= chart.ChartAreas[0].AxisX.Minimum));
            }
        }

        [Fact]
        public void LinearXAxisAfterLogShowsTheCurveBelowOne()
        {
            try
            {
                using (var f = new Form1())
                {
                    f.Show();
                    // The user time range is static, so the finally block turns it off and clears
                    // it for the tests that follow.
                    CTimeRange.UserTimeRange(0.1, 0.7);
                    Chart chart = GraphChecked(f, "dts_headers.csv", 0);
                    AxisMenu(chart, "Log X-Axis");
                    AxisMenu(chart, "Linear X-Axis");
                    // Back on a linear axis the minimum must be 0.1 or below, so the part of the
                    // curve under one stays visible.
                    Assert.InRange(chart.ChartAreas[0].AxisX.Minimum, double.MinValue, 0.1);
                }
            }
            finally
            {
                CTimeRange.UserModOff();
                CTimeRange.Clear();
            }
        }

        [Fact]
        public void ClickWithNoGraphTabDoesNothing()
        {
            using (var f = new Form1())
            {
                f.Show();
                TabControl tabs = TestApp.Field<TabControl>(f, "tabControl");
                // tabControl_MouseUp is public and called directly, with a left and then a right
                // click while no tab exists.
                f.tabControl_MouseUp(tabs, new MouseEventArgs(MouseButtons.Left, 1, 10, 10, 0));
                f.tabControl_MouseUp(tabs, new MouseEventArgs(MouseButtons.Right, 1, 10, 10, 0));
                // Neither click may open a tab.
                Assert.Equal(0, tabs.TabCount);
            }
        }
    }
}
