/*
 * Draws a chart with one horizontal line per selected attribute, stacked top to bottom. Each
 * selected alternative's values are plotted as dots on those lines and joined from line to line in
 * the alternative's palette colour, with a colour legend on the right. AllocateResources builds
 * one value range per attribute. Measure splits the rectangle into a name column, the chart area
 * and the legend, and sets the line spacing. DrawChart paints in layers; for each alternative,
 * PrepareValues fills fAltPoints with pixel points per attribute, which DrawConnections and the
 * dot drawing then read, so preparation must come before both.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using DexiLibrary;
using DexiUtils;

namespace DexiLibrary
{
  public class DexiAbaconChart : DexiEvalChart
  {
    public int PointRadius
    {
      get { return Parameters.AbaconPointRadius; }
    }

    /// <summary>
    /// Vertical distance in pixels between attribute lines, set by Measure and read by AttY.
    /// </summary>
    private int fLineGap;
    /// <summary>
    /// One value range per selected attribute, index-aligned with Parameters.SelectedAttributes; it
    /// supplies the tick labels and the min/max used to place continuous values.
    /// </summary>
    private List<DexiAltValueRange> fValueRanges;
    /// <summary>
    /// Pixel points of the alternative currently being drawn, one AxisPoints per attribute in
    /// attribute order; rebuilt for each alternative.
    /// </summary>
    private List<AxisPoints> fAltPoints;
    protected override void AllocateResources()
    {
      base.AllocateResources();
      fValueRanges = new List<DexiAltValueRange>();
      for (int a=0; a<Parameters.AttCount; a++)
      {
        DexiAltValueRange range = new DexiAltValueRange( Parameters.SelectedAttributes[a], Model as IDexiAlternatives);
        fValueRanges.Add( range);
        // Reset is called on every range as it is created, before Measure reads its ticks.
        range.Reset();
      }
    }

    public DexiAbaconChart( int aWidth, int aHeight, DexiModel aModel, DexiChartParameters aParameters, int[] aAltOrder = null): base( aWidth, aHeight, aModel, aParameters, aAltOrder)
    {
    }

    protected override void Measure()
    {
      base.Measure();
      // Widen the side gap so that half the widest tick label plus 2*ValGap fits, which keeps
      // labels centred on the end ticks inside ChartArea; the loop is skipped while fValueRanges
      // is still null.
      int lMinSideGap = MinSideGap;
      if ( fValueRanges!=null)
      {
        foreach ( DexiAltValueRange lRange in fValueRanges)
        {
          for ( int a=0; a<lRange.TickCount; a++)
          {
            int lTickGap = MeasureWidth( lRange.Ticks[a], ValFont)/2 + 2*ValGap;
            lMinSideGap = Math.Max( lMinSideGap, lTickGap);
          }
        }
      }
      int lHeight = ChartRect.Height;
      int lAtts = AttCount;
      // Height is split evenly among attributes, e.g. 200 pixels for 5 attributes gives 40;
      // Math.Max(1, …) guards the division when there are zero attributes, and the result is
      // floored at 4 pixels.
      int lLineGap = lHeight / Math.Max( 1, lAtts);
      fLineGap = Math.Max( 4, lLineGap);
      int lAttWidth = AttTextWidth + AttGap + TickLength;
      int lLegendWidth = AltTextWidth + 2*AltGap + LegendWidth + LegendGap;
      // Attribute names take the left side and the legend the right, so ChartArea starts after
      // lAttWidth and loses both widths.
      ChartArea = new Rectangle( ChartRect.X + lAttWidth, ChartRect.Y, ChartRect.Width - lAttWidth - lLegendWidth, ChartRect.Height);
      // GridArea is ChartArea inset by the side gap on both sides; values and ticks are mapped
      // into its horizontal span.
      GridArea = new Rectangle( ChartArea.X + lMinSideGap, ChartArea.Y, ChartArea.Width - 2*lMinSideGap, ChartArea.Height);
    }
    
    protected int AttY( int aIdx)
    {
      // Lines sit in the middle of their band; with fLineGap 40, index 0 gives y 20 and index 2
      // gives 100, both below ChartArea.Y. The result includes the ChartArea.Y offset.
      int result = ChartArea.Y + (int) Math.Round( ( aIdx + 0.5)*fLineGap);
      return result;
    }
    
    protected Color AlternativeColor( int aAlt)
    {
      // Colours cycle through the palette by alternative index: with 8 colours, alternative 10
      // gets colour 2, so the legend swatch and the lines of one alternative match.
      Color result = Palette[aAlt % ( Palette?.Length ?? 0)];
      return result;
    }

    protected void DrawChartArea()
    {
      using ( Pen lPen = Drawing.BorderPenData.NewPen())
        Graphics.DrawRectangle( lPen, ChartArea);
    }
    
    protected void DrawAttNames()
    {
      for ( int a=0; a<AttCount; a++)
      {
        // Names are right-aligned to end AttGap short of the tick stub that DrawGrid draws left of
        // ChartArea, and are centred vertically on their line.
        int lRight = ChartArea.X - TickLength - AttGap;
        int lYMid = AttY( a);
        DrawText( 
          Parameters.SelectedAttributes[a].Name, 
          AttFont, 
          lRight, 
          lYMid, 
          HorizontalAlignment.Right, 
          HorizontalAlignment.Center);
      }
    }

    protected void DrawAltNames()
    {
      // Legend rows stack downward from the top of ChartArea in AltOrder, each AltTextHeight +
      // AltGap high, and only selected alternatives get a row.
      int lLeft = ChartArea.Right + AltGap;
      int lY = ChartArea.Y;
      foreach ( int lAlt in AltOrder)
        if ( Parameters.IsSelected( lAlt))
        {
          Color lColor = AlternativeColor( lAlt);
          using ( Brush lBrush = new SolidBrush( lColor))
            {
              // The swatch is centred vertically on the middle of the text row.
              Rectangle lRect = new Rectangle( lLeft, lY + AltTextHeight/2 - LegendHeight/2, LegendWidth, LegendHeight);
              Graphics.FillRectangle( lBrush, lRect);
              Graphics.DrawRectangle( Pens.Black, lRect);
            }
          int lTextLeft = lLeft + LegendWidth + LegendGap;
          String lAltName = Model.AltNames[lAlt].Name;
          DrawText( lAltName, AltFont, lTextLeft, lY, HorizontalAlignment.Left, HorizontalAlignment.Left);
          lY += AltTextHeight + AltGap;
        }
    }
    
    protected void DrawGrid()
    {
      for ( int a=0; a<AttCount; a++)
      {
        // Each line starts TickLength left of ChartArea, forming a stub between the attribute name
        // and the chart.
        int lLeft = ChartArea.X - TickLength;
        int lRight = ChartArea.Right;
        int lY = AttY( a);
        using ( Pen lPen = Drawing.GridPenData.NewPen())
          Graphics.DrawLine( lPen, lLeft, lY, lRight, lY);
      }
    }
    
    protected void DrawScale( int aIdx, bool aTicks, bool aValues) 
    {
      DexiAltValueRange lRange = fValueRanges[aIdx];
      DexiAttribute lAttr = Parameters.SelectedAttributes[aIdx];
      int lY = AttY( aIdx);
      // A missing scale or an undefined range is shown as a centred message under the line instead
      // of ticks.
      String lErr = lAttr.Scale == null ? "Undefined scale" : ( lRange.Defined ? null : "Undefined scale borders");
      if ( lErr != null)
      {
        DrawText( lErr, ValFont, GridArea.X + GridArea.Width / 2, lY + ValGap, HorizontalAlignment.Center, HorizontalAlignment.Left);
        return;
      }

      int lGridLeft = GridArea.X;
      int lGridRight = GridArea.Right;
      for ( int a=0; a<lRange.TickCount; a++)
      {
        using ( Pen lPen = Drawing.GridPenData.NewPen())
          {
            // Tick a sits at MinValue + a*TickSpacing, mapped linearly onto GridArea: with range
            // 0..10 and grid 100..300, a value of 5 gives x 200. Ticks straddle the line and
            // labels go below it.
            double lValue = lRange.MinValue + a*lRange.TickSpacing;
            long lX = (long) Math.Round( Utils.LinMap( 
              lValue, lRange.MinValue, lRange.MaxValue,
              lGridLeft, lGridRight));
            if ( aTicks)
              Graphics.DrawLine( lPen, (int) lX, lY - TickLength/2, (int) lX, lY + TickLength/2);
            if ( aValues)
              DrawText( lRange.Ticks[a], ValFont, (int) lX, lY + TickLength + ValGap, HorizontalAlignment.Center, HorizontalAlignment.Left);
          }
      }
    }

    protected void DrawScales( bool aTicks, bool aValues)
    {
      for ( int a=0; a<AttCount; a++)
        DrawScale( a, aTicks, aValues);
    }

    protected void PrepareValue( double aValue, int aAtt)
    {
      // Continuous values are positioned by the attribute's value range; nothing is added when the
      // range is missing or undefined.
      DexiAltValueRange range = fValueRanges[aAtt];
      if ( range == null || ! range.Defined)
        return;
      DexiAttribute attr = Parameters.SelectedAttributes[aAtt];
      DexiContinuousScale scale = attr.Scale as DexiContinuousScale;
      long lX = (long) Math.Round( Utils.LinMap( 
          aValue, range.MinValue, range.MaxValue,
          GridArea.X, GridArea.Right));
      // Last() is the AxisPoints that PrepareValues(int) added for this attribute just before this
      // call.
      fAltPoints.Last().AddPoint( new Point( (int) lX, AttY( aAtt)), ValueBrushData( scale, aValue), "");
    }
    
    protected void PrepareValue( Distribution aValue, int aAtt)
    {
      DexiAttribute attr = Parameters.SelectedAttributes[aAtt];
      if ( attr.Scale == null)
        return;
      DexiDiscreteScale scale = attr.Scale as DexiDiscreteScale;
      // Each discrete value with positive membership becomes one point, mapped from
      // LowInt..HighInt onto GridArea; for a scale of 0..4 and a grid of 100..300, value 2 lands
      // at 200. Points are added in ascending order, so Points[0] is leftmost and the last point
      // is rightmost, which DrawConnection relies on.
      for ( int a=scale.LowInt; a<=scale.HighInt; a++)
      {
        double lVal = Values.GetDistribution( aValue, a);
        if ( lVal > 0)
        {
          long lX = (long) Math.Round( Utils.LinMap( 
              a, scale.LowInt, scale.HighInt,
              GridArea.X, GridArea.Right));
          fAltPoints.Last().AddPoint( new Point( (int) lX, AttY( aAtt)), ValueBrushData( scale, a), "");
        }
      }
    }
    
    protected void PrepareValues( int aAlt, int aAtt)
    {
      DexiAttribute attr = Parameters.SelectedAttributes[aAtt];
      if ( attr.Scale == null)
        return;
      bool continuous = attr.Scale.IsContinuous;
      DexiValue value = Model[ aAlt, attr];
      // An undefined value leaves the attribute's AxisPoints empty, which later breaks the
      // connection at that line.
      if ( DexiValue.ValueIsDefined( value))
      {
        if ( continuous)
          PrepareValue( value.AsFloat, aAtt);
        else
          PrepareValue( value.AsDistribution, aAtt);
      }
    }

    protected void PrepareValues( int aAlt)
    {
      // Each AxisPoints is added before it is filled so that PrepareValue can reach it through
      // Last(). Every attribute gets one even when empty, keeping list indices equal to attribute
      // indices.
      fAltPoints = new List<AxisPoints>();
      for ( int lAtt=0; lAtt<Parameters.AttCount; lAtt++)
      {
        AxisPoints lPoints = new AxisPoints();
        fAltPoints.Add( lPoints);
        PrepareValues( aAlt, lAtt);
      }
    }
    
    protected void DrawValues( int aAlt, int aAtt)
    {
      AxisPoints lPoints = fAltPoints[aAtt];
      for ( int a=0; a<lPoints.Count; a++)
      {
        AxisPoint lPoint = lPoints.Points[a];
        Point lCoord = lPoint.Coord;
        using ( Brush lBrush = lPoint.Brush.NewBrush())
        {
          Pen lPen = Pens.Black;
          // Each point is drawn as a filled circle of PointRadius around its coordinate, with a
          // black outline.
          Rectangle lRect = new Rectangle( lCoord.X - PointRadius, lCoord.Y - PointRadius, 2*PointRadius, 2*PointRadius);
          Graphics.FillEllipse( lBrush, lRect);
          Graphics.DrawEllipse( lPen, lRect);
        }
      }
    }
    
    protected void DrawValues( int aAlt)
    {
      for ( int a=0; a<Parameters.AttCount; a++)
        DrawValues( aAlt, a);
    }
    
    protected void DrawValues()
    {
      // lIdx counts only selected alternatives and sets each one's horizontal line shift.
      // Connections are drawn before the dots so that the dots lie on top of them.
      int lIdx = 0;
      foreach ( int lAlt in AltOrder)
        if ( Parameters.IsSelected( lAlt))
        {
          PrepareValues( lAlt);
          DrawConnections( lIdx, lAlt);
          DrawValues( lAlt);
          lIdx++;
        }
    }

    protected void DrawConnection( int aIdx, int aAlt, AxisPoints aFrom, AxisPoints aTo)
    {
      // Offset from the middle index times aWidth, using integer halving: for AltCount 5, index 0
      // gives -2, a shift of -6 pixels with width 3, and index 4 gives +6. This spreads apart
      // overlapping lines of different alternatives.
      int AltShift( int aWidth)
      {
        int lDW = aIdx - (AltCount - 1) / 2;
        int result = lDW * aWidth;
        return result;
      }
      // A line with no points for either attribute leaves a gap in the alternative's path.
      if ( aFrom.Count == 0 || aTo.Count == 0)
        return;
      Color lColor = AlternativeColor( aAlt);
      Color lTransColor = TransparentColor( lColor);
      using ( Pen lPen = new Pen( lColor, (float) Parameters.LineWidth))
      {
        int lTransDW = AltShift( 3);
        // Only the lines are shifted; ResetTransform clears the shift afterwards, which also drops
        // any other transform set on Graphics.
        Graphics.TranslateTransform( lTransDW, 0);
        Graphics.DrawLine( lPen, aFrom.Points[0].Coord, aTo.Points[0].Coord);
        Graphics.ResetTransform();
        // When either end holds several points, the span between the first and last points is
        // filled as a translucent band, and its right edge is drawn as a second line.
        if ( aFrom.Count > 1 || aTo.Count > 1)
        {
          using ( Brush lTrans = new SolidBrush( lTransColor))
            Graphics.FillPolygon( lTrans, new Point[] { aFrom.Points[0].Coord, aFrom.Points.Last().Coord, aTo.Points.Last().Coord, aTo.Points[0].Coord});
          Graphics.TranslateTransform( lTransDW, 0);
          Graphics.DrawLine( lPen, aFrom.Points.Last().Coord, aTo.Points.Last().Coord);
          Graphics.ResetTransform();
        }
      }
    }

    protected void DrawConnections( int aIdx, int aAlt)
    {
      for ( int a=0; a<fAltPoints.Count - 1; a++)
      {
        int lIdx = a + 1;
        AxisPoints lFrom = fAltPoints[a];
        AxisPoints lTo = fAltPoints[lIdx];
        DrawConnection( aIdx, aAlt, lFrom, lTo);
      }
    }

    public override void DrawChart()
    {
      base.DrawChart();
      DrawChartArea();
      DrawAttNames();
      DrawAltNames();
      DrawGrid();
      DrawChartArea(); // if grid fills chart area with color
      // Ticks go under the values, and tick labels over them.
      DrawScales( true, false);
      DrawValues();
      DrawScales( false, true); // if grid fills chart area with color, it would fill up also values!
    }
  }
}
