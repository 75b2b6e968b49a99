using System.Drawing;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>Pens for the lines of a chart: area borders, scales, grid and connections.</summary>
  public class WinChartDrawing {
    /// <summary>The pens are the same for every model.</summary>
    public WinChartDrawing(DexiModel aModel) {
      BorderPenData = new PenData(Color.Black, 1);
      ScalePenData = new PenData(Color.Black, 1);
      GridPenData = new PenData(Color.LightGray, 1);
      ConnectionPenData = new PenData(Color.DimGray, 1);
    }

    public PenData BorderPenData { get; set; }
    public PenData ScalePenData { get; set; }
    public PenData GridPenData { get; set; }
    public PenData ConnectionPenData { get; set; }
  }
}
