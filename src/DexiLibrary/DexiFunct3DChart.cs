/*
 * Renders a tabular decision function as a 3D chart. The two inputs chosen by the parameters
 * become the x and y axes, the output attribute's scale becomes the vertical z axis, and every
 * other input is held at the values in the parameters' Match array. Measure lays out the
 * rectangles and builds the projection map, and DrawChart then paints the background, grid, scale
 * labels, function and attribute names in that order. All geometry is first placed in a unit cube,
 * where each scale position is divided by scale size minus one and optionally mirrored, and is
 * then projected to pixels through the shared map. Overlay models are built lazily from the same
 * function on first use.
 */
using System;
using System.Drawing;
using DexiUtils;
using System.Windows.Forms;

namespace DexiLibrary
{
    /// <summary>
    /// Extends WinChart by overriding resource allocation, measuring and drawing. The fonts are set
    /// in AllocateResources and the projection map in Measure, so drawing needs both to have run
    /// first.
    /// </summary>
    public class DexiFunct3DChart : WinChart
    {    
      private DexiModel fModel;
      private WinChartDrawing fDrawing;
      private DexiAttribute fAttribute;
      private DexiTabularFunction fFunct;
      /// <summary>
      /// Supplies the two plotted input indices, fixed values for the other inputs, per-input
      /// dimensions and reversal flags, overlay switches, colors and layout sizes.
      /// </summary>
      private DexiFunct3DChartParameters fParameters;
      /// <summary>
      /// Projection from the unit cube to pixels, assigned only in Measure; every ProjX, ProjY and
      /// ProjPoint call reads it.
      /// </summary>
      private MapRangeToRectangle fMap3D;
      /// <summary>
      /// Drawable area inside the border, at least 100 pixels on each side.
      /// </summary>
      private Rectangle fChartRect;
      /// <summary>
      /// ChartRect minus the label margins; the cube is projected into this area.
      /// </summary>
      private Rectangle fChartArea;
      private Rectangle fGridArea;
      private Font fAttFont;
      private Font fValFont;
      /// <summary>
      /// Pixel heights of one line of attribute-name text and one line of value text, both set in
      /// Measure.
      /// </summary>
      private int fAttTextHeight;
      private int fValTextHeight;
      
      /// <summary>
      /// Guards only the lazily computed AttValTextWidth.
      /// </summary>
      protected readonly object fLock = new object();
      /// <summary>
      /// Created on first access through GetML and then reused; fQQ1 and fQQ2 follow the same
      /// pattern, and nothing here resets them.
      /// </summary>
      DexiMultilinearModel fML;

      protected DexiMultilinearModel GetML()
      {
        if (fML == null)
        {
          fML = new DexiMultilinearModel(fFunct);
        }

        return fML;
      }

      DexiQQ1Model fQQ1;

      protected DexiQQ1Model GetQQ1()
      {
        if (fQQ1 == null)
        {
          fQQ1 = new DexiQQ1Model(fFunct);
        }

        return fQQ1;
      }

      DexiQQ2Model fQQ2;

      protected DexiQQ2Model GetQQ2()
      {
        if (fQQ2 == null)
        {
          fQQ2 = new DexiQQ2Model(fFunct);
        }

        return fQQ2;
      }

      /// <summary>
      /// Takes unit-cube coordinates, not scale indices, so callers must convert first.
      /// </summary>
      protected int ProjX(double x, double y, double z)
      {
        int lResult = fMap3D.RectX(x, y, z);
        return lResult;
      }

      protected int ProjY(double x, double y, double z)
      {
        int lResult = fMap3D.RectY(x, y, z);
        return lResult;
      }

      /// <summary>
      /// Rounds the map's projected point to integer pixels through IntX and IntY. For example,
      /// (1,1,1) is the corner where both inputs and the output are at their last position.
      /// </summary>
      protected Point ProjPoint(double x, double y, double z)
      {
        ChartPoint lPoint = fMap3D.RectProj(x, y, z);
        Point lResult = new Point(lPoint.IntX, lPoint.IntY);
        return lResult;
      }

      protected void DrawLine(Point aPoint1, Point aPoint2, Pen aPen)
      {
        Graphics.DrawLine(aPen, aPoint1, aPoint2);
      }

      /// <summary>
      /// Draws between two unit-cube points without converting from scale indices; the grid and
      /// border lines use it because their coordinates are already in [0,1].
      /// </summary>
      protected void DrawLine(double ax1, double ay1, double az1, double ax2, double ay2, double az2, Pen aPen)
      {
        DrawLine(ProjPoint(ax1, ay1, az1), ProjPoint(ax2, ay2, az2), aPen);
      }

      /// <summary>
      /// Takes scale-position coordinates (first input, second input, output value) and converts
      /// each one to the unit cube with its own axis size and reversal before drawing. A segment is
      /// skipped when either output value is NaN, so a NaN from a model leaves a gap. Example: with
      /// the first input of size 3 reversed, x = 0 maps to (3-0-1)/2 = 1.
      /// </summary>
      protected void MapAndDrawLine(double ax1, double ay1, double az1, double ax2, double ay2, double az2, Pen aPen)
      {
        if (double.IsNaN(az1) || double.IsNaN(az2))
          return;

        ax1 = FromDexiToDrawCoordinates(ax1, 1);
        ay1 = FromDexiToDrawCoordinates(ay1, 2);
        az1 = FromDexiToDrawCoordinates(az1, 0);
        ax2 = FromDexiToDrawCoordinates(ax2, 1);
        ay2 = FromDexiToDrawCoordinates(ay2, 2);
        az2 = FromDexiToDrawCoordinates(az2, 0);
        DrawLine(ProjPoint(ax1, ay1, az1), ProjPoint(ax2, ay2, az2), aPen);
      }

