namespace DexiUtils
{
  /// <summary>
  /// The blank between two words of a paragraph; in a justified paragraph it stretches.
  /// </summary>
  public class RptWordBreak : RptText
  {
    public RptWordBreak(bool aFill)
      : base(" ")
    {
      if (aFill)
        ExtAlign.Horizontal = RptAlign.Fill;
    }
  }
}
