/*
 * Tests evaluation of a two-tree model that the constructor builds into fields, so each test
 * starts from the same model and alternatives. Add attaches discrete attributes, Table fills
 * tabular rules in argument order, and Alt sets an alternative's basic values. Tests cover set and
 * probabilistic evaluation, expansion of missing inputs, bound checks, plus-minus analysis, deep
 * comparison, sampling, the improvement generator and dynamic links.
 */
using System.Linq;
using DexiLibrary;
using DexiUtils;
using Xunit;

namespace DexiTests
{
  public class EvaluationTests
  {
    // Car (unacc, acc, good) = table over Price (high, low) and Tech (bad, ok, good);
    // Tech = Safety + Comfort (both low, high). Summary (no, yes) = SafetyCopy, which is linked to
    // Safety. Alternatives A, B and C.
    private DexiModel fModel = new DexiModel();
    private DexiAttribute fCar, fPrice, fTech, fSafety, fComfort, fSummary, fCopy;

    private DexiAttribute Add(DexiAttribute aParent, string aName, params string[] aValues)
    {
      var lAtt = fModel.AddInputTo(aParent);
      lAtt.Name = aName;
      lAtt.Scale = new DexiDiscreteScale(aValues);
      return lAtt;
    }

    /// <summary>
    /// Rules are numbered with the last argument changing fastest. Tech's 0, 1, 1, 2 over Safety ×
    /// Comfort gives (low, low) bad, (high, high) good and ok otherwise. Car's 0, 0, 1, 0, 1, 2
    /// over Price × Tech gives rule 4 = (low, ok) = acc.
    /// </summary>
    private static void Table(DexiAttribute aAtt, params int[] aValues)
    {
      var lFunct = new DexiTabularFunction(aAtt);
      for (var r = 0; r < aValues.Length; r++)
        lFunct.set_RuleValue(r, new DexiIntSingle(aValues[r]));
      aAtt.Funct = lFunct;
    }

    private void Alt(string aName, DexiValue aPrice, DexiValue aSafety, DexiValue aComfort)
    {
      var lAlt = fModel.AddAlternative(aName);
      fModel[lAlt, fPrice] = aPrice;
      fModel[lAlt, fSafety] = aSafety;
      fModel[lAlt, fComfort] = aComfort;
      // SafetyCopy is set to 0, yet the tests expect it to evaluate to Safety's value, 1, for A.
      fModel[lAlt, fCopy] = new DexiIntSingle(0);
    }

    private static DexiIntSingle S(int aVal) => new DexiIntSingle(aVal);

    public EvaluationTests()
    {
      fCar = Add(fModel.Root, "Car", "unacc", "acc", "good");
      fPrice = Add(fCar, "Price", "high", "low");
      fTech = Add(fCar, "Tech", "bad", "ok", "good");
      fSafety = Add(fTech, "Safety", "low", "high");
      fComfort = Add(fTech, "Comfort", "low", "high");
      fSummary = Add(fModel.Root, "Summary", "no", "yes");
      fCopy = Add(fSummary, "SafetyCopy", "low", "high");
      fCopy.Link = fSafety;
      Table(fTech, 0, 1, 1, 2);
      Table(fCar, 0, 0, 1, 0, 1, 2);
      Table(fSummary, 0, 1);
      Alt("A", S(1), S(1), S(0));
      // B's Safety is the set {low, high}, so Tech becomes {ok, good} and Car becomes {(high, ok),
      // (high, good)} = {0, 1}.
      Alt("B", S(0), new DexiIntSet(new[] { 0, 1 }), S(1));
      Alt("C", S(0), S(1), S(1));
    }

    [Fact]
    public void EvaluatesAlternativesAsSetsAndDistributionsAndTellsWhenNeeded()
    {
      Assert.True(fModel.NeedsEvaluation);
      fModel.Evaluate(EvaluationType.AsSet);
      Assert.False(fModel.NeedsEvaluation);
      Assert.Equal(new[] { 1 }, fModel[0, fCar].AsIntSet);
      Assert.Equal(new[] { 1, 2 }, fModel[1, fTech].AsIntSet);
      Assert.Equal(new[] { 0, 1 }, fModel[1, fCar].AsIntSet);
      // The linked attribute takes its link's value, and its parent is evaluated on it.
      Assert.Equal(1, fModel[0, fCopy].AsInteger);
      Assert.Equal(1, fModel[0, fSummary].AsInteger);

      fModel.Evaluate(EvaluationType.AsProb);
      var lCar = fModel[1, fCar].AsDistribution;
      // B's two Safety values are weighted equally, so Car's distribution is 0.5 unacc, 0.5 acc
      // and 0 good.
      Assert.Equal(new[] { 0.5, 0.5, 0 }, Enumerable.Range(0, 3).Select(v => Values.GetDistribution(lCar, v)));
      // Custom evaluates as the settings say (AsSet), which differs from the last evaluation.
      Assert.True(fModel.NeedsEvaluation);
      fModel.Evaluate(EvaluationType.Custom);
      Assert.False(fModel.NeedsEvaluation);
      fModel[0, fComfort] = S(1);
      Assert.True(fModel.NeedsEvaluation);
    }

