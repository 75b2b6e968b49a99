/*
 * Holds the text pieces an HTML report writer places around its output (head, style, script and
 * foot) and the indent width used for trees. Subclasses can override the virtual methods to supply
 * their own markup or to map composite tags to CSS classes.
 */
namespace DexiUtils
{
  public class RptHtmlParameters
  {
    private string fHtmlTitle = "HTML Title";
    /// <summary>
    /// A composite format string: Head() fills {0} with the title and {1} with the result of
    /// Style().
    /// </summary>
    private string fHtmlHead = "HTML Head = Title: \"{0}\"; Style: \"{1}\"";
    private string fHtmlStyle = "HTML Style";
    private string fHtmlScript = "HTML Script";
    private string fHtmlFoot = "HTML Foot";
    private int fTreeIndent = 2;

    public RptHtmlParameters()
    {
    }

    /// <summary>
    /// Null means no class, so with this default every composite piece is written as plain text.
    /// </summary>
    public virtual string TagMapper(int aTag)
    {
      return null;
    }

    public virtual string Style()
    {
      return fHtmlStyle;
    }

    public virtual string Script()
    {
      return fHtmlScript;
    }

    public virtual string Head()
    {
      // Because Style() is virtual, an override's style is embedded even when HtmlStyle is
      // unchanged. An unbalanced brace in HtmlHead makes string.Format throw FormatException.
      return string.Format(fHtmlHead, fHtmlTitle, this.Style());
    }

    public virtual string Foot()
    {
      return fHtmlFoot;
    }

    public string HtmlTitle
    {
      get { return fHtmlTitle; }
      set { fHtmlTitle = value; }
    }

    public string HtmlHead
    {
      get { return fHtmlHead; }
      set { fHtmlHead = value; }
    }

    public string HtmlStyle
    {
      get { return fHtmlStyle; }
      set { fHtmlStyle = value; }
    }

    public string HtmlScript
    {
      get { return fHtmlScript; }
      set { fHtmlScript = value; }
    }

    public string HtmlFoot
    {
      get { return fHtmlFoot; }
      set { fHtmlFoot = value; }
    }

    public int TreeIndent
    {
      get { return fTreeIndent; }
      set { fTreeIndent = value; }
    }
  }
}
