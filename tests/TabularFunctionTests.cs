/*
 * Tests DexiTabularFunction on small tables built with Att and Table. They cover evaluation of
 * single values, sets and probabilistic or fuzzy distributions, and the defined and determined
 * fractions. They also cover tab and CSV export and import, revision under monotonicity and
 * weights, and how rules follow edits to input scales. Last come the table analyses and which
 * function an attribute's inputs allow. Rule index r is the inputs' value indices with the last
 * input varying fastest; Sum2x2's rule 2 is A good, B bad.
 */
using System.IO;
using System.Linq;
using DexiLibrary;
using DexiUtils;
using Xunit;

namespace DexiTests
{
  public class TabularFunctionTests
  {
    private static DexiAttribute Att(string aName, params string[] aValues) =>
      new DexiAttribute(aName) { Scale = new DexiDiscreteScale(aValues) };

    // A table on aOut over the inputs, all rules entered with the given single values (null
    // leaves them undefined and not entered).
    private static DexiTabularFunction Table(DexiAttribute aOut, DexiAttribute[] aInputs, params int[] aValues)
    {
      // Inputs go on before the function is made; Sum2x2's four rules come from its two two-valued
      // inputs.
      foreach (var lInp in aInputs)
        aOut.AddInput(lInp);
      var lFunct = new DexiTabularFunction(aOut);
      aOut.Funct = lFunct;
      for (var r = 0; r < (aValues?.Length ?? 0); r++)
      {
        lFunct.set_RuleValue(r, new DexiIntSingle(aValues[r]));
        lFunct.set_RuleEntered(r, true);
      }
      return lFunct;
    }

    // y = a + b on two two-valued inputs and a three-valued output.
    private static DexiTabularFunction Sum2x2() =>
      Table(Att("Y", "low", "med", "high"), new[] { Att("A", "bad", "good"), Att("B", "bad", "good") }, 0, 1, 1, 2);

    private static double[] Grades(DexiValue aVal) =>
      Enumerable.Range(0, 3).Select(c => Values.GetDistribution(aVal.AsDistribution, c)).ToArray();

    [Fact]
    public void EvaluatesSingleValuesSetsAndDistributions()
    {
      var lFunct = Sum2x2();
      // (1, 0) is rule 2, which is med. The set {0, 1} with B = 0 takes rules 0 and 2 and gives
      // {low, med}.
      Assert.Equal(1, lFunct.Evaluate(new DexiValue[] { new DexiIntSingle(1), new DexiIntSingle(0) }).AsInteger);
      Assert.Equal(new[] { 0, 1 }, lFunct.Evaluate(new DexiValue[] { new DexiIntSet(new[] { 0, 1 }), new DexiIntSingle(0) }).AsIntSet);

      var lProb = lFunct.Evaluate(new DexiValue[] { new DexiDistribution(0, new[] { 0.5, 0.5 }), new DexiIntSingle(0) }, EvaluationType.AsProb);
      Assert.Equal(new[] { 0.5, 0.5, 0 }, Grades(lProb));
      // Fuzzy: a combination weighs the minimum of its inputs' grades, an output value the maximum.
      var lFuzzy = lFunct.Evaluate(new DexiValue[] { new DexiDistribution(0, new[] { 1, 0.4 }), new DexiIntSet(new[] { 0, 1 }) }, EvaluationType.AsFuzzy);
      Assert.Equal(new[] { 1, 1, 0.4 }, Grades(lFuzzy));
    }

    [Fact]
    public void EvaluationOfUndefinedInputsRulesAndValuesOutsideTheScale()
    {
      var lFunct = Sum2x2();
      Assert.Null(lFunct.Evaluate(new DexiValue[] { null, new DexiIntSingle(0) }));
      // 2 is outside A's two values, so the result is null, as with a null input.
      Assert.Null(lFunct.Evaluate(new DexiValue[] { new DexiIntSingle(2), new DexiIntSingle(0) }));
      // An undefined rule and a set member outside the scale add nothing to the result.
      lFunct.set_RuleValue(3, null);
      // With B = 1, rule (0,1) gives med, rule (1,1) is now undefined and 5 is ignored, which
      // leaves {1}.
      Assert.Equal(new[] { 1 }, lFunct.Evaluate(new DexiValue[] { new DexiIntSet(new[] { 0, 1, 5 }), new DexiIntSingle(1) }).AsIntSet);
    }

