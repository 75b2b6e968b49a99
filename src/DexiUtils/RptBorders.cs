/*
 * Groups four report distances, one per side, each an RptDimension with its own unit.
 */
namespace DexiUtils
{
  public class RptBorders
  {
    /// <summary>
    /// Arguments come in the order left, right, top, bottom.
    /// </summary>
    public RptBorders(RptDimension aLeft, RptDimension aRight, RptDimension aTop, RptDimension aBottom)
    {
      Left = aLeft;
      Right = aRight;
      Top = aTop;
      Bottom = aBottom;
    }

    public RptDimension Left { get; set; }
    public RptDimension Right { get; set; }
    public RptDimension Top { get; set; }
    public RptDimension Bottom { get; set; }
  }
}
