using System;
using DexiUtils;

namespace DexiLibrary
{
  /// <summary>
  /// All numbers from Low to High; the bounds are kept in ascending order. (Kept as two doubles:
  /// FltInterval's fields are internal to DexiUtils.)
  /// </summary>
  public class DexiFltInterval : DexiFltValue
  {
    private double fLow;
    private double fHigh;

    public DexiFltInterval(double aLow, double aHigh)
    {
      fLow = Math.Min(aLow, aHigh);
      fHigh = Math.Max(aLow, aHigh);
    }

    protected override void Assign(DexiValue aValue)
    {
      var lValue = (DexiFltInterval)aValue;
      fLow = lValue.fLow;
      fHigh = lValue.fHigh;
    }

    public override bool IsSingle => Utils.FloatEq(fLow, fHigh);
    public override double LowFloat => fLow;
    public override double HighFloat => fHigh;

    public override void IntoBounds(double aLow, double aHigh)
    {
      fLow = Values.IntoBounds(fLow, aLow, aHigh);
      fHigh = Values.IntoBounds(fHigh, aLow, aHigh);
    }
  }
}