    [Fact]
    public void DefinedAndDeterminedFractions()
    {
      var lFunct = Sum2x2();
      lFunct.set_RuleValue(1, new DexiIntInterval(0, 1));
      // A value covering the whole output scale says nothing, so it is not defined.
      lFunct.set_RuleValue(2, new DexiIntInterval(0, 2));
      lFunct.set_RuleValue(3, null);
      lFunct.set_RuleEntered(3, false);
      // Only rules 0 and 1 are defined, so 2/4 = 0.5. Only rule 0 is a single value, so 1/4 =
      // 0.25.
      Assert.Equal(0.5, lFunct.Defined);
      Assert.Equal(0.25, lFunct.Determined);
      Assert.Equal(new[] { true, true, false, false }, lFunct.RuleDefined);
      Assert.Equal("3/4 50.00%", lFunct.FunctString);
      // Values are counted over the defined rules: rule 0 gives low, and rule 1 gives low and med.
      Assert.Equal("low:2;med:1;high:0", lFunct.FunctClassDistr);
    }

    [Fact]
    public void ExportsToTabAndCsvAndImportsBack()
    {
      // The "so,so" name puts a comma into the CSV, where the value is then quoted. Only rules 0
      // and 3 are marked entered.
      var lFunct = Table(Att("Y", "low", "so,so", "high"), new[] { Att("A", "bad", "good"), Att("B", "bad", "good") });
      lFunct.set_RuleValue(0, new DexiIntSingle(0));
      lFunct.set_RuleValue(1, new DexiIntInterval(1, 2));
      lFunct.set_RuleValue(2, new DexiIntSet(new[] { 0, 2 }));
      lFunct.set_RuleValue(3, new DexiDistribution(0, new[] { 0, 0.25, 0.75 }));
      lFunct.set_RuleEntered(0, true);
      lFunct.set_RuleEntered(3, true);
      var lSettings = new DexiSettings { FncDataType = ValueStringType.Text };
      var lFile = Path.GetTempFileName();
      try
      {
        foreach (var lCsv in new[] { false, true })
        {
          lFunct.SaveToFile(lFile, lSettings, lCsv);
          var lLines = File.ReadAllLines(lFile);
          Assert.Equal(lCsv ? "A,B,Y,Entered" : "A\tB\tY\tEntered", lLines[0]);
          Assert.Equal(lCsv ? "bad,good,\"so,so:high\",0" : "bad\tgood\tso,so:high\t0", lLines[2]);
          Assert.Equal(lCsv ? "good,good,\"so,so/0.25;high/0.75\",1" : "good\tgood\tso,so/0.25;high/0.75\t1", lLines[4]);

          var lCopy = new DexiTabularFunction(lFunct.Attribute);
          lCopy.LoadFromFile(lFile, lSettings, out var lRules, out var lChanged);
          Assert.Equal(4, lRules);
          Assert.Equal(4, lChanged);
          Assert.True(lCopy.EqualStateAs(lFunct));
        }
      }
      finally
      {
        File.Delete(lFile);
      }
    }

