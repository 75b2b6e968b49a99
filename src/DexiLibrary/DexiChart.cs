/*
 * Draws two kinds of evaluation charts on the Graphics surface that DexiEvalChart supplies. The
 * bar chart shows one attribute's value for each selected alternative, and the scatter chart plots
 * alternatives against two attributes. Each chart picks its attributes in the constructor, builds
 * value ranges in AllocateResources and sizes its rectangles in Measure. DrawChart then paints the
 * frame, labels, scale and values in that order, so later layers sit on top of the grid. Both
 * charts walk AltOrder and skip unselected alternatives, and value positions come from linear
 * mapping of a value range onto GridArea.
 */
using DexiUtils;
using System;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

namespace DexiLibrary
{
    //***** Bar charts *****/
    public class DexiBarChart : DexiEvalChart
    {
        /// <summary>
        /// The single attribute plotted: the first selected attribute, or Model.First when no
        /// attribute is selected.
        /// </summary>
        private DexiAttribute fAttribute;
        //assigned in Measure procedure
        private int fBarHeight;
        /// <summary>
        /// Thickness of the drawn bar inside one row of height fBarHeight, scaled by BarExtent and
        /// rounded up; it is also the diameter of the full value circle.
        /// </summary>
        private int fBarBarHeight;
        /// <summary>
        /// Min, max and tick layout of fAttribute's values over the model; its Defined flag gates
        /// drawing of the scale and the values.
        /// </summary>
        private DexiAltValueRange fValueRange;

        /// <summary>
        /// Only the attribute choice happens here; ranges and sizes are set later by
        /// AllocateResources and Measure.
        /// </summary>
        public DexiBarChart(int aWidth, int aHeight, DexiModel aModel,
          DexiChartParameters aParameters,  int[] aAltOrder = null):
          base(aWidth, aHeight, aModel, aParameters, aAltOrder)
        {
                fAttribute = (aParameters.AttCount > 0) ? 
                  aParameters.SelectedAttributes[0] : Model.First;
           }//constructor

        protected override void AllocateResources()
        { base.AllocateResources();
             // Built after the base resources, so Measure and the Draw methods can rely on it.
             fValueRange = new DexiAltValueRange(fAttribute, Model);
        }//AllocateResources

        
        protected override void Measure()
        {
            base.Measure(); //compute AltTextHeight, AttTextHeight, ValTextHeight, ChartRect

            //compute AltTextWidth
            var w1 = CalculateAltTextWidth();
            // Alternative names may take at most half the chart width minus the gap, leaving the
            // rest for bars.
            var w2 = ChartRect.Width / 2 - AltGap;
            AltTextWidth = Math.Min(w1, w2);

            //compute barHeight
            var h = ChartRect.Height - (AttTextHeight + ValTextHeight + ScaleGap + ValGap + AttGap);
            // h is the height left after the attribute label, the tick labels and the gaps below
            // the chart.
            var cnt = AltCount;
            // One row per counted alternative, at least 4 pixels high; Math.Max(1, cnt) avoids
            // division by zero when cnt is 0. Example: h = 400 with 5 alternatives gives rows of
            // 80 pixels, while h = 400 with 200 alternatives gives 2, which is raised to 4.
            fBarHeight = Math.Max(4, h / Math.Max(1, cnt));

            fBarBarHeight = Utils.RoundUp(BarExtent * fBarHeight);

            //compute ChartArea and GridArea rectangles
            var drop = fBarBarHeight / 2 + ValGap;
            // ChartArea starts right of the name column and stops above the scale and attribute
            // label. GridArea is narrowed on both sides by drop, half a bar thickness plus ValGap,
            // so a value circle at the minimum or maximum stays inside the frame.
            ChartArea = new Rectangle(ChartRect.X + AltTextWidth + AltGap + ScaleGap, ChartRect.Y,
                ChartRect.Width - (AltTextWidth + AltGap + ScaleGap), ChartRect.Height - (ValTextHeight + AttGap + ValGap + AttTextHeight + ScaleGap));
            GridArea = new Rectangle(ChartArea.X + drop, ChartArea.Y, ChartArea.Width - 2 * drop, ChartArea.Height);
        }//Measure

