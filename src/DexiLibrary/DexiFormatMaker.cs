using System.Drawing;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// Fonts and brushes for report text tagged bad (tag &lt; 0), neutral (0) or good (&gt; 0),
  /// from the default model settings; used when a report has no model settings.
  /// </summary>
  public static class DexiFormatMaker {
    private static readonly DexiSettings fDefaults = new DexiSettings();

    public static Font FontMaker(int aTag, Font aBaseFont) {
      var lStyle = aTag == 0 ? fDefaults.NeutralStyle : aTag < 0 ? fDefaults.BadStyle : fDefaults.GoodStyle;
      return new Font(aBaseFont, new FontData(aBaseFont) { Style = lStyle }.WinStyle());
    }

    public static Brush BrushMaker(int aTag) {
      var lColor = aTag == 0 ? fDefaults.NeutralColor : aTag < 0 ? fDefaults.BadColor : fDefaults.GoodColor;
      return new SolidBrush(new ColorData(lColor).NewColor());
    }
  }
}
