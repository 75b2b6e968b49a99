namespace DexiUtils
{
  /// <summary>
  /// Multi-line text, kept as it is: each line break starts a new line.
  /// </summary>
  public class RptLines : RptElement
  {
    private string fText;

    public RptLines(string aText)
    {
      fText = aText;
    }

    public override string Text
    {
      get { return fText; }
    }
  }
}
