namespace DexiWin;

using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DexiUtils;
using DexiLibrary;

/// <summary>
/// Draws a scale cell: the scale of the row (a DexiAttribute, or a DexiScale itself), its values
/// coloured and styled by category (bad, neutral, good) from the model settings; "Undefined" for an
/// attribute without a scale. Without settings the default colours are used.
/// </summary>
public class CompositeModelScaleRenderer : BaseRenderer
{
  private static readonly DexiSettings fDefaults = new DexiSettings();
  private static readonly DexiScaleStrings fStrings = new DexiScaleStrings(false, ValueStringType.Text, -1);

  public DexiSettings Settings { get; set; }

  public override void Render(Graphics g, Rectangle r)
  {
    var s = RowObject is DexiAttribute a ? a.Scale : RowObject as DexiScale;
    CompositeString cs;
    if (s != null)
      cs = fStrings.ScaleComposite(s, true);
    else
    {
      cs = new CompositeString();
      if (RowObject is DexiAttribute)
        cs.Add("Undefined");
    }
    DrawComposite(this, Settings, g, r, cs);
  }

  /// <summary>Draws the pieces one after another, each in the colour and style of its tag.</summary>
  internal static void DrawComposite(BaseRenderer aRenderer, DexiSettings aSettings, Graphics g, Rectangle r, CompositeString aStr)
  {
    var st = aSettings ?? fDefaults;
    var flags = TextFormatFlags.NoPadding | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter
      | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis;
    var x = r.X + 2;
    for (var i = 0; i < aStr.Count && x < r.Right; i++)
    {
      var el = aStr[i];
      if (string.IsNullOrEmpty(el.Str))
        continue;
      var tag = el.Tag;
      // Neutral pieces of a selected row keep the list's highlight text colour.
      var color = tag == 0 && aRenderer.IsItemSelected ? aRenderer.GetForegroundColor()
        : new ColorData(tag == 0 ? st.NeutralColor : tag < 0 ? st.BadColor : st.GoodColor).NewColor();
      var style = new FontData(aRenderer.Font) { Style = tag == 0 ? st.NeutralStyle : tag < 0 ? st.BadStyle : st.GoodStyle }.WinStyle();
      using (var f = new Font(aRenderer.Font, style))
      {
        // Measured with a mark after it, so that a trailing space counts too.
        var w = TextRenderer.MeasureText(g, el.Str + "|", f, new Size(int.MaxValue, r.Height), flags).Width
          - TextRenderer.MeasureText(g, "|", f, new Size(int.MaxValue, r.Height), flags).Width;
        TextRenderer.DrawText(g, el.Str, f, new Rectangle(x, r.Y, r.Right - x, r.Height), color, flags);
        x += w;
      }
    }
  }
}
