namespace DexiUtils
{
  /// <summary>
  /// A group stacked top to bottom; reports and sections are built from it.
  /// </summary>
  public class RptVerticalGroup : RptGroup
  {
    public RptVerticalGroup(string aTitle)
      : base(RptDirection.Vertical, aTitle)
    {
    }

    public RptSection NewSection(string aTitle, int aPageBreak = 0)
    {
      return Append(new RptSection(aTitle, aPageBreak));
    }

    /// <summary>
    /// The page break comes from the TableBreak of the report this group belongs to.
    /// </summary>
    public RptTable NewTable(string aTitle, int aColCount = 0)
    {
      RptElement lRoot = this;
      while (lRoot.Parent != null)
        lRoot = lRoot.Parent;
      int lPageBreak = lRoot is RptReport ? (lRoot as RptReport).TableBreak : 0;
      return Append(new RptTable(aTitle, aColCount, lPageBreak));
    }

    public RptParagraph NewParagraph(string aText)
    {
      return Append(new RptParagraph(aText));
    }
  }
}