      /// <summary>
      /// These two evaluators match the FunctToDraw3D shape, so DrawFunct can plot either model
      /// with the same sampling code.
      /// </summary>
      protected double LinearApproximation(double[] aArgs)
      {
        double lResult = QQ1.Regression(aArgs);
        return lResult;
      }

      protected double MultilinearInterpolation(double[] aArgs)
      {
        double lResult = ML.Evaluate(aArgs);
        return lResult;
      }

      /// <summary>
      /// Builds a full double argument vector from the fixed Match values, replaces the two plotted
      /// inputs with possibly fractional positions, and evaluates it. The converted array is a
      /// separate double[], so Match itself is left unchanged.
      /// </summary>
      protected double EvaluateFunct(FunctToDraw3D aFunct, double ax1, double ax2)
      {
        double[] lArgs = Utils.IntToFltArray(fParameters.Match);
        lArgs[fParameters.Att1Idx] = ax1;
        lArgs[fParameters.Att2Idx] = ax2;
        double lResult = aFunct(lArgs);
        return lResult;
      }

      /// <summary>
      /// Builds the arguments the same way as EvaluateFunct, but asks the model for its value for
      /// the given output class.
      /// </summary>
      protected double EvaluateModel(DexiQModel aModel, int aClass, double ax1, double ax2)
      {
        double[] lArgs = Utils.IntToFltArray(fParameters.Match);
        lArgs[fParameters.Att1Idx] = ax1;
        lArgs[fParameters.Att2Idx] = ax2;
        double lResult = aModel.Evaluate(lArgs, aClass);
        return lResult;
      }

      /// <summary>
      /// Samples the function on a mesh with spacing aStep and draws it as two families of
      /// polylines. The first family has one line per first-input value running along the second
      /// input; the second family has one line per second-input value running along the first.
      /// Bounds given in descending order are swapped. The 1e-12 tolerance keeps the last sample
      /// when repeated addition of aStep lands just above the upper bound.
      /// </summary>
      protected void DrawFunct(FunctToDraw3D aFunct, double ax1f, double ax1t, double ax2f, double ax2t, double aStep, Pen aPenMain, Pen aPenSide)
      {
        if (ax1f > ax1t)
          Utils.Swap<double>(ref ax1f, ref ax1t);
        if (ax2f > ax2t)
          Utils.Swap<double>(ref ax2f, ref ax2t);
        double lx1 = ax1f;
        while (lx1 <= ax1t + 1e-12)
        {
          // Mesh lines at whole-number positions, which are real scale values, get the main pen,
          // and in-between lines get the side pen. With step 0.5 from 0, the lines at 0, 1 and 2
          // are main and those at 0.5 and 1.5 are side.
          Pen lPen = (!Utils.FloatEq(System.Math.Round(lx1), lx1)) ? aPenSide : aPenMain;
          double lx2Cur = ax2f;
          // Each segment reuses the previous end value, so each mesh point on a line is evaluated
          // once per pass.
          double lyCur = EvaluateFunct(aFunct, lx1, lx2Cur);
          while (lx2Cur + aStep <= ax2t + 1e-12)
          {
            double lx2Next = lx2Cur + aStep;
            double lyNext = EvaluateFunct(aFunct, lx1, lx2Next);
            MapAndDrawLine(lx1, lx2Cur, lyCur, lx1, lx2Next, lyNext, lPen);
            lyCur = lyNext;
            lx2Cur = lx2Next;
          }
          lx1 = lx1 + aStep;
        }
        double lx2 = ax2f;
        while (lx2 <= ax2t + 1e-12)
        {
          Pen lPen = (!Utils.FloatEq(System.Math.Round(lx2), lx2)) ? aPenSide : aPenMain;
          double lx1Cur = ax1f;
          double lyCur = EvaluateFunct(aFunct, lx1Cur, lx2);
          while (lx1Cur + aStep <= ax1t + 1e-12)
          {
            double lx1Next = lx1Cur + aStep;
            double lyNext = EvaluateFunct(aFunct, lx1Next, lx2);
            MapAndDrawLine(lx1Cur, lx2, lyCur, lx1Next, lx2, lyNext, lPen);
            lyCur = lyNext;
            lx1Cur = lx1Next;
          }
          lx2 = lx2 + aStep;
        }
      }

      /// <summary>
      /// Layer order matters. Pillars come first so everything else covers them, then the lines
      /// linking neighbouring rules, then the model overlays, and last the value dots so they stay
      /// on top.
      /// </summary>
      protected void DrawFunct()
      {
        DrawPoints(false);
        DrawConnections();
        DrawOverlays();
        DrawPoints(true);
      }

