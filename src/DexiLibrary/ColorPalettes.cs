using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace DexiLibrary {
  /// <summary>
  /// Named colour palettes for the alternatives in charts; DexiChartParameters.ColorPaletteName
  /// holds one of the names in Palettes.
  /// </summary>
  public static class ColorPalettes {
    private static readonly (string Name, Color[] Colors)[] fPalettes = {
      ("Standard", new[] { Color.RoyalBlue, Color.Crimson, Color.ForestGreen, Color.DarkOrange, Color.DarkViolet,
        Color.DarkCyan, Color.Goldenrod, Color.Sienna, Color.HotPink, Color.SlateGray }),
      ("Bright", new[] { Color.Blue, Color.Red, Color.Lime, Color.Orange, Color.Magenta, Color.Cyan, Color.Yellow, Color.Purple }),
      ("Pastel", new[] { Color.FromArgb(0x8D, 0xA0, 0xCB), Color.FromArgb(0xFC, 0x8D, 0x62), Color.FromArgb(0x66, 0xC2, 0xA5),
        Color.FromArgb(0xE7, 0x8A, 0xC3), Color.FromArgb(0xA6, 0xD8, 0x54), Color.FromArgb(0xFF, 0xD9, 0x2F),
        Color.FromArgb(0xE5, 0xC4, 0x94), Color.FromArgb(0xB3, 0xB3, 0xB3) }),
      ("Grayscale", new[] { Color.Black, Color.DimGray, Color.DarkGray, Color.Silver, Color.Gray, Color.LightGray })
    };

    public static List<string> Palettes => fPalettes.Select(p => p.Name).ToList();

    public static string DefaultPalette => fPalettes[0].Name;

    /// <summary>The colours of the named palette; an unknown name gives the first palette.</summary>
    public static Color[] Palette(string aName) {
      foreach (var lPalette in fPalettes)
        if (lPalette.Name == aName)
          return lPalette.Colors;
      return fPalettes[0].Colors;
    }
  }
}
