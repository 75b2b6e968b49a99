namespace DexiUtils
{
  /// <summary>
  /// Empty space that takes up what is left over in its direction.
  /// </summary>
  public class RptFill : RptElement
  {
    public RptFill(RptDirection aDirection)
      : base(aDirection)
    {
      ExtAlign[aDirection] = RptAlign.Fill;
    }
  }
}
