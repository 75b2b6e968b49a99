/*
 * A fixed piece of report text, whose Text returns the string it was constructed with.
 */
namespace DexiUtils
{
  public class RptText : RptElement
  {
    private string fText;

    public RptText(string aText)
    {
      fText = aText;
    }

    public override string Text
    {
      get { return fText; }
    }
  }
}
