using System.Drawing;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// Settings of the 3-D chart of a tabular function (DexiFunct3DChart): the two charted inputs
  /// (Att1Idx, Att2Idx) and their value counts, axis reversal, the fixed values (Match) of the
  /// other inputs, rotation, overlays of the numeric models, fonts, colours and sizes.
  /// </summary>
  public class DexiFunct3DChartParameters {
    public DexiFunct3DChartParameters(DexiTabularFunction aFunct) {
      int lCount = aFunct.ArgCount;
      Dimension = Enumerable.Range(0, lCount).Select(i => aFunct.get_ArgValCount(i)).ToArray();
      Reversed = new bool[lCount];
      Match = new int[lCount];
      Att1Idx = 0;
      Att2Idx = lCount > 1 ? 1 : 0;
    }

    public int Att1Idx { get; set; }
    public int Att2Idx { get; set; }
    /// <summary>Number of values of each function argument.</summary>
    public int[] Dimension { get; set; }
    public bool[] Reversed { get; set; }
    /// <summary>Reversed output axis.</summary>
    public bool Rev0 { get; set; }
    /// <summary>Values of the arguments other than Att1Idx and Att2Idx.</summary>
    public int[] Match { get; set; }

    /// <summary>True when aArgs equals Match in every argument but the two charted ones.</summary>
    public bool ArgsMatch(int[] aArgs) {
      for (int i = 0; i < Match.Length; i++)
        if (i != Att1Idx && i != Att2Idx && aArgs[i] != Match[i])
          return false;
      return true;
    }

    public double HorizontalRotation { get; set; } = Map3to2D.DefHorizontal;
    public double VerticalRotation { get; set; } = Map3to2D.DefVertical;

    public bool OverlayLinear { get; set; }
    public bool OverlayMultilinear { get; set; }
    public bool OverlayQQ { get; set; }
    public bool OverlayQQ2 { get; set; }
    public Color OverlayColor { get; set; } = Color.Blue;
    public Color OverlayMLColor { get; set; } = Color.Green;
    public Color OverlayQQColor { get; set; } = Color.Red;
    public Color OverlayQQ2Color { get; set; } = Color.DarkOrange;

    public FontInfo AttFontInfo { get; set; } = FontInfo.DefaultFont();
    public FontInfo ValFontInfo { get; set; } = FontInfo.DefaultFont();
    /// <summary>A new Font on every get: the chart disposes it.</summary>
    public Font AttFont => new FontData(AttFontInfo).NewFont();
    public Font ValFont => new FontData(ValFontInfo).NewFont();

    public Color BackgroundColor { get; set; } = Color.White;
    public Color AreaColor { get; set; } = Color.White;
    public double LineWidth { get; set; } = 1;
    public int AttGap { get; set; } = 5;
    public int ScaleGap { get; set; } = 3;
    public int ValGap { get; set; } = 3;
    public int TickLength { get; set; } = 5;
    public int PointRadius { get; set; } = 4;
    public int PillarWidth { get; set; } = 3;
  }
}