      /// <summary>
      /// Draws the model surface for one rule and one output class as a 3 by 3 mesh. The mesh
      /// covers the cell reaching about half a unit on each side of the rule's input values,
      /// evaluated through EvaluateModel and drawn in scale-position space through MapAndDrawLine.
      /// </summary>
      protected void DrawModelPoint(DexiQModel aModel, int[] aArgs, int aClass, Pen aPenBorder, Pen aPenInternal)
      {
        // The half-width is kept just below 0.5, so the cell edges stay strictly closer to this
        // rule's integer coordinates than to a neighbour's.
        double lHalf = 0.499999999999;
        double lx1 = aArgs[fParameters.Att1Idx] - lHalf, lx2, ly, lyNext;
        // The first pass draws three lines at fixed first-argument offsets (-lHalf, 0, +lHalf),
        // each as two segments along the second argument. The middle line uses the internal pen and
        // the outer two outline the cell.
        for (int i = 1; i <= 3; i++)
        {
          // Each line restarts at the low edge of the second input, and lx1 advances only after
          // the line is finished.
          lx2 = aArgs[fParameters.Att2Idx] - lHalf;
          ly = EvaluateModel(aModel, aClass, lx1, lx2);
          Pen lPen = (i == 2) ? aPenInternal : aPenBorder;
          for (int j = 1; j <= 2; j++)
          {
            double lx2Next = lx2 + lHalf;
            lyNext = EvaluateModel(aModel, aClass, lx1, lx2Next);
            MapAndDrawLine(lx1, lx2, ly, lx1, lx2Next, lyNext, lPen);
            ly = lyNext;
            lx2 = lx2Next;
          }
          lx1 = lx1 + lHalf;
        }
        // The second pass swaps the roles: three lines at fixed second-input offsets, each in two
        // segments along the first input, again with the internal pen on the middle line.
        lx2 = aArgs[fParameters.Att2Idx] - lHalf;
        for (int iN = 1; iN <= 3; iN++)
        {
          lx1 = aArgs[fParameters.Att1Idx] - lHalf;
          ly = EvaluateModel(aModel, aClass, lx1, lx2);
          Pen lPen = (iN == 2) ? aPenInternal : aPenBorder;
          for (int j = 1; j <= 2; j++)
          {
            double lx1Next = lx1 + lHalf;
            lyNext = EvaluateModel(aModel, aClass, lx1Next, lx2);
            MapAndDrawLine(lx1, lx2, ly, lx1Next, lx2, lyNext, lPen);
            ly = lyNext;
            lx1 = lx1Next;
          }
          lx2 = lx2 + lHalf;
        }
      }

      /// <summary>
      /// Mirrors an index within 0..aSize-1 when aRev is set. With aSize 5, index 1 becomes 3 and
      /// index 4 becomes 0.
      /// </summary>
      protected int RevIndex(int aIdx, int aSize, bool aRev)
      {
        int lResult = (aRev) ? aSize - aIdx - 1 : aIdx;
        return lResult;
      }

      /// <summary>
      /// Chooses size and reversal by axis. Zero or any negative number means the output scale with
      /// Rev0, 1 means the first plotted input and 2 the second; any other axis returns the index
      /// unchanged.
      /// </summary>
      protected int RevIndex(int aIdx, int aDimIdx)
      {
        int lResult;
        if (aDimIdx <= 0)
          lResult = RevIndex(aIdx, fAttribute.Scale.Count, fParameters.Rev0);
        else if (aDimIdx == 1)
          lResult = RevIndex(aIdx, fParameters.Dimension[fParameters.Att1Idx], fParameters.Reversed[fParameters.Att1Idx]);
        else if (aDimIdx == 2)
          lResult = RevIndex(aIdx, fParameters.Dimension[fParameters.Att2Idx], fParameters.Reversed[fParameters.Att2Idx]);
        else
          lResult = aIdx;
        
        return lResult;
      }

      /// <summary>
      /// Applies the same mirroring as RevIndex to fractional positions. With size 5 reversed, 1.5
      /// becomes 2.5, so a point between two values stays between their mirrored counterparts.
      /// </summary>
      protected double RevValue(double aValue, int aSize, bool aRev)
      {
        double lResult = (aRev) ? aSize - aValue - 1 : aValue;
        return lResult;
      }

      protected double RevValue(double aValue, int aDimIdx)
      {
        double lResult;
        if (aDimIdx <= 0)
          lResult = RevValue(aValue, fAttribute.Scale.Count, fParameters.Rev0);
        else if (aDimIdx == 1)
          lResult = RevValue(aValue, fParameters.Dimension[fParameters.Att1Idx], fParameters.Reversed[fParameters.Att1Idx]);
        else if (aDimIdx == 2)
          lResult = RevValue(aValue, fParameters.Dimension[fParameters.Att2Idx], fParameters.Reversed[fParameters.Att2Idx]);
        else
          lResult = aValue;

        return lResult;
      }

      /// <summary>
      /// Converts a scale position to the unit interval after optional mirroring. With size 5,
      /// value 3 gives 0.75, or 0.25 when reversed. Fractional and out-of-range positions map
      /// linearly, so -0.5 gives -0.125.
      /// </summary>
      protected double FromDexiToDrawCoordinates(double aValue, int aSize, bool aRev)
      {
        aValue = RevValue(aValue, aSize, aRev);
        double lResult = aValue / (aSize - 1.0);
        return lResult;
      }

      /// <summary>
      /// Axis selection follows RevValue: 0 is the output, 1 the first input and 2 the second
      /// input.
      /// </summary>
      protected double FromDexiToDrawCoordinates(double aValue, int aDimIdx)
      {
        double lResult;

        if (aDimIdx <= 0)
          lResult = FromDexiToDrawCoordinates(aValue, fAttribute.Scale.Count, fParameters.Rev0);
        else if (aDimIdx == 1)
          lResult = FromDexiToDrawCoordinates(aValue, fParameters.Dimension[fParameters.Att1Idx], fParameters.Reversed[fParameters.Att1Idx]);
        else if (aDimIdx == 2)
          lResult = FromDexiToDrawCoordinates(aValue, fParameters.Dimension[fParameters.Att2Idx], fParameters.Reversed[fParameters.Att2Idx]);
        else
          lResult = aValue;
        
        return lResult;
      }

