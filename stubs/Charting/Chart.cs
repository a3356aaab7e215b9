// Stand-in for the Windows Forms chart control: draws its chart areas, series, titles, legend and
// annotations with GDI+, and gives hit tests, click-drag X zoom, image saving and printing.
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.IO;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
  public class Chart : Control
  {
    static readonly Font titleFont = new Font("Microsoft Sans Serif", 10f);
    static readonly StringFormat centered = new StringFormat { Alignment = StringAlignment.Center };

    // What the last drawing put where, for HitTest: regions in drawing order, and each line series
    // as pixel points.
    readonly List<Tuple<RectangleF, HitTestResult>> regions = new List<Tuple<RectangleF, HitTestResult>>();
    readonly List<Tuple<Series, ChartArea, PointF[]>> lines = new List<Tuple<Series, ChartArea, PointF[]>>();
    readonly ToolTip tip = new ToolTip();
    readonly Timer hover = new Timer { Interval = 500 };
    Point tipAt;
    ChartArea dragArea;
    float dragX0, dragX;

    public Chart()
    {
      SetStyle(ControlStyles.OptimizedDoubleBuffer | ControlStyles.AllPaintingInWmPaint | ControlStyles.UserPaint | ControlStyles.ResizeRedraw, true);
      BackColor = Color.White;
      Legends = new ChartNamedElementCollection<Legend> { chart = this };
      ChartAreas = new ChartNamedElementCollection<ChartArea> { chart = this };
      Series = new ChartNamedElementCollection<Series> { chart = this };
      Titles = new ChartNamedElementCollection<Title> { chart = this };
      Annotations = new ChartNamedElementCollection<Annotation> { chart = this };
      Printing = new PrintingManager(this);
      hover.Tick += hover_Tick;
    }

    public event EventHandler<ToolTipEventArgs> GetToolTipText;

    public ChartNamedElementCollection<Legend> Legends { get; private set; }
    public ChartNamedElementCollection<ChartArea> ChartAreas { get; private set; }
    public ChartNamedElementCollection<Series> Series { get; private set; }
    public ChartNamedElementCollection<Title> Titles { get; private set; }
    public ChartNamedElementCollection<Annotation> Annotations { get; private set; }
    public ChartColorPalette Palette { get; set; }
    public Color[] PaletteCustomColors { get; set; } = new Color[0];
    public ChartDashStyle BorderDashStyle { get; set; }
    public Color BorderColor { get; set; } = Color.White;
    public PrintingManager Printing { get; private set; }

    protected override Size DefaultSize { get { return new Size(300, 300); } }

    /// <summary>Give each series without a colour its palette colour, by its position</summary>
    public void ApplyPaletteColors()
    {
      foreach (var s in Series) s.Color = SeriesColor(s);
    }

    Color SeriesColor(Series s)
    {
      // Palette is never read here: a series with no colour of its own keeps Color.Empty unless
      // PaletteCustomColors has entries, whereas the library colours such series from the chosen
      // Palette.
      if (!s.Color.IsEmpty || PaletteCustomColors.Length == 0) return s.Color;
      return PaletteCustomColors[Series.IndexOf(s) % PaletteCustomColors.Length];
    }

    /// <summary>What is drawn at (x, y): annotation, data point, then title, legend item, axis
    /// label or title, plotting area</summary>
    public HitTestResult HitTest(int x, int y)
    {
      Measure();
      var under = regions.Where(r => r.Item1.Contains(x, y)).Select(r => r.Item2).Reverse().ToList();
      return under.FirstOrDefault(h => h.ChartElementType == ChartElementType.Annotation)
        ?? HitLine(x, y) ?? under.FirstOrDefault() ?? new HitTestResult();
    }

    HitTestResult HitLine(float x, float y)
    {
      for (int n = lines.Count - 1; n >= 0; n--)
      {
        var pt = lines[n].Item3;
        if (!lines[n].Item2.plot.Contains(x, y)) continue;
        for (int i = 0; i < pt.Length; i++)
        {
          // Within 4 pixels of the segment to the next point; the nearer end is the point hit.
          PointF p = pt[i], q = i + 1 < pt.Length ? pt[i + 1] : p;
          double dx = q.X - p.X, dy = q.Y - p.Y, d = dx * dx + dy * dy;
          double t = d == 0 ? 0 : Math.Max(0, Math.Min(1, ((x - p.X) * dx + (y - p.Y) * dy) / d));
          double ex = x - p.X - t * dx, ey = y - p.Y - t * dy;
          if (!(ex * ex + ey * ey <= 16)) continue;
          int k = t < 0.5 ? i : i + 1;
          return new HitTestResult { ChartElementType = ChartElementType.DataPoint, Object = lines[n].Item1.Points[k],
            Series = lines[n].Item1, ChartArea = lines[n].Item2, PointIndex = k };
        }
      }
      return null;
    }

    public void SaveImage(string imageFileName, ChartImageFormat format)
    {
      using (var f = File.Create(imageFileName)) SaveImage(f, format);
    }

    /// <summary>Write the drawing as an image; EMF is written as PNG</summary>
    public void SaveImage(Stream imageStream, ChartImageFormat format)
    {
      var fmt = format == ChartImageFormat.Jpeg ? ImageFormat.Jpeg : format == ChartImageFormat.Bmp ? ImageFormat.Bmp
        : format == ChartImageFormat.Tiff ? ImageFormat.Tiff : format == ChartImageFormat.Gif ? ImageFormat.Gif : ImageFormat.Png;
      using (var bmp = Render()) bmp.Save(imageStream, fmt);
    }

    Bitmap Render()
    {
      var bmp = new Bitmap(Math.Max(1, Width), Math.Max(1, Height));
      using (var g = Graphics.FromImage(bmp)) Draw(g, bmp.Width, bmp.Height);
      return bmp;
    }

    /// <summary>Lay out the chart at its size, for the axis scales and hit regions</summary>
    internal void Measure()
    {
      Render().Dispose();
    }

    protected override void OnPaint(PaintEventArgs e)
    {
      Draw(e.Graphics, ClientSize.Width, ClientSize.Height);
      if (dragArea != null)
        using (var b = new SolidBrush(Color.FromArgb(60, Color.SteelBlue)))
          e.Graphics.FillRectangle(b, Math.Min(dragX0, dragX), dragArea.plot.Top, Math.Abs(dragX - dragX0), dragArea.plot.Height);
      base.OnPaint(e);
    }

    protected override void OnMouseDown(MouseEventArgs e)
    {
      hover.Stop();
      tip.Hide(this);
      if (e.Button == MouseButtons.Left)
      {
        var a = HitTest(e.X, e.Y).ChartArea;
        if (a != null && a.CursorX.IsUserSelectionEnabled && a.plot.Contains(e.Location))
        {
          dragArea = a;
          dragX0 = dragX = e.X;
        }
      }
      base.OnMouseDown(e);
    }

    protected override void OnMouseMove(MouseEventArgs e)
    {
      if (dragArea != null)
      {
        dragX = Math.Max(dragArea.plot.Left, Math.Min(dragArea.plot.Right, e.X));
        Invalidate();
      }
      else if (e.Location != tipAt)
      {
        tip.Hide(this);
        tipAt = e.Location;
        hover.Stop();
        hover.Start();
      }
      base.OnMouseMove(e);
    }

    protected override void OnMouseUp(MouseEventArgs e)
    {
      if (dragArea != null)
      {
        // A drag of more than a few pixels zooms the X axis to the dragged span.
        var ax = dragArea.AxisX;
        dragX = Math.Max(dragArea.plot.Left, Math.Min(dragArea.plot.Right, e.X));
        dragArea = null;
        if (Math.Abs(dragX - dragX0) > 2)
        {
          double v0 = ax.Value(dragX0), v1 = ax.Value(dragX);
          ax.ScaleView.Zoom(Math.Min(v0, v1), Math.Max(v0, v1));
        }
        Invalidate();
      }
      base.OnMouseUp(e);
    }

    protected override void OnMouseLeave(EventArgs e)
    {
      hover.Stop();
      tip.Hide(this);
      base.OnMouseLeave(e);
    }

    void hover_Tick(object sender, EventArgs e)
    {
      hover.Stop();
      // A chart whose tab was removed while the pointer rested on it has no window to show in.
      if (TopLevelControl == null) return;
      var args = new ToolTipEventArgs(HitTest(tipAt.X, tipAt.Y));
      if (GetToolTipText != null) GetToolTipText(this, args);
      if (args.Text != "") tip.Show(args.Text, this, tipAt.X + 10, tipAt.Y + 18, 5000);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        hover.Dispose();
        tip.Dispose();
      }
      base.Dispose(disposing);
    }

    #region Drawing

    internal void Draw(Graphics g, int w, int h)
    {
      regions.Clear();
      lines.Clear();
      // The background is always cleared to white and BackColor is ignored, unlike the library,
      // which paints the chart background in BackColor.
      g.Clear(Color.White);
      var r = new RectangleF(4, 4, w - 8, h - 8);
      foreach (var t in Titles)
      {
        var sz = g.MeasureString(t.Text, titleFont);
        bool top = t.Docking != Docking.Bottom;
        var rc = new RectangleF(r.X + (r.Width - sz.Width) / 2, top ? r.Y : r.Bottom - sz.Height, sz.Width, sz.Height);
        using (var b = new SolidBrush(t.ForeColor)) g.DrawString(t.Text, titleFont, b, rc, centered);
        Hit(rc, ChartElementType.Title, t);
        if (top) r.Y += sz.Height;
        r.Height -= sz.Height;
      }
      DrawLegend(g, ref r);
      float ah = r.Height / Math.Max(1, ChartAreas.Count);
      for (int i = 0; i < ChartAreas.Count; i++)
        DrawArea(g, ChartAreas[i], new RectangleF(r.X, r.Y + i * ah, r.Width, ah));
      DrawAnnotations(g);
      if (BorderDashStyle != ChartDashStyle.NotSet)
        using (var pen = DashPen(BorderColor, 1, BorderDashStyle)) g.DrawRectangle(pen, 0, 0, w - 1, h - 1);
    }

    void Hit(RectangleF rc, ChartElementType type, object obj, ChartArea area = null, Axis axis = null, Series ser = null, int index = -1)
    {
      regions.Add(Tuple.Create(rc, new HitTestResult { ChartElementType = type, Object = obj, ChartArea = area, Axis = axis, Series = ser, PointIndex = index }));
    }

    static Pen DashPen(Color c, float width, ChartDashStyle dash)
    {
      // Only Dot gives a dotted pen; Dash, DashDot and DashDotDot are all drawn solid in this
      // stub, while the library draws each of them with its own pattern.
      return new Pen(c, width) { DashStyle = dash == ChartDashStyle.Dot ? DashStyle.Dot : DashStyle.Solid };
    }

    static bool Finite(PointF p)
    {
      return !float.IsNaN(p.X) && !float.IsNaN(p.Y);
    }

    /// <summary>Legend items along the bottom: a table of columns, or one column</summary>
    void DrawLegend(Graphics g, ref RectangleF r)
    {
      var items = Series.Where(s => s.IsVisibleInLegend).ToList();
      // Only the first legend is drawn, always centred along the bottom of the chart. The library
      // draws every legend, each where its Docking puts it, which is the right-hand side by
      // default.
      if (Legends.Count == 0 || items.Count == 0) return;
      var lg = Legends[0];
      var sizes = items.Select(s => g.MeasureString(s.Name, Font)).ToList();
      float iw = sizes.Max(s => s.Width) + 28, ih = sizes.Max(s => s.Height) + 2;
      int cols = lg.LegendStyle == LegendStyle.Column ? 1 : Math.Max(1, Math.Min(items.Count, (int)(r.Width / iw)));
      int rows = (items.Count + cols - 1) / cols;
      float x0 = r.X + (r.Width - cols * iw) / 2, y0 = r.Bottom - rows * ih;
      for (int i = 0; i < items.Count; i++)
      {
        var rc = new RectangleF(x0 + i % cols * iw, y0 + i / cols * ih, iw, ih);
        using (var pen = new Pen(SeriesColor(items[i]), 2)) g.DrawLine(pen, rc.X + 2, rc.Y + ih / 2, rc.X + 22, rc.Y + ih / 2);
        g.DrawString(items[i].Name, Font, Brushes.Black, rc.X + 26, rc.Y + 1);
        Hit(rc, ChartElementType.LegendItem, new LegendItem { Legend = lg }, ser: items[i]);
      }
      r.Height -= rows * ih + 4;
    }

    static double[] Range(IEnumerable<double> v)
    {
      var f = v.Where(d => !double.IsNaN(d) && !double.IsInfinity(d)).DefaultIfEmpty(0).ToList();
      return new[] { f.Min(), f.Max() };
    }

    static double Nice(double step)
    {
      double e = Math.Pow(10, Math.Floor(Math.Log10(step))), f = step / e;
      return (f <= 1 ? 1 : f <= 2 ? 2 : f <= 5 ? 5 : 10) * e;
    }

    /// <summary>Set the axis range and interval from the data range lo..hi, the set limits or the
    /// zoom; auto limits are widened to whole intervals or decades</summary>
    static void Scale(Axis ax, double lo, double hi, float len, bool category)
    {
      bool auto0 = double.IsNaN(ax.min), auto1 = double.IsNaN(ax.max);
      if (!auto0) lo = ax.min;
      if (!auto1) hi = ax.max;
      if (ax.ScaleView.IsZoomed)
      {
        lo = ax.ScaleView.ViewMinimum;
        hi = ax.ScaleView.ViewMaximum;
        auto0 = auto1 = false;
      }
      if (ax.IsLogarithmic)
      {
        double b = ax.LogarithmBase;
        if (lo <= 0) lo = 1;
        if (auto0) lo = Math.Pow(b, Math.Floor(Math.Log(lo, b)));
        if (auto1) hi = Math.Pow(b, Math.Ceiling(Math.Log(hi, b)));
        if (!(hi > lo)) hi = lo * b;
      }
      else
      {
        if (!(hi > lo)) hi = lo + 1;
        double n = ax.IntervalAutoMode == IntervalAutoMode.FixedCount ? 5 : Math.Max(2, len / 80);
        ax.iv = ax.Interval > 0 ? ax.Interval : Nice((hi - lo) / n);
        if (auto0 && !category) lo = Math.Floor(lo / ax.iv) * ax.iv;
        if (auto1 && !category) hi = Math.Ceiling(hi / ax.iv) * ax.iv;
      }
      ax.lo = lo;
      ax.hi = hi;
    }

    static void Place(Axis ax, float from, float to)
    {
      ax.p0 = ax.IsReversed ? to : from;
      ax.p1 = ax.IsReversed ? from : to;
    }

    /// <summary>The axis labels: its custom labels, else the category names, else the values at
    /// each interval or decade</summary>
    static List<CustomLabel> Labels(Axis ax, bool category, List<DataPoint> pts)
    {
      if (ax.CustomLabels.Count > 0) return ax.CustomLabels.ToList();
      if (category) return pts.Select(p => new CustomLabel(p.XValue - 0.5, p.XValue + 0.5, p.AxisLabel)).ToList();
      var res = new List<CustomLabel>();
      double b = ax.LogarithmBase, iv = ax.LabelStyle.Interval > 0 ? ax.LabelStyle.Interval : ax.iv;
      if (ax.IsLogarithmic)
        for (double k = Math.Ceiling(Math.Log(ax.lo, b) - 1e-9); k <= Math.Log(ax.hi, b) + 1e-9; k++)
          res.Add(new CustomLabel(Math.Pow(b, k), Math.Pow(b, k), Math.Pow(b, k).ToString(ax.LabelStyle.Format)));
      else
        for (double k = Math.Ceiling(ax.lo / iv - 1e-9); k <= ax.hi / iv + 1e-9; k++)
          res.Add(new CustomLabel(k * iv, k * iv, (k == 0 ? 0 : k * iv).ToString(ax.LabelStyle.Format)));
      return res;
    }

    void DrawArea(Graphics g, ChartArea a, RectangleF r)
    {
      var ser = Series.Where(s => s.ChartArea == a.Name || s.ChartArea == "" && a == ChartAreas[0]).ToList();
      var pts = ser.SelectMany(s => s.Points).ToList();
      a.bar = ser.Any(s => s.ChartType == SeriesChartType.Bar);
      // A bar chart has its categories down the X axis and the values across Y, or Y2 when Y is off.
      a.hx = a.bar ? (a.AxisY.Enabled == AxisEnabled.False ? a.AxisY2 : a.AxisY) : a.AxisX;
      a.vy = a.bar ? a.AxisX : a.AxisY;
      double[] xr = Range(pts.Select(p => p.XValue)), yr = Range(pts.SelectMany(p => p.YValues));
      if (a.bar)
      {
        xr = new[] { 0.5, pts.Count + 0.5 };
        yr[0] = Math.Min(0, yr[0]);
      }

      Scale(a.vy, a.bar ? xr[0] : yr[0], a.bar ? xr[1] : yr[1], r.Height, a.bar);
      var vlabels = Labels(a.vy, a.bar, pts);
      Font fh = a.hx.LabelStyle.Font, fv = a.vy.LabelStyle.Font;
      // Long labels wrap to at most 40% of the width.
      float lw = Math.Min(r.Width * 0.4f, vlabels.Select(l => g.MeasureString(l.Text, fv).Width).DefaultIfEmpty(0).Max() + 1);
      float tv = a.vy.Title == "" ? 0 : g.MeasureString(a.vy.Title, a.vy.TitleFont).Height;
      float th = a.hx.Title == "" ? 0 : g.MeasureString(a.hx.Title, a.hx.TitleFont).Height;
      float lh = g.MeasureString("0", fh).Height;
      var plot = a.plot = new RectangleF(r.X + tv + lw + 6, r.Y + 10, Math.Max(1, r.Width - tv - lw - 26), Math.Max(1, r.Height - lh - th - 16));
      Scale(a.hx, a.bar ? yr[0] : xr[0], a.bar ? yr[1] : xr[1], plot.Width, false);
      Place(a.hx, plot.Left, plot.Right);
      Place(a.vy, plot.Bottom, plot.Top);
      a.hx.MajorGrid.Interval = a.hx.iv;
      a.vy.MajorGrid.Interval = a.vy.iv;
      Hit(plot, ChartElementType.PlottingArea, a, a);

      DrawTicks(g, a, a.hx, Labels(a.hx, false, pts), r.Width);
      DrawTicks(g, a, a.vy, vlabels, lw);
      g.DrawRectangle(Pens.Black, plot.X, plot.Y, plot.Width, plot.Height);
      if (th > 0)
      {
        var sz = g.MeasureString(a.hx.Title, a.hx.TitleFont);
        var rc = new RectangleF(plot.X + (plot.Width - sz.Width) / 2, plot.Bottom + lh + 4, sz.Width, sz.Height);
        g.DrawString(a.hx.Title, a.hx.TitleFont, Brushes.Black, rc.Location);
        Hit(rc, ChartElementType.AxisTitle, a.hx, a, a.hx);
      }
      if (tv > 0)
      {
        // Written upwards along the left edge.
        var sz = g.MeasureString(a.vy.Title, a.vy.TitleFont);
        var rc = new RectangleF(r.X, plot.Y + (plot.Height - sz.Width) / 2, sz.Height, sz.Width);
        var st = g.Save();
        g.TranslateTransform(rc.X, rc.Bottom);
        g.RotateTransform(-90);
        g.DrawString(a.vy.Title, a.vy.TitleFont, Brushes.Black, 0, 0);
        g.Restore(st);
        Hit(rc, ChartElementType.AxisTitle, a.vy, a, a.vy);
      }

      var clip = g.Save();
      g.SetClip(plot);
      foreach (var s in ser) DrawSeries(g, a, s);
      g.Restore(clip);
    }

    /// <summary>Grid line and label at each label position inside the plot</summary>
    void DrawTicks(Graphics g, ChartArea a, Axis ax, List<CustomLabel> labels, float width)
    {
      var plot = a.plot;
      bool h = ax == a.hx;
      var font = ax.LabelStyle.Font;
      using (var pen = new Pen(ax.MajorGrid.LineColor))
        foreach (var l in labels)
        {
          float v = ax.Map((l.FromPosition + l.ToPosition) / 2);
          if (!(v >= (h ? plot.Left : plot.Top) - 1 && v <= (h ? plot.Right : plot.Bottom) + 1)) continue;
          var sz = g.MeasureString(l.Text, font, (int)width);
          RectangleF rc;
          if (h)
          {
            g.DrawLine(pen, v, plot.Top, v, plot.Bottom);
            rc = new RectangleF(v - sz.Width / 2, plot.Bottom + 2, sz.Width, sz.Height);
          }
          else
          {
            g.DrawLine(pen, plot.Left, v, plot.Right, v);
            rc = new RectangleF(plot.Left - 2 - sz.Width, v - sz.Height / 2, sz.Width, sz.Height);
          }
          g.DrawString(l.Text, font, Brushes.Black, rc);
          Hit(rc, ChartElementType.AxisLabels, l, a, ax);
        }
    }

    void DrawSeries(Graphics g, ChartArea a, Series s)
    {
      var c = SeriesColor(s);
      var pts = s.Points;
      // Only Range, Line and Bar series get drawn shapes here. Any other chart type, such as
      // Column, Area or Point, shows only its circle markers and labels, where the library draws
      // the full chart type.
      if (s.ChartType == SeriesChartType.Range)
      {
        // The band runs along the first Y values and back along the second.
        var band = pts.Select(p => a.Map(p.XValue, p.YValues[0]))
          .Concat(pts.Reverse().Select(p => a.Map(p.XValue, p.YValues[1]))).Where(Finite).ToArray();
        if (band.Length > 2) using (var b = new SolidBrush(c)) g.FillPolygon(b, band);
      }
      else if (s.ChartType == SeriesChartType.Line)
      {
        // Polylines broken where a point has no place on the axes (NaN, or <= 0 on a log axis).
        var pf = pts.Select(p => a.Map(p.XValue, p.YValues[0])).ToArray();
        lines.Add(Tuple.Create(s, a, pf));
        var run = new List<PointF>();
        using (var pen = new Pen(c))
          foreach (var q in pf.Concat(new[] { new PointF(float.NaN, 0) }))
          {
            if (Finite(q)) run.Add(q);
            else
            {
              if (run.Count > 1) g.DrawLines(pen, run.ToArray());
              run.Clear();
            }
          }
      }

      for (int i = 0; i < pts.Count; i++)
      {
        var p = pts[i];
        var e = a.Map(p.XValue, p.YValues[0]);
        if (!Finite(e)) continue;
        if (s.ChartType == SeriesChartType.Bar)
        {
          var b0 = a.Map(p.XValue, 0);
          float hh = Math.Abs(a.vy.Map(p.XValue + 0.35) - e.Y);
          var rc = RectangleF.FromLTRB(Math.Min(b0.X, e.X), e.Y - hh, Math.Max(b0.X, e.X), e.Y + hh);
          using (var b = new SolidBrush(p.Color.IsEmpty ? c : p.Color)) g.FillRectangle(b, rc);
          Hit(rc, ChartElementType.DataPoint, p, a, null, s, i);
        }
        // Circle is the only marker style drawn. Square, Diamond, Triangle, Cross and the other
        // styles draw nothing in this stub, unlike the library, which draws each style.
        if (p.MarkerStyle == MarkerStyle.Circle)
          using (var b = new SolidBrush(p.MarkerColor.IsEmpty ? c : p.MarkerColor))
            g.FillEllipse(b, e.X - p.MarkerSize / 2f, e.Y - p.MarkerSize / 2f, p.MarkerSize, p.MarkerSize);
        if (!string.IsNullOrEmpty(p.Label))
        {
          // Bar labels follow the end of the bar; other labels sit above their point.
          var f = p.Font ?? s.Font;
          var sz = g.MeasureString(p.Label, f);
          var at = s.ChartType == SeriesChartType.Bar ? new PointF(e.X + 2, e.Y - sz.Height / 2) : new PointF(e.X - sz.Width / 2, e.Y - sz.Height - 2);
          using (var b = new SolidBrush(p.LabelForeColor.IsEmpty ? s.LabelForeColor : p.LabelForeColor)) g.DrawString(p.Label, f, b, at);
        }
      }
    }

    void DrawAnnotations(Graphics g)
    {
      foreach (var an in Annotations)
      {
        if (!an.Visible || an.AxisX == null) continue;
        var a = an.AxisX.area;
        var line = an as VerticalLineAnnotation;
        var text = an as TextAnnotation;
        if (line != null)
        {
          float x = a.hx.Map(line.AnchorX);
          if (!(x >= a.plot.Left && x <= a.plot.Right)) continue;
          using (var pen = DashPen(line.LineColor, line.LineWidth, line.LineDashStyle)) g.DrawLine(pen, x, a.plot.Top, x, a.plot.Bottom);
          Hit(new RectangleF(x - 3, a.plot.Top, 6, a.plot.Height), ChartElementType.Annotation, an, a);
        }
        else if (text != null && text.AnchorDataPoint != null)
        {
          var p = a.Map(text.AnchorDataPoint.XValue, text.AnchorDataPoint.YValues[0]);
          if (!RectangleF.Inflate(a.plot, 1, 1).Contains(p)) continue;
          // The anchor point sits at the AnchorAlignment corner or edge of the text.
          var sz = g.MeasureString(text.Text, text.Font);
          int al = (int)text.AnchorAlignment;
          float x = (al & 0x111) != 0 ? p.X : (al & 0x444) != 0 ? p.X - sz.Width : p.X - sz.Width / 2;
          float y = al < 0x10 ? p.Y : al >= 0x100 ? p.Y - sz.Height : p.Y - sz.Height / 2;
          using (var b = new SolidBrush(text.ForeColor)) g.DrawString(text.Text, text.Font, b, x, y);
          Hit(new RectangleF(x, y, sz.Width, sz.Height), ChartElementType.Annotation, an, a);
        }
      }
    }

    #endregion
  }

  public class PrintingManager
  {
    readonly Chart chart;

    internal PrintingManager(Chart chart)
    {
      this.chart = chart;
      PrintDocument = new PrintDocument();
      PrintDocument.PrintPage += PrintDocument_PrintPage;
    }

    public PrintDocument PrintDocument { get; private set; }

    public void Print(bool showPrintDialog)
    {
      if (showPrintDialog)
        using (var dlg = new PrintDialog { Document = PrintDocument })
          if (dlg.ShowDialog() != DialogResult.OK) return;
      PrintDocument.Print();
    }

    void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
    {
      // The drawing at the chart's size, as a picture of twice its resolution scaled to fit within
      // the margins: Mono scales the place of text drawn on a scaled printer page twice.
      var m = e.MarginBounds;
      int w = Math.Max(1, chart.Width), h = Math.Max(1, chart.Height);
      float k = Math.Min((float)m.Width / w, (float)m.Height / h);
      using (var bmp = new Bitmap(2 * w, 2 * h))
      {
        using (var g = Graphics.FromImage(bmp))
        {
          g.ScaleTransform(2, 2);
          chart.Draw(g, w, h);
        }
        e.Graphics.DrawImage(bmp, m.X, m.Y, w * k, h * k);
      }
    }
  }
}