    [Fact]
    public void ImportSkipsRowsThatNameNoRuleOrValue()
    {
      var lFunct = Sum2x2();
      var lFile = Path.GetTempFileName();
      try
      {
        // Values from 1: the header, an input outside the scale, an output outside the scale and
        // an unknown name are skipped; without an Entered column a defined value is entered.
        File.WriteAllLines(lFile, new[] { "A\tB\tY", "3\t1\t1", "1\t1\t4", "1\t1\tlow", "2\t2\t2", "", "1\t2\t*" });
        lFunct.LoadFromFile(lFile, new DexiSettings(), out var lRules, out var lChanged);
        Assert.Equal(2, lRules);
        Assert.Equal(2, lChanged);
        Assert.Equal(1, lFunct.get_RuleValue(3).AsInteger);
        Assert.True(lFunct.get_RuleEntered(3));
        Assert.Null(lFunct.get_RuleValue(1));
        Assert.False(lFunct.get_RuleEntered(1));
      }
      finally
      {
        File.Delete(lFile);
      }
    }

    [Fact]
    public void ReviseKeepsNonEnteredRulesWithinTheEnteredBounds()
    {
      var lFunct = Sum2x2();
      foreach (var r in new[] { 1, 2 })
      {
        lFunct.set_RuleValue(r, null);
        lFunct.set_RuleEntered(r, false);
      }
      // Rules 1 and 2 now lie between med at (0,0) and high at (1,1), so revising fills rule 1
      // with {1, 2}.
      lFunct.set_RuleValue(0, new DexiIntSingle(1));
      lFunct.ReviseFunction(true);
      Assert.Equal(new[] { 1, 2 }, lFunct.get_RuleValue(1).AsIntSet);
      Assert.Empty(lFunct.FunctionStatusReport());

      // Descending inputs: their better value is 0, so rule (0,0) dominates rule (1,1).
      lFunct.Attribute[0].Scale.Order = DexiOrder.Descending;
      lFunct.Attribute[1].Scale.Order = DexiOrder.Descending;
      // The report numbers rules from 1: rule 1 is (0,0) with med and rule 4 is (1,1) with high.
      Assert.Contains("Rules 4 and 1 are not monotone: rule 1 has better inputs and a worse value", lFunct.FunctionStatusReport());
      lFunct.ReviseFunction(false);
      Assert.Null(lFunct.get_RuleValue(1));
    }

    [Fact]
    public void WeightsOfALinearTable()
    {
      // y = a + b, a with 3 values, b with 2: equal steps, but a spans twice the range.
      var lFunct = Table(Att("Y", "0", "1", "2", "3"), new[] { Att("A", "0", "1", "2"), Att("B", "0", "1") }, 0, 1, 1, 2, 2, 3);
      lFunct.CalcActualWeights(true);
      Assert.Equal(new[] { 50.0, 50.0 }, lFunct.ActualWeights.Select(w => System.Math.Round(w, 2)));
      Assert.Equal(new[] { 66.67, 33.33 }, lFunct.NormActualWeights.Select(w => System.Math.Round(w, 2)));

      // Required weights fill the rules that were not entered; 0.5 rounds as Rounding says.
      var lNew = Table(Att("Y", "0", "1", "2"), new[] { Att("A", "0", "1", "2"), Att("B", "0", "1", "2") });
      lNew.UseWeights = true;
      lNew.RequiredWeights = new[] { 50.0, 50.0 };
      foreach (var (lRounding, lValue) in new[] { (-1, "0"), (1, "1"), (0, "0:1") })
      {
        lNew.Rounding = lRounding;
        lNew.ReviseFunction(true);
        // Rule 1 is (0, 1): with 50/50 weights it falls halfway between 0 and 1. Rounding -1 gives
        // 0, Rounding 1 gives 1 and Rounding 0 keeps 0:1. Rule 8 (2, 2) is always 2.
        Assert.Equal(lValue, DexiValue.MetaClass.Instance.ToString(lNew.get_RuleValue(1), true, -1));
        Assert.Equal(2, lNew.get_RuleValue(8).AsInteger);
      }
    }