      /// <summary>
      /// Fonts are taken from the parameters here, and Measure measures text with them, so they
      /// need to be set before Measure runs.
      /// </summary>
      protected override void AllocateResources()
      {
        base.AllocateResources();
        
        fAttFont = fParameters.AttFont;
        fValFont = fParameters.ValFont;
      }

      /// <summary>
      /// Disposes the two fonts taken in AllocateResources and clears their fields before the base
      /// class releases its own resources.
      /// </summary>
      protected override void DisposeResources()
      {
        ReleaseFont(ref fAttFont);
        ReleaseFont(ref fValFont);

        base.DisposeResources();
      }

      /// <summary>
      /// Builds the projection for ChartArea with the configured rotations. With a QQ or QQ2
      /// overlay, each axis range is widened to include half a unit beyond the first and last scale
      /// value, because DrawModelPoint draws cells that far out; with 5 values this gives -0.125 to
      /// 1.125. With the linear overlay, the z range is also widened to hold every rule's
      /// regression value divided by scale size minus one.
      /// </summary>
      protected MapRangeToRectangle MakeMap()
      {
        if (fParameters.OverlayLinear || fParameters.OverlayQQ || fParameters.OverlayQQ2)
        {
          MapRangeToRectangle lResult = new MapRangeToRectangle(ChartArea, fParameters.HorizontalRotation, fParameters.VerticalRotation);
          if (fParameters.OverlayQQ || fParameters.OverlayQQ2)
          {
            int lDim = fParameters.Dimension[fParameters.Att1Idx];
            // Min and Max only widen the range the map starts with; they never narrow it.
            double lLow = System.Math.Min(lResult.LowX, -0.5/(lDim-1));
            double lHigh = System.Math.Max(lResult.HighX, (lDim-0.5)/(lDim-1));
            lResult.SetXRange(lLow, lHigh);
            lDim = fParameters.Dimension[fParameters.Att2Idx];
            lLow = System.Math.Min(lResult.LowY, -0.5 / (lDim - 1));
            lHigh = System.Math.Max(lResult.HighY, (lDim - 0.5) / (lDim - 1));
            lResult.SetYRange(lLow, lHigh);
            lDim = fAttribute.Scale.Count;
            lLow = System.Math.Min(lResult.LowZ, -0.5 / (lDim - 1));
            lHigh = System.Math.Max(lResult.HighZ, (lDim - 0.5) / (lDim - 1));
            lResult.SetZRange(lLow, lHigh);
          }
          if (fParameters.OverlayLinear)
          {
            double lLow = lResult.LowZ;
            double lHigh = lResult.HighZ;
            int lDim = fAttribute.Scale.Count;
            // The regression is evaluated at every rule of the function, not only the rules
            // matching the fixed inputs, so the vertical range does not depend on Match.
            for (int i = 0; i < fFunct.Count; ++i)
            {
              int[] lArgs = fFunct.ArgValues[i];
              double lValue = QQ1.Regression(lArgs) / (lDim - 1);
              lLow = System.Math.Min(lLow, lValue);
              lHigh = System.Math.Max(lHigh, lValue);
            }
            lResult.SetZRange(lLow, lHigh);
          }
          return lResult;
        }
        else
          return new MapRangeToRectangle(ChartArea, fParameters.HorizontalRotation, fParameters.VerticalRotation);
      }

      /// <summary>
      /// Lays out from the outside in: ChartRect inside the border, then ChartArea inside the label
      /// margins, then the projection map. The map depends on ChartArea, so it is built last.
      /// </summary>
      protected override void Measure()
      {
        base.Measure();

        fChartRect = new Rectangle(Border.Left, Border.Top,
                                       Width - Border.Left - Border.Right,
                                       Height - Border.Top - Border.Bottom);
        // A minimum of 100 pixels per side applies even when the border leaves less room.
        if (fChartRect.Width < 100)
          fChartRect.Width = 100;
        if (fChartRect.Height < 100)
          fChartRect.Height = 100;

        // "Tj" spans both a tall capital and a descender, so the measured height covers a full
        // text line.
        fAttTextHeight = MeasureHeight("Tj", AttFont);
        fValTextHeight = MeasureHeight("Tj", ValFont);
        // The same horizontal margin is reserved on both sides for the widest label. The top
        // margin leaves room for the output name above the highest dots, and the bottom margin for
        // value labels below the lowest dots.
        int lHorMargin = AttValTextWidth;
        int lTopMargin = fAttTextHeight + 2 * AttGap + PointRadius + 1;
        int lBottomMargin = fValTextHeight + System.Math.Max(PointRadius + 1, ValGap);
        ChartArea = new Rectangle(ChartRect.X + lHorMargin, ChartRect.Y + lTopMargin,
                                         ChartRect.Width - 2 * lHorMargin,
                                         ChartRect.Height - lTopMargin - lBottomMargin);
        GridArea = ChartArea;
        fMap3D = MakeMap();
      }