        /// <summary>
        /// Returns the Y of row aIdx: Left gives its top, Center its middle and Right its bottom,
        /// so the alignment enum serves here as a vertical position. Example: fBarHeight 80 and
        /// aIdx 2 with Center give ChartRect.Y + 160 + 40 = ChartRect.Y + 200.
        /// </summary>
        protected int BarY(int aIdx, HorizontalAlignment aPos = HorizontalAlignment.Left)
        {
            var Result = ChartRect.Y + aIdx * fBarHeight;
            switch (aPos)
            {
                case HorizontalAlignment.Center: Result += fBarHeight / 2; break;
                case HorizontalAlignment.Right: Result += fBarHeight; break;
            }
            return Result;
        }//BarY

        protected void DrawAltNames()  //BarChart
        { int barIdx = 0;
            // barIdx counts only selected alternatives, so rows follow AltOrder without gaps;
            // DrawValues counts the same way, which keeps names and bars on the same rows.
            foreach (var altIdx in AltOrder)
            {
                if (Parameters.IsSelected(altIdx))
                {  
                    var text = Model.AltNames[altIdx].Name;
                    // Names end at the right edge of the name column and are centred vertically on
                    // their row.
                    DrawText(text, AltFont, ChartRect.X + AltTextWidth, BarY(barIdx, HorizontalAlignment.Center),
                      distX: HorizontalAlignment.Right, distY: HorizontalAlignment.Center);
                    barIdx++;
                }
            }
        }//DrawAltNames

        /// <summary>
        /// The attribute name is centred under the chart, below the scale tick labels.
        /// </summary>
        protected void DrawAttName()  //BarChart
        { DrawText(fAttribute.Name, AttFont, x: ChartArea.X + ChartArea.Width / 2,
          y: ChartArea.Bottom + ScaleGap + ValGap + ValTextHeight,
          distX: HorizontalAlignment.Center, distY: HorizontalAlignment.Left);
        } //DrawAttName

        protected void DrawChartArea()  //BarChart
        {
            // The border pen is created on each call and disposed in finally, even when drawing
            // throws.
            var pen = Drawing.BorderPenData.NewPen();
            try
            {
                Graphics.DrawRectangle(pen, ChartArea);
            }
            finally
            {
                pen?.Dispose();
            }
        }//DrawChartArea

        protected void DrawScale()  //BarChart
        {
            // A missing scale and a scale without defined borders give different messages. In
            // either case the message replaces the ticks, and nothing else of the scale is drawn.
            var Lerr = (fAttribute.Scale != null) ? 
              (fValueRange.Defined ? null : "Undefined scale borders") : "Undefined scale";
            if (Lerr != null)
            {
                DrawText(Lerr, ValFont, x: ChartArea.X + ChartArea.Width / 2, y: ChartArea.Bottom + ScaleGap,
                    distX: HorizontalAlignment.Center, distY: HorizontalAlignment.Left);
                return;
            }

            // show value range, tick and att grid
            var left = GridArea.X; var right = GridArea.Right; var axisY = GridArea.Bottom;

            // Tick i sits at MinValue + i * TickSpacing, mapped linearly from [MinValue, MaxValue]
            // onto [GridArea.X, GridArea.Right]. Each tick gets a short mark below the axis, its
            // label and a vertical grid line across the chart.
            for (var tIdx = 0; tIdx <= fValueRange.TickCount - 1; tIdx++)
            {
                // Both pens are created and disposed for each tick.
                var scalePen = Drawing.ScalePenData.NewPen();
                try
                {
                    var gridPen = Drawing.GridPenData.NewPen();
                    try
                    {
                        double tickValue = fValueRange.MinValue + tIdx * fValueRange.TickSpacing;
                        var px = Utils.LinMap(tickValue, fValueRange.MinValue, fValueRange.MaxValue, left, right);
                        long x1 = (long)Math.Round(px);
                        Graphics.DrawLine(scalePen, (int)x1, axisY, (int)x1, axisY + ScaleGap);
                        DrawText(fValueRange.Ticks[tIdx], ValFont, (int)x1, axisY + ScaleGap,
                          distX: HorizontalAlignment.Center, distY: HorizontalAlignment.Left);
                        Graphics.DrawLine(gridPen, (int)x1, GridArea.Top, (int)x1, axisY);
                    }
                    finally
                    {
                        gridPen?.Dispose();
                    }
                }
                finally
                {
                    scalePen?.Dispose();
                }
            }//for tIdx
        }//DrawScale

