/*
 * Exercises the library's value kinds through the single MetaClass instance. The tests cover
 * string round trips, in-place scale edits and undo state, preference comparison, clamping into
 * bounds, and which values count as undefined. Each test builds its values directly and checks
 * them against literal expectations, so the expected arrays serve as worked examples of each
 * operation.
 */
using System.Globalization;
using System.Linq;
using System.Threading;
using DexiLibrary;
using DexiUtils;
using Xunit;

namespace DexiTests
{
  public class ValueTests
  {
    private static readonly DexiValue.MetaClass Meta = DexiValue.MetaClass.Instance;

    /// <summary>
    /// Reads grades 0 to aCount-1 of the value's distribution form as a fixed-length array, so a
    /// grade that holds no weight shows as 0.
    /// </summary>
    private static double[] Grades(DexiValue aValue, int aCount) =>
      Enumerable.Range(0, aCount).Select(i => Values.GetDistribution(aValue.AsDistribution, i)).ToArray();

    [Fact]
    public void StringFormsRoundTripEveryKind()
    {
      // Covers null, the undefined value, each integer kind including an empty set, distributions
      // with base 0 and base 2, and both float kinds.
      var lValues = new DexiValue[] {
        null, new DexiUndefinedValue(), new DexiIntSingle(2), new DexiIntInterval(1, 3), new DexiIntSet(new[] { 3, 1 }),
        new DexiIntSet(new int[0]), new DexiDistribution(0, new[] { 0, 0.5, 0.5 }), new DexiDistribution(2, new[] { 0.25, 0.75 }),
        new DexiFltSingle(2.5), new DexiFltInterval(-1.5, 3) };
      // The thread culture is saved here and restored in finally, so the German culture set below
      // does not outlast this test.
      var lCulture = Thread.CurrentThread.CurrentCulture;
      try
      {
        // The decimal comma must not clash with the separators.
        Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
        foreach (var lInvariant in new[] { true, false })
          foreach (var lValue in lValues)
          {
            var lStr = Meta.ToString(lValue, lInvariant, -1);
            // Float values are parsed with the float reader, because a whole number such as 2
            // would otherwise come back as an integer kind.
            var lBack = lValue is DexiFltValue ? Meta.FromFltString(lStr, lInvariant) : Meta.FromIntString(lStr, lInvariant);
            Assert.Equal(lValue?.GetType(), lBack?.GetType());
            Assert.True(DexiValue.ValuesAreEqual(lValue, lBack), lStr);
            // Formatting the parsed value again must give the identical string, so each value has
            // a single text form.
            Assert.Equal(lStr, Meta.ToString(lBack, lInvariant, -1));
          }
      }
      finally
      {
        Thread.CurrentThread.CurrentCulture = lCulture;
      }
      // The set built from 3 and 1 prints sorted; the base-2 distribution prints its base before
      // the brackets.
      Assert.Equal("{1;3}", Meta.ToString(lValues[4], true, -1));
      Assert.Equal("2[0.25;0.75]", Meta.ToString(lValues[7], true, -1));
      // Without a scale the kind is guessed: integers unless a part is not one.
      Assert.IsType<DexiIntInterval>(Meta.FromString("1:3", true));
      Assert.IsType<DexiFltInterval>(Meta.FromString("1:3.5", true));
      Assert.IsType<DexiFltSingle>(Meta.FromFltString("2", true));
    }

    [Fact]
    public void ScaleEditsChangeSetsAndDistributionsInPlace()
    {
      var lSet = new DexiIntSet(new[] { 0, 2, 3 });
      // The copy must stay as it is through the edits below, which shows it does not share the
      // set's storage.
      var lCopy = Meta.CopyValue(lSet);
      var lState = lSet.GetUndoState();
      // Inserting scale value 1 moves members at or above 1 up by one, so {0;2;3} becomes {0;3;4};
      // deleting 3 then drops that member and moves 4 down, giving {0;3}.
      lSet.Insert(1);
      Assert.Equal(new[] { 0, 3, 4 }, lSet.AsIntSet);
      lSet.Delete(3);
      Assert.Equal(new[] { 0, 3 }, lSet.AsIntSet);
      // Reverse(0, 4) maps each member v to 0+4-v, so 0 becomes 4 and 3 becomes 1.
      lSet.Reverse(0, 4);
      Assert.Equal(new[] { 1, 4 }, lSet.AsIntSet);
      Assert.Equal(new[] { 0, 2, 3 }, lCopy.AsIntSet);
      // The undo state snapshot no longer matches after the edits; restoring it brings back the
      // original members.
      Assert.False(lSet.EqualStateAs(lState));
      lSet.SetUndoState(lState);
      Assert.Equal(new[] { 0, 2, 3 }, lSet.AsIntSet);

      // Reversing moves the grades to base 1, so the insertion below the base must still shift them.
      var lDistr = new DexiDistribution(0, new[] { 0.2, 0.8 });
      lDistr.Reverse(0, 2);
      // The same mapping over 0..2 puts 0.8 at grade 1 and 0.2 at grade 2. Inserting 0 then shifts
      // both up, and deleting 2 removes the 0.8 and moves 0.2 down.
      Assert.Equal(new[] { 0, 0.8, 0.2, 0 }, Grades(lDistr, 4));
      lDistr.Insert(0);
      Assert.Equal(new[] { 0, 0, 0.8, 0.2 }, Grades(lDistr, 4));
      lDistr.Delete(2);
      Assert.Equal(new[] { 0, 0, 0.2, 0 }, Grades(lDistr, 4));
    }