      /// <summary>
      /// Returns the widest of the two plotted inputs' names and their discrete scale value labels,
      /// at least PointRadius + 1, plus the larger of ValGap and AttGap. Inputs with a non-discrete
      /// scale add only their name, and the output attribute's labels are not measured.
      /// </summary>
      protected int CalculateAttValTextWidth()
      {
        int lGap = System.Math.Max(ValGap, AttGap);
        int lResult = PointRadius + 1;
        for (int i = 0; i <= fAttribute.InpCount - 1; i++)
        {
          if (i == fParameters.Att1Idx || i == fParameters.Att2Idx)
          {
            int lWidth = MeasureWidth(fAttribute[i].Name, AttFont);
            lResult = System.Math.Max(lWidth, lResult);
            DexiDiscreteScale lScale = fAttribute[i].Scale as DexiDiscreteScale;
            if (lScale != null)
            {
              for (int j = 0; j <= lScale.Count - 1; j++)
              {
                lWidth = MeasureWidth(lScale[j], ValFont);
                lResult = System.Math.Max(lWidth, lResult);
              }
            }
          }
        }
        lResult = lResult + lGap;
        return lResult;
      }

      protected void DrawChartArea()
      {      
      }

      /// <summary>
      /// The output name is centred above the projected (1,1,1) corner at the top of ChartRect. The
      /// first input's name sits near the left edge, level with the middle of its axis, and the
      /// second input's name sits near the right edge, level with the middle of its axis.
      /// </summary>
      protected void DrawAttNames()
      {
        Point lPoint = ProjPoint(1, 1, 1);
        DrawText(fAttribute.Name, AttFont, lPoint.X, ChartRect.Y + AttGap, 
                 HorizontalAlignment.Center, HorizontalAlignment.Left);

        lPoint = ProjPoint(0.5, 0, 0);
        DrawText(fAttribute[fParameters.Att1Idx].Name, AttFont, ChartRect.X + AttTextHeight, lPoint.Y, 
                 HorizontalAlignment.Left, HorizontalAlignment.Center);

        lPoint = ProjPoint(0, 0.5, 0);
        DrawText(fAttribute[fParameters.Att2Idx].Name, AttFont, ChartRect.Right - AttTextHeight, lPoint.Y, 
                 HorizontalAlignment.Right, HorizontalAlignment.Center);
      }

      /// <summary>
      /// Grid lines mark only the interior scale values (1 to size-2), since the end values fall on
      /// the border edges drawn next. First- and second-input lines lie on the floor at z = 0, and
      /// output lines run along the two walls at x = 1 and y = 1. Each pen is disposed in a finally
      /// block.
      /// </summary>
      protected void DrawGrid()
      {
        Pen lPen = Drawing.GridPenData.NewPen();
        try
        {
          int lDim = fParameters.Dimension[fParameters.Att1Idx];
          if (lDim > 1)
          {
            double dx = 1.0 / (lDim - 1);
            for (int i = 1; i <= lDim - 2; i ++)
              DrawLine(i * dx, 0, 0, i * dx, 1, 0, lPen);
          }
          lDim = fParameters.Dimension[fParameters.Att2Idx];
          if (lDim > 1)
          {
            double dy = 1.0 / (lDim - 1);
            for (int i = 1; i <= lDim - 2; i++)
              DrawLine(0, i * dy, 0, 1, i * dy, 0, lPen);
          }
          lDim = fAttribute.Scale.Count;
          if (lDim > 1)
          {
            double dz = 1.0 / (lDim - 1);
            for (int i = 1; i <= lDim - 2; i++)
            {
              DrawLine(1, 0, i * dz, 1, 1, i * dz, lPen);
              DrawLine(0, 1, i * dz, 1, 1, i * dz, lPen);
            }
          }
        }
        finally
        {
          lPen?.Dispose();
        }

        // Nine cube edges outline the floor and the walls at x = 1 and y = 1, which are the faces
        // the grid is drawn on.
        lPen = Drawing.BorderPenData.NewPen();
        try
        {
          DrawLine(0, 0, 0, 1, 0, 0, lPen);
          DrawLine(0, 0, 0, 0, 1, 0, lPen);
          DrawLine(1, 0, 0, 1, 0, 1, lPen);
          DrawLine(0, 1, 0, 0, 1, 1, lPen);
          DrawLine(1, 1, 0, 1, 1, 1, lPen);
          DrawLine(1, 0, 0, 1, 1, 0, lPen);
          DrawLine(0, 1, 0, 1, 1, 0, lPen);
          DrawLine(1, 0, 1, 1, 1, 1, lPen);
          DrawLine(0, 1, 1, 1, 1, 1, lPen);
        }
        finally
        {
          lPen?.Dispose();
        }

      }

      /// <summary>
      /// The label at grid position i shows the scale value RevIndex(i), so a reversed axis lists
      /// its values in reverse order. First-input labels are right-aligned left of the x axis at y
      /// = 0, second-input labels are left-aligned right of the y axis at x = 0, and output labels
      /// run along the vertical edge at x = 0, y = 1. An axis with a single value gets no labels.
      /// </summary>
      protected void DrawScales()
      {
        DexiDiscreteScale lScale = fAttribute[fParameters.Att1Idx].Scale as DexiDiscreteScale;

        int lDim = lScale.Count;
        if (lDim > 1)
        {
          double dx = 1.0 / (lDim - 1);
          for (int i = 0; i <= lDim - 1; i ++)
          {
            int lIdx = RevIndex(i, 1);
            Point p = ProjPoint(i * dx, 0, 0);
            DrawText(lScale[lIdx], ValFont, p.X - TickLength - ScaleGap, p.Y, 
                     HorizontalAlignment.Right, HorizontalAlignment.Left);
          }
        }
          
        lScale = fAttribute[fParameters.Att2Idx].Scale as DexiDiscreteScale;
        lDim = lScale.Count;
        if (lDim > 1)
        {
          double dy = 1.0 / (lDim - 1);
          for (int i = 0; i <= lDim - 1; i ++)
          {
            int lIdx = RevIndex(i, 2);
            Point p = ProjPoint(0, i * dy, 0);
            DrawText(lScale[lIdx], ValFont, p.X + TickLength + ScaleGap, p.Y, 
                     HorizontalAlignment.Left, HorizontalAlignment.Left);
          }
        }

        lScale = AttScale;
        lDim = lScale.Count;
        if (lDim > 1)
        {
          double dz = 1.0 / (lDim - 1);
          for (int i = 0; i <= lDim - 1; i ++)
          {
            int lIdx = RevIndex(i, 0);
            Point p = ProjPoint(0, 1, i * dz);
            // The lowest output label is raised by half a value-text line.
            if (i == 0)
              p.Y = p.Y - ValTextHeight / 2;
            
            DrawText(lScale[lIdx], ValFont, p.X + TickLength + ScaleGap, p.Y, 
              HorizontalAlignment.Left, HorizontalAlignment.Right);
          }
        }
      }

