namespace DexiUtils
{
  /// <summary>
  /// A distance in some unit. A null dimension means "size from content"; the unit Measure makes
  /// Distance a multiplier of the content size.
  /// </summary>
  public class RptDimension
  {
    public RptDimension(double aDistance, RptUnit aUnit)
    {
      Distance = aDistance;
      Unit = aUnit;
    }

    public double Distance { get; set; }
    public RptUnit Unit { get; set; }

    public static RptDimension Zero => new RptDimension(0.0, RptUnit.Pixel);
  }
}
