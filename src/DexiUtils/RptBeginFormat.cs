namespace DexiUtils
{
  /// <summary>
  /// Switches to Format for the elements up to the matching RptEndFormat.
  /// </summary>
  public class RptBeginFormat : RptElement
  {
    private RptFormatSettings fFormat;

    public RptBeginFormat(RptFormatSettings aFormat)
    {
      fFormat = aFormat;
    }

    public RptFormatSettings Format
    {
      get { return fFormat; }
    }
  }
}
