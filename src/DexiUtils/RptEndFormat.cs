/*
 * Marks where the format from its RptBeginFormat stops applying; BeginFormat links the pair.
 */
namespace DexiUtils
{
  public class RptEndFormat : RptElement
  {
    private RptBeginFormat fBeginFormat;

    public RptEndFormat(RptBeginFormat aBeginFormat)
    {
      fBeginFormat = aBeginFormat;
    }

    public RptBeginFormat BeginFormat
    {
      get { return fBeginFormat; }
    }
  }
}
