using DexiUtils;

namespace DexiLibrary
{
  /// <summary>
  /// Grades (memberships or probabilities) of scale values, from value aBase on. Values with
  /// grade 0 are not in it.
  /// </summary>
  public class DexiDistribution : DexiIntValue
  {
    private Distribution fValue;

    public DexiDistribution(int aBase, double[] aDistr)
    {
      fValue = Values.Distr(aBase, aDistr);
    }

    protected override void Assign(DexiValue aValue)
    {
      fValue = Values.Distr(((DexiDistribution)aValue).fValue);
    }

    public override bool IsSet => Values.IsIntSet(fValue);
    /// <summary>Only with grade 1, so that editing it as a single value loses nothing.</summary>
    public override bool IsSingle => IsSet && base.IsSingle;
    public override bool IsDistribution => true;
    public override int[] AsIntSet => Values.IntSet(fValue);
    public override Distribution AsDistribution => Values.Distr(fValue);

    /// <summary>Grades out of the bounds become 0.</summary>
    public override void IntoBounds(int aLow, int aHigh)
    {
      fValue = Values.IntoBounds(fValue, aLow, aHigh);
    }

    // DistrInsertValue shifts the whole distribution when aIdx lies below Base (after a Reverse,
    // say); the delete and duplicate edits shift only entries at or above Base, so for them the
    // distribution is first widened down to aIdx.
    public override void Insert(int aIdx)
    {
      fValue = Values.DistrInsertValue(fValue, aIdx);
    }

    public override void Delete(int aIdx)
    {
      Values.DistrExpand(ref fValue, aIdx);
      fValue = Values.DistrDeleteValue(fValue, aIdx);
    }

    public override void Duplicate(int aIdx)
    {
      Values.DistrExpand(ref fValue, aIdx);
      fValue = Values.DistrDuplicateValue(fValue, aIdx);
    }

    public override void Move(int aFrom, int aTo) { fValue = Values.DistrMoveValue(fValue, aFrom, aTo); }
    public override void Reverse(int aLow, int aHigh) { fValue = Values.DistrReverse(fValue, aLow, aHigh); }
  }
}
