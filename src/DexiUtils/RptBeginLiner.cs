namespace DexiUtils
{
  /// <summary>
  /// Starts a stretch that is underlined with Lines rules, ending at the matching RptEndLiner.
  /// </summary>
  public class RptBeginLiner : RptElement
  {
    private int fLines;

    public RptBeginLiner(int aLines = 1)
    {
      fLines = aLines;
    }

    public int Lines
    {
      get { return fLines; }
    }
  }
}
