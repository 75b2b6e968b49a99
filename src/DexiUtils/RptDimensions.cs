/*
 * Pairs one RptDimension per direction, horizontal and vertical, for sizing a report element.
 */
namespace DexiUtils
{
  public class RptDimensions
  {
    public RptDimensions(RptDimension aHorizontal, RptDimension aVertical)
    {
      Horizontal = aHorizontal;
      Vertical = aVertical;
    }

    public RptDimension Horizontal { get; set; }
    public RptDimension Vertical { get; set; }
  }
}
