namespace DexiUtils
{
  /// <summary>
  /// Tree indentation before an item. Text has one character per level: '.' an empty column, '|'
  /// a continuing line, '*' a branch to a middle child and '+' a branch to the last child.
  /// </summary>
  public class RptTree : RptText
  {
    private RptTreeParent fTreeParent;
    private bool fIsParent;

    /// <summary>
    /// aParent is the anchor of the item's parent, to which drawn lines connect; aUseParents marks
    /// rows that take part in such connected drawing.
    /// </summary>
    public RptTree(string aText, RptTreeParent aParent = null, bool aUseParents = false)
      : base(aText)
    {
      fTreeParent = aParent;
      fIsParent = aUseParents;
    }

    /// <summary>
    /// The indentation as characters, aIndent per level. Lines, drawn elsewhere as graphics, falls
    /// back to Unicode box characters here.
    /// </summary>
    public string PatternText(RptTreePattern aPattern, int aIndent)
    {
      // Lead and padding characters for '.', '|', '*' and '+'.
      string lLead, lPad;
      switch (aPattern)
      {
        case RptTreePattern.None: lLead = "    "; lPad = "    "; break;
        case RptTreePattern.PlusMinus: lLead = " |++"; lPad = "  --"; break;
        case RptTreePattern.Dots: lLead = " ..."; lPad = "    "; break;
        case RptTreePattern.AllDots: lLead = "...."; lPad = "    "; break;
        default: lLead = " \u2502\u251C\u2514"; lPad = "  \u2500\u2500"; break;
      }
      var lResult = new System.Text.StringBuilder();
      if (Text != null)
        foreach (char lChar in Text)
        {
          int lIdx = System.Math.Max(0, ".|*+".IndexOf(lChar));
          lResult.Append(lLead[lIdx]).Append(lPad[lIdx], System.Math.Max(0, aIndent - 1));
        }
      return lResult.ToString();
    }

    public RptTreeParent TreeParent
    {
      get { return fTreeParent; }
    }

    public bool IsParent
    {
      get { return fIsParent; }
    }
  }
}