      /// <summary>
      /// Visits every grid position of the two plotted inputs and looks up the rule with the other
      /// inputs fixed to Match, skipping undefined rules and rules with a float value. With aPoints
      /// false it draws a light grey pillar from the lowest to the highest value of a rule that has
      /// more than one value. With aPoints true it draws one dot for each value in the rule's set.
      /// </summary>
      protected void DrawPoints(bool aPoints)
      {
        int[] lArgs = Utils.CopyIntArray(fParameters.Match);
        DexiDiscreteScale lScale = AttScale;
        for (int i = 0; i <= fParameters.Dimension[fParameters.Att1Idx] - 1; i++)
        {
          // Grid positions i and j are in display order. RevIndex turns them into the scale
          // indices used for the rule lookup, while dx and dy stay in display order, so mirroring
          // is applied only once.
          int lIdx1 = RevIndex(i, 1);
          for (int j = 0; j <= fParameters.Dimension[fParameters.Att2Idx] - 1; j++)
          {
            int lIdx2 = RevIndex(j, 2);
            lArgs[fParameters.Att1Idx] = lIdx1;
            lArgs[fParameters.Att2Idx] = lIdx2;
            double dx = i / (fParameters.Dimension[fParameters.Att1Idx] - 1.0);
            double dy = j / (fParameters.Dimension[fParameters.Att2Idx] - 1.0);
            int lRecIdx = fFunct.IndexOfRule(lArgs);
            DexiValue lRecVal = fFunct.GetRuleValue(lRecIdx);
            if (!fFunct.GetRuleDefined(lRecIdx))
              continue;
            if (lRecVal.IsFloat)
              continue;
            if (aPoints)
            {
              int[] lSet = lRecVal.AsIntSet;
              for (int k = 0; k <= (lSet?.Length ?? 0) - 1; k++)
              {
                int lValIdx = lSet[k];
                DexiUtils.ColorInfo lColorInfo; 
                // Entered rules are colored by the output scale's bad, good or neutral marking of
                // each value. Rules that were not entered get the undefined color regardless of
                // their value.
                lColorInfo = (fFunct.GetRuleEntered(lRecIdx)) ?
                  ((lScale.IsBad(lValIdx)) ? Model.Settings.BadColor : 
                             ((lScale.IsGood(lValIdx)) ? Model.Settings.GoodColor : Model.Settings.NeutralColor)) : 
                  Model.ChartParameters.UndefColorInfo;

                using (Brush lBrush = new SolidBrush(Color.FromArgb((int)lColorInfo.ARGB)))
                {
                  // The value index is mirrored here because ProjPoint takes unit-cube
                  // coordinates. With 4 output values and Rev0 set, value 0 gets index 3 and is
                  // drawn at z = 3/3 = 1.
                  int lValIdx2 = RevIndex(lValIdx, 0);
                  double dz = lValIdx2 / (lScale.Count - 1.0);
                  Point p = ProjPoint(dx, dy, dz);
                  Graphics.FillEllipse(lBrush, p.X - PointRadius, p.Y - PointRadius,
                                       2 * PointRadius, 2 * PointRadius);
                }
              }
            }
            else 
            { 
              if (lRecVal.IsSingle)
                continue;
              int lValLow = fFunct.GetRuleValLow(lRecIdx);
              int lValHigh = fFunct.GetRuleValHigh(lRecIdx);
              int lZIdxLow = RevIndex(lValLow, 0);
              int lZIdxHigh = RevIndex(lValHigh, 0);
              double dzLow = lZIdxLow / (lScale.Count - 1.0);
              double dzHigh = lZIdxHigh / (lScale.Count - 1.0);
              Point p1 = ProjPoint(dx, dy, dzLow);
              Point p2 = ProjPoint(dx, dy, dzHigh);
              using (Pen lPen = new Pen(Color.LightGray, PillarWidth))
              {
                DrawLine(p1, p2, lPen);
              }
            }
          }
        }
      }