    [Fact]
    public void UndefinedAndEmptyInputsAreExpandedAsTheSettingsSay()
    {
      fModel[0, fComfort] = new DexiUndefinedValue();
      fModel[2, fComfort] = null;
      fModel.Evaluate(EvaluationType.AsSet);
      // A has Price low, Safety high and an unknown Comfort, which expands to both values. Tech
      // becomes {ok, good}, so Car becomes {1, 2}. C has Price high with the same expansion,
      // giving {0, 1}.
      Assert.Equal(new[] { 1, 2 }, fModel[0, fCar].AsIntSet);
      Assert.Equal(new[] { 0, 1 }, fModel[2, fCar].AsIntSet);
      // An undefined input value stays as it was.
      Assert.IsType<DexiUndefinedValue>(fModel[0, fComfort]);

      fModel.Settings.ExpandUndef = false;
      fModel.Settings.ExpandEmpty = false;
      fModel.Evaluate(EvaluationType.AsSet);
      // With expansion off, the missing input leaves Tech undefined, and that propagates up to
      // Car.
      Assert.Null(fModel[0, fTech]);
      Assert.Null(fModel[0, fCar]);
      Assert.Null(fModel[2, fCar]);
    }

    [Fact]
    public void ResultsAreKeptInScaleBoundsWhenCheckBoundsIsOn()
    {
      ((DexiTabularFunction)fCar.Funct).set_RuleValue(4, S(5));
      fModel.Evaluate(EvaluationType.AsSet);
      Assert.Equal(2, fModel[0, fCar].AsInteger);
      fModel.Settings.CheckBounds = false;
      fModel.Evaluate(EvaluationType.AsSet);
      Assert.Equal(5, fModel[0, fCar].AsInteger);
    }

    [Fact]
    public void PlusMinusGivesTheRootValueForEachBasicAttributeMoved()
    {
      fModel.Evaluate(EvaluationType.AsSet);
      // A is Price low, Safety high, Comfort low. One step down gives Price high, so (high, ok) is
      // 0; or Safety low, so Tech is bad and Car is 0.
      var lMinus = fModel.PlusMinus(0, -1, fCar);
      Assert.Equal(0, lMinus[fPrice].AsInteger);
      Assert.Equal(0, lMinus[fSafety].AsInteger);
      // Comfort is already at the bottom of its scale.
      Assert.Null(lMinus[fComfort]);
      // Price is already at its top value, low, so it has no plus result. Comfort going up makes
      // Tech good, so (low, good) is 2.
      var lPlus = fModel.PlusMinus(0, 1, fCar);
      Assert.Null(lPlus[fPrice]);
      Assert.Equal(2, lPlus[fComfort].AsInteger);
      // The alternative itself is left unchanged.
      Assert.Equal(0, fModel[0, fComfort].AsInteger);
      Assert.Equal(1, fModel[0, fCar].AsInteger);
    }

    [Fact]
    public void DeepCompareJoinsTheComparisonsBelowEachAttribute()
    {
      fModel.Evaluate(EvaluationType.AsSet);
      var lCmp = fModel.DeepCompare(fModel[0], fModel[2]);
      // A: Price low, Tech ok (Comfort low), Car acc; C: Price high, Tech good (Comfort high), Car acc.
      Assert.Equal(PrefCompare.Greater, lCmp[fPrice].Here);
      Assert.Equal(PrefCompare.Lower, lCmp[fTech].Here);
      // Tech is lower both at its own level and below it, because Comfort is low for A and high
      // for C.
      Assert.Equal(PrefCompare.Lower, lCmp[fTech].Below);
      Assert.Equal(PrefCompare.Equal, lCmp[fCar].Here);
      // At Car the inputs disagree, with Price greater and Tech lower, so the joined comparison
      // below Car is No even though Car itself is equal.
      Assert.Equal(PrefCompare.No, lCmp[fCar].Below);
      // SafetyCopy takes the linked Safety value, which is high for both alternatives, so
      // everything below Summary compares equal.
      Assert.Equal(PrefCompare.Equal, lCmp[fSummary].Below);
    }

    [Fact]
    public void SamplingEvaluatorEvaluatesEveryInputCombination()
    {
      var lEvaluator = new DexiSamplingEvaluator(fModel, new DexiSampler(fTech.CollectBasicForExpansion()), fTech);
      var lRecords = lEvaluator.Records().ToList();
      // Two binary inputs give 2 × 2 = 4 combinations. Safety changes slowest, and Tech follows
      // its table as 0, 1, 1, 2.
      Assert.Equal(4, lRecords.Count);
      Assert.Equal(new[] { 0, 1, 1, 2 }, lRecords.Select(r => r[fTech].AsInteger));
      Assert.Equal(new[] { 0, 0, 1, 1 }, lRecords.Select(r => r[fSafety].AsInteger));
    }

    [Fact]
    public void GeneratorFindsTheSmallestImprovement()
    {
      fModel.Evaluate(EvaluationType.AsSet);
      // The generator works on a copy, so the model's alternative A is left unchanged. The
      // smallest improvement only raises Comfort to 1, which makes Tech good and Car 2.
      var lGenerator = new DexiGenerator(fCar) { Alternative = fModel[0].Copy() };
      var lFound = lGenerator.Improve(1);
      Assert.Equal(1, lFound.AltCount);
      Assert.Equal(2, lFound[0, fCar].AsInteger);
      Assert.Equal(new[] { 1, 1, 1 }, new[] { fPrice, fSafety, fComfort }.Select(a => lFound[0, a].AsInteger));
    }

    [Fact]
    public void DynamicLinksJoinBasicAttributesToAggregatesOfTheSameName()
    {
      // A basic attribute with the same name as the aggregate Tech becomes its feedback link. Its
      // description carries the lag that the test expects as MaxLag.
      var lFeedback = Add(fSummary, "Tech", "bad", "ok", "good");
      lFeedback.Description = "previous state; LAG=2";
      var lDyna = new DexiDynaEvaluator(fModel);
      Assert.Equal(1, lDyna.DynaLinkCount);
      Assert.Same(fTech, lDyna.DynaLinks[0].Attribute);
      Assert.Same(lFeedback, lDyna.DynaLinks[0].DynaLink);
      Assert.Equal(2, lDyna.MaxLag);
    }
  }
}
