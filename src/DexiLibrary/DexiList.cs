using System.Collections.Generic;
using System.Linq;

namespace DexiLibrary
{
  /// <summary>
  /// A list with the set-like and reordering operations the model uses.
  /// </summary>
  public class DexiList<T> : List<T>
  {
    public DexiList() : base() { }

    public DexiList(IEnumerable<T> aList) : base(aList) { }

    /// <summary>A new list with the same items; null gives null.</summary>
    public static DexiList<T> CopyList(DexiList<T> aList)
    {
      return aList == null ? null : new DexiList<T>(aList);
    }

    /// <summary>Adds the item unless it is already there; returns its index.</summary>
    public int Include(T aItem)
    {
      int lIdx = IndexOf(aItem);
      if (lIdx >= 0)
        return lIdx;
      Add(aItem);
      return Count - 1;
    }

    /// <summary>Removes the item if it is there; returns the index it had, or -1.</summary>
    public int Exclude(T aItem)
    {
      int lIdx = IndexOf(aItem);
      if (lIdx >= 0)
        RemoveAt(lIdx);
      return lIdx;
    }

    public void Exchange(int aIdx1, int aIdx2)
    {
      DexiUtils.Utils.ExchangeList(this, aIdx1, aIdx2);
    }

    /// <summary>Moves the item at aFrom so that it ends up at aTo.</summary>
    public void Move(int aFrom, int aTo)
    {
      DexiUtils.Utils.MoveList(this, aFrom, aTo);
    }

    /// <summary>The items' texts (names, for model objects), separated by commas.</summary>
    public override string ToString()
    {
      return string.Join(", ", this.Select(lItem => lItem?.ToString()));
    }
  }

  public class DexiAlternativeList : DexiList<DexiAlternative>
  {
    public DexiAlternativeList() : base() { }

    public DexiAlternativeList(IEnumerable<DexiAlternative> aList) : base(aList) { }
  }
}
