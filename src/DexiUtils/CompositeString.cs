using System.Collections.Generic;

namespace DexiUtils
{
  /// <summary>
  /// A string made of tagged pieces, shown piece by piece in the style each tag selects.
  /// </summary>
  public class CompositeString
  {
    private List<CompositeStringElement> fElements;

    public void Add(string aStr, int aTag = 0)
    {
      if (fElements == null)
        fElements = new List<CompositeStringElement>();
      fElements.Add(new CompositeStringElement(aStr, aTag));
    }

    public void Clear()
    {
      fElements = null;
    }

    public override string ToString()
    {
      return AsString;
    }

    /// <summary>
    /// Null while empty.
    /// </summary>
    public List<CompositeStringElement> Elements
    {
      get { return fElements; }
    }

    public int Count
    {
      get { return fElements == null ? 0 : fElements.Count; }
    }

    public CompositeStringElement this[int aIdx]
    {
      get { return fElements[aIdx]; }
    }

    /// <summary>
    /// The pieces joined as plain text.
    /// </summary>
    public string AsString
    {
      get
      {
        var lResult = new System.Text.StringBuilder();
        for (int i = 0; i < Count; i++)
          lResult.Append(fElements[i].Str);
        return lResult.ToString();
      }
    }
  }
}
