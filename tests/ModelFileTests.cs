/*
 * Round-trips a model through the library's file and subtree text formats and checks what comes
 * back. CarModel builds a model that touches many saved parts: linking, non-default settings,
 * chart parameters, scale value details, a weighted table, a discretization, several kinds of
 * alternative values and a report. SavedModelLoadsEqual saves it to a temporary file and reloads
 * it. It compares attribute trees recursively with AssertSameTree and compares links as index
 * paths. The subtree test does the same through SaveToStringList and LoadFromStringList, and the
 * error test feeds LoadFromFile unreadable input.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using DexiLibrary;
using DexiUtils;
using Xunit;

namespace DexiTests
{
  public class ModelFileTests
  {
    // CAR (tabular over PRICE and SIZE), SIZE (discretize over continuous LENGTH); a second top
    // attribute OTHER whose input PRICE is linked to CAR's PRICE; two alternatives; non-default
    // settings, chart parameters and a report.
    private static DexiModel CarModel()
    {
      var lModel = new DexiModel { Name = "Cars", Description = "Buying a car" };
      // Linking is on so that LinkAttributes below links OTHER's PRICE to CAR's PRICE, the link
      // the load test checks as path 0.0.
      lModel.Settings.Linking = true;
      // These values differ from a fresh model's, so equality after loading shows they were read
      // from the file.
      lModel.Settings.EvalType = EvaluationType.AsProb;
      lModel.Settings.FltDecimals = 3;
      lModel.Settings.BadColor = new ColorInfo("FF00FF");
      lModel.Settings.ReportFontInfo = new FontInfo("Courier", 11, "B");
      lModel.Settings.SelectedWeights = new[] { 1, 3 };
      lModel.Settings.JsonSettings = new DexiJsonSettings { IncludeModel = false, FloatDecimals = 5 };
      lModel.ChartParameters.GridX = 4;
      lModel.ChartParameters.Border = new ImgBorder(1, 2, 3, 4);

      var lCar = lModel.First;
      lCar.Name = "CAR";
      // A line break in a description must come back unchanged, as AssertSameTree compares
      // descriptions.
      lCar.Description = "line one\nline two";
      var lScale = new DexiDiscreteScale(new[] { "bad", "ok", "good" }) { Bad = 0, Good = 2 };
      lScale.ScaleValues[1].Description = "acceptable";
      lScale.ScaleValues[2].Color = new ColorInfo("00FF00");
      lCar.Scale = lScale;
      var lPrice = new DexiAttribute("PRICE") { Scale = new DexiDiscreteScale(new[] { "high", "low" }) };
      var lSize = new DexiAttribute("SIZE") { Scale = new DexiDiscreteScale(new[] { "small", "big" }) };
      var lLength = new DexiAttribute("LENGTH") { Scale = new DexiContinuousScale { ScaleUnit = "m", FltDecimals = 1 } };
      lCar.AddInput(lPrice);
      lCar.AddInput(lSize);
      lSize.AddInput(lLength);
      var lOther = new DexiAttribute("OTHER") { Scale = new DexiDiscreteScale(new[] { "no", "yes" }) };
      lOther.AddInput(new DexiAttribute("PRICE") { Scale = new DexiDiscreteScale(new[] { "high", "low" }) });
      lModel.Root.AddInput(lOther);

      // Rules 0 and 3 are entered while rule 1 holds a set that is not, so the file must keep
      // values and entered flags apart.
      var lTab = new DexiTabularFunction(lCar) { Rounding = 1, UseWeights = true, RequiredWeights = new[] { 60.0, 40.0 } };
      lTab.set_RuleValue(0, new DexiIntSingle(0));
      lTab.set_RuleEntered(0, true);
      lTab.set_RuleValue(1, new DexiIntSet(new[] { 0, 2 }));
      lTab.set_RuleValue(3, new DexiIntSingle(2));
      lTab.set_RuleEntered(3, true);
      lCar.Funct = lTab;
      var lDisc = new DexiDiscretizeFunction(lSize);
      lDisc.AdaptIntervalsToInputScale();
      // One bound at 4.5 makes two intervals; the second is then marked not entered.
      lDisc.AddBound(4.5, DexiBoundAssociation.Up);
      lDisc.SetIntervalValue(0, new DexiIntSingle(0));
      lDisc.SetIntervalValue(1, new DexiIntSingle(1));
      lDisc.IntervalEntered[1] = false;
      lSize.Funct = lDisc;

      lModel.AddAlternative("Fast", "red one");
      lModel.AddAlternative("Slow");
      // Alternative values come in four kinds here: a single integer, a distribution, a single
      // float and a float interval, each compared by ValuesAreEqual after loading.
      lModel[0, lPrice] = new DexiIntSingle(1);
      lModel[1, lPrice] = new DexiDistribution(0, new[] { 0.25, 0.75 });
      lModel[0, lLength] = new DexiFltSingle(4.25);
      lModel[1, lLength] = new DexiFltInterval(3, 5.5);
      lModel.LinkAttributes();

      // The report refers to attributes and an alternative: SIZE as root, only PRICE and
      // alternative 1 selected; the load test checks these resolve to the loaded model's objects.
      var lPar = new DexiReportParameters(lModel) { Root = lSize, MaxShow = 3 };
      lPar.SelectAttribute(lPrice);
      lPar.UnSelectAllAlternatives();
      lPar.SelectAlternative(1);
      lModel.Reports[0].AddReport(DexiReport.NewReport("TREE", lPar, null, null));
      lModel.Reports[0].Reports[0].Title = "Tree of SIZE";
      return lModel;
    }

    /// <summary>
    /// A link is compared as the dotted index path of its target, with a dash for no link, since
    /// loaded objects differ from saved ones.
    /// </summary>
    private static string Path(DexiAttribute aAtt) =>
      aAtt == null ? "-" : string.Join(".", aAtt.ParentIndices());

    /// <summary>
    /// Compares two trees node by node in input order, putting the attribute name into the messages
    /// so a failure names where it happened; links are not compared here.
    /// </summary>
    private static void AssertSameTree(DexiAttribute aExp, DexiAttribute aAct)
    {
      Assert.Equal(aExp.Name, aAct.Name);
      Assert.Equal(aExp.Description, aAct.Description);
      Assert.True(aExp.Scale == null ? aAct.Scale == null : aExp.Scale.EqualTo(aAct.Scale), aExp.Name);
      Assert.True(aExp.Funct == null ? aAct.Funct == null : aExp.Funct.EqualStateAs(aAct.Funct), aExp.Name);
      Assert.Equal(aExp.AltCount, aAct.AltCount);
      for (var i = 0; i < aExp.AltCount; i++)
        Assert.True(DexiValue.ValuesAreEqual(aExp.get_AltValue(i), aAct.get_AltValue(i)), aExp.Name + i);
      Assert.Equal(aExp.InpCount, aAct.InpCount);
      for (var i = 0; i < aExp.InpCount; i++)
        AssertSameTree(aExp[i], aAct[i]);
    }

    [Fact]
    public void SavedModelLoadsEqual()
    {
      var lModel = CarModel();
      var lFile = System.IO.Path.GetTempFileName();
      try
      {
        // Modify sets the flag so that the assertions below show SaveToFile clears it and records
        // the file name.
        lModel.Modify();
        lModel.SaveToFile(lFile);
        Assert.Equal(lFile, lModel.FileName);
        Assert.False(lModel.Modified);

        var lLoaded = DexiModel.LoadFromFile(lFile);
        Assert.Equal(lFile, lLoaded.FileName);
        Assert.False(lLoaded.Modified);
        Assert.Equal("Cars", lLoaded.Name);
        Assert.Equal("Buying a car", lLoaded.Description);
        Assert.True(lModel.Settings.EqualStateAs(lLoaded.Settings));
        Assert.True(lModel.Settings.JsonSettings.EqualStateAs(lLoaded.Settings.JsonSettings));
        Assert.True(lModel.ChartParameters.EqualStateAs(lLoaded.ChartParameters));
        Assert.True(lModel.DefaultScale.EqualTo(lLoaded.DefaultScale));
        Assert.Equal(new[] { "Fast", "Slow" }, lLoaded.AltNames.Select(a => a.Name));
        Assert.Equal(new[] { "red one", "" }, lLoaded.AltNames.Select(a => a.Description));
        Assert.Equal(lModel.Root.InpCount, lLoaded.Root.InpCount);
        for (var i = 0; i < lModel.Root.InpCount; i++)
          AssertSameTree(lModel.Root[i], lLoaded.Root[i]);
        // Root[1][0] is OTHER's PRICE; 0.0 is the first input of the first top attribute, CAR's
        // PRICE.
        Assert.Equal("0.0", Path(lLoaded.Root[1][0].Link));
        Assert.Equal(lModel.Root.CollectInputs().Select(a => Path(a.Link)), lLoaded.Root.CollectInputs().Select(a => Path(a.Link)));

        Assert.Single(lLoaded.Reports);
        var lGroup = lLoaded.Reports[0];
        Assert.Equal("Reports", lGroup.Title);
        var lRpt = Assert.Single(lGroup.Reports);
        Assert.Equal("TREE", lRpt.ReportType);
        Assert.Equal("Tree of SIZE", lRpt.Title);
        // Assert.Same: the report's root is the loaded SIZE object itself, not an equal copy.
        Assert.Same(lLoaded.Root[0][1], lRpt.Parameters.Root);
        Assert.Equal(3, lRpt.Parameters.MaxShow);
        Assert.Equal(new[] { lLoaded.Root[0][0] }, lRpt.Parameters.SelectedAttributes);
        Assert.Equal(new[] { 1 }, lRpt.Parameters.SelectedAlternatives.Ints);
        // The report shares its group's format object after loading.
        Assert.Same(lGroup.Format, lRpt.Format);
      }
      finally
      {
        // Runs even when an assertion fails, so the temporary file is removed.
        File.Delete(lFile);
      }
    }

    [Fact]
    public void CopiedSubtreeTextPastesAsEqualSubtree()
    {
      var lModel = CarModel();
      var lCar = lModel.First;
      var lLines = new List<string>();
      lModel.SaveToStringList(lCar, ref lLines);
      // The lines are joined into one string, as the clipboard returns them, and the whole text is
      // one SUBTREE element.
      var lText = string.Join(" ", lLines);
      Assert.StartsWith("<SUBTREE>", lText);
      Assert.EndsWith("</SUBTREE>", lText);

      // The clipboard gives the joined text back as one string.
      var lCopy = lModel.LoadFromStringList(new List<string> { lText });
      // The pasted copy has no parent yet is equal to CAR's subtree.
      Assert.Null(lCopy.Parent);
      AssertSameTree(lCar, lCopy);
      // The link of OTHER's PRICE points out of the copied subtree and is not copied.
      lLines = new List<string>();
      lModel.SaveToStringList(lModel.Root[1], ref lLines);
      // OTHER's PRICE links to an attribute outside the copied subtree, so its copy has no link.
      Assert.Null(lModel.LoadFromStringList(lLines)[0].Link);
    }

    [Fact]
    public void UnreadableFilesRaiseErrorsWithMessages()
    {
      var lFile = System.IO.Path.GetTempFileName();
      try
      {
        File.WriteAllText(lFile, "this is not a model");
        // Text that is not a model gives an error naming the file, a well-formed file with the
        // wrong root element gives one mentioning the model, and a missing file also raises
        // EDexiError.
        var e = Assert.Throws<EDexiError>(() => DexiModel.LoadFromFile(lFile));
        Assert.Contains(lFile, e.Message);
        File.WriteAllText(lFile, "<NOTAMODEL/>");
        e = Assert.Throws<EDexiError>(() => DexiModel.LoadFromFile(lFile));
        Assert.Contains("model", e.Message);
        Assert.Throws<EDexiError>(() => DexiModel.LoadFromFile(lFile + ".missing"));
      }
      finally
      {
        File.Delete(lFile);
      }
    }
  }
}
