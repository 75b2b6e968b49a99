namespace DexiUtils
{
  public class RptSection : RptVerticalGroup
  {
    private int fPageBreak;
    private int fNumber;

    public RptSection(string aTitle = null, int aPageBreak = 0, int aNumber = 0)
      : base(aTitle)
    {
      fPageBreak = aPageBreak;
      fNumber = aNumber;
    }

    /// <summary>
    /// -2 always starts a new page, -1 keeps the section on one page if it fits, N &gt; 0 keeps
    /// its first N elements together, 0 breaks anywhere.
    /// </summary>
    public int PageBreak
    {
      get { return fPageBreak; }
      set { fPageBreak = value; }
    }

    /// <summary>
    /// 1-based position among the sections of the parent group.
    /// </summary>
    public int Number
    {
      get { return fNumber; }
      set { fNumber = value; }
    }
  }
}
