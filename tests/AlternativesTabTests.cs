using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DexiLibrary;
using DexiWin;
using Xunit;
using static DexiTests.TestModels;

namespace DexiTests
{
  /// <summary>
  /// The Alternatives and Evaluation tabs of a model window opened by the main form, as the
  /// program does it; the tests call what the menu items, keys and cell editor call.
  /// </summary>
  [Collection("WinForms")]
  public class AlternativesTabTests : IDisposable
  {
    private readonly MainForm fMain;
    private readonly FormModel fForm;
    private readonly DexiModel fModel;
    private readonly CtrlFormAlternatives fAlts;
    private readonly CtrlFormEvaluation fEval;

    // CAR (PRICE, TECH (SAFETY, COMFORT)); TECH = SAFETY; CAR from PRICE and TECH. Sedan is good, Van unacc.
    public AlternativesTabTests()
    {
      fModel = new DexiModel { Name = "Cars" };
      var car = Named(fModel.First, "CAR", "unacc", "acc", "good");
      var price = Named(fModel.AddInputTo(car), "PRICE", "high", "low");
      var tech = Named(fModel.AddInputTo(car), "TECH", "bad", "good");
      var safety = Named(fModel.AddInputTo(tech), "SAFETY", "bad", "good");
      var comfort = Named(fModel.AddInputTo(tech), "COMFORT", "bad", "good");
      Table(tech, 0, 0, 1, 1);
      Table(car, 0, 1, 0, 2);
      fModel.AddAlternative("Sedan");
      fModel.AddAlternative("Van");
      fModel[0, price] = new DexiIntSingle(1);
      fModel[0, safety] = new DexiIntSingle(1);
      fModel[0, comfort] = new DexiIntSingle(0);
      fModel[1, price] = new DexiIntSingle(0);
      fModel[1, safety] = new DexiIntSingle(0);
      fModel[1, comfort] = new DexiIntSingle(1);

      fMain = new MainForm();
      fMain.Show();
      fForm = fMain.OpenModel(fModel);
      fAlts = fForm.AlternativesControl;
      fEval = fForm.EvaluationControl;
      fForm.OpenTab(fAlts);
    }

    public void Dispose()
    {
      fModel.Modified = false;
      fForm.Dispose();
      fMain.Dispose();
    }

    private DexiAttribute Att(string aName) => fModel.Root.CollectInputs().First(a => a.Name == aName);

    private static TreeListView Tree(CtrlFormAltTree aTab) =>
      (TreeListView)typeof(CtrlFormAltTree).GetField("AltTree", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aTab);

    private static string[] Headers(CtrlFormAltTree aTab) => Tree(aTab).Columns.Cast<ColumnHeader>().Skip(1).Select(c => c.Text).ToArray();

    private string[] AltNames() => Enumerable.Range(0, fModel.AltCount).Select(i => fModel.AltNames[i].Name).ToArray();

    private void Select(CtrlFormAltTree aTab, string aAtt, int aAlt)
    {
      Tree(aTab).SelectObject(Att(aAtt));
      aTab.CurrentAlternative = aAlt;
    }

