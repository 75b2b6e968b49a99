namespace DexiUtils
{
  /// <summary>
  /// Text format relative to the writer's base font: a null FontName keeps the base font and
  /// SizeFactor multiplies its size.
  /// </summary>
  public class RptFormatSettings
  {
    private static RptFormatSettings fBoldFormat = new RptFormatSettings() { Bold = true };

    public RptFormatSettings(string aFontName = null, double aSizeFactor = 1.0)
    {
      FontName = aFontName;
      SizeFactor = aSizeFactor;
    }

    public string FontName { get; set; }
    public double SizeFactor { get; set; }
    public bool Bold { get; set; }
    public bool Italic { get; set; }
    public bool Underlined { get; set; }

    /// <summary>
    /// One shared bold format; do not change it.
    /// </summary>
    public static RptFormatSettings BoldFormat
    {
      get { return fBoldFormat; }
    }
  }
}