        /// <summary>
        /// Draws a continuous value as a bar from the left edge of ChartArea to the value's mapped
        /// X, with a circle of diameter fBarBarHeight marking the end. Nothing is drawn when the
        /// range is missing or undefined.
        /// </summary>
        protected void DrawValue(double aValue, int aBarY)  //BarChart, continuous scale
        {
            if (fValueRange == null || !fValueRange.Defined)
                return;

            var left = GridArea.X; var right = GridArea.Right;
            var xScale = fAttribute.Scale as DexiContinuousScale;
            // The bar starts at ChartArea.X, not GridArea.X, so it also covers the inset before
            // the minimum.
            var from = ChartArea.X;
            double px = Utils.LinMap(aValue, fValueRange.MinValue, fValueRange.MaxValue, left, right);
            long to = (long)Math.Round(px);
            // The background brush fills the bar; the value brush then fills the end circle, which
            // is outlined in black.
            var brush = ValueBackgroundBrush(xScale, aValue);
            try
            {
                Graphics.FillRectangle(brush, from, aBarY - fBarBarHeight / 2, (int)(to - from), fBarBarHeight);
            }
            finally
            {
                brush?.Dispose();
            }
            brush = ValueBrush (xScale, aValue);
            try
            {
                var pen = Pens.Black;
                //draw circle centered at aBarY, diameter = barBarHeight
                int radius = fBarBarHeight / 2;
                Graphics.FillEllipse(brush, (int)(to - radius), aBarY - radius,
                  2 * radius, 2 * radius);
                Graphics.DrawEllipse(pen, (int)(to - radius), aBarY - radius,
                  2 * radius, 2 * radius);
            }
            finally
            {
                brush?.Dispose();
            }
        }//DrawValue

        /// <summary>
        /// Draws a discrete value given as a distribution over the scale's integer values
        /// LowInt..HighInt. It works in two passes: the first draws the bar segments and the second
        /// draws one circle per value with positive probability.
        /// </summary>
        protected void DrawValue(Distribution aValue, int aBarY) //BarChart, discrete scale
        {
            var left = GridArea.X; var right = GridArea.Right;
            var xScale = fAttribute.Scale as DexiDiscreteScale;
            var from = ChartArea.X; long to;

            // Each value with positive probability extends the bar from the previous end to its
            // own mapped X, in its background colour. Values with zero probability are skipped, so
            // the next segment also covers their span.
            for (var valueInt = xScale.LowInt; valueInt <= xScale.HighInt; valueInt++)
            {
                double prob = Values.GetDistribution(aValue, valueInt);
                if (prob > 0)
                {
                    var brush = ValueBackgroundBrush(xScale, valueInt);
                    try
                    {
                        double px = Utils.LinMap(valueInt, xScale.LowInt, xScale.HighInt, left, right);
                        to = (long)Math.Round(px);

                        //draw a bar of the valueInt height
                        Graphics.FillRectangle(brush, from, aBarY - fBarBarHeight / 2, (int)(to - from), fBarBarHeight);
                        // The next segment starts where this one ended.
                        from = (int)to;
                    }
                    finally
                    {
                        brush?.Dispose();
                    }
                }
            }//for iterate bars


            // Circles are drawn in a second pass so they lie over all segments.
            for(var valueInt = xScale.LowInt; valueInt <= xScale.HighInt; valueInt++)
            {
                double prob = Values.GetDistribution(aValue, valueInt);
                if (prob > 0)
                {
                    var brush = ValueBrush(xScale, valueInt);
                    try
                    {
                        Pen pen = Pens.Black;
                        // The radius grows with the square root of the probability, so circle area
                        // is proportional to it. Example: fBarBarHeight 21 gives an integer half
                        // of 10; probability 0.25 then gives radius 5, a quarter of the full
                        // circle's area.
                        double radius = Math.Sqrt(prob) * (fBarBarHeight / 2);

                        double px = Utils.LinMap(valueInt, xScale.LowInt, xScale.HighInt, left, right);
                        to = (long)Math.Round(px);

                        Graphics.FillEllipse(brush, (float)(to - radius),
                          (float)(aBarY - radius), (float)(2 * radius), (float)(2 * radius));
                        Graphics.DrawEllipse(pen, (float)(to - radius), (float)(aBarY - radius),
                          (float)(2 * radius), (float)(2 * radius));
                    }
                    finally
                    {
                        brush?.Dispose();
                    }
                }
            }//for iterate distribution
        }//DrawValue

