/*
 * Wraps a WinForms Chart so the application can plot line, range and bar series, label points with
 * movable annotations, and manage titles, axes and zoom. It can also save the chart as an image or
 * as CSV. The main constructor creates the chart inside a tab page and stores this object in
 * chart.Tag, which the chart-only constructor reads back. Most graph methods build x/y arrays and
 * pass them to the private GraphLineSeries and GraphRangeSeries, which add a series to the chart
 * and return null on failure. A right-click runs chart_MouseUp, which records the clicked element
 * in mouseUpHitObj and builds a menu whose item texts chartElement_Click later matches to act on
 * that element.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using System.Drawing;
using System.Windows.Forms.DataVisualization.Charting;
using Cursor = System.Windows.Forms.Cursor;

using StringSpace;

namespace ICalc
{
  /// <summary>Graph
  /// </summary>
  public class CGraph
  {
    /// <summary>
    /// The tab page holding the chart; chart_ToolTip checks its Name to hide the zoom hint on the
    /// tab named "IARV Chart".
    /// </summary>
    public TabPage Tab{get; private set;}
    /// <summary>the chart
    /// </summary>
    Chart chart;
    /// <summary>the chartArea
    /// </summary>
    ChartArea chArea;
    
    /// <summary>alternative graph constructor
    /// initialize series and chart points
    /// </summary>
    /// <param name="chart">initialized chart</param>
    public CGraph(Chart chart)
    {
      // chart.Tag must already hold the CGraph built by the other constructor, because Tab is
      // copied from it; a null Tag throws NullReferenceException. Only the first chart area is
      // wrapped, so all series and axis calls act on ChartAreas[0].
      this.chart = chart;
      chArea = chart.ChartAreas[0];
      Tab = ((CGraph)chart.Tag).Tab;
    }

    /// <summary>graph constructor
    /// initialize series and chart points
    /// </summary>
    public CGraph(TabPage Contr)
    {
      // Create new chart
      chart = new Chart();
      // The chart fills the tab page, and storing this object in Tag lets the chart-only
      // constructor recover it later.
      Contr.Controls.Add(chart);
      Tab = Contr;
      chart.Tag = this;
      chart.Dock = DockStyle.Fill;

      // Tooltips and right-click menus are driven by chart_ToolTip and chart_MouseUp below.
      chart.GetToolTipText += new EventHandler<ToolTipEventArgs>(chart_ToolTip);
      chart.MouseUp +=new MouseEventHandler(chart_MouseUp);

      Legend legend = chart.Legends.Add(null);
      legend.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Bottom;
      legend.IsTextAutoFit = true;
      // With the built-in palette off, series without an explicit color take colors from this
      // 16-entry list in order; GraphLineSeries also indexes into it to avoid repeating a color
      // already in use.
      chart.Palette = ChartColorPalette.None;
      chart.PaletteCustomColors = new Color[] {
        Color.Blue,
        Color.DarkRed,
        Color.Green,
        Color.DarkOrange,
        Color.Turquoise,
        Color.DarkViolet,
        Color.Teal,
        Color.OliveDrab,
        Color.YellowGreen,
        Color.DeepSkyBlue,
        Color.Crimson,
        Color.Magenta,
        Color.RoyalBlue,
        Color.Peru,
        Color.SteelBlue,
        Color.Chocolate
      };

      // Add new ChartArea to the chart
      chArea = chart.ChartAreas.Add(Contr.Text);

      // Allow user selection for Zoom
      Zoom(true);

      // Setup the X and Y axis
      chArea.AxisX.IntervalAutoMode = IntervalAutoMode.VariableCount;
      // X ticks vary in count with the data while Y keeps a fixed number of intervals; X labels
      // use "F0", so 0.25 shows as 0.
      chArea.AxisY.IntervalAutoMode = IntervalAutoMode.FixedCount;
      chArea.AxisX.LabelStyle.Format = "F0";
      chArea.AxisX.LabelStyle.IsEndLabelVisible = true;

      // Light gray grid lines, and 9-point label and title fonts that keep each font's family.
      chArea.AxisX.MajorGrid.LineColor = Color.FromArgb(200, 200, 200);
      chArea.AxisY.MajorGrid.LineColor = Color.FromArgb(200, 200, 200);
      chArea.AxisX.LabelStyle.Font = new Font(chArea.AxisX.LabelStyle.Font.Name, 9, FontStyle.Regular);
      chArea.AxisY.LabelStyle.Font = new Font(chArea.AxisY.LabelStyle.Font.Name, 9, FontStyle.Regular);
      chArea.AxisX.TitleFont = new Font(chArea.AxisX.TitleFont.Name, 9, FontStyle.Regular);
      chArea.AxisY.TitleFont = new Font(chArea.AxisY.TitleFont.Name, 9, FontStyle.Regular);

    }

    #region Axis and Zoom methods
    
    /// <summary>
    /// Turns click-drag zoom on or off for both axes together; the scroll step of 1 is set either
    /// way.
    /// </summary>
    public void Zoom(bool setting = true)
    {
      chArea.CursorX.IsUserSelectionEnabled = setting;
      chArea.AxisX.ScaleView.Zoomable = setting;
      chArea.AxisX.ScaleView.SmallScrollSize = 1;

      chArea.CursorY.IsUserSelectionEnabled = setting;
      chArea.AxisY.ScaleView.Zoomable = setting;
      chArea.AxisY.ScaleView.SmallScrollSize = 1;  
    }
    public bool IsZoomed() {
      return chArea.AxisX.ScaleView.IsZoomed || chArea.AxisY.ScaleView.IsZoomed; 
    }
    /// <summary>
    /// Each ScaleView.ZoomReset call undoes one zoom step, so the loop repeats until neither axis
    /// has a zoomed view left.
    /// </summary>
    public void ZoomReset() {
      while (IsZoomed()) {
        chArea.AxisX.ScaleView.ZoomReset();
        chArea.AxisY.ScaleView.ZoomReset();
      }
    }
   
    /// <summary>
    /// Counts only series shown in the legend. Range bands, IARV lines, boxes and bars are added
    /// hidden from it, so they count neither here nor in CofVarTitle or the CSV offer in SaveChart.
    /// </summary>
    public int SeriesCount() {
      int cnt = 0;
      foreach (var ser in chart.Series) {
        if (ser.IsVisibleInLegend) cnt++;
      }
      return cnt;
    }
    /// <summary>Determine a unique series name
    /// </summary>
    /// <param name="serName">series name</param>
    /// <returns>unique series name</returns>
    public string UniqueSeries(string serName)
    {
      // Keeps the part SubstringAt returns for "." and appends ".1", ".2" and so on until the
      // chart accepts the name as unique. An already unique name, or a missing chart, returns the
      // name unchanged; for example, "Ntf" clashing with an existing series yields a name ending
      // in ".1".
      if (chart != null) {
        int i = 1;
        while (!chart.Series.IsUniqueName(serName))
        {
          serName = serName.SubstringAt(".", false) + "." + i.ToString();
          i++;
        }
      }
      return (serName);
    }


    /// <summary>
    /// Gathers, once each, the text SubstringAt takes from each legend tooltip relative to " |".
    /// Series with an empty tooltip and null results are skipped, and the order follows the chart's
    /// series order.
    /// </summary>
    public List<string> SeriesFilenames() {
      List<string> lst = new List<string>();
      foreach (var ser in chart.Series) {
        if (ser.LegendToolTip != "") {
          string s = ser.LegendToolTip.SubstringAt(" |", true);
          if (s != null && !lst.Contains(s)) lst.Add(s);
        }
      }
      return lst;
    }

    #endregion

    #region Title, AxisTitles
    /// <summary>
    /// Returns one Y value per legend series, in series order: its peak when sign is positive and
    /// its lowest value otherwise. CofVarTitle feeds these arrays to CofVar.
    /// </summary>
    double[] SeriesMinMax(int sign)
    {
      var res = new List<double>();
      foreach (var ser in chart.Series)
      {
        if (ser.IsVisibleInLegend)
        {
          DataPoint p = sign > 0 ? ser.Points.FindMaxByValue() : ser.Points.FindMinByValue();
          res.Add(p.YValues[0]);
        }
      }

      return res.ToArray();
    }
    
    /// <summary>
    /// With two or more legend series, computes CFunctions.CofVar over the series minima and over
    /// the maxima. Both results are appended to the top title with one decimal each and a literal
    /// percent sign.
    /// </summary>
    public void CofVarTitle() {
      if (SeriesCount() > 1) {
        Title(String.Format("Coefficient of variation (min = {0:F1}%, max = {1:F1}%)",
         (new CFunctions()).CofVar(SeriesMinMax(-1)), (new CFunctions()).CofVar(SeriesMinMax(1))));
      }
    }
      
    /// <summary>
    /// Shorthand that uses black text and discards the returned title.
    /// </summary>
    public void Title(string title, System.Windows.Forms.DataVisualization.Charting.Docking position = Docking.Top)
    {
      Title(title, position, Color.Black);
    }
    /// <summary>Add or append to top title, remove default title
    /// </summary>
    /// <param name="title">title</param>
    public Title Title(string title, System.Windows.Forms.DataVisualization.Charting.Docking position, Color colr)
    {
      // Only one title per docking side is kept. An existing one gets the new text on a new line
      // unless it already contains it, and its whole color changes to colr; otherwise a new title
      // is added. For example, Title("A") then Title("B") gives one top title reading "A\nB".
      foreach (Title t in chart.Titles)
      {
        if (t.Docking == position)
        {
          if (!t.Text.Contains(title)) t.Text = t.Text + "\n" + title;
          t.ForeColor = colr;
          return t;
        }
      }

      Title ti = new Title(title, position);
      ti.ForeColor = colr;
      chart.Titles.Add(ti);
      return ti;
    }

    /// <summary>Update x axis title
    /// </summary>
    /// <param name="str">title</param>
    public void AxisXTitle(string str)
    {
      // Replaces the X axis title outright, unlike AxisYTitle, which appends.
      chArea.AxisX.Title = str;
    }

    /// <summary>Append to y axis title
    /// </summary>
    /// <param name="strunit">unit or text to add</param>
    public void AxisYTitle(string strunit)
    {
      // Known unit codes, matched without regard to case, become full labels, so "nm" gives
      // "Moment (Nm)"; any other text is used as given. The result is appended after ", " unless
      // the title already contains it: "N" then "g" gives "Load (N), Acceleration (g)", and
      // repeating "N" changes nothing.
      string str;
      switch (strunit.ToUpper())
      {
        case "N": str = "Load (N)"; break;
        case "NM": str = "Moment (Nm)"; break;
        case "G": str = "Acceleration (g)"; break;
        case "M/S": str = "Velocity (m/s)"; break;
        case "M": str = "Displacement (m)"; break;
        case "MV": str = "mV"; break;
        default: str = strunit; break;
      }

      if (chArea.AxisY.Title == "")
        chArea.AxisY.Title = str;
      else
      {
        if (!chArea.AxisY.Title.Contains(str)) chArea.AxisY.Title += ", " + str;
      }
    }
    /// <summary>
    /// Does nothing when the X axis is already logarithmic, so points are shifted at most once per
    /// switch. After a later switch back to linear they stay shifted, and a second switch leaves
    /// them alone because their first X is then 1.
    /// </summary>
    public void AxisXLog()
    {
      // A log axis needs positive values; each series whose first X is zero or negative is shifted
      // right so it starts at 1, the axis minimum.
      if (!chArea.AxisX.IsLogarithmic)
      {
        // Log - must be positive, shift lines as if "t=0" at x=1
        double minX = 0;
        for (int s = 0; s < chart.Series.Count(); s++)
        { // Check all data series
          var ser = chart.Series[s];
          if (ser.Points.Count != 0)
          {
            // The first point stands in for the series minimum, which holds when X values ascend.
            double x = ser.Points[0].XValue; // First point as minimum
            if (x <= 0)
            {
              foreach (var p in ser.Points)
              {
                // This adds 1 - x to the point's XValue; for example with first point x = -0.02, X
                // values from -0.02..0.5 become 1..1.52.
                p.XValue = p.XValue += 1 - x;
              }
            }
            // minX ends as the most negative x - 1, which is the negative of the largest shift
            // applied; a first X of -0.02 gives minX = -1.02.
            if (x <= 0 && x - 1 < minX) minX = x - 1;
          }
        }

        // The axis starts at 1, where log10 is 0, and the maximum grows by the largest shift so
        // the end of the shifted data stays in view. An automatic maximum is NaN, and NaN plus the
        // shift stays NaN, so it remains automatic.
        chArea.AxisX.Minimum = 1;
        if (minX != 0) chArea.AxisX.Maximum += -minX;
        chArea.AxisX.IsLogarithmic = true;
        chArea.AxisX.LogarithmBase = 10;
        // The suffix is added only once; the "Linear X-Axis" menu action strips the same text.
        if (!chArea.AxisX.Title.Contains("(Log scale)")) 
          chArea.AxisX.Title += " (Log scale)";
      }

    }
    /// <summary>
    /// A null argument leaves that limit unchanged. On a log X axis, a limit of zero or below
    /// throws, and the catch shows a message box and skips the remaining assignments, so
    /// AxisRange(0, ymax: 5) on a log axis sets neither. Y limits are applied without checks.
    /// </summary>
    public void AxisRange(double? xmin = null, double? xmax = null, double? ymin = null, double? ymax = null)
    {
      try
      {
        if (xmin != null)
        {
          if (!chArea.AxisX.IsLogarithmic || (chArea.AxisX.IsLogarithmic && (double)xmin > 0))
            chArea.AxisX.Minimum = (double)xmin;
          else
            throw new Exception("Log axis: must be > 0");
        }
        if (xmax != null)
        {
          if (!chArea.AxisX.IsLogarithmic || (chArea.AxisX.IsLogarithmic && (double)xmax > 0))
          {
            chArea.AxisX.Maximum = (double)xmax;
          }
          else
            throw new Exception("Log axis: must be > 0");
        }

        if (ymin != null) chArea.AxisY.Minimum = (double)ymin;
        if (ymax != null) chArea.AxisY.Maximum = (double)ymax;
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error - " + ex.Message, "AxisRange()", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }
    }

    /// <summary>
    /// Labels one point of the series with its name in 8-point black italic. An index out of range,
    /// including the default -1, picks the point with the largest absolute Y: with a max of 40 and
    /// a min of -90 the min point is used, and ties keep the max. Without a direction, the label is
    /// placed toward the bottom right for Y ≥ 0 and toward the top right for negative Y.
    /// </summary>
    void LblIARVSeries(Series ser, int i=-1, object movDir = null) {
      if (ser == null) return;

      DataPoint p;
      if (i < 0 || i >= ser.Points.Count) {
        p = ser.Points.FindMaxByValue();
        DataPoint pmin = ser.Points.FindMinByValue();
        if (Math.Abs(pmin.YValues[0]) > Math.Abs(p.YValues[0])) p = pmin;
      } else p = ser.Points[i];

      if (movDir == null)
        movDir = p.YValues[0] >= 0 ? LabelAlignmentStyles.BottomRight : LabelAlignmentStyles.TopRight;

      LblSeriesPoint(ser.Name, p, movDir, Color.Black, 8, FontStyle.Italic);
      // When CIARVbtn.IsIARV_FOUO(null) returns true, a bottom title with that text is added;
      // Title skips it if it is already there.
      if (CIARVbtn.IsIARV_FOUO(null)) Title("For Official Use Only", Docking.Bottom);
    }

    /// <summary>
    /// Creates an editable, movable text annotation anchored to a data point on this area's axes
    /// and returns it, or returns null when the point or text is null. colr and alignDir are
    /// objects so callers can omit them. colr must hold a Color, and alignDir is cast to
    /// ContentAlignment for placement and to LabelAlignmentStyles for the smart-label moving
    /// direction.
    /// </summary>
    TextAnnotation LblSeriesPoint(string text, DataPoint p, object alignDir = null,
      object colr = null, int fontSize = 8, FontStyle fontStyle = FontStyle.Regular) {
      if (p == null || text == null) return null;

      TextAnnotation lbl = new TextAnnotation();

      lbl.Text = text;
      lbl.ForeColor = colr != null ? (Color)colr : Color.Black;
      lbl.Font = new Font("LabelFont", fontSize, fontStyle);
      lbl.IsSizeAlwaysRelative = false;
      lbl.AxisX = chArea.AxisX;
      lbl.AxisY = chArea.AxisY;
      // chartElement_Click finds a series' labels through this anchor when it recolors or deletes
      // the series.
      lbl.AnchorDataPoint = p;
      if (alignDir != null) lbl.AnchorAlignment = (ContentAlignment)alignDir;
      if (alignDir != null) lbl.Alignment = (ContentAlignment)alignDir;
      lbl.AllowTextEditing = true;
      lbl.AllowMoving = true;

      // Smart Label
      lbl.SmartLabelStyle.Enabled = true;
      lbl.SmartLabelStyle = new AnnotationSmartLabelStyle(p);
      // The label must not cover markers, stays visible when overlapped, may partly leave the plot
      // area, and its callout line takes the label color.
      lbl.SmartLabelStyle.IsMarkerOverlappingAllowed = false;
      lbl.SmartLabelStyle.IsOverlappedHidden = false;
      lbl.SmartLabelStyle.AllowOutsidePlotArea = LabelOutsidePlotAreaStyle.Partial;
      lbl.SmartLabelStyle.MinMovingDistance = 2f;
      lbl.SmartLabelStyle.CalloutLineColor = lbl.ForeColor;
      if (alignDir != null) lbl.SmartLabelStyle.MovingDirection = (LabelAlignmentStyles)alignDir;

      chart.Annotations.Add(lbl);

      return lbl;
    }

    /// <summary>
    /// Sets the label text, label color, marker style, size and color of point i in the named
    /// series. An ArgumentException is ignored, and an index outside the points throws
    /// ArgumentOutOfRangeException, which derives from it, so a bad index changes nothing.
    /// </summary>
    public void MarkPoint(string name, int i, string lbl, Color colr,
            MarkerStyle mrkstyle, int mrksize)
    {
      try
      {
        var ser = chart.Series[name];
        ser.Points[i].Label = lbl;
        ser.Points[i].LabelForeColor = colr;
        ser.Points[i].MarkerStyle = mrkstyle;
        ser.Points[i].MarkerSize = mrksize;
        ser.Points[i].MarkerColor = colr;
      }
      catch (ArgumentException) { }
    }
    #endregion

    /// <summary>line graph
    /// </summary>
    /// <param name="Name">series name</param>
    /// <param name="ttip">tool tip</param>
    /// <param name="x">x values</param>
    /// <param name="y">y values</param>
    /// <param name="lblminmax">show labels for max and min</param>
    /// <returns>series</returns>
    public Series GraphLineSeries(string Name, string ttip, double[] x, double[] y, 
      bool lblminmax = false)
    {
      // Adds a legend series with a palette color and no t=0 line.
      return GraphLineSeries(Name, ttip, x, y, lblminmax, Color.Empty, true, false);
    }
    /// <summary>line graph for TSModel
    /// </summary>
    /// <param name="Name">series name</param>
    /// <param name="ttip">tool tip</param>
    /// <param name="x">x values</param>
    /// <param name="y">y values</param>
    /// <param name="title">graph title</param>
    /// <param name="t0Line">draw t=0 line</param>
    /// <returns>series</returns>
    public Series GraphLineSeries(string Name, string ttip, double[] x, double[] y,
      string title, string axisXtitle, string axisYtitle, bool lblminmax, bool t0Line = false) {
      // Titles are set only when the series was added. axisYtitle goes through AxisYTitle, so unit
      // codes are expanded and appended, while the X title is replaced.
      Series ser = GraphLineSeries(Name, ttip, x, y, lblminmax, Color.Empty, true, t0Line);
      if (ser != null) {
        Title(title);
        AxisYTitle(axisYtitle);
        AxisXTitle(axisXtitle);
      }
      return ser;
    }

    public Series GraphLineSeries(string Name, double[] x, double[] y, 
      bool lblminmax, Color colr, bool inLegend=true, bool t0Line=false) {
      // Same as the core method, with an empty legend tooltip.
      return GraphLineSeries(Name, "", x, y, lblminmax, colr, inLegend, t0Line);
    }
    /// <summary>Line graph, generic method, adds points to chart 
    /// </summary>
    /// <param name="Name">series name</param>
    /// <param name="ttip">tool tip</param>
    /// <param name="x">x points</param>
    /// <param name="y">y points</param>
    /// <param name="lblminmax">show labels for minimum and maximum y values</param>
    /// <param name="colr">series color</param>
    /// <param name="inLegend">series is in legend</param>
    /// <returns>series</returns>
    Series GraphLineSeries(string Name, string ttip, double[] x, double[] y, 
      bool lblminmax, Color colr, bool inLegend=true, bool t0Line=false)
    {
      // Adds one line series and returns it, or null on failure. ArgumentException is caught
      // silently; the chart raises it, for instance, when a series name is already in use, which
      // is why several callers pass names through UniqueSeries. Other exceptions show a message
      // box.
      var ser = new Series(Name);

      try
      {
        // Only the first Y value is checked. A null array, or a first value that is NaN or
        // infinite, throws ArgumentOutOfRangeException, which is an ArgumentException, so the
        // method returns null before the series is added.
        if (y == null || double.IsNaN(y[0]) || double.IsInfinity(y[0])) throw new ArgumentOutOfRangeException();

        chart.Series.Add(ser);

        ser.ChartType = SeriesChartType.Line;
        // With several chart areas the series goes into the last one added; otherwise it stays in
        // the default area.
        if (chart.ChartAreas.Count() > 1)
          ser.ChartArea = chart.ChartAreas[chart.ChartAreas.Count() - 1].Name;

        ser.Points.DataBindXY(x, y);
        // The assignment inside the if both sets legend visibility and tests it, so only legend
        // series get the tooltip that SeriesFilenames later reads.
        if (ser.IsVisibleInLegend = inLegend) ser.LegendToolTip = ttip;
        if (colr != Color.Empty)
          ser.Color = colr;
        else { 
          // ApplyPaletteColors gives the new series an actual color from the custom palette. The
          // loop then compares it with each earlier series in order and, on a match with series i,
          // moves it to palette entry i + 1. For example, if it comes out Blue and series 0 is
          // Blue it becomes DarkRed, and if series 1 is also DarkRed it moves on to Green; the
          // bound keeps i + 1 inside the 16 entries.
          chart.ApplyPaletteColors();
          for (int i = 0; i < chart.Series.Count - 1 && i + 1 < chart.PaletteCustomColors.Count(); ++i)
            if (ser.Color == chart.Series[i].Color) ser.Color = chart.PaletteCustomColors[i + 1];
        }

        // The max and min get 7-point labels in the series color with one decimal ("N1"). The max
        // label is aligned bottom-center and the min label top-center at their points.
        if (lblminmax)
        {
          var p = ser.Points.FindMaxByValue();
          LblSeriesPoint("Max = " + p.YValues[0].ToString("N1"), p, ContentAlignment.BottomCenter, ser.Color, 7, FontStyle.Regular);

          p = ser.Points.FindMinByValue();
          LblSeriesPoint("Min = " + p.YValues[0].ToString("N1"), p, ContentAlignment.TopCenter, ser.Color, 7, FontStyle.Regular);
        }

        // The dotted t=0 line is drawn at X = 0 only once per chart, since GraphVLineFul skips a
        // name already present.
        if (t0Line)
          GraphVLineFul("t=0", 0, Color.Black, false, ChartDashStyle.Dot);
      }
      catch (ArgumentException) { return null; }
      catch (Exception ex)
      {
        MessageBox.Show("Error - " + ex.Message, "GraphLineSeries()", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return null;
      }

      return ser;
    }


    /// <summary>IARV line graph for TSModel
    /// </summary>
    /// <param name="sername">series name</param>
    /// <param name="tm">time data</param>
    /// <param name="c">value</param>
    public Series GraphIARVSeries(string sername, double[] tm, double c)
    {
      // Draws a red, legend-hidden line at c from the first to the last time in tm, over a yellow
      // band from 0.75 times c up to c; for c = 200 the band spans 150 to 200. The line is then
      // labeled with its name.
      var ry = new double[2];
      var rx = new double[2];
      var hy = new double[2];
      ry[1] = ry[0] = c;
      hy[1] = hy[0] = c * 0.75;
      rx[0] = tm[0];
      rx[1] = tm[tm.Length - 1];

      GraphRangeSeries("75%IARV " + sername, rx, ry, hy, CTable.YELLOW);
      var ser = GraphLineSeries(sername, rx, ry, false, Color.Red, false);
      LblIARVSeries(ser);
      return ser;
    }

    /// <summary>IARV line graph
    /// </summary>
    /// <param name="timedata">time data</param>
    /// <param name="iarv">IARV accel</param>
    public Series GraphIARVSeries(double[] timedata, CIARV.CIARVvars iarv)
    {
      // Turns the value/time list in iarv.val into a step line that runs to the end of timedata,
      // with the same yellow 75% band beneath it.
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        // iarv.val holds value,time pairs; rounding half up gives the pair count, so 5 entries
        // give 3 pairs, with the last value having no time: it steps in at the previous time.
        int last = (int)(iarv.val.Count / 2.0 + 0.5);
        var iy = new double[last + 1];
        var ix = new double[last + 1];

        int i = 0;
        int k = 0;
        while (i < last) {
          iy[i] = iarv.val[k];
          // With one or two entries, last is 1: the single value starts at the first time sample,
          // and a time in val, if present, is not used.
          if (last == 1)
            ix[i] = timedata[0]; // only +-IARV
          else if (k + 1 == iarv.val.Count)
            ix[i] = ix[i - 1];
          else ix[i] = iarv.val[++k];
          ++i;
          ++k;
        }
        // IARV0 = pos IARV0
        iy[i] = iy[i - 1];
        // A closing point repeats the last value at the final time sample. For val = [v0, t0, v1,
        // t1, v2] the points become (t0,v0), (t1,v1), (t1,v2), (end,v2).
        ix[i] = timedata[timedata.Length - 1];

        last = iy.Length;
        var hy = new double[last];

        // The band's lower edge is 75% of the line at the same X.
        for (i = 0; i < last; i++) hy[i] = iy[i] * 0.75;

        GraphRangeSeries("75%IARV " + iarv.Name, ix, iy, hy, CTable.YELLOW);
        var ser = GraphLineSeries("IARV " + iarv.Name, ix, iy, false, Color.Red, false, false);
        LblIARVSeries(ser);
        return ser;
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error - " + ex.Message, "GraphIARVSeries()", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return null;
      }
    }

    /// <summary>IARV Kite graphs
    /// </summary>
    /// <param name="IARVname">IARV name</param>
    /// <param name="ttip">tool tip</param>
    /// <param name="nij">Nij data</param>
    public Series GraphNijKite(string IARVname, string ttip, CIARV.NijVars nij) {
      // Builds two kite-shaped outlines, an upper one from IAup[1] and a lower one from IAlo[1],
      // each with a yellow band a quarter of its peak high inside it, then plots the four Nij
      // curves. Trace: IAtb = {-100, 0, 200} and IAup[1] = 1000 give x = -100, -75, 0, 150, 200,
      // hx = 0, 250, 1000, 250, 0 and the band's lower edge hy = 0, 0, 750, 0, 0.
      const double ht = 0.25;
      var hy = new double[5]; var hx = new double[5]; var x = new double[5];
      double lht = nij.IAup[1] * ht;
      x[0] = nij.IAtb[0];
      hx[0] = 0;
      hy[0] = 0;
      x[1] = nij.IAtb[0] * 0.75;
      hx[1] = (x[0] - x[1]) * nij.IAup[1] / nij.IAtb[0];
      hy[1] = hx[1] - lht;
      x[2] = nij.IAtb[1];
      hx[2] = nij.IAup[1];
      hy[2] = hx[2] - lht;
      x[3] = nij.IAtb[2] * 0.75;
      hx[3] = (nij.IAtb[2] - x[3]) * nij.IAup[1] / nij.IAtb[2];
      hy[3] = hx[3] - lht;
      x[4] = nij.IAtb[2];
      hx[4] = 0;
      hy[4] = 0;

      GraphRangeSeries("75%IARV " + IARVname, x, hx, hy, CTable.YELLOW);
      var ser = GraphLineSeries("IARV " + IARVname, x, hx, false, Color.Red, false, false);
      // The name gains a second line with nij.strNij, and LblIARVSeries labels the point with that
      // two-line name, placed to the right.
      ser.Name += '\n' + nij.strNij;
      LblIARVSeries(ser, -1, LabelAlignmentStyles.Right);

      // The lower outline reuses the same x positions; only hx and hy at the three inner points
      // are recomputed from IAlo[1], and the end points stay at 0.
      lht = nij.IAlo[1] * ht;
      hx[1] = (x[0] - x[1]) * nij.IAlo[1] / nij.IAtb[0];
      hy[1] = hx[1] - lht;
      hx[2] = nij.IAlo[1];
      hy[2] = hx[2] - lht;
      hx[3] = (nij.IAtb[2] - x[3]) * nij.IAlo[1] / nij.IAtb[2];
      hy[3] = hx[3] - lht;

      GraphRangeSeries("75%IARVlo " + IARVname, x, hx, hy, CTable.YELLOW);
      GraphLineSeries("IARVlo " + IARVname, x, hx, false, Color.Red, false, false);

      // The four Nij curves get unique legend names, so plotting another data set on the same
      // chart gives names ending in ".1" and so on.
      GraphLineSeries(UniqueSeries("Ntf"), ttip, nij.F, nij.T);
      GraphLineSeries(UniqueSeries("Nte"), ttip, nij.E, nij.T);
      GraphLineSeries(UniqueSeries("Ncf"), ttip, nij.F, nij.C);
      GraphLineSeries(UniqueSeries("Nce"), ttip, nij.E, nij.C);
      AxisXTitle("Moment (Nm)");
      AxisYTitle("Force (N)");

      return ser;
    }

    /// <summary>IARV range graph for TSModel
    /// </summary>
    /// <param name="sername">series name</param>
    /// <param name="x">x values</param>
    /// <param name="y">upper values</param>
    /// <param name="yht">lower values</param>
    Series GraphRangeSeries(string sername, double[] x, double[] y, double[] yht, Color colr)
    {
      // Adds a range series filled between y and yht in colr, hidden from the legend, into the
      // last chart area when there are several. It returns null silently for ArgumentException and
      // after a message box for other errors.
      Cursor.Current = Cursors.WaitCursor;
      var ser = new Series(sername);

      try
      {
        chart.Series.Add(ser);
        if (chart.ChartAreas.Count() > 1)
          ser.ChartArea = chart.ChartAreas[chart.ChartAreas.Count() - 1].Name;
        
        ser.ChartType = SeriesChartType.Range;
        ser.IsVisibleInLegend = false;
        ser.Color = colr;
        
        ser.Points.DataBindXY(x, y, yht);
      }
      catch (ArgumentException) { return null; }
      catch (Exception ex)
      {
        MessageBox.Show("Error - " + ex.Message, "GraphRangeSeries()", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return null;
      }

      Cursor.Current = Cursors.Default;
      return ser;
    }

    /// <summary>Color coded bar graph %iarv per channel
    /// </summary>
    /// <param name="ser">series</param>
    /// <param name="name">channel name</param>
    /// <param name="val">percent value</param>
    public Series GraphBarSeries(Series ser, string name, int val)
    {
      // Adds one colored bar per call. The caller passes the returned series back in, and a null
      // series sets up the bar chart first.
      Cursor.Current = Cursors.WaitCursor;
      try
      {
        if (ser == null)
        { // First point in graph, initialize series and chart points
          ser = new Series();
          chart.Series.Add(ser);
          ser.ChartType = SeriesChartType.Bar;
          ser.IsVisibleInLegend = false;
          // Every category label is shown, with the font shrinking down to 7 points if needed, and
          // the category order is reversed.
          chArea.AxisX.Interval = 1;
          chArea.AxisX.IsLabelAutoFit = true;
          chArea.AxisX.LabelAutoFitStyle = LabelAutoFitStyles.DecreaseFont;
          chArea.AxisX.LabelAutoFitMinFontSize = 7;
          chArea.AxisX.IsReversed = true;

          // The value scale stops at 110 so that 100% bars keep some room. The primary Y axis is
          // hidden and the secondary one shows the same range with ticks every 25. The quotes in
          // "0'%" make % literal, so 75 prints as "75%" instead of being multiplied by 100.
          chArea.AxisY.Maximum = 110;
          chArea.AxisY.Enabled = AxisEnabled.False;
          chArea.AxisY2.Enabled = AxisEnabled.True;
          chArea.AxisY2.Maximum = chArea.AxisY.Maximum;
          chArea.AxisY2.LabelStyle.Interval = 25;
          chArea.AxisY2.Interval = 25;
          chArea.AxisY2.LabelStyle.Format = "0'%";
          chArea.AxisY2.LabelStyle.Font = new Font(chArea.AxisY2.LabelStyle.Font.Name, 8, FontStyle.Regular);
          // The threshold lines at 75 and 100 are added only once, because GraphVLineFul skips
          // existing names.
          GraphVLineFul("75%", 75, Color.FromArgb(240, 200, 60), false, ChartDashStyle.Solid);
          GraphVLineFul("100%", 100, Color.Red, false, ChartDashStyle.Solid);
        }

        // Adding with a string X makes the channel name the bar's category; the returned index
        // addresses the new point.
        int i = ser.Points.AddXY(name, val);
        ser.Points[i].Font = new Font(ser.Font.Name, 7, FontStyle.Regular);
        ser.Points[i].Label = val.ToString("0'%");
        // Bars at 100 and above are red, 75 to 99 yellow, and below 75 green; 75 itself is yellow.
        if (val >= 100)
          ser.Points[i].Color = CTable.RED;
        else if (val >= 75)
          ser.Points[i].Color = CTable.YELLOW;
        else
          ser.Points[i].Color = CTable.GREEN;
      }
      catch (Exception ex)
      {
        MessageBox.Show("Error - " + ex.Message, "GraphBarSeries()", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return null;
      }

      Cursor.Current = Cursors.Default;
      return ser;
    }

    public Series GraphClips(double[] x, List<CIARV.Clips> clipdata)
    {
      // Draws each clip as a labeled horizontal line at height c.iarv from x[c.it0] to x[c.it1].
      // Returns the last line drawn, or null for an empty list.
      if (clipdata == null) return null;

      Series ser = null;
      foreach (var c in clipdata) {
        ser = GraphLine(c.Name, x[c.it0], c.iarv, x[c.it1], c.iarv, c.colr, true);
      }

      return ser;
    }

    public Series GraphBox(string name, double x0, double y0, double x1, double y1, Color colr)
    {
      // Five points trace the rectangle and return to the start to close it. Point 2 is the (x1,
      // y1) corner, where the name label is placed top-left.
      double[] x = {x0, x0, x1, x1, x0};
      double[] y = {y0, y1, y1, y0, y0 };

      var ser = GraphLineSeries(name, x, y, false, colr, false);
      if (ser != null) LblIARVSeries(ser, 2, ContentAlignment.TopLeft);

      return ser;
    }
    public Series GraphLine(string name, double x0, double y0, double x1, double y1, Color colr, bool bLabel = false)
    {
      // Draws a two-point line outside the legend; with bLabel, the endpoint with the larger
      // absolute Y carries the name.
      double[] x = { x0, x1 };
      double[] y = { y0, y1 };

      var ser = GraphLineSeries(name, x, y, false, colr, false);
      if (ser != null) {
        if (bLabel) LblIARVSeries(ser);
      }

      return ser;
    }

    void GraphVLineFul(string name, double x, Color colr, bool bLabel = false,
        ChartDashStyle linestyle = ChartDashStyle.Solid)
    {
      // The name is the annotation's key: if any annotation already has it, nothing is added, so
      // repeat calls keep a single line.
      foreach (Annotation anno in chart.Annotations)
      {
        if (anno.Name == name) return;
      }

      VerticalLineAnnotation VerticalLine = new VerticalLineAnnotation();
      VerticalLine.AxisX = chArea.AxisX;
      VerticalLine.AxisY = chArea.AxisY;
      // The line is infinite and clipped to this chart area, and its tooltip shows the name.
      VerticalLine.IsInfinitive = true;
      VerticalLine.ClipToChartArea = chArea.Name;
      VerticalLine.LineWidth = 1;
      VerticalLine.LineColor = colr;
      VerticalLine.LineDashStyle = linestyle;
      VerticalLine.Name = VerticalLine.ToolTip = name;
      VerticalLine.AnchorX = x;
      chart.Annotations.Add(VerticalLine);

      if (bLabel) {
        // Axes are recalculated first so the grid interval is current. The label's half-width dx
        // scales the text's pixel width by the interval over 300: a measured width of 30 pixels
        // gives w = 31, and with an interval of 10, dx = 31 × 10 / 300 ≈ 1.03. The label then
        // spans x ± 1.03 on the second label row.
        chArea.RecalculateAxesScale();
        int w = TextRenderer.MeasureText(name, chArea.AxisX.LabelStyle.Font).Width + 1;
        double dx = w * chArea.AxisX.MajorGrid.Interval / 300;
        chArea.AxisX.CustomLabels.Add(x - dx, x + dx, name, 1, LabelMarkStyle.None);
      }
    }

    /// <summary>
    /// Sets series-level smart labels: label and callout color from colr, font at FontSize in
    /// FontStyle, and no callout line. Labels move at least 5 units, stay inside the plot area and
    /// are not hidden when they overlap. A null series is ignored.
    /// </summary>
    void SmartLabels(Series ser, Color colr, FontStyle FontStyle, int FontSize = 7)
    {
      if (ser == null)
      {
        return;
      }

      #region Series properties
      ser.SmartLabelStyle.Enabled = true;  //enable smart labels
      ser.LabelForeColor = colr;
      ser.Font = new Font(ser.Font.Name, FontSize, FontStyle);
      ser.SmartLabelStyle.CalloutLineColor = colr;   //Callout line color
      ser.SmartLabelStyle.CalloutStyle = LabelCalloutStyle.None;  //callout line style
      ser.SmartLabelStyle.CalloutLineDashStyle = ChartDashStyle.Solid;
      ser.SmartLabelStyle.CalloutLineAnchorCapStyle = LineAnchorCapStyle.None;

      ser.SmartLabelStyle.IsMarkerOverlappingAllowed = false;
      ser.SmartLabelStyle.MinMovingDistance = 5;   //the minimum distance a label should be moved
      ser.SmartLabelStyle.IsOverlappedHidden = false;
      ser.SmartLabelStyle.AllowOutsidePlotArea = LabelOutsidePlotAreaStyle.No;
      
      //If you hide overlapped label line will also hide. Check if MarkerOverlappingAllowed = false
      #endregion
    }

    void chart_MouseUp(object sender, MouseEventArgs e)
    {
      // Only the right button builds a menu. Each branch records the clicked element in
      // mouseUpHitObj for chartElement_Click. Item texts must match its case labels exactly, and
      // "-" items become separators.
      if (e.Button == MouseButtons.Right) {
        var hit = chart.HitTest(e.X, e.Y);
        ContextMenuStrip mnu = null;
        switch (hit.ChartElementType) {
          case ChartElementType.Title:
            mouseUpHitObj = (ChartElement)hit.Object;
            mnu = new ContextMenuStrip();
            mnu.Items.Add("Edit Title...", null, chartElement_Click);
            break;
          case ChartElementType.AxisTitle:
            mouseUpHitObj = (ChartElement)hit.Object;
            mnu = new ContextMenuStrip();
            mnu.Items.Add("Edit Axis Title...", null, chartElement_Click);
            break;
          case ChartElementType.DataPoint:
          case ChartElementType.LegendItem:
            mouseUpHitObj = (ChartElement)hit.Object;
            // Points and legend entries in the "IARV Chart" area get no menu. For others, the
            // series name is stored in the element's Tag, which the series edit and delete actions
            // look up.
            if (hit.ChartArea == null || hit.ChartArea.Name != "IARV Chart") {
              mouseUpHitObj.Tag = hit.Series.Name;
              mnu = new ContextMenuStrip();
              mnu.Items.Add("Edit Series Name...", null, chartElement_Click);
              mnu.Items.Add("Edit Series Color...", null, chartElement_Click);
              mnu.Items.Add("-", null, chartElement_Click);
              mnu.Items.Add("Delete Series", null, chartElement_Click);
              if (mouseUpHitObj is LegendItem) {
                LegendItem item = (LegendItem)hit.Object;
                mnu.Items.Add("-", null, chartElement_Click);
                // For a legend entry, a Table legend offers "Legend Column Style", and any other
                // style offers "Legend Auto Style", which sets Table.
                if (item.Legend.LegendStyle == LegendStyle.Table) {
                  mnu.Items.Add("Legend Column Style", null, chartElement_Click);
                } else {
                  mnu.Items.Add("Legend Auto Style", null, chartElement_Click);
                }
              }
            }
            break;
          case ChartElementType.AxisLabels:
            mouseUpHitObj = (ChartElement)hit.Object;
            mnu = new ContextMenuStrip();

            // On the IARV chart, axis labels toggle between full and abbreviated series names,
            // following the form's menu setting.
            if (hit.ChartArea.Name == "IARV Chart") {
              if (Form1.TheForm().mnuSettings_Chart_IARVChartFullNames.Checked) {
                mnu.Items.Add("Show Abbreviated Series Names", null, chartElement_Click);
              } else {
                mnu.Items.Add("Show Full Series Names", null, chartElement_Click);
              }
            } else {
              // Only labels that start with a digit, or a minus and a digit, get a menu. A value
              // below the axis midpoint offers the minimum edit, a value above it offers the
              // maximum, and a value at the midpoint offers neither. If parsing fails, val is 0.
              string str = ((CustomLabel)mouseUpHitObj).Text;
              if (char.IsDigit(str[0]) ||
                 (str[0] == '-' && char.IsDigit(str[1]))) {
                double val;
                double.TryParse(str, out val);
                double mid;
                // The midpoint is arithmetic on a linear axis, so 0..100 gives 50, and geometric
                // on a log axis, so 1..1000 gives about 31.6.
                if (hit.Axis.IsLogarithmic) {
                  mid = Math.Pow(10, (Math.Log10(Math.Abs(hit.Axis.Maximum)) + Math.Log10(Math.Abs(hit.Axis.Minimum)))/2);
                } else {
                  mid = (hit.Axis.Maximum + hit.Axis.Minimum)/2;
                }

                if (val < mid) {
                  mnu.Items.Add("Edit " + hit.Axis.AxisName.ToString() + "-Axis Minimum...", null, chartElement_Click);
                } else if (val > mid) {
                  mnu.Items.Add("Edit " + hit.Axis.AxisName.ToString() + "-Axis Maximum...", null, chartElement_Click);
                }
                // Only the X axis can be made logarithmic.
                if (hit.Axis.AxisName == AxisName.X && chArea.AxisX.IsLogarithmic) {
                  mnu.Items.Add("Linear " + hit.Axis.AxisName.ToString() + "-Axis", null, chartElement_Click);
                } else if (hit.Axis.AxisName == AxisName.X) {
                  mnu.Items.Add("Log " + hit.Axis.AxisName.ToString() + "-Axis", null, chartElement_Click);
                }
              }
            }
            break;
          case ChartElementType.ScrollBarThumbTracker:
          case ChartElementType.ScrollBarSmallDecrement:
          case ChartElementType.ScrollBarSmallIncrement:
          case ChartElementType.ScrollBarLargeDecrement:
          case ChartElementType.ScrollBarLargeIncrement:
          case ChartElementType.ScrollBarZoomReset:
            // Scrollbar clicks offer "Zoom Out" only while the chart is zoomed; otherwise no menu
            // appears.
            if (IsZoomed()) {
              mnu = new ContextMenuStrip();
              mnu.Items.Add("Zoom Out", null, chartElement_Click);
            }
            else return;
            break;
          default:
            // Any other element is passed to the form's tabControl_MouseUp and handled there.
            Form1.TheForm().tabControl_MouseUp(sender, e);
            return;
        }

        if (mnu != null) {
          // Each right-click builds a new menu, so the one shown before is released here.
          if (mouseUpMnu != null) mouseUpMnu.Dispose();
          mouseUpMnu = mnu;
          mnu.Show(chart, new Point(e.X, e.Y));
        }
      }
    }

    /// <summary>
    /// The most recent context menu, disposed when the next one replaces it.
    /// </summary>
    ContextMenuStrip mouseUpMnu;
    /// <summary>
    /// The element last right-clicked. chartElement_Click casts it to the type implied by the
    /// chosen item, so it must come from the same MouseUp.
    /// </summary>
    ChartElement mouseUpHitObj;
    void chartElement_Click(object sender, EventArgs e)
    {
      // Dispatch is by the item's text, so each case label must equal the menu text built in
      // chart_MouseUp.
      switch (sender.ToString()) {
        case "Edit Title...": {
          var ti = (Title)mouseUpHitObj;
          // CMsgDlg.ShowDialogTextBox returns an array; the edit is applied only when its first
          // element is "OK", and the new text is in the second. Editing replaces the whole title,
          // including any lines added by Title.
          var str = new CMsgDlg().ShowDialogTextBox("Chart Edit", "Title:", ti.Text + "        \n ");
          if (str[0] == "OK") ti.Text = str[1];
          break;
        }
        case "Edit Axis Title...": {
          var axis = (Axis)mouseUpHitObj;
          var str = new CMsgDlg().ShowDialogTextBox("Chart Edit", "Axis Title:", axis.Title + "        \n ");
          if (str[0] == "OK") axis.Title = str[1];
          break;
        }
        case "Edit Series Name...": {
          // The current name is padded by 40 spaces for the dialog and the reply is trimmed; only
          // the first series with the stored name is renamed.
          var str = new CMsgDlg().ShowDialogTextBox("Chart Edit", "Series name:", mouseUpHitObj.Tag.ToString().PadRight(mouseUpHitObj.Tag.ToString().Length+40));
          if (str[0] == "OK") {
            foreach (var ser in chart.Series) {
              if (ser.Name == mouseUpHitObj.Tag.ToString()) {
                ser.Name = str[1].Trim();
                break;
              }
            }
          }
          break;
        }
        case "Edit Series Color...": {
          foreach (var ser in chart.Series)
          {
            if (ser.Name == mouseUpHitObj.Tag.ToString())
            {
              // ApplyPaletteColors first makes palette-colored series hold their actual color, so
              // the dialog opens on the color shown.
              chart.ApplyPaletteColors();
              var colordlg = new ColorDialog();
              colordlg.Color = ser.Color;
              if (colordlg.ShowDialog() == DialogResult.OK)
              {
                // The new color goes to the line, its labels and its callouts. Then, for each
                // point, the first annotation anchored to it, such as a min, max or name label,
                // takes the color too.
                ser.SmartLabelStyle.CalloutLineColor = ser.LabelForeColor = ser.Color = colordlg.Color;

                foreach (var p in ser.Points)
                {
                  foreach (var anno in chart.Annotations)
                  {
                    if (anno.AnchorDataPoint == p)
                    {
                      anno.ForeColor = ser.Color;
                      break;
                    }
                  }
                }

              }

              foreach (var sr in chart.Series) sr.Color = sr.Color;
              break;
            }
          }
          break;
        }
        case "Delete Series": {
          foreach (var ser in chart.Series)
          {
            if (ser.Name == mouseUpHitObj.Tag.ToString())
            {
              // Before removal, the first annotation anchored to each point of the series is
              // disposed and hidden, so its labels disappear with it.
              chart.ApplyPaletteColors();

              foreach (var p in ser.Points)
              {
                foreach (var anno in chart.Annotations)
                {
                  if (anno.AnchorDataPoint == p)
                  {
                    anno.Dispose();
                    anno.Visible = false;
                    break;
                  }
                }
              }

              chart.Series.Remove(ser);
              foreach (var sr in chart.Series) sr.Color = sr.Color;
              break;
            }
          }
          break;
        }
        case "Legend Auto Style": {
          chart.Legends[0].LegendStyle = LegendStyle.Table;
          break;
        }
        case "Legend Column Style": {
          chart.Legends[0].LegendStyle = LegendStyle.Column;
          break;
        }
        // The current limit is shown without decimals, left-aligned in 12 characters. CStr.ToInt
        // turns the reply into an int?, so only whole-number limits are set, and a null result
        // leaves the limit unchanged through AxisRange, whose first positional argument is xmin.
        case "Edit X-Axis Minimum...": {
          var str = new CMsgDlg().ShowDialogTextBox("Chart Edit", "Axis Minimum:", 
            string.Format("{0,-12:F0}", chArea.AxisX.Minimum));
          if (str[0] == "OK") {
            int? s = CStr.ToInt(str[1]);
            AxisRange((s == null ? null : (double?)s));
          }
          break;
        }
        case "Edit X-Axis Maximum...": {
          var str = new CMsgDlg().ShowDialogTextBox("Chart Edit", "Axis Maximum:",
            string.Format("{0,-12:F0}", chArea.AxisX.Maximum));
          if (str[0] == "OK") {
            int? s = CStr.ToInt(str[1]);
            AxisRange(xmax: (s == null ? null : (double?)s));
          }
          break;
        }
        case "Edit Y-Axis Minimum...": {
          var str = new CMsgDlg().ShowDialogTextBox("Chart Edit", "Axis Minimum:",
            string.Format("{0,-12:F0}", chArea.AxisY.Minimum));
          if (str[0] == "OK") {
            int? s = CStr.ToInt(str[1]);
            AxisRange(ymin: (s == null ? null : (double?)s));
          }
          break;
        }
        case "Edit Y-Axis Maximum...": {
          var str = new CMsgDlg().ShowDialogTextBox("Chart Edit", "Axis Maximum:",
            string.Format("{0,-12:F0}", chArea.AxisY.Maximum));
          if (str[0] == "OK") {
            int? s = CStr.ToInt(str[1]);
            AxisRange(ymax: (s == null ? null : (double?)s));
          }
          break;
        }
        case "Linear X-Axis": {
          if (chArea.AxisX.IsLogarithmic) {
            // The maximum is saved before leaving log mode and set again after; the minimum of 1
            // that log mode set goes back to automatic.
            double max = chArea.AxisX.Maximum;
            chArea.AxisX.IsLogarithmic = false;
            chArea.AxisX.Title = chArea.AxisX.Title.Replace(" (Log scale)", "");
            chArea.AxisX.Maximum = max;
            // Point X values shifted by AxisXLog keep their shift.
            chArea.AxisX.Minimum = double.NaN;
          }
          break;
        }
        case "Log X-Axis": {
          AxisXLog();
          break;
        }

        case "Show Full Series Names": {
          // Sets the form's setting and has the form rebuild the IARV chart with it.
          Form1.TheForm().mnuSettings_Chart_IARVChartFullNames.Checked = true;
          Form1.TheForm().UpdateIARVChart();
          break;
        }
        case "Show Abbreviated Series Names": {
          Form1.TheForm().mnuSettings_Chart_IARVChartFullNames.Checked = false;
          Form1.TheForm().UpdateIARVChart();
          break;
        }
        default: {
          // "Zoom Out" comes from the scrollbar menu and resets every zoom level on both axes.
          if (sender.ToString() == "Zoom Out") {
            ZoomReset();
          }
          break;
        }
      }
    }

    void chart_ToolTip(object sender, ToolTipEventArgs e)
    {
       // Sets the hover text for each element: a zoom hint over the plot (except on the tab named
       // "IARV Chart"), the series name and point text over a data point, and move/edit help over
       // annotations. Elsewhere it shows a right-click hint, while legend items keep whatever text
       // the chart supplies.
       var hit = e.HitTestResult;
       switch (hit.ChartElementType) {
         case ChartElementType.PlottingArea: {
           if(Tab.Name != "IARV Chart") e.Text = "Click-drag to zoom";
           break;
         }
         case ChartElementType.ScrollBarZoomReset:
           e.Text = "Zoom out one level";
           break;
         case ChartElementType.DataPoint: {
           e.Text = hit.Series.Name + '\n' + hit.Series.Points[hit.PointIndex];
           break;
         }
         case ChartElementType.Annotation: {
           e.Text = "Click-drag to move\nDouble-click to edit";
           break;
         }
         case ChartElementType.LegendItem: {
           break;
         }
         default: {
           e.Text = "Right-click for context menu";
           break;
         }
      }
    }

   /// <summary>Save chart as image or comma delimited data
   /// </summary>
   /// <returns>operation canceled</returns>
    public bool SaveChart()
    {
      // The default file name is the text of the chart's parent, the tab page. The CSV choice is
      // offered only when a legend series exists. Returns false on cancel and true otherwise,
      // whether or not the write succeeded; a typed extension not listed writes nothing.
      var sv = new SaveFileDialog();
      sv.Title = "Save Graph As";
      sv.FileName = chart.Parent.Text;
      sv.Filter =
        "Windows Bitmap (*.bmp)|*.bmp" +
        "|JPEG (*.jpg)|*.jpg" +
        "|PNG (*.png)|*.png" +
        "|TIF (*.tif)|*.tif" +
        "|GIF (*.gif)|*.gif" +
        "|Windows Enhanced Metafile (EMF) (*.emf)|*.emf";
      if (SeriesCount() > 0) {
        sv.Filter += "|CSV (Comma delimited) (*.csv)|*.csv";
      }
      if (sv.ShowDialog() != DialogResult.OK) return false;

      string fname = sv.FileName;
      switch (Path.GetExtension(fname).ToLower()) {
        case ".csv": SaveChartSeries(fname); break;
        case ".bmp": SaveChartImage(fname, ChartImageFormat.Bmp); break;
        case ".jpg": SaveChartImage(fname, ChartImageFormat.Jpeg); break;
        case ".png": SaveChartImage(fname, ChartImageFormat.Png); break;
        case ".tif": SaveChartImage(fname, ChartImageFormat.Tiff); break;
        case ".gif": SaveChartImage(fname, ChartImageFormat.Gif); break;
        case ".emf": SaveChartImage(fname, ChartImageFormat.Emf); break;
      }

      return true;
    }

    bool SaveChartImage(string fname, ChartImageFormat fmt)
    {
      Cursor.Current = Cursors.WaitCursor;

      try
      {
        // Returns false after showing a message box if saving fails.
        chart.SaveImage(fname, fmt);
      }
      catch (Exception msg)
      {
        MessageBox.Show("Error - writing to file: " + msg.Message, "SaveChartImage()", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return false;
      }

      Cursor.Current = Cursors.Default;
      return true;
    }
    
    /// <summary>
    /// Writes each legend series as an X column and a Y column. The header row holds the first
    /// area's X axis title and the series name, rows run to the longest series, and shorter series
    /// leave two empty cells. For series A with 3 points and B with 2, the last row reads
    /// "xA2,yA2,,". A message box reports a write error or a chart with no legend points, and the
    /// method returns true either way.
    /// </summary>
    bool SaveChartSeries(string fname)
    {
      Cursor.Current = Cursors.WaitCursor;

      try
      {
        using (StreamWriter outfile = new StreamWriter(fname))
        {
          int maxCnt = 0;
          foreach (var ser in chart.Series)
          {
            if (ser.IsVisibleInLegend && maxCnt < ser.Points.Count()) maxCnt = ser.Points.Count();
          }
          if (maxCnt == 0) throw new Exception("No series in legend");

          Series series0 = null;
          for (int i = -1; i < maxCnt; i++)
          {
            foreach (var ser in chart.Series)
            {
              if (ser.IsVisibleInLegend)
              {
                // The first legend series written becomes series0, and every later one is preceded
                // by a comma, so cells stay aligned across rows.
                if (series0 == null)
                  series0 = ser;
                else if (ser != series0)
                  outfile.Write(',');
                
                if (i == -1) {
                  outfile.Write(chart.ChartAreas[0].AxisX.Title + ",");
                  outfile.Write(ser.Name);
                }
                else if (i < ser.Points.Count())
                {
                  outfile.Write(ser.Points[i].XValue + ",");
                  outfile.Write(ser.Points[i].YValues[0]);
                }
                else
                  outfile.Write(',');
              }
            }
            outfile.WriteLine();
          }
        }
      }
      catch (Exception msg)
      {
        MessageBox.Show("Error - writing to file: " + msg.Message, "SaveChartSeries()", MessageBoxButtons.OK, MessageBoxIcon.Error);
      }

      Cursor.Current = Cursors.Default;
      return true;
    }

  } // CGraph
}
