namespace DexiUtils
{
  /// <summary>
  /// Platform-neutral font description; FontData adds the GDI+ side. Style is a string of the
  /// letters "B", "I" and "U", for example "BI" for bold italic.
  /// </summary>
  public class FontInfo
  {
    private string fName;
    private double fSize;
    private bool fBold;
    private bool fItalic;
    private bool fUnderline;

    public FontInfo(string aName, double aSize, string aStyle)
    {
      fName = aName;
      fSize = aSize;
      Style = aStyle;
    }

    public FontInfo(FontInfo aFont) : this(aFont.fName, aFont.fSize, aFont.Style)
    {
    }

    public static FontInfo DefaultFont()
    {
      return new FontInfo("Arial", 10, "");
    }

    public static string StyleString(bool aBold, bool aItalic, bool aUnderline)
    {
      return (aBold ? "B" : "") + (aItalic ? "I" : "") + (aUnderline ? "U" : "");
    }

    public string Name
    {
      get { return fName; }
      set { fName = value; }
    }

    public double Size
    {
      get { return fSize; }
      set { fSize = value; }
    }

    public bool Bold
    {
      get { return fBold; }
      set { fBold = value; }
    }

    public bool Italic
    {
      get { return fItalic; }
      set { fItalic = value; }
    }

    public bool Underline
    {
      get { return fUnderline; }
      set { fUnderline = value; }
    }

    /// <summary>
    /// Letters are read case-insensitively and other characters ignored; null or "" is regular.
    /// </summary>
    public string Style
    {
      get { return StyleString(fBold, fItalic, fUnderline); }
      set
      {
        string lStyle = (value ?? "").ToUpperInvariant();
        fBold = lStyle.IndexOf('B') >= 0;
        fItalic = lStyle.IndexOf('I') >= 0;
        fUnderline = lStyle.IndexOf('U') >= 0;
      }
    }
  }
}
