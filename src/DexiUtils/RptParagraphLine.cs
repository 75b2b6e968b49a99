namespace DexiUtils
{
  /// <summary>
  /// One line of a wrapped paragraph, made by the formatter.
  /// </summary>
  public class RptParagraphLine : RptLine
  {
    public RptParagraphLine(double aHeight = 1.0)
      : base(aHeight)
    {
    }
  }
}
