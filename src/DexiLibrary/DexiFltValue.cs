using DexiUtils;

namespace DexiLibrary
{
  /// <summary>
  /// A value on a continuous scale, given by LowFloat and HighFloat; as integers it stands for
  /// the rounded bounds.
  /// </summary>
  public abstract class DexiFltValue : DexiValue
  {
    public override bool IsFloat => true;
    public override double AsFloat => (LowFloat + HighFloat) / 2;
    public override int AsInteger => Values.IntSingle(AsFloat);
    public override int LowInt => Values.IntSingle(LowFloat);
    public override int HighInt => Values.IntSingle(HighFloat);
    public override int[] AsIntSet => Values.IntSet(LowInt, HighInt);

    public override void IntoBounds(int aLow, int aHigh)
    {
      IntoBounds((double)aLow, (double)aHigh);
    }
  }
}