        /// <summary>
        /// An undefined value leaves its row empty, but barIdx still advances, so later rows stay
        /// aligned with their names.
        /// </summary>
        protected void DrawValues()  //BarChart
        {
            if (fAttribute.Scale == null)
                return;
            // The scale kind chooses which DrawValue overload reads the table value.
            var continuous = fAttribute.Scale.IsContinuous;
            int barIdx = 0;
            foreach (var altIdx in AltOrder)
            {
                if (Parameters.IsSelected(altIdx))
                {
                    var barY = BarY(barIdx, HorizontalAlignment.Center);
                    var tab = Model[altIdx, fAttribute];
                    if (DexiValue.MetaClass.Instance.ValueIsDefined(tab))
                    {
                        if (continuous)
                            DrawValue(tab.AsFloat, barY);
                        else
                            DrawValue(tab.AsDistribution, barY);
                    }
                    barIdx++;
                }
            }
        }//DrawValues

        public override void DrawChart()  //BarChart
        {
            base.DrawChart();  //should be called at first in any concrete chart kind

            // The frame, labels and scale with its grid lines are drawn before the values, so bars
            // and circles paint over the grid.
            DrawChartArea();
            DrawAltNames();
            DrawAttName();
            DrawScale();

            DrawValues();
        }
    }//DexiBarChart

    //***** ScatterChart *****

    public class DexiScatterChart : DexiEvalChart
    {
        /// <summary>
        /// The X and Y attributes, taken from the first two selected attributes; the constructor
        /// indexes both, so at least two attributes must be selected.
        /// </summary>
        private DexiAttribute fAttributeX, fAttributeY;

        //assigned in Measure procedure
        private int fValTextWidth;

        /// <summary>
        /// Value ranges of the X and Y attributes, built in AllocateResources.
        /// </summary>
        private DexiAltValueRange fValueRangeX, fValueRangeY;

        /// <summary>
        /// Points collected by DrawAlternatives and drawn by DrawPoints.
        /// </summary>
        private ScatterPoints fPoints;

         public int PointRadius
        { get
            { return Parameters.ScatterPointRadius; }
        }

        public DexiScatterChart(int aWidth, int aHeight, DexiModel aModel, DexiChartParameters aParameters,
          int[] aAltOrder = null) :
          base(aWidth, aHeight, aModel, aParameters, aAltOrder)
        {
                fAttributeX = aParameters.SelectedAttributes[0];
                fAttributeY = aParameters.SelectedAttributes[1];
        }//constructor

        /// <summary>
        /// Width needed left of the chart for the Y scale: the widest tick label or, when the range
        /// is undefined, the height of a text line, because the error message there is drawn
        /// rotated by 270 degrees.
        /// </summary>
        protected int ScaleYWidth()  //ScatterChart
        {
          if (!fValueRangeY.Defined)
             return MeasureHeight("Tj", ValFont);
          else
          {
              int result = 0;
              for (var tIdx = 0; tIdx <= fValueRangeY.TickCount - 1; tIdx++)
              {
                  int W = MeasureWidth(fValueRangeY.Ticks[tIdx], ValFont);
                  result = Math.Max(result, W);
                }//for iterate ticks
              return result;
          }//else defined
        } //ScaleYWidth

