using System.Collections.Generic;

namespace DexiUtils
{
  /// <summary>
  /// Elements laid out one after another in Direction. The factory methods append the new element
  /// and return it, so callers can fill it in place.
  /// </summary>
  public class RptGroup : RptElement
  {
    private string fTitle;
    private List<RptElement> fElements;
    private RptBeginLiner fLiner;

    public RptGroup(RptDirection aDirection, string aTitle = null)
      : base(aDirection)
    {
      fTitle = aTitle;
    }

    /// <summary>
    /// A section gets the next number among the sections already in this group, so sections
    /// moved from another report are renumbered in their new place.
    /// </summary>
    public void Add(RptElement aElement)
    {
      if (fElements == null)
        fElements = new List<RptElement>();
      if (aElement is RptSection)
      {
        int lNumber = 1;
        foreach (var lElement in fElements)
          if (lElement is RptSection)
            lNumber++;
        (aElement as RptSection).Number = lNumber;
      }
      aElement.Parent = this;
      fElements.Add(aElement);
    }

    public void Clear()
    {
      fElements = null;
      fLiner = null;
    }

    protected T Append<T>(T aElement) where T : RptElement
    {
      Add(aElement);
      return aElement;
    }

    public RptText Wr(string aText)
    {
      return Append(new RptText(aText));
    }

    /// <summary>
    /// Without a format this is plain text.
    /// </summary>
    public RptText Wr(string aText, RptFormatSettings aFormat)
    {
      return aFormat == null ? Wr(aText) : Append(new RptFormattedText(aText, aFormat));
    }

    public RptComposite Wr(CompositeString aComposite)
    {
      return Append(new RptComposite(aComposite));
    }

    public RptImage Wr(IRptImage aImage, bool aAutoScale, string aText)
    {
      return Append(new RptImage(aImage, aAutoScale, aText));
    }

    public RptMacro Macro(string aKey)
    {
      return Append(new RptMacro(aKey));
    }

    public RptLines Lines(string aText)
    {
      return Append(new RptLines(aText));
    }

    public RptFill Fill(RptDirection aDirection)
    {
      return Append(new RptFill(aDirection));
    }

    public RptLine NewLine(double aHeight = 1.0)
    {
      return Append(new RptLine(aHeight));
    }

    public RptTree Tree(string aIndent, RptTreeParent aParent = null, bool aUseParents = false)
    {
      return Append(new RptTree(aIndent, aParent, aUseParents));
    }

    /// <summary>
    /// Underlines what follows, up to EndLiner, with aLines rules.
    /// </summary>
    public RptBeginLiner Liner(int aLines = 1)
    {
      fLiner = Append(new RptBeginLiner(aLines));
      return fLiner;
    }

    /// <summary>
    /// Closes the last Liner of this group.
    /// </summary>
    public RptEndLiner EndLiner()
    {
      var lResult = Append(new RptEndLiner(fLiner));
      fLiner = null;
      return lResult;
    }

    public string Title
    {
      get { return fTitle; }
      set { fTitle = value; }
    }

    /// <summary>
    /// Null while the group is empty.
    /// </summary>
    public List<RptElement> Elements
    {
      get { return fElements; }
    }

    public int Count
    {
      get { return fElements == null ? 0 : fElements.Count; }
    }

    public RptElement this[int aIdx]
    {
      get { return fElements[aIdx]; }
    }
  }
}
