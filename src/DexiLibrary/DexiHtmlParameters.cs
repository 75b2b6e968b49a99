using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// HTML page parameters for a model's reports: the page font, and the colours and styles of
  /// bad, neutral and good values (composite string tags &lt; 0, 0, &gt; 0) from the model
  /// settings (default settings without a model). Script draws the tree lines (RptTreePattern.Lines).
  /// </summary>
  public class DexiHtmlParameters : RptHtmlParameters {
    private readonly DexiSettings fSettings;

    public DexiHtmlParameters(DexiModel aModel = null) {
      fSettings = aModel?.Settings ?? new DexiSettings();
      FontName = fSettings.ReportFontInfo.Name;
      FontSize = (int)fSettings.ReportFontInfo.Size;
      HtmlTitle = string.IsNullOrEmpty(aModel?.Name) ? DexiString.DexSoftware : aModel.Name;
    }

    public string FontName { get; set; }
    public int FontSize { get; set; }

    public override string TagMapper(int aTag) {
      return aTag == 0 ? "neutral" : aTag < 0 ? "bad" : "good";
    }

    protected static string CssColor(ColorInfo aColor) {
      return "#" + (aColor.ARGB & 0xFFFFFF).ToString("X6");
    }

    protected static string CssStyle(string aStyle) {
      var lFont = new FontInfo("", 0, aStyle);
      return (lFont.Bold ? "font-weight:bold;" : "") + (lFont.Italic ? "font-style:italic;" : "") +
        (lFont.Underline ? "text-decoration:underline;" : "");
    }

    public override string Style() {
      return
        $"body {{font-family:'{FontName}',sans-serif;font-size:{FontSize}pt;}}\n" +
        "p {margin:0.2em 0;}\n" +
        "td {padding:0 0.6em 0 0;vertical-align:top;white-space:nowrap;}\n" +
        ".section {margin:0 0 1em 0;}\n" +
        ".hfill {display:inline-block;width:1em;}\n" +
        ".vfill {height:1em;}\n" +
        $".bad {{color:{CssColor(fSettings.BadColor)};{CssStyle(fSettings.BadStyle)}}}\n" +
        $".neutral {{color:{CssColor(fSettings.NeutralColor)};{CssStyle(fSettings.NeutralStyle)}}}\n" +
        $".good {{color:{CssColor(fSettings.GoodColor)};{CssStyle(fSettings.GoodStyle)}}}\n";
    }

    public override string Head() {
      return "<!DOCTYPE html>\n<html>\n<head>\n<meta charset=\"utf-8\"/>\n" +
        $"<title>{Utils.HtmlString(HtmlTitle)}</title>\n<style>\n{Style()}</style>\n</head>\n<body>\n";
    }

    /// <summary>
    /// Fills each tree span from its data-tree pattern ('.', '|', '*', '+') with box-drawing
    /// characters, TreeIndent per level.
    /// </summary>
    public override string Script() {
      return "\n<script>\ndocument.querySelectorAll('span.tree').forEach(function(s){" +
        "var t=s.getAttribute('data-tree')||'',r='';for(var i=0;i<t.length;i++){var k=Math.max(0,'.|*+'.indexOf(t[i]));" +
        $"r+='\\u00A0\\u2502\\u251C\\u2514'[k]+Array({TreeIndent}).join('\\u00A0\\u00A0\\u2500\\u2500'[k]);}}s.textContent=r;}});\n</script>\n";
    }

    public override string Foot() {
      return "\n</body>\n</html>\n";
    }
  }
}
