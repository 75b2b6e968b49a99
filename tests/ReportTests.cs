/*
 * Makes reports straight from a DexiModel without any window. Each test builds a fresh, evaluated
 * car model, makes a report through DexiReport.NewReport or one of the model's factory methods,
 * and searches the HTML that RptHtmlWriter writes from it. The later tests check the pieces that
 * reports present: decision trees built from a function, local and global weights, and rule
 * symmetricity.
 */
using System.Linq;
using DexiLibrary;
using DexiUtils;
using Xunit;
using static DexiTests.TestModels;

namespace DexiTests
{
  public class ReportTests
  {
    // CAR (PRICE, TECH (SAFETY, COMFORT)); TECH depends on SAFETY only. Two evaluated cars.
    private static DexiModel CarModel()
    {
      var lModel = new DexiModel { Name = "CarModel" };
      // The new model's first attribute becomes CAR.
      var lCar = Named(lModel.First, "CAR", "unacc", "acc", "good");
      lCar.Description = "Overall quality";
      var lPrice = Named(lModel.AddInputTo(lCar), "PRICE", "high", "low");
      var lTech = Named(lModel.AddInputTo(lCar), "TECH", "bad", "good");
      var lSafety = Named(lModel.AddInputTo(lTech), "SAFETY", "bad", "good");
      var lComfort = Named(lModel.AddInputTo(lTech), "COMFORT", "bad", "good");
      // Over SAFETY × COMFORT, the values 0, 0, 1, 1 make TECH equal SAFETY.
      Table(lTech, 0, 0, 1, 1);
      // Over PRICE (high, low) × TECH (bad, good), the rule values are 0, 1, 0, 2. For Sedan, low
      // and good give CAR good. For Van, high and bad give CAR unacc.
      Table(lCar, 0, 1, 0, 2);
      lModel.AddAlternative("Sedan");
      lModel.AddAlternative("Van");
      lModel[0, lPrice] = new DexiIntSingle(1);
      lModel[0, lSafety] = new DexiIntSingle(1);
      lModel[0, lComfort] = new DexiIntSingle(0);
      lModel[1, lPrice] = new DexiIntSingle(0);
      lModel[1, lSafety] = new DexiIntSingle(0);
      lModel[1, lComfort] = new DexiIntSingle(1);
      // The model is evaluated here, so evaluation reports have computed values for CAR and TECH.
      lModel.Evaluate(EvaluationType.AsSet);
      return lModel;
    }

    /// <summary>
    /// Searches everything under Root, including CAR itself. First throws if the name is absent.
    /// </summary>
    private static DexiAttribute Att(DexiModel aModel, string aName) => aModel.Root.CollectInputs().First(a => a.Name == aName);

    private static string Html(DexiReport aReport)
    {
      // MakeReport must run before the writer reads Report. An empty element list fails here
      // rather than as a missing string later.
      aReport.MakeReport();
      Assert.NotEmpty(aReport.Report.Elements);
      return new RptHtmlWriter(aReport.Report).AsString;
    }

    private static readonly string[] Names = { "CAR", "PRICE", "TECH", "SAFETY", "COMFORT" };
    private static readonly string[] BasicNames = { "PRICE", "SAFETY", "COMFORT" };

    [Theory]
    [InlineData("MODEL", "CarModel")]
    [InlineData("STATISTICS", "Model statistics")]
    [InlineData("ATTRIBUTE")]
    [InlineData("FUNCTION")]
    [InlineData("TREE")]
    [InlineData("TREEATT")]
    [InlineData("ALTERNATIVES", "PRICE", "SAFETY", "COMFORT")]
    [InlineData("TREEEVAL")]
    [InlineData("TREEEVALQQ")]
    [InlineData("TABEVAL")]
    [InlineData("FUNCTIONS")]
    [InlineData("WEIGHTS")]
    [InlineData("SELECTIVE", "CAR", "PRICE")]
    [InlineData("COMPARE")]
    [InlineData("PLUS/MINUS", "CAR", "PRICE", "SAFETY", "COMFORT")]
    [InlineData("TARGET", "CAR", "PRICE", "TECH")]
    [InlineData("CHART", "Undefined image")]
    [InlineData("REPORTS")]
    public void EveryReportKindWritesItsModel(string aType, params string[] aExpected)
    {
      var lModel = CarModel();
      // SelectAllAttributesExplicitly then marks every attribute under the root.
      var lParameters = new DexiReportParameters(lModel, Att(lModel, "CAR"), 1);
      lParameters.SelectAllAttributesExplicitly(lModel.Root.CollectInputs());
      var lReport = DexiReport.NewReport(aType, lParameters, lModel.ChartParameters, new DexiReportFormat(lModel));
      Assert.Equal(aType, lReport.ReportType);
      // A new group report has no reports of its own, so a TREE report is added to give it
      // content.
      if (lReport is DexiReportGroup lGroup)
        lGroup.AddReport(DexiReport.NewReport("TREE", new DexiReportParameters(lModel), null, null));
      var lHtml = Html(lReport);
      // When the case lists no expected strings, all five attribute names must appear.
      foreach (var lText in aExpected.Length > 0 ? aExpected : Names)
        Assert.Contains(lText, lHtml);
    }

