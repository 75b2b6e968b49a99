using System;
using DexiUtils;

namespace DexiLibrary
{
  /// <summary>
  /// All scale values from Low to High; the bounds are kept in ascending order. (The bounds are
  /// kept as two ints: IntInterval's fields are internal to DexiUtils.)
  /// </summary>
  public class DexiIntInterval : DexiIntValue
  {
    private int fLow;
    private int fHigh;

    public DexiIntInterval(int aLow, int aHigh)
    {
      fLow = Math.Min(aLow, aHigh);
      fHigh = Math.Max(aLow, aHigh);
    }

    protected override void Assign(DexiValue aValue)
    {
      var lValue = (DexiIntInterval)aValue;
      fLow = lValue.fLow;
      fHigh = lValue.fHigh;
    }

    public override int[] AsIntSet => Values.IntSet(fLow, fHigh);
    public override int LowInt => fLow;
    public override int HighInt => fHigh;

    public override void IntoBounds(int aLow, int aHigh)
    {
      fLow = Values.IntoBounds(fLow, aLow, aHigh);
      fHigh = Values.IntoBounds(fHigh, aLow, aHigh);
    }

    public override void Insert(int aIdx)
    {
      fLow = Utils.InsertIndex(fLow, aIdx);
      fHigh = Utils.InsertIndex(fHigh, aIdx);
    }

    /// <summary>The values left, shifted down; an interval of aIdx alone points to the next value, like DexiIntSingle.</summary>
    public override void Delete(int aIdx)
    {
      fLow = Utils.DeleteIndex(fLow, aIdx);
      fHigh = Math.Max(fLow, fHigh >= aIdx ? fHigh - 1 : fHigh);
    }

    public override void Duplicate(int aIdx)
    {
      fLow = Utils.InsertIndex(fLow, aIdx + 1);
      fHigh = Utils.InsertIndex(fHigh, aIdx);
    }

    /// <summary>The bounds move; the values between them stay an interval.</summary>
    public override void Move(int aFrom, int aTo)
    {
      SetBounds(Utils.MoveIndex(fLow, aFrom, aTo), Utils.MoveIndex(fHigh, aFrom, aTo));
    }

    public override void Reverse(int aLow, int aHigh)
    {
      SetBounds(Utils.ReverseIndex(fLow, aLow, aHigh), Utils.ReverseIndex(fHigh, aLow, aHigh));
    }

    private void SetBounds(int aLow, int aHigh)
    {
      fLow = Math.Min(aLow, aHigh);
      fHigh = Math.Max(aLow, aHigh);
    }
  }
}
