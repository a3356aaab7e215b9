// Stand-in for the chart control's enumerations: the values the program names.
namespace System.Windows.Forms.DataVisualization.Charting
{
  public enum SeriesChartType { Line, Range, Bar }

  public enum ChartImageFormat { Jpeg, Png, Bmp, Tiff, Gif, Emf }

  public enum ChartDashStyle { NotSet, Dot, Solid }

  public enum MarkerStyle { None, Circle }

  public enum Docking { Top, Right, Bottom, Left }

  public enum LegendStyle { Column, Row, Table }

  public enum ChartElementType
  {
    Nothing, Title, PlottingArea, AxisTitle, AxisLabels, DataPoint, LegendItem, Annotation,
    ScrollBarThumbTracker, ScrollBarSmallDecrement, ScrollBarSmallIncrement,
    ScrollBarLargeDecrement, ScrollBarLargeIncrement, ScrollBarZoomReset
  }

  public enum ChartColorPalette { None }

  public enum LabelMarkStyle { None }

  public enum IntervalAutoMode { FixedCount, VariableCount }

  public enum AxisEnabled { Auto, True, False }

  public enum AxisName { X, Y, X2, Y2 }

  public enum LabelAutoFitStyles { None, DecreaseFont }

  // Same numbers as the matching System.Drawing.ContentAlignment values, since the program casts
  // one boxed value to both types.
  public enum LabelAlignmentStyles { TopRight = 4, Right = 64, BottomRight = 1024 }

  public enum LabelCalloutStyle { None }

  public enum LineAnchorCapStyle { None }

  public enum LabelOutsidePlotAreaStyle { Yes, No, Partial }
}
