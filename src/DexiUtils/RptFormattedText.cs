/*
 * Text shown in Format relative to the base font; RptGroup.Wr makes it only for non-null formats.
 */
namespace DexiUtils
{
  public class RptFormattedText : RptText
  {
    private RptFormatSettings fFormat;

    public RptFormattedText(string aText, RptFormatSettings aFormat)
      : base(aText)
    {
      fFormat = aFormat;
    }

    public RptFormatSettings Format
    {
      get { return fFormat; }
    }
  }
}
