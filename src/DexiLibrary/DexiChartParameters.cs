using System.Drawing;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// Chart settings of a model (DexiModel.ChartParameters) or of a chart report: the charted
  /// attributes and alternatives (the selection; charts need explicitly selected attributes),
  /// the multi-attribute chart kind and grid, gaps, sizes, transparency, palette, border, fonts
  /// and colours. Fonts and colours are kept as FontInfo/ColorInfo; the Font and Color
  /// properties convert, and each Font get returns a new Font for the caller to dispose.
  /// </summary>
  public class DexiChartParameters : DexiSelection {
    public DexiChartParameters() {
    }

    public DexiChartParameters(DexiChartParameters aParameters) {
      Assign(aParameters);
    }

    /// <summary>Copies the selection and every setting of aParameters (nothing is shared).</summary>
    public void Assign(DexiChartParameters aParameters) {
      AssignSelection(aParameters);
      MultiChartType = aParameters.MultiChartType;
      GridX = aParameters.GridX;
      GridY = aParameters.GridY;
      AltGap = aParameters.AltGap;
      AttGap = aParameters.AttGap;
      ScaleGap = aParameters.ScaleGap;
      ValGap = aParameters.ValGap;
      LineWidth = aParameters.LineWidth;
      BarExtent = aParameters.BarExtent;
      ScatterPointRadius = aParameters.ScatterPointRadius;
      RadarPointRadius = aParameters.RadarPointRadius;
      AbaconPointRadius = aParameters.AbaconPointRadius;
      TransparentAlpha = aParameters.TransparentAlpha;
      Border = new ImgBorder(aParameters.Border);
      ColorPaletteName = aParameters.ColorPaletteName;
      AltFontInfo = new FontInfo(aParameters.AltFontInfo);
      AttFontInfo = new FontInfo(aParameters.AttFontInfo);
      ValFontInfo = new FontInfo(aParameters.ValFontInfo);
      BackgroundColorInfo = new ColorInfo(aParameters.BackgroundColorInfo);
      AreaColorInfo = new ColorInfo(aParameters.AreaColorInfo);
      LightNeutralColorInfo = new ColorInfo(aParameters.LightNeutralColorInfo);
      UndefColorInfo = new ColorInfo(aParameters.UndefColorInfo);
    }

    public DexiMultiAttChartType MultiChartType { get; set; } = DexiMultiAttChartType.Radar;
    /// <summary>Columns and rows of the radar grid.</summary>
    public int GridX { get; set; } = 3;
    public int GridY { get; set; } = 2;
    public int GridSize => GridX * GridY;
    public int AltGap { get; set; } = 5;
    public int AttGap { get; set; } = 5;
    public int ScaleGap { get; set; } = 5;
    public int ValGap { get; set; } = 5;
    public double LineWidth { get; set; } = 2;
    /// <summary>Bar thickness as a part (0..1) of the bar's row.</summary>
    public double BarExtent { get; set; } = 0.6;
    public int ScatterPointRadius { get; set; } = 5;
    public int RadarPointRadius { get; set; } = 4;
    public int AbaconPointRadius { get; set; } = 5;
    /// <summary>Alpha of the transparent fills (0 invisible, 255 opaque).</summary>
    public byte TransparentAlpha { get; set; } = 102;
    public ImgBorder Border { get; set; } = new ImgBorder(10, 10, 10, 10);
    public string ColorPaletteName { get; set; } = ColorPalettes.DefaultPalette;

    public FontInfo AltFontInfo { get; set; } = new FontInfo("Arial", 9, "");
    public FontInfo AttFontInfo { get; set; } = new FontInfo("Arial", 9, "B");
    public FontInfo ValFontInfo { get; set; } = new FontInfo("Arial", 8, "");
    public ColorInfo BackgroundColorInfo { get; set; } = new ColorInfo("FFFFFF");
    public ColorInfo AreaColorInfo { get; set; } = new ColorInfo("F5F5F5");
    /// <summary>Colour of neutral values (neither bad nor good) in charts.</summary>
    public ColorInfo LightNeutralColorInfo { get; set; } = new ColorInfo("FFD966");
    /// <summary>Colour of undefined (not entered) values in charts.</summary>
    public ColorInfo UndefColorInfo { get; set; } = new ColorInfo("C0C0C0");

    public Font AltFont { get => new FontData(AltFontInfo).NewFont(); set => AltFontInfo = new FontData(value); }
    public Font AttFont { get => new FontData(AttFontInfo).NewFont(); set => AttFontInfo = new FontData(value); }
    public Font ValFont { get => new FontData(ValFontInfo).NewFont(); set => ValFontInfo = new FontData(value); }
    public Color BackgroundColor { get => new ColorData(BackgroundColorInfo).NewColor(); set => BackgroundColorInfo = new ColorData(value); }
    public Color AreaColor { get => new ColorData(AreaColorInfo).NewColor(); set => AreaColorInfo = new ColorData(value); }

    // IUndoable: the state is the whole parameter set.

    private object[] StateValues() {
      string F(FontInfo f) => f.Name + "|" + f.Size + "|" + f.Style;
      return new object[] { MultiChartType, GridX, GridY, AltGap, AttGap, ScaleGap, ValGap, LineWidth, BarExtent,
        ScatterPointRadius, RadarPointRadius, AbaconPointRadius, TransparentAlpha,
        Border.Left, Border.Right, Border.Top, Border.Bottom, ColorPaletteName,
        F(AltFontInfo), F(AttFontInfo), F(ValFontInfo), BackgroundColorInfo.ARGB, AreaColorInfo.ARGB,
        LightNeutralColorInfo.ARGB, UndefColorInfo.ARGB };
    }

    public override bool EqualStateAs(IUndoable aObj) {
      return aObj is DexiChartParameters lPar && base.EqualStateAs(aObj) && StateValues().SequenceEqual(lPar.StateValues());
    }

    public override IUndoable GetUndoState() {
      return new DexiChartParameters(this);
    }

    public override void SetUndoState(IUndoable aState) {
      Assign((DexiChartParameters)aState);
    }
  }
}
