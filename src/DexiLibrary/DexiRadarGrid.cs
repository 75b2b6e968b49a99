using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DexiLibrary {
  /// <summary>
  /// A grid of GridX x GridY small radar charts, one per selected alternative in AltOrder (the
  /// first GridSize of them), each titled with the alternative's name and shaded in its colour;
  /// the axes have the common grid (chart coordinates) without value ticks.
  /// </summary>
  public class DexiRadarGrid : DexiRadarChart {
    public DexiRadarGrid(int aWidth, int aHeight, DexiModel aModel, DexiChartParameters aParameters, int[] aAltOrder = null)
      : base(aWidth, aHeight, aModel, aParameters, aAltOrder) {
    }

    protected override void Measure() {
      base.Measure();
      ChartArea = ChartRect;
      GridArea = ChartRect;
    }

    protected override void DrawRadars() {
      int lCols = Math.Max(1, Parameters.GridX), lRows = Math.Max(1, Parameters.GridY);
      int lWidth = ChartRect.Width / lCols, lHeight = ChartRect.Height / lRows;
      var lAlts = AltOrder.Where(a => Parameters.IsSelected(a)).Take(lCols * lRows).ToArray();
      for (int i = 0; i < lAlts.Length; i++) {
        var lCell = new Rectangle(ChartRect.X + (i % lCols) * lWidth, ChartRect.Y + (i / lCols) * lHeight, lWidth, lHeight);
        DrawText(Model.AltNames[lAlts[i]].Name, AltFont, lCell.X + lWidth / 2, lCell.Y, HorizontalAlignment.Center);
        int lTop = AltTextHeight + AltGap;
        var lGrid = RadarArea(new Rectangle(lCell.X + AltGap, lCell.Y + lTop, lWidth - 2 * AltGap, lHeight - lTop - AltGap));
        DrawGrid(lGrid);
        DrawAlternative(lGrid, lAlts[i], true);
        DrawAttNames(lGrid);
      }
    }
  }
}
