/*
 * Wraps a plain number of inches as an RptDimension for report layouts.
 */
namespace DexiUtils
{
  public static class FmtDistances
  {
    public static RptDimension Inches(double aDistance)
    {
      return new RptDimension(aDistance, RptUnit.Inch);
    }
  }
}
