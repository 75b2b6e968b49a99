/*
 * Holds one scale value index and shifts it with each scale edit through the Utils index helpers.
 */
using DexiUtils;

namespace DexiLibrary
{
  /// <summary>A single scale value.</summary>
  public class DexiIntSingle : DexiIntValue
  {
    private int fValue;

    public DexiIntSingle(int aValue)
    {
      fValue = aValue;
    }

    protected override void Assign(DexiValue aValue)
    {
      fValue = ((DexiIntSingle)aValue).fValue;
    }

    public override int AsInteger => fValue;
    public override int[] AsIntSet => Values.IntSet(fValue);

    public override void IntoBounds(int aLow, int aHigh)
    {
      fValue = Values.IntoBounds(fValue, aLow, aHigh);
    }

    public override void Insert(int aIdx) { fValue = Utils.InsertIndex(fValue, aIdx); }
    public override void Delete(int aIdx) { fValue = Utils.DeleteIndex(fValue, aIdx); }
    /// <summary>
    /// Inserting at aIdx+1 shifts only the values above aIdx, so a value equal to aIdx stays on the
    /// original: when value 2 is duplicated, 2 stays 2 and 3 becomes 4.
    /// </summary>
    public override void Duplicate(int aIdx) { fValue = Utils.InsertIndex(fValue, aIdx + 1); }
    public override void Move(int aFrom, int aTo) { fValue = Utils.MoveIndex(fValue, aFrom, aTo); }
    public override void Reverse(int aLow, int aHigh) { fValue = Utils.ReverseIndex(fValue, aLow, aHigh); }
  }
}
