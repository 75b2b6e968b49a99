namespace DexiUtils
{
  /// <summary>
  /// Base of all report elements. A null dimension means the size comes from the content.
  /// </summary>
  public class RptElement : RptAligned
  {
    public RptElement(RptDirection aDirection = RptDirection.Horizontal)
    {
      Direction = aDirection;
    }

    public virtual string Text
    {
      get { return null; }
    }

    public RptDirection Direction { get; set; }
    public RptDimension HDimension { get; set; }
    public RptDimension VDimension { get; set; }

    /// <summary>
    /// The group this element was last added to; null for a report or a loose element.
    /// </summary>
    public RptGroup Parent { get; internal set; }
  }
}
