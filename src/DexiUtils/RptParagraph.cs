namespace DexiUtils
{
  /// <summary>
  /// Text followed by any further elements, wrapped into lines to fit the width. It is vertical
  /// because the formatter stacks the wrapped lines in it.
  /// </summary>
  public class RptParagraph : RptGroup
  {
    private string fText;

    public RptParagraph(string aText)
      : base(RptDirection.Vertical)
    {
      fText = aText;
    }

    public override string Text
    {
      get { return fText; }
    }
  }
}
