// Stand-in for the chart control's elements and collections: plain holders of what the program
// sets; the Chart draws from them.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
  public class ChartElement
  {
    internal Chart chart;
    string name;

    public object Tag { get; set; }
    public string Name { get { return name; } set { name = value; Changed(); } }

    internal void Changed()
    {
      if (chart != null) chart.Invalidate();
    }
  }

  /// <summary>Elements of one kind, found by index or name; names must be unique</summary>
  public class ChartNamedElementCollection<T> : Collection<T> where T : ChartElement, new()
  {
    internal Chart chart;

    public T this[string name]
    {
      get
      {
        foreach (T e in this) if (e.Name == name) return e;
        throw new ArgumentException("No chart element named '" + name + "'");
      }
    }

    public bool IsUniqueName(string name)
    {
      return !this.Any(e => e.Name == name);
    }

    public T Add(string name)
    {
      var e = new T();
      e.Name = name;
      Add(e);
      return e;
    }

    protected override void InsertItem(int index, T item)
    {
      if (!string.IsNullOrEmpty(item.Name) && !IsUniqueName(item.Name))
        throw new ArgumentException("A chart element named '" + item.Name + "' already exists");
      item.chart = chart;
      base.InsertItem(index, item);
      item.Changed();
    }

    protected override void RemoveItem(int index)
    {
      base.RemoveItem(index);
      if (chart != null) chart.Invalidate();
    }
  }

  public class Legend : ChartElement
  {
    LegendStyle style = LegendStyle.Table;

    /// <summary>
    /// Setting Docking or IsTextAutoFit does not call Changed, so the chart is not redrawn at once.
    /// The chart control redraws on such changes.
    /// </summary>
    public Docking Docking { get; set; }
    public bool IsTextAutoFit { get; set; }
    public LegendStyle LegendStyle { get { return style; } set { style = value; Changed(); } }
  }

  public class LegendItem : ChartElement
  {
    public Legend Legend { get; internal set; }
  }

  public class Title : ChartElement
  {
    string text;

    public Title() { }
    public Title(string text, Docking docking)
    {
      this.text = text;
      Docking = docking;
    }

    public string Text { get { return text; } set { text = value; Changed(); } }
    public Docking Docking { get; set; }
    public Color ForeColor { get; set; } = Color.Black;
  }

  public class ChartArea : ChartElement
  {
    internal RectangleF plot;
    // Horizontal and vertical axis as drawn; a bar chart lays its X axis vertically.
    internal Axis hx, vy;
    internal bool bar;

    public ChartArea()
    {
      AxisX = new Axis(this, AxisName.X);
      AxisY = new Axis(this, AxisName.Y);
      AxisY2 = new Axis(this, AxisName.Y2);
      hx = AxisX;
      vy = AxisY;
    }

    public Axis AxisX { get; private set; }
    public Axis AxisY { get; private set; }
    public Axis AxisY2 { get; private set; }
    public Cursor CursorX { get; } = new Cursor();
    public Cursor CursorY { get; } = new Cursor();

    public void RecalculateAxesScale()
    {
      if (chart != null) chart.Measure();
    }

    internal PointF Map(double x, double y)
    {
      return bar ? new PointF(hx.Map(y), vy.Map(x)) : new PointF(hx.Map(x), vy.Map(y));
    }
  }

  public class Cursor
  {
    public bool IsUserSelectionEnabled { get; set; }
  }

  public class Axis : ChartElement
  {
    internal ChartArea area;
    // Scale of the last layout: range, interval and the pixels of its two ends.
    internal double lo = double.NaN, hi = double.NaN, iv;
    internal float p0, p1;
    // Limits as set; NaN leaves them to the data.
    internal double min = double.NaN, max = double.NaN;
    string title = "";
    bool log;

    internal Axis(ChartArea area, AxisName name)
    {
      this.area = area;
      AxisName = name;
      ScaleView = new AxisScaleView(this);
    }

    public AxisName AxisName { get; private set; }
    public AxisScaleView ScaleView { get; private set; }
    public IntervalAutoMode IntervalAutoMode { get; set; }
    public LabelStyle LabelStyle { get; } = new LabelStyle();
    public Grid MajorGrid { get; } = new Grid();
    public CustomLabelsCollection CustomLabels { get; } = new CustomLabelsCollection();
    public string Title { get { return title; } set { title = value; area.Changed(); } }
    public Font TitleFont { get; set; } = new Font("Microsoft Sans Serif", 8f);
    public bool IsLogarithmic { get { return log; } set { log = value; area.Changed(); } }
    public double LogarithmBase { get; set; } = 10;
    // Unset limits read back as the range of the last layout.
    public double Minimum { get { return double.IsNaN(min) ? lo : min; } set { min = value; area.Changed(); } }
    public double Maximum { get { return double.IsNaN(max) ? hi : max; } set { max = value; area.Changed(); } }
    public double Interval { get; set; }
    public bool IsLabelAutoFit { get; set; }
    public LabelAutoFitStyles LabelAutoFitStyle { get; set; }
    public int LabelAutoFitMinFontSize { get; set; }
    public bool IsReversed { get; set; }
    public AxisEnabled Enabled { get; set; }

    double Frac(double v)
    {
      if (!log) return (v - lo) / (hi - lo);
      return (Math.Log(v, LogarithmBase) - Math.Log(lo, LogarithmBase)) / (Math.Log(hi, LogarithmBase) - Math.Log(lo, LogarithmBase));
    }

    internal float Map(double v)
    {
      double px = p0 + (p1 - p0) * Frac(v);
      return double.IsInfinity(px) ? float.NaN : (float)Math.Max(-1e6, Math.Min(1e6, px));
    }

    internal double Value(float px)
    {
      double f = (px - p0) / (p1 - p0);
      return log ? lo * Math.Pow(hi / lo, f) : lo + f * (hi - lo);
    }
  }

  public class AxisScaleView
  {
    readonly Axis axis;
    readonly Stack<double[]> views = new Stack<double[]>();

    internal AxisScaleView(Axis axis)
    {
      this.axis = axis;
    }

    public bool Zoomable { get; set; }
    public double SmallScrollSize { get; set; }
    public bool IsZoomed { get { return views.Count > 0; } }
    public double ViewMinimum { get { return IsZoomed ? views.Peek()[0] : axis.Minimum; } }
    public double ViewMaximum { get { return IsZoomed ? views.Peek()[1] : axis.Maximum; } }

    internal void Zoom(double from, double to)
    {
      views.Push(new[] { from, to });
      axis.area.Changed();
    }

    /// <summary>Undo the last zoom</summary>
    public void ZoomReset()
    {
      if (IsZoomed) views.Pop();
      axis.area.Changed();
    }
  }

  public class LabelStyle
  {
    public string Format { get; set; } = "";
    public bool IsEndLabelVisible { get; set; } = true;
    public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
    public double Interval { get; set; }
  }

  public class Grid
  {
    public Color LineColor { get; set; } = Color.Black;
    public double Interval { get; set; }
  }

  public class CustomLabel : ChartElement
  {
    public CustomLabel(double fromPosition, double toPosition, string text)
    {
      FromPosition = fromPosition;
      ToPosition = toPosition;
      Text = text;
    }

    public double FromPosition { get; set; }
    public double ToPosition { get; set; }
    public string Text { get; set; }
  }

  public class CustomLabelsCollection : Collection<CustomLabel>
  {
    /// <summary>
    /// rowIndex and markStyle are ignored in this stub, unlike the chart control, which keeps them
    /// as the label's row index and mark style.
    /// </summary>
    public CustomLabel Add(double fromPosition, double toPosition, string text, int rowIndex, LabelMarkStyle markStyle)
    {
      var l = new CustomLabel(fromPosition, toPosition, text);
      Add(l);
      return l;
    }
  }

  public class Series : ChartElement
  {
    Color color;

    public Series() : this("") { }
    public Series(string name)
    {
      Name = name;
    }

    public SeriesChartType ChartType { get; set; }
    public string ChartArea { get; set; } = "";
    /// <summary>
    /// The point collection has no link to the chart, so adding, binding or clearing points does
    /// not redraw it here, unlike the chart control.
    /// </summary>
    public DataPointCollection Points { get; } = new DataPointCollection();
    public bool IsVisibleInLegend { get; set; } = true;
    public string LegendToolTip { get; set; } = "";
    public Color Color { get { return color; } set { color = value; Changed(); } }
    public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
    public Color LabelForeColor { get; set; } = Color.Black;
    public SmartLabelStyle SmartLabelStyle { get; } = new SmartLabelStyle();
  }

  public class DataPointCollection : Collection<DataPoint>
  {
    /// <summary>Replace the points by x paired with one Y value from each of yValues</summary>
    public void DataBindXY(IEnumerable xValue, params IEnumerable[] yValues)
    {
      var ys = yValues.Select(y => y.Cast<object>().Select(Convert.ToDouble).ToList()).ToList();
      Clear();
      int i = 0;
      foreach (var x in xValue)
      {
        Add(new DataPoint(Convert.ToDouble(x), ys.Select(y => y[i]).ToArray()));
        i++;
      }
    }

    /// <summary>Add a point; a non-numeric x becomes the point's category label, placed by order</summary>
    public int AddXY(object xValue, params object[] yValue)
    {
      var p = new DataPoint(Count + 1, yValue.Select(Convert.ToDouble).ToArray());
      if (xValue is string) p.AxisLabel = (string)xValue;
      else p.XValue = Convert.ToDouble(xValue);
      Add(p);
      return Count - 1;
    }

    public DataPoint FindMaxByValue()
    {
      return this.OrderByDescending(p => p.YValues[0]).FirstOrDefault();
    }

    public DataPoint FindMinByValue()
    {
      return this.OrderBy(p => p.YValues[0]).FirstOrDefault();
    }
  }

  public class DataPoint : ChartElement
  {
    internal string AxisLabel = "";

    internal DataPoint(double x, double[] y)
    {
      XValue = x;
      YValues = y;
    }

    public double XValue { get; set; }
    public double[] YValues { get; set; }
    public string Label { get; set; }
    public Color LabelForeColor { get; set; }
    public MarkerStyle MarkerStyle { get; set; }
    public int MarkerSize { get; set; } = 5;
    public Color MarkerColor { get; set; }
    public Font Font { get; set; }
    public Color Color { get; set; }

    public override string ToString()
    {
      return "X=" + XValue + ", Y=" + string.Join(", ", YValues);
    }
  }

  public class SmartLabelStyle
  {
    public bool Enabled { get; set; }
    public Color CalloutLineColor { get; set; }
    public LabelCalloutStyle CalloutStyle { get; set; }
    public ChartDashStyle CalloutLineDashStyle { get; set; }
    public LineAnchorCapStyle CalloutLineAnchorCapStyle { get; set; }
    public bool IsMarkerOverlappingAllowed { get; set; }
    public double MinMovingDistance { get; set; }
    public bool IsOverlappedHidden { get; set; }
    public LabelOutsidePlotAreaStyle AllowOutsidePlotArea { get; set; }
    public LabelAlignmentStyles MovingDirection { get; set; }
  }

  public class AnnotationSmartLabelStyle : SmartLabelStyle
  {
    /// <summary>
    /// The argument is ignored in this stub. The chart control keeps it as the element the style
    /// belongs to.
    /// </summary>
    public AnnotationSmartLabelStyle(object chartElement) { }
  }

  public class Annotation : ChartElement
  {
    public Axis AxisX { get; set; }
    public Axis AxisY { get; set; }
    public DataPoint AnchorDataPoint { get; set; }
    public Color ForeColor { get; set; } = Color.Black;
    public bool Visible { get; set; } = true;

    // Holds nothing that needs releasing.
    public void Dispose() { }
  }

  /// <summary>Text placed at its AnchorDataPoint</summary>
  public class TextAnnotation : Annotation
  {
    public string Text { get; set; } = "";
    public Font Font { get; set; } = new Font("Microsoft Sans Serif", 8f);
    public bool IsSizeAlwaysRelative { get; set; }
    // Where the anchor point sits on the text box.
    public ContentAlignment AnchorAlignment { get; set; } = ContentAlignment.BottomCenter;
    public ContentAlignment Alignment { get; set; }
    public bool AllowTextEditing { get; set; }
    public bool AllowMoving { get; set; }
    public AnnotationSmartLabelStyle SmartLabelStyle { get; set; } = new AnnotationSmartLabelStyle(null);
  }

  /// <summary>Vertical line across the plot at AnchorX</summary>
  public class VerticalLineAnnotation : Annotation
  {
    public bool IsInfinitive { get; set; }
    public string ClipToChartArea { get; set; }
    public int LineWidth { get; set; } = 1;
    public Color LineColor { get; set; } = Color.Black;
    public ChartDashStyle LineDashStyle { get; set; }
    public string ToolTip { get; set; }
    public double AnchorX { get; set; }
  }

  public class HitTestResult
  {
    public ChartElementType ChartElementType { get; set; }
    public object Object { get; set; }
    public ChartArea ChartArea { get; set; }
    public Series Series { get; set; }
    public Axis Axis { get; set; }
    public int PointIndex { get; set; } = -1;
  }

  public class ToolTipEventArgs : EventArgs
  {
    internal ToolTipEventArgs(HitTestResult result)
    {
      HitTestResult = result;
    }

    public HitTestResult HitTestResult { get; private set; }
    public string Text { get; set; } = "";
  }
}
