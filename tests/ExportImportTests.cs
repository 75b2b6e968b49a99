/*
 * Round-trips alternatives through tab, CSV and JSON files under several settings, and checks the
 * GML, tab-tree and JSON model exports and the errors reported by table and JSON imports. Model
 * builds the same five-attribute tree each time, optionally with alternatives, so an exporting
 * model and a fresh importing model match attribute by attribute. Export and Import wrap the file
 * steps, and AssertSameAlternatives compares names and basic values pairwise.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using DexiLibrary;
using JsonNode = RemObjects.Elements.RTL.JsonNode;
using Xunit;

namespace DexiTests
{
  public class ExportImportTests
  {
    // Y (low/med/high) <- A (bad/ok/good), G (low/high); G <- B (no/yes), X (continuous).
    // The alternatives hold every kind of value: single, interval, set, distribution, undefined
    // (none) and floats.
    private static DexiModel Model(bool aAlternatives)
    {
      var lModel = new DexiModel { Name = "Car" };
      var lY = lModel.First;
      lY.Name = "Y";
      lY.Scale = new DexiDiscreteScale(new[] { "low", "med", "high" });
      var lA = lModel.AddInputTo(lY);
      lA.Name = "A";
      lA.Scale = new DexiDiscreteScale(new[] { "bad", "ok", "good" });
      var lG = lModel.AddSibling(lA);
      lG.Name = "G";
      lG.Scale = new DexiDiscreteScale(new[] { "low", "high" });
      var lB = lModel.AddInputTo(lG);
      lB.Name = "B";
      lB.Scale = new DexiDiscreteScale(new[] { "no", "yes" });
      var lX = lModel.AddSibling(lB);
      lX.Name = "X";
      lX.Scale = new DexiContinuousScale();
      foreach (var lAtt in lModel.Root.CollectInputs())
        lAtt.ID = lAtt.Name.ToLower();
      if (aAlternatives)
      {
        // Each row holds the values for A, B and X in turn. Between them they cover single, set,
        // interval, distribution, undefined, null and float values.
        DexiValue[][] lValues = {
          new DexiValue[] { new DexiIntSingle(2), new DexiIntSingle(1), new DexiFltSingle(2.5) },
          new DexiValue[] { new DexiIntSet(new[] { 0, 2 }), new DexiIntInterval(0, 1), new DexiFltInterval(1.25, 3.75) },
          new DexiValue[] { new DexiDistribution(0, new[] { 0.25, 0, 0.75 }), new DexiUndefinedValue(), null },
          new DexiValue[] { new DexiIntSingle(0), new DexiIntSingle(0), new DexiFltSingle(-1) } };
        for (var i = 0; i < lValues.Length; i++)
        {
          lModel.AddAlternative("alt " + i, "description " + i);
          lModel[i, lA] = lValues[i][0];
          lModel[i, lB] = lValues[i][1];
          lModel[i, lX] = lValues[i][2];
          // The aggregates G and Y get simple cycling values so that they also carry data.
          lModel[i, lG] = new DexiIntSingle(i % 2);
          lModel[i, lY] = new DexiIntSingle(i % 3);
        }
      }
      return lModel;
    }

    private static string TempFile(string aExt) => Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + aExt);

    // As FormModel.ExportAlternatives: hidden alternatives are deselected, the last one here.
    private static string Export(DexiModel aModel, string aFormat)
    {
      var lFile = TempFile("." + aFormat);
      // AltExclude is cleared so that only the Selected flag hides the last alternative; the round
      // trip therefore expects AltCount - 1 alternatives.
      aModel.AltExclude = new int[0];
      aModel.Selected[aModel.AltCount - 1] = false;
      if (aFormat == "json")
        aModel.SaveToJsonFile(lFile, new DexiJsonSettings(aModel.Settings.JsonSettings) { IncludeModel = false, IncludeAlternatives = true });
      else
      {
        var lTab = new DexiAlternativesTable(aModel);
        lTab.LoadFromModel(aModel, false);
        if (aFormat == "tab")
          lTab.SaveToTabFile(lFile);
        else
          lTab.SaveToCSVFile(lFile);
      }
      aModel.AltExclude = new int[0];
      return lFile;
    }

    // As FormModel.ImportAlternatives; returns the warnings (JSON) or the unmatched attributes
    // (tables).
    private static string Import(DexiModel aModel, string aFile, string aFormat)
    {
      if (aFormat == "json")
      {
        var lResponse = new DexiJsonReader().LoadAlternativesFromFile(aFile, aModel);
        Assert.True(lResponse.Success, string.Join("; ", lResponse.Errors));
        // Alternatives are added only after the response is checked for success, with the errors
        // shown if it failed.
        aModel.AddAlternatives(lResponse.Alternatives, true, false);
        return string.Join("; ", lResponse.Warnings);
      }
      var lTab = new DexiAlternativesTable(aModel);
      if (aFormat == "tab")
        lTab.LoadFromTabFile(aFile, aModel);
      else
        lTab.LoadFromCSVFile(aFile, aModel);
      lTab.SaveToModel(false);
      // The fresh model starts with no alternatives, so every alternative it now holds must be
      // listed in AddedAlternatives.
      Assert.Equal(Enumerable.Range(0, aModel.AltCount).ToArray(), Enumerable.Range(0, aModel.AltCount).Where(lTab.AddedAlternatives.Contains).ToArray());
      return lTab.UnmatchedAttributes;
    }

    private static void AssertSameAlternatives(DexiModel aExpected, DexiModel aActual, int aCount)
    {
      Assert.Equal(aCount, aActual.AltCount);
      // Pairing by position works only because both models come from Model, with the same tree
      // order.
      var lExpAtts = aExpected.Root.CollectBasic();
      var lActAtts = aActual.Root.CollectBasic();
      for (var i = 0; i < aCount; i++)
      {
        Assert.Equal(aExpected.AltNames[i].Name, aActual.AltNames[i].Name);
        for (var a = 0; a < lExpAtts.Count; a++)
          Assert.True(DexiValue.ValuesAreEqual(aExpected[i, lExpAtts[a]], aActual[i, lActAtts[a]]),
            string.Format("alternative {0}, attribute {1}: {2} read as {3}", i, lExpAtts[a].Name,
              DexiValue.MetaClass.Instance.ToString(aExpected[i, lExpAtts[a]], true, -1), DexiValue.MetaClass.Instance.ToString(aActual[i, lActAtts[a]], true, -1)));
      }
    }

    /// <summary>
    /// Each entry applies the same settings change to the exporting model and the importing model,
    /// so the writer and the reader agree on transposition, value style, attribute identification
    /// and JSON layout.
    /// </summary>
    public static IEnumerable<object[]> Formats() => new[] {
      new object[] { "tab", (System.Action<DexiSettings>)(s => { }) },
      new object[] { "csv", (System.Action<DexiSettings>)(s => { s.AltTranspose = true; s.ValueType = ValueStringType.One; s.AttId = AttributeIdentification.Path; s.AltDataAll = false; }) },
      new object[] { "tab", (System.Action<DexiSettings>)(s => { s.UseDexiStringValues = true; s.AttId = AttributeIdentification.Id; s.AltLevels = false; }) },
      new object[] { "json", (System.Action<DexiSettings>)(s => { }) },
      new object[] { "json", (System.Action<DexiSettings>)(s => s.JsonSettings = new DexiJsonSettings {
        StructureFormat = DexiJsonStructureFormat.Recursive, ValueFormat = ValueStringType.Zero, DistributionFormat = DexiJsonDistributionFormat.Distr,
        AlternativeElements = DexiJsonAttributeElement.Path | DexiJsonAttributeElement.AsValue, JsonIndent = false }) },
      new object[] { "json", (System.Action<DexiSettings>)(s => s.JsonSettings = new DexiJsonSettings(null) {
        UseDexiStringValues = true, AlternativeElements = DexiJsonAttributeElement.Indices | DexiJsonAttributeElement.AsValue | DexiJsonAttributeElement.AsString }) },
    };

    [Theory]
    [MemberData(nameof(Formats))]
    public void ExportedAlternativesReadBackIntoAFreshModel(string aFormat, System.Action<DexiSettings> aSettings)
    {
      var lModel = Model(true);
      var lFresh = Model(false);
      aSettings(lModel.Settings);
      aSettings(lFresh.Settings);
      var lFile = Export(lModel, aFormat);
      // An empty string means no JSON warnings and no unmatched table attributes.
      Assert.Equal("", Import(lFresh, lFile, aFormat));
      AssertSameAlternatives(lModel, lFresh, lModel.AltCount - 1);
    }

    [Fact]
    public void ExportsTheTreeAsGmlAndTab()
    {
      var lModel = Model(false);
      var lAtts = lModel.Root.CollectInputs();
      var lFile = TempFile(".gml");
      lModel.SaveToGMLFile(lFile);
      var lGml = File.ReadAllText(lFile);
      // Equal counts of opening and closing brackets are a rough check that the GML blocks are
      // balanced.
      Assert.Equal(lGml.Count(c => c == '['), lGml.Count(c => c == ']'));
      var lLabels = Regex.Matches(lGml, @"node \[\s*id (\d+)\s*label ""([^""]*)""").Cast<Match>()
        .ToDictionary(m => m.Groups[1].Value, m => m.Groups[2].Value);
      Assert.Equal(lAtts.Select(a => a.Name), lLabels.Values);
      var lEdges = Regex.Matches(lGml, @"edge \[\s*source (\d+)\s*target (\d+)").Cast<Match>()
        .Select(m => lLabels[m.Groups[1].Value] + "->" + lLabels[m.Groups[2].Value]);
      // Each attribute other than the top one gives an edge from itself to its parent, for example
      // B->G; Y sits directly under Root, so it has no edge.
      Assert.Equal(lAtts.Where(a => a.Parent != lModel.Root).Select(a => a.Name + "->" + a.Parent.Name), lEdges);

      lModel.SaveTreeToTabFile(lFile);
      var lLines = File.ReadAllLines(lFile);
      // The tree file has one header line plus one line per attribute: 1 + 5 = 6 lines. B is on
      // the fifth line, indented by its depth, with its values joined by "; ".
      Assert.Equal(lAtts.Count + 1, lLines.Length);
      Assert.StartsWith("    B\t", lLines[4]);
      Assert.Contains("no; yes", lLines[4]);
    }

    [Fact]
    public void JsonModelExportParsesAndHoldsTheTree()
    {
      var lModel = Model(true);
      var lFile = TempFile(".json");
      lModel.SaveToJsonFile(lFile, new DexiJsonSettings(null) { IncludeAlternatives = false, IncludeTimeInfo = true, ModelInputs = DexiJsonInputs.List });
      var lDoc = JsonNode.FromString(File.ReadAllText(lFile));
      Assert.Null(lDoc["alternatives"]);
      Assert.NotNull(lDoc["time"]);
      var lAtts = lDoc["model"]["attributes"];
      Assert.Equal(5, lAtts.Count);
      Assert.Equal("G", lAtts[2]["name"].StringValue);
      // The attributes are listed in tree order Y, A, G, B, X, so G at index 2 takes inputs 3 and
      // 4, which are B and X.
      Assert.Equal("3,4", lAtts[2]["inputs"].StringValue);
      Assert.Equal("low", lAtts[2]["scale"]["values"][0]["name"].StringValue);
    }

    [Fact]
    public void TableImportReportsUnknownAttributesAndRejectsUnknownValues()
    {
      var lModel = Model(false);
      lModel.Settings.ValueType = ValueStringType.Text;
      var lFile = TempFile(".tab");
      // The header names one alternative, "new". Values are read by name under the Text value
      // type, so good is 2 and yes is 1, while the unknown row "Nope" is reported.
      File.WriteAllLines(lFile, new[] { "\tnew", "A\tgood", "Nope\tx", "B\tyes" });
      Assert.Equal("Nope", Import(lModel, lFile, "tab"));
      Assert.Equal(2, lModel[0, lModel.AttributeByName("A", 0)].AsInteger);
      Assert.Equal(1, lModel[0, lModel.AttributeByName("B", 0)].AsInteger);

      File.WriteAllLines(lFile, new[] { "\tnew", "A\tsuperb" });
      // An unknown value name throws, naming the value. The load is not saved to the model, so the
      // count stays at the one alternative from the first import.
      var lError = Assert.Throws<EDexiError>(() => new DexiAlternativesTable(lModel).LoadFromTabFile(lFile, lModel));
      Assert.Contains("superb", lError.Message);
      Assert.Equal(1, lModel.AltCount);
    }

    [Fact]
    public void JsonImportReportsUnknownAttributesAndValues()
    {
      var lModel = Model(false);
      var lReader = new DexiJsonReader();
      var lResponse = lReader.LoadAlternativesFromString(
        "{\"alternatives\": [{\"name\": \"new\", \"values\": [{\"name\": \"A\", \"value\": \"superb\"}, {\"id\": \"nope\", \"value\": 1}]}]}", lModel);
      Assert.False(lResponse.Success);
      Assert.Contains(lResponse.Errors, e => e.Contains("superb"));
      Assert.Contains(lResponse.Errors, e => e.Contains("nope"));
      // Besides the two errors, the test expects a warning that names B, which the alternative
      // does not mention.
      Assert.Contains(lResponse.Warnings, w => w.Contains("B"));

      lResponse = lReader.LoadAlternativesFromString("{\"settings\": {\"values\": \"One\"}, \"alternatives\": [{\"name\": \"n\", \"values\": [{\"path\": \"Y/A\", \"value\": 4}]}]}", lModel);
      // Value 4 lies past A's three values.
      Assert.Contains(lResponse.Errors, e => e.Contains("out of range"));

      // A model-only file (no "alternatives") imports nothing.
      lResponse = lReader.LoadAlternativesFromString("{\"model\": {}}", lModel);
      Assert.True(lResponse.Success);
      Assert.Equal(0, lModel.AddAlternatives(lResponse.Alternatives, true, false).Count);
    }
  }
}
