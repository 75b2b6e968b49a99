using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// Radar chart: one axis per selected attribute, from the centre outwards, with the
  /// attribute's scale ticks and value names on it (attribute coordinates) over a background grid
  /// of polygons. Each selected alternative is a closed curve through its values in its palette
  /// colour (a second curve through the highest values when a value spans several), with points
  /// coloured as bad, neutral or good values; alternatives in aShaded are filled. A legend of the
  /// alternatives is on the right.
  /// </summary>
  public class DexiRadarChart : DexiEvalChart {
    /// <summary>Distance of the lowest scale value from the centre, as a part of the radius.</summary>
    public const double InnerFraction = 0.1;
    public const int GridLevels = 4;

    private readonly int[] fShaded;
    private List<DexiAltValueRange> fValueRanges;

    public DexiRadarChart(int aWidth, int aHeight, DexiModel aModel, DexiChartParameters aParameters,
      int[] aAltOrder = null, int[] aShaded = null) : base(aWidth, aHeight, aModel, aParameters, aAltOrder) {
      fShaded = aShaded;
    }

    public int PointRadius => Parameters.RadarPointRadius;

    protected override void AllocateResources() {
      base.AllocateResources();
      fValueRanges = Enumerable.Range(0, AttCount).Select(a => new DexiAltValueRange(Parameters.SelectedAttributes[a], Model)).ToList();
    }

    protected override void Measure() {
      base.Measure();
      int lLegend = AltTextWidth + 2 * AltGap + LegendWidth + LegendGap;
      ChartArea = new Rectangle(ChartRect.X, ChartRect.Y, Math.Max(1, ChartRect.Width - lLegend), ChartRect.Height);
      GridArea = RadarArea(ChartArea);
    }

    /// <summary>The square of the radar centred in aRect, leaving room for the attribute names.</summary>
    protected Rectangle RadarArea(Rectangle aRect) {
      int lRadius = Math.Min(aRect.Width / 2 - Math.Min(AttTextWidth, aRect.Width / 4), aRect.Height / 2 - AttTextHeight) - AttGap;
      lRadius = Math.Max(lRadius, 10);
      return new Rectangle(aRect.X + aRect.Width / 2 - lRadius, aRect.Y + aRect.Height / 2 - lRadius, 2 * lRadius, 2 * lRadius);
    }

    /// <summary>The point at aFraction of the radius on attribute aAtt's axis; the first axis points up.</summary>
    protected PointF AxisPoint(Rectangle aGrid, int aAtt, double aFraction) {
      double lAngle = (-90 + 360.0 * aAtt / AttCount) * Math.PI / 180;
      double lRadius = aGrid.Width / 2.0 * aFraction;
      return new PointF((float)(aGrid.X + aGrid.Width / 2.0 + lRadius * Math.Cos(lAngle)),
        (float)(aGrid.Y + aGrid.Height / 2.0 + lRadius * Math.Sin(lAngle)));
    }

    /// <summary>Where aValue lies on the axis of attribute aAtt, as a part of the radius.</summary>
    protected double ValueFraction(int aAtt, double aValue) {
      var lRange = fValueRanges[aAtt];
      return Utils.LinMap(aValue, lRange.MinValue, lRange.MaxValue, InnerFraction, 1);
    }

    protected void DrawGrid(Rectangle aGrid) {
      using (var lPen = Drawing.GridPenData.NewPen())
        for (int l = 0; l <= GridLevels; l++) {
          double lFraction = InnerFraction + l * (1 - InnerFraction) / GridLevels;
          Graphics.DrawPolygon(lPen, Enumerable.Range(0, AttCount).Select(a => AxisPoint(aGrid, a, lFraction)).ToArray());
        }
      using (var lPen = Drawing.ScalePenData.NewPen())
        for (int a = 0; a < AttCount; a++)
          Graphics.DrawLine(lPen, AxisPoint(aGrid, a, 0), AxisPoint(aGrid, a, 1));
    }

    /// <summary>Tick marks and value names on each axis; a message where the range is undefined.</summary>
    protected void DrawScales(Rectangle aGrid) {
      using (var lPen = Drawing.ScalePenData.NewPen())
        for (int a = 0; a < AttCount; a++) {
          var lRange = fValueRanges[a];
          if (!lRange.Defined) {
            var lMid = AxisPoint(aGrid, a, 0.5);
            DrawText(Parameters.SelectedAttributes[a].Scale == null ? "Undefined scale" : "Undefined scale borders",
              ValFont, (int)lMid.X, (int)lMid.Y, HorizontalAlignment.Center, HorizontalAlignment.Center);
            continue;
          }
          // Ticks go across the axis; the names are beside the ticks' clockwise ends.
          double lAngle = (360.0 * a / AttCount) * Math.PI / 180;
          double lCos = Math.Cos(lAngle), lSin = Math.Sin(lAngle);
          float dx = (float)(TickLength / 2.0 * lCos), dy = (float)(TickLength / 2.0 * lSin);
          for (int t = 0; t < lRange.TickCount; t++) {
            var p = AxisPoint(aGrid, a, ValueFraction(a, lRange.MinValue + t * lRange.TickSpacing));
            Graphics.DrawLine(lPen, p.X - dx, p.Y - dy, p.X + dx, p.Y + dy);
            DrawText(lRange.Ticks[t], ValFont, (int)(p.X + 2 * dx), (int)(p.Y + 2 * dy), Align(lCos), Align(lSin));
          }
        }
    }

    /// <summary>The attribute names just outside the ends of the axes.</summary>
    protected void DrawAttNames(Rectangle aGrid) {
      for (int a = 0; a < AttCount; a++) {
        double lAngle = (-90 + 360.0 * a / AttCount) * Math.PI / 180;
        double lCos = Math.Cos(lAngle), lSin = Math.Sin(lAngle);
        var p = AxisPoint(aGrid, a, 1 + (double)AttGap / Math.Max(1, aGrid.Width / 2));
        DrawText(Parameters.SelectedAttributes[a].Name, AttFont, (int)p.X, (int)p.Y, Align(lCos), Align(lSin));
      }
    }

    /// <summary>Alignment of a text placed from a point in the direction with this cosine (or sine).</summary>
    protected static HorizontalAlignment Align(double aCos) =>
      aCos > 0.3 ? HorizontalAlignment.Left : aCos < -0.3 ? HorizontalAlignment.Right : HorizontalAlignment.Center;

    /// <summary>The curve(s), shading and points of alternative aAlt.</summary>
    protected void DrawAlternative(Rectangle aGrid, int aAlt, bool aShade) {
      var lInfos = Enumerable.Range(0, AttCount).Select(a =>
        fValueRanges[a].Defined ? ValueInfo(aAlt, Parameters.SelectedAttributes[a]) : null).ToArray();
      PointF? Point(int a, bool aHigh) =>
        lInfos[a] == null || lInfos[a].Count == 0 ? (PointF?)null :
        AxisPoint(aGrid, a, ValueFraction(a, aHigh ? lInfos[a].Values.Last() : lInfos[a].Values[0]));
      var lColor = AltColor(aAlt);
      if (aShade) {
        var lPoints = Enumerable.Range(0, AttCount).Select(a => Point(a, true)).Where(p => p.HasValue).Select(p => p.Value).ToArray();
        if (lPoints.Length > 2)
          using (var lBrush = new SolidBrush(TransparentColor(lColor)))
            Graphics.FillPolygon(lBrush, lPoints);
      }
      using (var lPen = new Pen(lColor, (float)Parameters.LineWidth))
        foreach (bool lHigh in lInfos.Any(i => i != null && i.Count > 1) ? new[] { false, true } : new[] { false })
          for (int a = 0; a < AttCount; a++) {
            PointF? p1 = Point(a, lHigh), p2 = Point((a + 1) % AttCount, lHigh);
            if (p1.HasValue && p2.HasValue)
              Graphics.DrawLine(lPen, p1.Value, p2.Value);
          }
      for (int a = 0; a < AttCount; a++)
        if (lInfos[a] != null)
          foreach (var lValue in lInfos[a].Values) {
            var p = AxisPoint(aGrid, a, ValueFraction(a, lValue));
            var lRect = new RectangleF(p.X - PointRadius, p.Y - PointRadius, 2 * PointRadius, 2 * PointRadius);
            using (var lBrush = ValueBrush(Parameters.SelectedAttributes[a].Scale, lValue))
              Graphics.FillEllipse(lBrush, lRect);
            Graphics.DrawEllipse(Pens.Black, lRect.X, lRect.Y, lRect.Width, lRect.Height);
          }
    }

    /// <summary>A colour box and the name of each drawn alternative, right of ChartArea.</summary>
    protected void DrawLegend() {
      int lLeft = ChartArea.Right + AltGap;
      int lY = ChartArea.Y;
      foreach (int lAlt in AltOrder.Where(a => Parameters.IsSelected(a))) {
        var lRect = new Rectangle(lLeft, lY + AltTextHeight / 2 - LegendHeight / 2, LegendWidth, LegendHeight);
        using (var lBrush = new SolidBrush(AltColor(lAlt)))
          Graphics.FillRectangle(lBrush, lRect);
        Graphics.DrawRectangle(Pens.Black, lRect);
        DrawText(Model.AltNames[lAlt].Name, AltFont, lLeft + LegendWidth + LegendGap, lY);
        lY += AltTextHeight + AltGap;
      }
    }

    /// <summary>The radar(s) of the chart; the grid of radars overrides this.</summary>
    protected virtual void DrawRadars() {
      DrawGrid(GridArea);
      foreach (int lAlt in AltOrder.Where(a => Parameters.IsSelected(a)))
        DrawAlternative(GridArea, lAlt, fShaded != null && fShaded.Contains(lAlt));
      DrawScales(GridArea);
      DrawAttNames(GridArea);
      DrawLegend();
    }

    public override void DrawChart() {
      base.DrawChart();
      DrawRadars();
    }
  }
}
