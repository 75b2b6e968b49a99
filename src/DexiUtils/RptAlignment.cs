namespace DexiUtils
{
  /// <summary>
  /// Horizontal and vertical alignment. A class, so that boxes change their own copy in place.
  /// </summary>
  public class RptAlignment
  {
    public RptAlignment(RptAlign aHorizontal = RptAlign.First, RptAlign aVertical = RptAlign.First)
    {
      Horizontal = aHorizontal;
      Vertical = aVertical;
    }

    public RptAlign Horizontal { get; set; }
    public RptAlign Vertical { get; set; }

    public RptAlign this[RptDirection aDirection]
    {
      get { return aDirection == RptDirection.Horizontal ? Horizontal : Vertical; }
      set
      {
        if (aDirection == RptDirection.Horizontal)
          Horizontal = value;
        else
          Vertical = value;
      }
    }

    public RptAlignment Copy()
    {
      return new RptAlignment(Horizontal, Vertical);
    }
  }
}