    [Fact]
    public void FactoriesMakeTheManagersElements()
    {
      var lModel = CarModel();
      var lReports = new[] { lModel.NewModelReport(), lModel.NewStatisticsReport(), lModel.NewAttributeReport(),
        lModel.NewAttributeTreeReport(), lModel.NewAttributeDescriptionReport(), lModel.NewAttributeScaleReport(),
        lModel.NewAttributeFunctionSummaryReport(), lModel.NewAttributeFunctionReport(), lModel.NewWeightsReport(),
        lModel.NewAlternativesReport(), lModel.NewEvaluationReport(), lModel.NewTabEvaluationReport() };
      // Twelve factories give twelve types, in the order the report manager's toolbar adds them.
      // Four of the factories produce TREEATT.
      Assert.Equal(new[] { "MODEL", "STATISTICS", "ATTRIBUTE", "TREEATT", "TREEATT", "TREEATT", "TREEATT", "FUNCTIONS",
        "WEIGHTS", "ALTERNATIVES", "TREEEVAL", "TABEVAL" }, lReports.Select(r => r.ReportType));
      Assert.All(lReports, r => Assert.False(string.IsNullOrEmpty(r.Title)));

      // The attribute trees show their element and no alternatives; the evaluation shows them all.
      var lDescr = Html(lModel.NewAttributeDescriptionReport());
      Assert.Contains("Overall quality", lDescr);
      Assert.DoesNotContain("Sedan", lDescr);
      // The description report must show CAR's description and leave out scales and alternatives.
      // The scales report is the reverse.
      Assert.DoesNotContain("Scale", lDescr);
      var lScales = Html(lModel.NewAttributeScaleReport());
      Assert.Contains("Scale", lScales);
      Assert.DoesNotContain("Overall quality", lScales);
      var lEval = Html(lModel.NewEvaluationReport());
      Assert.Contains("Sedan", lEval);
      Assert.Contains("Van", lEval);
      // The tabular evaluation's columns are the top attribute and its inputs.
      var lTab = Html(lModel.NewTabEvaluationReport());
      Assert.Contains("TECH", lTab);
      // The tabular evaluation has columns only for CAR and its direct inputs, so SAFETY under
      // TECH is absent.
      Assert.DoesNotContain("SAFETY", lTab);
    }

    [Fact]
    public void EvaluationReportShowsOnlyTheSelectedAttributesAndAlternatives()
    {
      var lModel = CarModel();
      var lParameters = new DexiReportParameters(lModel);
      lParameters.SelectAllAttributesExplicitly(new[] { Att(lModel, "CAR"), Att(lModel, "PRICE") });
      lParameters.UnSelectAllAlternatives();
      lParameters.SelectAlternative(1);
      var lHtml = Html(DexiReport.NewReport("TREEEVAL", lParameters, lModel.ChartParameters, new DexiReportFormat(lModel)));
      Assert.Contains("PRICE", lHtml);
      Assert.DoesNotContain("SAFETY", lHtml);
      Assert.Contains("Van", lHtml);
      Assert.DoesNotContain("Sedan", lHtml);
    }

