namespace DexiUtils
{
  /// <summary>
  /// A horizontal line of elements; Height scales the height of an empty line.
  /// </summary>
  public class RptLine : RptGroup
  {
    private double fHeight;

    public RptLine(double aHeight = 1.0)
      : base(RptDirection.Horizontal)
    {
      fHeight = aHeight;
    }

    public double Height
    {
      get { return fHeight; }
      set { fHeight = value; }
    }
  }
}