      /// <summary>
      /// Connects two neighbouring grid positions, each given in display order as from and to, with
      /// a line between their lowest values. When either rule is an interval, it adds a second line
      /// between their highest values. Nothing is drawn unless both rules are defined.
      /// </summary>
      protected void DrawConnection(int a1f, int a1t, int a2f, int a2t)
      {
        double dx1f = a1f / (fParameters.Dimension[fParameters.Att1Idx] - 1.0);
        double dx2f = a2f / (fParameters.Dimension[fParameters.Att2Idx] - 1.0);
        int[] lArgs = Utils.CopyIntArray(fParameters.Match);
        lArgs[fParameters.Att1Idx] = RevIndex(a1f, 1);
        lArgs[fParameters.Att2Idx] = RevIndex(a2f, 2);
        double dx1t = a1t / (fParameters.Dimension[fParameters.Att1Idx] - 1.0);
        double dx2t = a2t / (fParameters.Dimension[fParameters.Att2Idx] - 1.0);
        int[] lArgs2 = Utils.CopyIntArray(fParameters.Match);
        lArgs2[fParameters.Att1Idx] = RevIndex(a1t, 1);
        lArgs2[fParameters.Att2Idx] = RevIndex(a2t, 2);
        int lRec1Idx = fFunct.IndexOfRule(lArgs);
        int lRec2Idx = fFunct.IndexOfRule(lArgs2);
        if (!fFunct.GetRuleDefined(lRec1Idx) || !fFunct.GetRuleDefined(lRec2Idx))
          return;
        int lVal1Low = fFunct.GetRuleValLow(lRec1Idx);
        int lVal2Low = fFunct.GetRuleValLow(lRec2Idx);
        int lVal1High = fFunct.GetRuleValHigh(lRec1Idx);
        int lVal2High = fFunct.GetRuleValHigh(lRec2Idx);
        using (Pen lPen = Drawing.ConnectionPenData.NewPen())
        {
          int lZVal = RevIndex(lVal1Low, 0);
          int lZVal2 = RevIndex(lVal2Low, 0);
          double dz1 = lZVal / (AttScale.Count - 1.0);
          double dz2 = lZVal2 / (AttScale.Count - 1.0);
          DrawLine(ProjPoint(dx1f, dx2f, dz1), ProjPoint(dx1t, dx2t, dz2), lPen);
          if (lVal1Low != lVal1High || lVal2Low != lVal2High)
          {
            lZVal = RevIndex(lVal1High, 0);
            lZVal2 = RevIndex(lVal2High, 0);
            dz1 = lZVal / (AttScale.Count - 1.0);
            dz2 = lZVal2 / (AttScale.Count - 1.0);
            DrawLine(ProjPoint(dx1f, dx2f, dz1), ProjPoint(dx1t, dx2t, dz2), lPen);
          }
        }
      }

      /// <summary>
      /// Links each position to its predecessor along the second input, then along the first, so
      /// every adjacent pair is connected once; an axis of size 1 produces no links along it.
      /// </summary>
      protected void DrawConnections()
      {
        for (int i = 0; i <= fParameters.Dimension[fParameters.Att1Idx] - 1; i++)
          for (int j = 1; j <= fParameters.Dimension[fParameters.Att2Idx] - 1; j++)
            DrawConnection(i, i, j - 1, j);
        for (int i = 0; i <= fParameters.Dimension[fParameters.Att2Idx] - 1; i++)
          for (int j = 1; j <= fParameters.Dimension[fParameters.Att1Idx] - 1; j++)
            DrawConnection(j, j - 1, i, i);
      }
      
      /// <summary>
      /// Samples the linear regression every half unit over the full index range, with whole-number
      /// lines drawn using the wider pen.
      /// </summary>
      protected void DrawLinearApproximation()
      {
        using (Pen lPenMain = new Pen(fParameters.OverlayColor, 2.0f))
        using (Pen lPenSide = new Pen(fParameters.OverlayColor))
        {
          DrawFunct(LinearApproximation, 0, fParameters.Dimension[fParameters.Att1Idx] - 1, 
                        0, fParameters.Dimension[fParameters.Att2Idx] - 1, 0.5, lPenMain, lPenSide);
        }
      }

      /// <summary>
      /// Works like the linear overlay but samples every quarter unit, so each interval between two
      /// values shows three side lines.
      /// </summary>
      protected void DrawMultilinearInterpolation()
      {
        using (Pen lPenMain = new Pen(fParameters.OverlayMLColor, 2.0f))
        using (Pen lPenSide = new Pen(fParameters.OverlayMLColor))
        {
          DrawFunct(MultilinearInterpolation, 0, fParameters.Dimension[fParameters.Att1Idx] - 1, 
                        0, fParameters.Dimension[fParameters.Att2Idx] - 1, 0.25, lPenMain, lPenSide);
        }
      }

      /// <summary>
      /// Draws the model surface for each defined rule whose arguments match the fixed inputs, once
      /// for every output class from the rule's low to high value. The arguments are passed
      /// unmirrored because MapAndDrawLine applies the reversal.
      /// </summary>
      protected void DrawQ(DexiQModel aModel, Pen aPenBorder, Pen aPenInternal)
      {
        for (int i = 0; i <= fFunct.Count - 1; i++)
          if (fFunct.GetRuleDefined(i))
          {
            int[] lArgs = fFunct.ArgValues[i];
            if (fParameters.ArgsMatch(lArgs))
            {
              for (int j = fFunct.GetRuleValLow(i); j <= fFunct.GetRuleValHigh(i); j++)
                DrawModelPoint(aModel, fFunct.ArgValues[i], j, aPenBorder, aPenInternal);
            }
          }
      }

      protected void DrawQQ1()
      {
        using (Pen lPenMain = new Pen(fParameters.OverlayQQColor, 2.0f))
        using (Pen lPenSide = new Pen(fParameters.OverlayQQColor))
        {
          DrawQ(QQ1, lPenMain, lPenSide);
        }
      }

      protected void DrawQQ2()
      {
        using (Pen lPenMain = new Pen(fParameters.OverlayQQ2Color, 2.0f))
        using (Pen lPenSide = new Pen(fParameters.OverlayQQ2Color))
        {
          DrawQ(QQ2, lPenMain, lPenSide);
        }
      }