        protected override void  AllocateResources()  //ScatterChart
        {  base.AllocateResources();
            fValueRangeX = new DexiAltValueRange(fAttributeX, Model);
            fValueRangeY = new DexiAltValueRange(fAttributeY, Model);
        }//AllocateResources

        
        protected override void Measure()  //ScatterChart
        {
            base.Measure();  //compute AltTextHeight, AttTextHeight, ValTextHeight, ChartRect

            fValTextWidth = ScaleYWidth();  //max width of scale on Y

            //compute ChartArea and GridArea rectangles
            var drop = AttTextHeight + fValTextWidth + ScaleGap + ValGap + AttGap;
            var v = AttTextHeight + ValTextHeight + ScaleGap + ValGap + AttGap;

            // On the left, ChartArea leaves room for the rotated Y attribute name, the Y tick
            // labels and the gaps; at the bottom, it leaves room for the X tick labels and the X
            // attribute name. GridArea is the same rectangle here, because GridX and GridY apply
            // the insets.
            ChartArea = new Rectangle(ChartRect.X + drop, ChartRect.Y,
              ChartRect.Width - drop, ChartRect.Height - v);
            GridArea = ChartArea;
        }//Measure

        /// <summary>
        /// Maps an X value to a pixel and keeps half a tick spacing free at each end, so the outer
        /// ticks and points stay off the border. Example: a GridArea from 100 to 400 with 5 ticks
        /// gives spacing 60 and inset 30, so MinValue maps to 130 and MaxValue to 370. Spacing is
        /// at least 2, so the inset is at least 1.
        /// </summary>
        protected int GridX(double aValue)  //ScatterChart
        {
            //see DexiAltValueRange.Ticks
            var left = GridArea.X; var right = GridArea.Right;

            int tickSpacing = (right - left) / fValueRangeX.TickCount;
            int spacing = Math.Max(tickSpacing, 2);
            int inset = spacing / 2;

            double px = Utils.LinMap(aValue, fValueRangeX.MinValue, fValueRangeX.MaxValue, left + inset, right - inset);
            return (int)Math.Round(px);
        }//GridX

        /// <summary>
        /// Works like GridX for Y but in reverse: MinValue maps to bot - inset and MaxValue to top
        /// + inset, so larger values lie higher.
        /// </summary>
        protected int GridY(double aValue)  //ScatterChart
        { //see DexiAltValueRange.Ticks
            var top = GridArea.Y; var bot = GridArea.Bottom;

            int tickSpacing = (bot - top) / fValueRangeY.TickCount;
            int spacing = Math.Max(tickSpacing, 2);
            int inset = spacing / 2;

            double py = Utils.LinMap(aValue, fValueRangeY.MinValue, fValueRangeY.MaxValue, bot - inset, top + inset);
            return (int)Math.Round(py);
        }//GridY

        protected void DrawAttXName()  //ScatterChart
        { DrawText(fAttributeX.Name, AttFont, x: ChartArea.X + ChartArea.Width / 2,
          y: ChartArea.Bottom + ScaleGap + ValGap + ValTextHeight,
          distX: HorizontalAlignment.Center, distY: HorizontalAlignment.Left);
        }//DrawAttXName

        /// <summary>
        /// The Y attribute name is drawn rotated by 270 degrees at the left edge of ChartRect,
        /// centred on the chart height.
        /// </summary>
        protected void DrawAttYName()  //ScatterChart
        {  DrawText(fAttributeY.Name, 270, AttFont, x: ChartRect.X, y: ChartArea.Y + ChartArea.Height / 2,
          distX: HorizontalAlignment.Center, distY: HorizontalAlignment.Left);
        }//DrawAttYName

