using System;
using System.Drawing;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// Base of the charts of alternatives' values: the alternatives of AltOrder that Parameters
  /// selects, on Parameters' selected attributes. Subclasses compute ChartArea and GridArea in
  /// Measure (after base.Measure) and call base.DrawChart first, which paints the background
  /// and the chart area.
  /// </summary>
  public abstract class DexiEvalChart : WinChart {
    protected DexiEvalChart(int aWidth, int aHeight, DexiModel aModel, DexiChartParameters aParameters, int[] aAltOrder = null)
      : base(aWidth, aHeight) {
      Model = aModel;
      Parameters = aParameters;
      AltOrder = aAltOrder ?? Utils.RangeArray(aModel.AltCount);
      Drawing = new WinChartDrawing(aModel);
      Border = new ImgBorder(aParameters.Border);
    }

    public DexiModel Model { get; }
    public DexiChartParameters Parameters { get; }
    /// <summary>The alternatives in drawing order; only the selected ones are drawn.</summary>
    public int[] AltOrder { get; }
    public WinChartDrawing Drawing { get; }
    /// <summary>Number of drawn alternatives: the selected ones in AltOrder.</summary>
    public int AltCount => AltOrder.Count(a => Parameters.IsSelected(a));
    public int AttCount => Math.Max(0, Parameters.AttCount);

    // Resources, allocated by AllocateResources

    public Font AltFont { get; private set; }
    public Font AttFont { get; private set; }
    public Font ValFont { get; private set; }

    protected override void AllocateResources() {
      base.AllocateResources();
      AltFont = Parameters.AltFont;
      AttFont = Parameters.AttFont;
      ValFont = Parameters.ValFont;
    }

    protected override void DisposeResources() {
      AltFont?.Dispose();
      AttFont?.Dispose();
      ValFont?.Dispose();
      AltFont = AttFont = ValFont = null;
      base.DisposeResources();
    }

    // Gaps and sizes

    public int AltGap => Parameters.AltGap;
    public int AttGap => Parameters.AttGap;
    public int ScaleGap => Parameters.ScaleGap;
    public int ValGap => Parameters.ValGap;
    public int LineGap => 2;
    public int TickLength => 6;
    public int MinSideGap => 10;
    public int LegendHeight => Math.Max(4, AltTextHeight * 2 / 3);
    public int LegendWidth => 2 * LegendHeight;
    public int LegendGap => 4;
    public double BarExtent => Parameters.BarExtent;

    // Measures, set by Measure

    public int AltTextHeight { get; private set; }
    public int AttTextHeight { get; private set; }
    public int ValTextHeight { get; private set; }
    /// <summary>Width of the widest selected attribute name.</summary>
    public int AttTextWidth { get; private set; }
    /// <summary>Width given to alternative names; Measure sets the widest selected name.</summary>
    public int AltTextWidth { get; set; }
    /// <summary>The image without Border.</summary>
    public Rectangle ChartRect { get; private set; }
    public Rectangle ChartArea { get; set; }
    public Rectangle GridArea { get; set; }

    protected int CalculateAltTextWidth() {
      return AltOrder.Where(a => Parameters.IsSelected(a)).Select(a => MeasureWidth(Model.AltNames[a].Name, AltFont)).DefaultIfEmpty(0).Max();
    }

    protected int CalculateAttTextWidth() {
      return Enumerable.Range(0, AttCount).Select(a => MeasureWidth(Parameters.SelectedAttributes[a].Name, AttFont)).DefaultIfEmpty(0).Max();
    }

    protected override void Measure() {
      base.Measure();
      AltTextHeight = MeasureHeight("Tj", AltFont);
      AttTextHeight = MeasureHeight("Tj", AttFont);
      ValTextHeight = MeasureHeight("Tj", ValFont);
      AttTextWidth = CalculateAttTextWidth();
      AltTextWidth = CalculateAltTextWidth();
      ChartRect = new Rectangle(Border.Left, Border.Top,
        Math.Max(1, Width - Border.Left - Border.Right), Math.Max(1, Height - Border.Top - Border.Bottom));
      ChartArea = ChartRect;
      GridArea = ChartRect;
    }

    public override void DrawChart() {
      base.DrawChart();
      using (var lBrush = new SolidBrush(Parameters.BackgroundColor))
        Graphics.FillRectangle(lBrush, 0, 0, Width, Height);
      using (var lBrush = new SolidBrush(Parameters.AreaColor))
        Graphics.FillRectangle(lBrush, ChartArea);
    }

    // Colours

    public Color[] Palette => ColorPalettes.Palette(Parameters.ColorPaletteName);

    protected Color AltColor(int aAlt) => Palette[aAlt % Palette.Length];

    public Color TransparentColor(Color aColor) => Color.FromArgb(Parameters.TransparentAlpha, aColor);

    /// <summary>The alternative's colour, or the mix of the colours of all alternatives on the point.</summary>
    public Color PointColor(ScatterPoint aPoint) {
      var lAlts = aPoint.Alternatives.Select(a => a.Alternative).Distinct().ToArray();
      return lAlts.Length == 1 ? AltColor(lAlts[0]) :
        GraphicsUtils.MixColors(lAlts.Select(AltColor).ToArray(), lAlts.Select(a => 1.0).ToArray());
    }

    /// <summary>Bad and good values get the model's bad and good colours; the rest the neutral chart colour.</summary>
    public Color ValueColor(DexiScale aScale, double aValue) {
      var lInfo = aScale == null ? Parameters.LightNeutralColorInfo :
        aScale.IsBad(aValue) ? Model.Settings.BadColor :
        aScale.IsGood(aValue) ? Model.Settings.GoodColor : Parameters.LightNeutralColorInfo;
      return new ColorData(lInfo).NewColor();
    }

    public BrushData ValueBrushData(DexiScale aScale, double aValue) => new BrushData(ValueColor(aScale, aValue));

    public Brush ValueBrush(DexiScale aScale, double aValue) => new SolidBrush(ValueColor(aScale, aValue));

    public Brush ValueBackgroundBrush(DexiScale aScale, double aValue) => new SolidBrush(TransparentColor(ValueColor(aScale, aValue)));

    /// <summary>
    /// The chart coordinates of alternative aAlt's value on aAtt, ascending: a float value or
    /// interval gives its bounds; a discrete value gives the indices of the values with
    /// membership above zero. Null when the value is undefined.
    /// </summary>
    public AltValueInfo ValueInfo(int aAlt, DexiAttribute aAtt) {
      var lValue = Model[aAlt, aAtt];
      if (!DexiValue.ValueIsDefined(lValue))
        return null;
      if (lValue.IsFloat)
        return new AltValueInfo(new[] { lValue.LowFloat, lValue.HighFloat }.Distinct().ToArray());
      var lDistr = lValue.AsDistribution;
      return new AltValueInfo(Enumerable.Range(lValue.LowInt, lValue.HighInt - lValue.LowInt + 1)
        .Where(i => Values.GetDistribution(lDistr, i) > 0).Select(i => (double)i).ToArray());
    }
  }
}
