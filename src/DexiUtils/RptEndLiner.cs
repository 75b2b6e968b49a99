/*
 * Ends the stretch of BeginLiner; RptGroup.EndLiner passes null when no Liner is open.
 */
namespace DexiUtils
{
  public class RptEndLiner : RptElement
  {
    private RptBeginLiner fBeginLiner;

    public RptEndLiner(RptBeginLiner aBeginLiner)
    {
      fBeginLiner = aBeginLiner;
    }

    public RptBeginLiner BeginLiner
    {
      get { return fBeginLiner; }
    }
  }
}
