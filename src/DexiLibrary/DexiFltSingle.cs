/*
 * Holds one number as a continuous-scale value whose low and high bounds are that same number, so
 * clamping moves the number itself.
 */
using DexiUtils;

namespace DexiLibrary
{
  /// <summary>A single number.</summary>
  public class DexiFltSingle : DexiFltValue
  {
    private double fValue;

    public DexiFltSingle(double aValue)
    {
      fValue = aValue;
    }

    /// <summary>
    /// The cast requires aValue to be a DexiFltSingle.
    /// </summary>
    protected override void Assign(DexiValue aValue)
    {
      fValue = ((DexiFltSingle)aValue).fValue;
    }

    public override bool IsSingle => true;
    public override double LowFloat => fValue;
    public override double HighFloat => fValue;

    public override void IntoBounds(double aLow, double aHigh)
    {
      fValue = Values.IntoBounds(fValue, aLow, aHigh);
    }
  }
}