        protected void DrawScaleX()  //ScatterChart
        { var Lerr = (fAttributeX.Scale != null) ? (fValueRangeX.Defined ? null : "Undefined scale borders") :
            "Undefined scale";
            if (Lerr != null)
            {
                DrawText(Lerr, ValFont, x: ChartArea.X + ChartArea.Width / 2, y: ChartArea.Bottom + ScaleGap,
                  distX: HorizontalAlignment.Center, distY: HorizontalAlignment.Left);
                return;
            }

            // show value range, tick and att grid
            var axisY = GridArea.Bottom;

            // Tick positions go through GridX, so they match the points drawn later.
            for (var tIdx = 0; tIdx <= fValueRangeX.TickCount - 1; tIdx++)
            {
                var scalePen = Drawing.ScalePenData.NewPen();
                try
                {
                    var gridPen = Drawing.GridPenData.NewPen();
                    try
                    {
                        double tickValue = fValueRangeX.MinValue + tIdx * fValueRangeX.TickSpacing;
                        var px = GridX(tickValue);

                        Graphics.DrawLine(scalePen, px, axisY, px, axisY + ScaleGap);
                        DrawText(fValueRangeX.Ticks[tIdx], ValFont, px, axisY + ScaleGap,
                          distX: HorizontalAlignment.Center, distY: HorizontalAlignment.Left);
                        Graphics.DrawLine(gridPen, px, GridArea.Top, px, axisY);
                    }
                    finally
                    {
                        gridPen?.Dispose();
                    }
                }
                finally
                {
                    scalePen?.Dispose();
                }
            }//for tIdx
        }//DrawScaleX

        protected void DrawScaleY()  //ScatterChart
        {
            var Lerr = (fAttributeY.Scale != null) ? (fValueRangeY.Defined ? null : "Undefined scale borders") :
              "Undefined scale";
            if (Lerr != null)
            {
                // The error text is rotated like the Y name and placed just left of the chart.
                DrawText(Lerr, 270, ValFont, x: ChartArea.X - ScaleGap - ValTextHeight, y: ChartArea.Y + ChartArea.Height / 2,
                  distX: HorizontalAlignment.Center, distY: HorizontalAlignment.Left);
                return;
            }

            // show value limits and tick lines

            for (var tIdx = 0; tIdx <= fValueRangeY.TickCount - 1; tIdx++)
            {
                var scalePen = Drawing.ScalePenData.NewPen();
                try
                {
                    var gridPen = Drawing.GridPenData.NewPen();
                    try
                    {
                        double yy = fValueRangeY.MinValue + tIdx * fValueRangeY.TickSpacing;
                        var py = GridY(yy);

                        // Each Y tick gets a short mark left of the frame, a label right-aligned
                        // just left of that mark, and a horizontal grid line.
                        Graphics.DrawLine(scalePen, ChartArea.X, py, ChartArea.X - ScaleGap, py);
                        DrawText(fValueRangeY.Ticks[tIdx], ValFont, x: ChartArea.X - ScaleGap - ValGap, y: py,
                        distX: HorizontalAlignment.Right, distY: HorizontalAlignment.Center);
                        Graphics.DrawLine(gridPen, GridArea.X, py, GridArea.Right, py);
                    }
                    finally
                    {
                        gridPen?.Dispose();
                    }
                }
                finally
                {
                    scalePen?.Dispose();
                }
            }//for tIdx
        }//DrawScaleY

        protected void DrawChartArea()  //ScatterChart
        {
            var pen = Drawing.BorderPenData.NewPen();
            try
            {
                Graphics.DrawRectangle(pen, ChartArea);
            }
            finally
            {
                pen?.Dispose();
            }
        }//DrawChartArea

        /// <summary>
        /// Collects points instead of drawing them. For each selected alternative with value info
        /// on both attributes, it paints the extent rectangle and adds one point for every pair of
        /// an X value and a Y value. Nothing is collected when either range is undefined.
        /// </summary>
        protected void DrawAlternatives()  //ScatterChart
        {
            // Reset on each draw, so DrawPoints never sees points from an earlier call.
            fPoints = new ScatterPoints();
            if (!fValueRangeX.Defined || !fValueRangeY.Defined)
                return;

            foreach (var altIdx in AltOrder)
                if (Parameters.IsSelected(altIdx))
                {
                    var xvi = ValueInfo(altIdx, fAttributeX);
                    var yvi = ValueInfo(altIdx, fAttributeY);

                    if (xvi == null || yvi == null)
                        continue;
                    DrawExtent(altIdx, xvi, yvi);
                    // pointIdx numbers the pairs within one alternative. The outer loop runs X
                    // forward and the inner loop runs Y backward, so index 0 is the first X value
                    // with the last Y value. Example: 2 X values and 3 Y values give 6 points,
                    // indices 0 to 5.
                    var pointIdx = 0;
                    if ((xvi.Count > 0) && (yvi.Count > 0))
                        for (var ixi = 0; ixi <= xvi.Count - 1; ixi++)

                            for (var iyi = yvi.Count - 1; iyi >= 0; iyi--)
                            {
                                fPoints.IncludePoint(xvi.Values[ixi], yvi.Values[iyi], altIdx, pointIdx);
                                pointIdx++;
                            }//for iterate yvi.Values

                }//if altIdx selected
        }//DrawAlternatives

