/*
 * Tests a function that maps a continuous input to a discrete output through ordered bounds. Each
 * bound says whether a value equal to it belongs to the interval below or the interval above.
 * LowMedHigh builds the fixture, AssertContiguous checks that neighbouring intervals share their
 * bound, and Eval passes the input the way the evaluator does, as a one-element argument array.
 */
using System.IO;
using DexiLibrary;
using Xunit;

namespace DexiTests
{
  public class DiscretizeFunctionTests
  {
    // x < 10 -> low, 10 < x < 20 -> med, x > 20 -> high; 10 belongs down (low), 20 up (high).
    private static DexiDiscretizeFunction LowMedHigh(params string[] aValues)
    {
      // With no names passed the output scale is low, med, high; the revise test passes four names
      // so interval values can reach 3.
      var lAtt = new DexiAttribute("out") { Scale = new DexiDiscreteScale(aValues.Length > 0 ? aValues : new[] { "low", "med", "high" }) };
      lAtt.AddInput(new DexiAttribute("x") { Scale = new DexiContinuousScale() });
      // The `as` cast expects the factory to choose a discretize function for a single continuous
      // input.
      var lFunct = DexiFunction.MetaClass.Instance.CreateOn(lAtt) as DexiDiscretizeFunction;
      lFunct.AddBound(10, DexiBoundAssociation.Down);
      lFunct.AddBound(20, DexiBoundAssociation.Up);
      for (var i = 0; i < 3; i++)
        lFunct.SetIntervalValue(i, new DexiIntSingle(i));
      return lFunct;
    }

    private static void AssertContiguous(DexiDiscretizeFunction aFunct)
    {
      Assert.Equal(aFunct.IntervalCount, aFunct.IntervalValue.Length);
      // Interval i must end exactly where interval i + 1 begins, with no gap or overlap.
      for (var i = 0; i + 1 < aFunct.IntervalCount; i++)
        Assert.Equal(aFunct.IntervalHighBound[i], aFunct.IntervalLowBound[i + 1]);
    }

    // As the evaluator calls it, with the input's value.
    private static DexiValue Eval(DexiDiscretizeFunction aFunct, DexiValue aArg) => aFunct.Evaluate(new[] { aArg });

    [Fact]
    public void EvaluatesInsideIntervalsAndOnBounds()
    {
      var lFunct = LowMedHigh();
      Assert.Equal(0, Eval(lFunct, new DexiFltSingle(-1e9)).AsInteger);
      Assert.Equal(1, Eval(lFunct, new DexiFltSingle(15)).AsInteger);
      Assert.Equal(0, Eval(lFunct, new DexiFltSingle(10)).AsInteger);
      Assert.Equal(2, Eval(lFunct, new DexiFltSingle(20)).AsInteger);
      // An input interval from 5 to 15 crosses bound 10, so the result is the set of both interval
      // values, {0, 1}.
      Assert.Equal(new[] { 0, 1 }, Eval(lFunct, new DexiFltInterval(5, 15)).AsIntSet);
      Assert.Null(Eval(lFunct, new DexiUndefinedValue()));
    }

    [Fact]
    public void AddAndDeleteBoundKeepIntervalsContiguous()
    {
      var lFunct = LowMedHigh();
      // A bound at 20 already exists, so adding it again is refused with -1 even though the
      // association differs.
      Assert.Equal(-1, lFunct.AddBound(20, DexiBoundAssociation.Down));
      Assert.Equal(2, lFunct.AddBound(15, DexiBoundAssociation.Down));
      AssertContiguous(lFunct);
      Assert.Equal(4, lFunct.IntervalCount);
      // The intervals are now below 10, 10 to 15, 15 to 20 and above 20; 17 falls in 15 to 20,
      // which carries the med value 1.
      Assert.Equal(1, lFunct.Evaluate(17).AsInteger);

      lFunct.DeleteBound(1);
      AssertContiguous(lFunct);
      Assert.Equal(3, lFunct.IntervalCount);
      // The expected values fit bound 10 being removed: the intervals become below 15, 15 to 20
      // and above 20, so 12 maps to 0 and 17 to 1.
      Assert.Equal(0, lFunct.Evaluate(12).AsInteger);
      Assert.Equal(1, lFunct.Evaluate(17).AsInteger);
      // Moving a bound to 25 would carry it past its neighbour at 20, and the edit is expected to
      // be refused.
      Assert.False(lFunct.EditBound(1, 25, DexiBoundAssociation.Up));
    }

    [Fact]
    public void TabFileExportImportRoundTrip()
    {
      var lFunct = LowMedHigh();
      // An interval marked as not entered, together with FncExportEntered, checks that entered
      // flags also survive the file round trip.
      lFunct.IntervalEntered[1] = false;
      var lSettings = new DexiSettings { FncExportEntered = true };
      var lFile = Path.GetTempFileName();
      try
      {
        lFunct.SaveToFile(lFile, lSettings, false);
        // The function is loaded into a new, empty function on the same attribute, so EqualStateAs
        // compares only what was read from the file.
        var lLoaded = new DexiDiscretizeFunction(lFunct.Attribute);
        lLoaded.LoadFromFile(lFile, lSettings, out var lBounds, out var lIntervals);
        Assert.Equal(2, lBounds);
        Assert.Equal(3, lIntervals);
        Assert.True(lLoaded.EqualStateAs(lFunct));
      }
      finally
      {
        File.Delete(lFile);
      }
    }

    [Fact]
    public void MonotoneReviseNarrowsIntervalsNotEntered()
    {
      // Bounds 10, 20 and 30 make four intervals. Intervals 0 and 2 are left undefined, between
      // defined neighbours 1 and 2.
      var lFunct = LowMedHigh("v0", "v1", "v2", "v3");
      lFunct.AddBound(30, DexiBoundAssociation.Down);
      lFunct.SetIntervalValue(0, null);
      lFunct.SetIntervalValue(1, new DexiIntSingle(1));
      lFunct.SetIntervalValue(2, null);
      lFunct.SetIntervalValue(3, new DexiIntSingle(2));
      // The monotone revision bounds each undefined interval by its neighbours: interval 0 becomes
      // {0, 1} from the value 1 above it, and interval 2 becomes {1, 2}. The non-monotone revision
      // instead gives the full scale 0 to 3.
      lFunct.ReviseFunction(true);
      Assert.Equal(new[] { 0, 1 }, lFunct.IntervalValue[0].AsIntSet);
      Assert.Equal(new[] { 1, 2 }, lFunct.IntervalValue[2].AsIntSet);
      lFunct.ReviseFunction(false);
      Assert.Equal(new[] { 0, 1, 2, 3 }, lFunct.IntervalValue[2].AsIntSet);
    }
  }
}