    [Fact]
    public void RulesFollowEditsOfTheInputScalesAndOrder()
    {
      var lFunct = Sum2x2();
      lFunct.set_RuleValue(1, new DexiIntSingle(2));
      lFunct.InsertArgValue(0, 1);
      Assert.Equal(6, lFunct.Count);
      // The new A value at index 1 adds two undefined rules (-1). The old rules move to index 0,
      // 1, 4 and 5: 0, 2, 1, 2.
      Assert.Equal(new[] { 0, 2, -1, -1, 1, 2 }, Enumerable.Range(0, 6).Select(lFunct.GetRuleValLow));
      lFunct.DeleteArgValue(0, 1);
      lFunct.DuplicateArgValue(1, 0);
      // Duplicating B's value 0 copies its rules: 0, 0, 2 and 1, 1, 2.
      Assert.Equal(new[] { 0, 0, 2, 1, 1, 2 }, Enumerable.Range(0, 6).Select(lFunct.GetRuleValLow));
      lFunct.DeleteArgValue(1, 0);
      lFunct.ExchangeArgs(0, 1);
      // After the swap B varies slowest: (b0,a0) 0, (b0,a1) 1, then 2 and 2.
      Assert.Equal(new[] { 0, 1, 2, 2 }, Enumerable.Range(0, 4).Select(lFunct.GetRuleValLow));
      lFunct.ReverseAttr(1);
      lFunct.ReverseClass();
      // Reversing A gives 1, 0, 2, 2, and reversing the output maps v to 2 − v.
      Assert.Equal(new[] { 1, 2, 0, 0 }, Enumerable.Range(0, 4).Select(lFunct.GetRuleValLow));
      Assert.False(lFunct.ArgIsSymmetricWith(0, 1));
    }

    [Fact]
    public void AnalysesOfATable()
    {
      var lFunct = Sum2x2();
      // Class med: the two rules (0,1) and (1,0) form no box together.
      var lComplex = lFunct.ComplexRules(1, true);
      // Each med rule is a box of its own, low and high equal.
      Assert.Equal(new[] { "0,1-0,1", "1,0-1,0" }, lComplex.Select(c => string.Join(",", c.Low) + "-" + string.Join(",", c.High)));
      Assert.Equal(new[] { 1, 2 }, lFunct.LowerBoundRules(true)[1]);
      Assert.Equal(new[] { 1, 2 }, lFunct.UpperBoundRules(true)[1]);
      Assert.True(lFunct.ArgIsSymmetricWith(0, 1));
      Assert.Equal(new[] { 0.25, 0.75 }, lFunct.Marginals(true)[0]);

      // y = a: a tells everything about y, b nothing.
      var lCopy = Table(Att("Y", "low", "high"), new[] { Att("A", "bad", "good"), Att("B", "bad", "good") }, 0, 0, 1, 1);
      // With y = a, A has information gain 1 and gain ratio 1, Gini gain 0.5 and chi-square 4. B
      // scores 0 on all four.
      Assert.Equal(new[] { 1.0, 0.0 }, lCopy.InformationGain(true));
      Assert.Equal(new[] { 1.0, 0.0 }, lCopy.GainRatio(true));
      Assert.Equal(new[] { 0.5, 0.0 }, lCopy.GiniGain(true));
      Assert.Equal(new[] { 4.0, 0.0 }, lCopy.ChiSquare(true));
      Assert.Equal(new[] { 2 }, lCopy.SelectRules(true, new[] { 1 }, new[] { 0 }, 1));
    }

    [Fact]
    public void CreatesTheFunctionTheAttributeAllows()
    {
      var lY = Att("Y", "low", "high");
      // With no inputs no function can be made. One discrete input allows a table, and adding a
      // continuous input allows none.
      Assert.False(DexiFunction.MetaClass.Instance.CanCreateAnyFunctionOn(lY));
      lY.AddInput(Att("A", "bad", "good"));
      Assert.IsType<DexiTabularFunction>(DexiFunction.MetaClass.Instance.CreateOn(lY));
      lY.AddInput(new DexiAttribute("B") { Scale = new DexiContinuousScale() });
      Assert.False(DexiFunction.MetaClass.Instance.CanCreateAnyFunctionOn(lY));
    }
  }
}
