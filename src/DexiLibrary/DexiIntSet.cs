/*
 * Keeps a set of scale value indices in one array and rewrites it for each scale edit through the
 * Values set helpers, so the sorted, duplicate-free order holds after every change.
 */
using System.Linq;
using DexiUtils;

namespace DexiLibrary
{
  /// <summary>A set of scale values, kept sorted without duplicates; null gives the empty set.</summary>
  public class DexiIntSet : DexiIntValue
  {
    private int[] fValue;

    public DexiIntSet(int[] aSet)
    {
      fValue = Values.IntSet(aSet) ?? Values.EmptySet();
    }

    protected override void Assign(DexiValue aValue)
    {
      fValue = Values.IntSet(((DexiIntSet)aValue).fValue);
    }

    public override int[] AsIntSet => Values.IntSet(fValue);

    /// <summary>Members out of the bounds are dropped.</summary>
    public override void IntoBounds(int aLow, int aHigh)
    {
      fValue = Values.IntoBounds(fValue, aLow, aHigh);
    }

    public override void Insert(int aIdx) { fValue = Values.IntSetInsertValue(fValue, aIdx); }
    public override void Delete(int aIdx) { fValue = Values.IntSetDeleteValue(fValue, aIdx); }
    public override void Duplicate(int aIdx) { fValue = Values.IntSetDuplicateValue(fValue, aIdx); }
    public override void Move(int aFrom, int aTo) { Values.IntSetMoveValue(ref fValue, aFrom, aTo); }
    /// <summary>
    /// Reversing flips the order of the members, so the mapped array goes through Values.IntSet
    /// again: {0,2} reversed over 0..3 maps to 3 and 1 and is stored as {1,3}.
    /// </summary>
    public override void Reverse(int aLow, int aHigh) { fValue = Values.IntSet(fValue.Select(v => Utils.ReverseIndex(v, aLow, aHigh)).ToArray()); }
  }
}