    [Fact]
    public void DecisionTreeSplitsOnTheInputWithTheHighestGain()
    {
      var lModel = CarModel();
      var lTech = (DexiTabularFunction)Att(lModel, "TECH").Funct;
      // TECH depends on SAFETY (input 0) only: one split, then leaves.
      var lTree = new DecisionTree(lTech, SplitMeasure.InfGain);
      Assert.Equal(0, lTree.Root.Arg);
      Assert.All(lTree.Root.Children, c => Assert.True(c.IsLeaf));
      // The two leaves follow SAFETY's values 0 and 1, because TECH equals SAFETY.
      Assert.Equal(new[] { 0, 1 }, lTree.Root.Children.Select(c => c.Value.AsInteger));

      // CAR: PRICE and TECH both matter; the root split follows the larger gain of either measure.
      var lCar = (DexiTabularFunction)Att(lModel, "CAR").Funct;
      foreach (var lMeasure in new[] { SplitMeasure.InfGain, SplitMeasure.GiniGain })
      {
        // Both gain arrays are indexed by input, here PRICE as 0 and TECH as 1. Because the gains
        // are unequal, the expected root split has no tie to break.
        var lGains = lMeasure == SplitMeasure.InfGain ? lCar.InformationGain(true) : lCar.GiniGain(true);
        Assert.NotEqual(lGains[0], lGains[1]);
        Assert.Equal(lGains[0] > lGains[1] ? 0 : 1, new DecisionTree(lCar, lMeasure).Root.Arg);
      }

      // The function in a report, as a decision tree.
      var lParameters = new DexiReportParameters(lModel, Att(lModel, "TECH"));
      lParameters.Representation = DexiRptFunctionRepresentation.DecisionTree;
      var lHtml = Html(new DexiAttributeReport(lParameters));
      // In decision tree form, TECH's function tests only SAFETY.
      Assert.Contains("SAFETY = ", lHtml);
      Assert.DoesNotContain("COMFORT = ", lHtml);
    }

    [Fact]
    public void GlobalWeightsAreProductsOfLocalOnesAlongThePath()
    {
      var lModel = CarModel();
      var lWeights = new DexiWeightTree(Att(lModel, "CAR"));
      // The weight tree lists CAR and all of its descendants in the same order as Names.
      Assert.Equal(Names, lWeights.Attributes.Select(a => a.Name));
      DexiAttribute lSafety = Att(lModel, "SAFETY"), lTech = Att(lModel, "TECH");
      foreach (var lType in new[] { DexiWeightType.Linear, DexiWeightType.LinNorm, DexiWeightType.InfGain, DexiWeightType.ChiSquare })
      {
        Assert.Equal(1, lWeights.Weight(Att(lModel, "CAR"), lType, false));
        // TECH sits directly under CAR, whose global weight is 1, so TECH's global weight equals
        // its local one. SAFETY's global weight is its local weight times TECH's.
        Assert.Equal(lWeights.Weight(lTech, lType, true), lWeights.Weight(lTech, lType, false), 9);
        Assert.Equal(lWeights.Weight(lSafety, lType, true) * lWeights.Weight(lTech, lType, true), lWeights.Weight(lSafety, lType, false), 9);
      }
      // TECH is decided by SAFETY alone.
      Assert.Equal(1, lWeights.Weight(lSafety, DexiWeightType.InfGain, true), 9);
      Assert.Equal(0, lWeights.Weight(Att(lModel, "COMFORT"), DexiWeightType.InfGain, true), 9);
      // The model root has no function, so its inputs have no local weight.
      Assert.True(lWeights.Weight(Att(lModel, "CAR"), DexiWeightType.Linear, true) < 0);
    }

    [Fact]
    public void SymmetricityStatusPairsMirroredRules()
    {
      var lModel = CarModel();
      var lTech = (DexiTabularFunction)Att(lModel, "TECH").Funct;
      // Rules 1 (bad,good) and 2 (good,bad) mirror each other and differ.
      var lStatus = new DexiSymmetricityStatus(lTech, 0, 1);
      Assert.False(lStatus.Symmetric);
      Assert.Equal(new[] { (1, 2) }, lStatus.Conflicts.Select(p => (p.I1, p.I2)));
      Assert.Empty(lStatus.CanEnforce);
      lTech.set_RuleEntered(1, false);
      lStatus = new DexiSymmetricityStatus(lTech, 0, 1);
      // Once rule 1 is no longer entered, the conflict turns into a pair that can be enforced:
      // rule 2's entered value can be copied onto rule 1.
      Assert.Equal(new[] { (2, 1) }, lStatus.CanEnforce.Select(p => (p.I1, p.I2)));
      lTech.set_RuleValue(1, lTech.get_RuleValue(2));
      // Giving rule 1 rule 2's value makes the pair agree, so the status is symmetric.
      Assert.True(new DexiSymmetricityStatus(lTech, 0, 1).Symmetric);
    }
  }
}
