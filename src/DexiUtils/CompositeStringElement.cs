namespace DexiUtils
{
  /// <summary>
  /// One piece of a CompositeString. Tag selects the font and colour: 0 neutral, negative bad,
  /// positive good.
  /// </summary>
  public class CompositeStringElement
  {
    public CompositeStringElement(string aStr, int aTag = 0)
    {
      Str = aStr;
      Tag = aTag;
    }

    public string Str { get; set; }
    public int Tag { get; set; }
  }
}