    [Fact]
    public void CompareValuesOrdersOnlyDisjointParts()
    {
      // Compares with the Set method unless a test names another.
      PrefCompare Cmp(DexiValue a, DexiValue b, DexiValueMethod m = DexiValueMethod.Set) => Meta.CompareValues(a, b, m);
      var lLow = new DexiIntSet(new[] { 0, 1 });
      var lHigh = new DexiIntSet(new[] { 2, 3 });
      Assert.Equal(PrefCompare.Lower, Cmp(lLow, lHigh));
      Assert.Equal(PrefCompare.Greater, Cmp(lHigh, lLow));
      // {0;3} against {1;2}: no common part and crossed bounds.
      Assert.Equal(PrefCompare.No, Cmp(new DexiIntSet(new[] { 0, 3 }), new DexiIntSet(new[] { 1, 2 })));
      // The common value 1 is left out, so {0;1} is below {1;2}.
      Assert.Equal(PrefCompare.Lower, Cmp(lLow, new DexiIntSet(new[] { 1, 2 })));
      // A set and an interval over the same values compare Equal, so the kind of value does not
      // decide the result.
      Assert.Equal(PrefCompare.Equal, Cmp(lHigh, new DexiIntInterval(2, 3)));
      // Normalized: a set equals the even distribution over it; a heavier high end is better.
      Assert.Equal(PrefCompare.Equal, Cmp(lLow, new DexiDistribution(0, new[] { 0.5, 0.5 }), DexiValueMethod.dvmNormalized));
      // Weights 0.2 and 0.8 over grades 0 and 1 lean higher than the even spread of {0;1}.
      Assert.Equal(PrefCompare.Greater, Cmp(new DexiDistribution(0, new[] { 0.2, 0.8 }), lLow, DexiValueMethod.dvmNormalized));
      // Null and the undefined value are Equal to each other, but neither is ordered against a
      // defined set.
      Assert.Equal(PrefCompare.Equal, Cmp(null, new DexiUndefinedValue()));
      Assert.Equal(PrefCompare.No, Cmp(null, lLow));
    }

    [Fact]
    public void IntoBoundsClampsSinglesAndIntervalsAndDropsSetMembers()
    {
      var lSingle = new DexiIntSingle(5);
      lSingle.IntoBounds(0, 3);
      // A single above the range is moved to the upper bound.
      Assert.Equal(3, lSingle.AsInteger);
      var lInterval = new DexiIntInterval(-2, 1);
      lInterval.IntoBounds(0, 3);
      // -2..1 is cut to 0..1, read back as its member values.
      Assert.Equal(new[] { 0, 1 }, lInterval.AsIntSet);
      var lSet = new DexiIntSet(new[] { 1, 5 });
      lSet.IntoBounds(0, 3);
      // Members outside the bounds are removed rather than moved, so 5 disappears instead of
      // becoming 3.
      Assert.Equal(new[] { 1 }, lSet.AsIntSet);
      var lDistr = new DexiDistribution(0, new[] { 0.5, 0, 0, 0, 0.5 });
      // The weight at grade 4 lies outside 0..3; the test checks only that IntoBounds leaves the
      // distribution in bounds.
      Assert.False(lDistr.InBounds(0, 3));
      lDistr.IntoBounds(0, 3);
      Assert.True(lDistr.InBounds(0, 3));
      var lFlt = new DexiFltInterval(-1, 10);
      lFlt.IntoBounds(0, 4.5);
      Assert.Equal(0, lFlt.LowFloat);
      Assert.Equal(4.5, lFlt.HighFloat);
    }

    [Fact]
    public void UndefinedIsNullOrUndefinedValueButNotEmpty()
    {
      Assert.True(DexiValue.ValueIsUndefined(null));
      Assert.True(Meta.ValueIsUndefined(new DexiUndefinedValue()));
      // A set built from null is empty, yet it still counts as defined and lies within any bounds.
      var lEmpty = new DexiIntSet(null);
      Assert.True(lEmpty.IsEmpty);
      Assert.True(DexiValue.ValueIsDefined(lEmpty));
      Assert.True(lEmpty.InBounds(0, 3));
    }
  }
}