    [Fact]
    public void ValueTypedInTheCellChangesTheModelAndTheEvaluation()
    {
      fForm.OpenTab(fEval);
      Assert.Equal("good", fEval.CellText(Att("CAR"), 0));

      fForm.OpenTab(fAlts);
      Select(fAlts, "PRICE", 0);
      fAlts.EditValue(false);
      var tree = Tree(fAlts);
      var editor = tree.Controls.OfType<TextBox>().Single();
      Assert.Equal("low", editor.Text);
      editor.Text = "high";
      // What Enter in the cell editor does.
      typeof(ObjectListView).GetMethod("FinishEdit", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(tree, new object[] { false, false });

      Assert.Equal(0, fModel[0, Att("PRICE")].AsInteger);
      Assert.True(fModel.Modified);
      Assert.Equal("high", fAlts.CellText(Att("PRICE"), 0));

      fForm.OpenTab(fEval);
      Assert.Equal("acc", fEval.CellText(Att("CAR"), 0));

      // The edit is undoable.
      fForm.Undo();
      Assert.Equal(1, fModel[0, Att("PRICE")].AsInteger);
      Assert.Equal("good", fEval.CellText(Att("CAR"), 0));
    }

    [Fact]
    public void AddDuplicateMoveAndDeleteAlternatives()
    {
      fAlts.CurrentAlternative = 0;
      Assert.Equal(1, fAlts.AddAlternative(false));
      Assert.Equal(new[] { "Sedan", "New alternative", "Van" }, AltNames());
      Assert.Equal(new[] { "Sedan", "New alternative", "Van" }, Headers(fAlts));
      Assert.Equal(1, fAlts.CurrentAlternative);

      Assert.Equal(1, fAlts.AddAlternative(true));
      Assert.Equal(4, fModel.AltCount);
      fAlts.DeleteAlternative();
      Assert.Equal(new[] { "Sedan", "New alternative", "Van" }, AltNames());

      // An alternative hidden on this tab stays hidden after the Evaluation tab has been shown.
      fAlts.SetShown(2, false);
      fForm.OpenTab(fEval);
      fForm.OpenTab(fAlts);
      Assert.Equal(new[] { "Sedan", "New alternative" }, Headers(fAlts));
      fAlts.ShowAll();

      // Ctrl+Right, forwarded by FormModel, moves the current alternative right.
      fAlts.CurrentAlternative = 1;
      fAlts.DoKeyDown(fForm, new KeyEventArgs(Keys.Control | Keys.Right));
      Assert.Equal(new[] { "Sedan", "Van", "New alternative" }, AltNames());
      Assert.Equal(2, fAlts.CurrentAlternative);
      fAlts.MoveAlternative(true);
      Assert.Equal(new[] { "Sedan", "New alternative", "Van" }, AltNames());
      // Right alone steps to the next column.
      fAlts.DoKeyDown(fForm, new KeyEventArgs(Keys.Right));
      Assert.Equal(2, fAlts.CurrentAlternative);

      fAlts.DeleteAlternative();
      Assert.Equal(new[] { "Sedan", "New alternative" }, AltNames());
      fAlts.CurrentAlternative = 0;
      fAlts.DuplicateAlternative();
      Assert.Equal(new[] { "Sedan", "Sedan", "New alternative" }, AltNames());
      Assert.Equal(1, fModel[1, Att("PRICE")].AsInteger);
      Assert.Equal(new[] { "Sedan", "Sedan", "New alternative" }, Headers(fAlts));

      fForm.Undo();
      Assert.Equal(new[] { "Sedan", "New alternative" }, AltNames());
      Assert.Equal(new[] { "Sedan", "New alternative" }, Headers(fAlts));
    }

    [Theory]
    [InlineData("COMPARE", "Compare alternatives")]
    [InlineData("SELECTIVE", "Selective explanation")]
    [InlineData("PLUS/MINUS", "Plus/Minus analysis")]
    [InlineData("TARGET", "Target analysis")]
    [InlineData("TREEEVALQQ", "Qualitative-Quantitative evaluation")]
    public void EachAnalysisMakesItsReport(string aType, string aHeading)
    {
      fForm.OpenTab(fEval);
      Select(fEval, "CAR", 1);
      var report = fEval.NewAnalysisReport(aType);
      Assert.Equal(aType, report.ReportType);
      Assert.Equal(1, report.Parameters.Alternative);
      report.MakeReport();
      var html = new DexiUtils.RptHtmlWriter(report.Report).AsString;
      Assert.Contains(aHeading, html);
      Assert.Contains("Van", html);
    }

    [Fact]
    public void HiddenAlternativesAreNotShownNorExported()
    {
      fAlts.SetShown(1, false);
      Assert.Equal(new[] { 0 }, fAlts.ShownAlternatives);
      Assert.Equal(new[] { "Sedan" }, Headers(fAlts));
      // The Evaluation tab chooses its own.
      fForm.OpenTab(fEval);
      Assert.Equal(new[] { "Sedan", "Van" }, Headers(fEval));

      fForm.OpenTab(fAlts);
      typeof(FormModel).GetMethod("SelectAlternativesToExport", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fForm, null);
      var file = Path.GetTempFileName();
      try
      {
        var tab = new DexiAlternativesTable(fModel);
        tab.LoadFromModel(fModel, false);
        tab.SaveToTabFile(file);
        var text = File.ReadAllText(file);
        Assert.Contains("Sedan", text);
        Assert.DoesNotContain("Van", text);
      }
      finally
      {
        File.Delete(file);
        fModel.AltExclude = new int[0];
      }

      fAlts.ShowAll();
      Assert.Equal(new[] { "Sedan", "Van" }, Headers(fAlts));
    }

    [Fact]
    public void InvalidTypedValueIsRefusedWithAMessage()
    {
      fModel.Modified = false;
      int undo = fForm.UndoCount;
      Assert.Null(fAlts.ValueError(Att("PRICE"), "LOW", out DexiValue value));
      Assert.Equal(1, value.AsInteger);
      var message = fAlts.ValueError(Att("PRICE"), "cheap", out value);
      Assert.Contains("cheap", message);
      Assert.Contains("high, low", message);
      Assert.Null(value);
      Assert.Equal(1, fModel[0, Att("PRICE")].AsInteger);
      Assert.False(fModel.Modified);
      Assert.Equal(undo, fForm.UndoCount);

      var price = Att("PRICE");
      price.Scale = new DexiContinuousScale();
      Assert.NotNull(fAlts.ValueError(price, "abc", out value));
      Assert.Null(fAlts.ValueError(price, "2.5", out value));
      Assert.Equal(2.5, value.AsFloat);
    }
  }
}