      /// <summary>
      /// Overlays are drawn in the order linear, multilinear, QQ, QQ2, so later ones paint over
      /// earlier ones. Linear and QQ also require CanUseWeights, and multilinear requires
      /// CanUseMultilinear; QQ2 depends only on its flag.
      /// </summary>
      protected void DrawOverlays()
      {
        if (fParameters.OverlayLinear && (fFunct.CanUseWeights()))
          DrawLinearApproximation();
        if (fParameters.OverlayMultilinear && fFunct.CanUseMultilinear())
          DrawMultilinearInterpolation();
        if (fParameters.OverlayQQ && fFunct.CanUseWeights())
          DrawQQ1();
        if (fParameters.OverlayQQ2)
          DrawQQ2();
      }

      /// <summary>
      /// Casts the output scale to a discrete scale; a non-discrete scale makes this direct cast
      /// throw InvalidCastException.
      /// </summary>
      protected DexiDiscreteScale AttScale
      {
        get { return (DexiDiscreteScale)fAttribute.Scale; }
      }

      /// <summary>
      /// Stores the inputs and builds, from the model, the pen source for grid, border and
      /// connection lines. Fonts, layout and the projection map are set later by AllocateResources
      /// and Measure.
      /// </summary>
      public DexiFunct3DChart(int aWidth, int aHeight, DexiModel aModel, DexiAttribute aAttribute, DexiTabularFunction aFunct, DexiFunct3DChartParameters aParameters) :
        base(aWidth, aHeight)
      {
        fModel = aModel;
        fAttribute = aAttribute;
        fDrawing = new WinChartDrawing(fModel);
        fFunct = aFunct;
        fParameters = aParameters;
      }

      /// <summary>
      /// Fills the whole image with the background color, then paints layers back to front: grid,
      /// scale labels, the function, and attribute names on top.
      /// </summary>
      public override void DrawChart()
      {
        base.DrawChart();

        using (Brush lBrush = new SolidBrush(BackgroundColor))
        {
          Graphics.FillRectangle(lBrush, 0, 0, Width, Height);
        }

        DrawChartArea();
        DrawGrid();
        DrawScales();
        DrawFunct();
        DrawAttNames();
      }

      public DexiModel Model
      {
          get { return fModel; }
      }

      public DexiFunct3DChartParameters Parameters
      {
          get { return fParameters; }
      }

      /// <summary>
      /// ML, QQ1 and QQ2 build their models on first read and return the same instance afterwards.
      /// </summary>
      public DexiMultilinearModel ML
      {
          get 
          {
              return GetML(); 
          }
      }

      public DexiQQ1Model QQ1
      {
        get
        {
          return GetQQ1();
        }
      }

      public DexiQQ2Model QQ2
      {
        get
        {
          return GetQQ2();
        }
      }

      public Rectangle ChartRect
      {
          get { return fChartRect; }
      }

      /// <summary>
      /// Assigned in Measure and read by MakeMap when building the projection.
      /// </summary>
      public Rectangle ChartArea
      {
          get { return fChartArea; }
          set { fChartArea = value; }
      }

      public Rectangle GridArea
      {
          get { return fGridArea; }
          set { fGridArea = value; }
      }

      public Font AttFont
      {
          get { return fAttFont; }
      }

      public Font ValFont
      {
          get { return fValFont; }
      }

      private int fAttValTextWidth;
      private bool fAttValTextWidthSet;

      /// <summary>
      /// Computed on first read with double-checked locking and then cached. Later changes to fonts
      /// or parameters are not picked up unless the setter stores a new value, which also marks the
      /// width as set.
      /// </summary>
      public int AttValTextWidth
      {
        get
        {
          if (!fAttValTextWidthSet)
          {
            lock (fLock)
            {
              if (!fAttValTextWidthSet)
              {
                fAttValTextWidth = CalculateAttValTextWidth();
                fAttValTextWidthSet = true;
              }
            }
          }
          return fAttValTextWidth;
        }
        set
        {
          lock (fLock)
          {
            fAttValTextWidth = value;
            fAttValTextWidthSet = true;
          }
        }
      }

      public int AttTextHeight
      {
        get { return fAttTextHeight; }
      }

      public int ValTextHeight
      {
        get { return fValTextHeight; }
      }

      public Color BackgroundColor 
      {
        get { return fParameters.BackgroundColor; }
      }

      public Color AreaColor
      {
        get { return fParameters.AreaColor; }
      }

      public double LineWidth 
      {
        get { return fParameters.LineWidth; }
      }

      public int AttGap
      {
        get { return fParameters.AttGap; }
      }

      public int ScaleGap
      {
        get { return fParameters.ScaleGap; }
      }

      public int ValGap
      {
        get { return fParameters.ValGap; }
      }

      public int TickLength
      {
        get { return fParameters.TickLength; }
      }

      public int PointRadius
      {
        get { return fParameters.PointRadius; }
      }

      public int PillarWidth
      {
        get { return fParameters.PillarWidth; }
      }

      public WinChartDrawing Drawing
      {
        get { return fDrawing; }
      }
      
      /// <summary>
      /// Disposes the font and clears the caller's field through ref, so a repeated release finds
      /// null and does nothing.
      /// </summary>
      static void ReleaseFont(ref Font aFont)
      {
        if (aFont != null)
        {
          aFont.Dispose();
          aFont = null;
        }
      }
    }
}
