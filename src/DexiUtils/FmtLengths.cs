namespace DexiUtils
{
  /// <summary>
  /// A pair of lengths, one per direction, in the formatter's units (characters or pixels).
  /// </summary>
  public class FmtLengths
  {
    public FmtLengths(int aHorizontal, int aVertical)
    {
      Horizontal = aHorizontal;
      Vertical = aVertical;
    }

    /// <summary>Fractional lengths, such as a device's dots per inch, are rounded.</summary>
    public FmtLengths(double aHorizontal, double aVertical)
      : this((int)System.Math.Round(aHorizontal), (int)System.Math.Round(aVertical))
    {
    }

    public int Horizontal { get; set; }
    public int Vertical { get; set; }

    public int this[RptDirection aDirection]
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

    public FmtLengths Copy()
    {
      return new FmtLengths(Horizontal, Vertical);
    }

    public void Clear()
    {
      Horizontal = 0;
      Vertical = 0;
    }

    public static FmtLengths AddLengths(FmtLengths aLengths1, FmtLengths aLengths2)
    {
      return new FmtLengths(aLengths1.Horizontal + aLengths2.Horizontal, aLengths1.Vertical + aLengths2.Vertical);
    }

    public override string ToString()
    {
      return string.Format("({0}, {1})", Horizontal, Vertical);
    }
  }
}