        /// <summary>
        /// Each point is filled with its colour and outlined in black. The names of the
        /// alternatives it carries are stacked upward above it, one line each.
        /// </summary>
        protected void DrawPoints()  //ScatterChart
        {
            var pointSize = 2 * PointRadius;
            if (fPoints.PointList != null)
                foreach (var aPoint in fPoints.PointList)
                {
                    var pix = GridX(aPoint.ValueX);
                    var piy = GridY(aPoint.ValueY);
                    using (var brush = new SolidBrush(PointColor(aPoint)))
                        Graphics.FillEllipse(brush, pix - PointRadius, piy - PointRadius, pointSize, pointSize);
                    Graphics.DrawEllipse(Pens.Black, pix - PointRadius, piy - PointRadius, pointSize, pointSize);
                    // The first name starts PointRadius plus LineGap above the centre.
                    piy -= (PointRadius + LineGap);
                    for (var alIdx = aPoint.Alternatives.Count - 1; alIdx >= 0; alIdx--)
                    {
                        var analt = aPoint.Alternatives[alIdx]; //ScatterAlternative
                        // Only an alternative's point with index 0 is labelled, so each
                        // alternative is named once even when it has several points.
                        if (analt.PointIndex == 0)
                        {
                            DrawText(Model.AltNames[analt.Alternative].Name, AltFont, x: pix, y: piy,
                              distX: HorizontalAlignment.Center, distY: HorizontalAlignment.Right);
                            piy -= AltTextHeight + LineGap;
                        }
                    }
                }//for iterate points
        }//DrawPoints

        /// <summary>
        /// Shades the rectangle spanning an alternative's first and last values on both axes, in a
        /// transparent palette colour; it does nothing when neither axis has more than one value.
        /// </summary>
        protected void DrawExtent(int aAlt, AltValueInfo aValueInfoX, AltValueInfo aValueInfoY)
        {
            if ((aValueInfoX == null || aValueInfoX.Count <= 1) && (aValueInfoY == null || aValueInfoY.Count <= 1))
                return;
            var x0 = GridX(aValueInfoX.Values[0]); var y0 = GridY(aValueInfoY.Values[0]);
            var x1 = GridX(aValueInfoX.Values.Last()); var y1 = GridY(aValueInfoY.Values.Last());

            // The top edge comes from y1, because GridY puts larger values higher.
            var rect = new Rectangle(x0, y1, x1 - x0, y0 - y1);
            // A zero size on one axis is widened by PointRadius on each side so the shaded band
            // stays visible. Example: x0 = x1 = 120 with PointRadius 5 gives X 115 and width 10.
            if (rect.Width == 0)
            {
                rect.X -= PointRadius; rect.Width += 2 * PointRadius;
            }
            if (rect.Height == 0)
            {
                rect.Y -= PointRadius; rect.Height += 2 * PointRadius;
            }

            // The palette colour cycles by alternative index modulo the palette length.
            using (var brush = new SolidBrush(TransparentColor(Palette[aAlt % (Palette?.Length ?? 0)])))
                Graphics.FillRectangle(brush, rect);
        } //DrawExtent

        public override void DrawChart()  //ScatterChart
        {
            base.DrawChart();  //should be called at first in any concrete chart kind

            DrawChartArea();
            DrawAttXName();
            DrawAttYName();
            DrawScaleX();
            DrawScaleY();

            // DrawAlternatives must run before DrawPoints, which draws the list it fills; extents
            // are therefore painted under the points.
            DrawAlternatives();
            DrawPoints();
        }

    }//DexiScatterChart
}
