/*
 * Builds a two-level car model and tests the table jobs behind three dialogs: writing every
 * combination of basic input values with the evaluated result to a tab file, flattening a subtree
 * into one table, and decomposing a table into two. Each test drives a dialog's own methods and
 * then calls the model methods that CtrlFormModel calls after OK. Results are compared against the
 * model's own evaluator or original table. A last test checks when flattening is refused. The
 * export form is not public and is reached by reflection through Call and Get.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DexiLibrary;
using DexiWin;
using Xunit;

namespace DexiTests
{
  // The Model tab's table jobs: export expanded tables, flatten, decompose. Their dialogs are
  // driven through their own methods; what CtrlFormModel does after OK is repeated here.
  public class TablesTests
  {
    // Car (unacc, acc, good) over Price (high, low) and Tech (bad, ok, good);
    // Tech over Safety and Comfort (low, high): 8 combinations of basic values.
    private DexiModel fModel = new DexiModel();
    private DexiAttribute fCar, fPrice, fTech, fSafety, fComfort;

    private DexiAttribute Add(DexiAttribute aParent, string aName, params string[] aValues)
    {
      var lAtt = fModel.AddInputTo(aParent);
      lAtt.Name = aName;
      lAtt.Scale = new DexiDiscreteScale(aValues);
      return lAtt;
    }

    /// <summary>
    /// Sets rule r to the single value aValues[r], starting from rule 0. Any rules beyond the given
    /// values are left as the new table has them.
    /// </summary>
    private static void Table(DexiAttribute aAtt, params int[] aValues)
    {
      var lFunct = new DexiTabularFunction(aAtt);
      for (var r = 0; r < aValues.Length; r++)
        lFunct.set_RuleValue(r, new DexiIntSingle(aValues[r]));
      aAtt.Funct = lFunct;
    }

    public TablesTests()
    {
      fCar = fModel.First;
      fCar.Name = "Car";
      fCar.Scale = new DexiDiscreteScale(new[] { "unacc", "acc", "good" });
      fPrice = Add(fCar, "Price", "high", "low");
      fTech = Add(fCar, "Tech", "bad", "ok", "good");
      fSafety = Add(fTech, "Safety", "low", "high");
      fComfort = Add(fTech, "Comfort", "low", "high");
      // Tech gives bad for (low, low), ok for one high and good for (high, high). In Car's table,
      // rule index = Price × 3 + Tech. So high price gives unacc, unacc, acc, and low price gives
      // unacc, acc, good.
      Table(fTech, 0, 1, 1, 2);
      Table(fCar, 0, 0, 1, 0, 1, 2);
      fModel.LinkAttributes();
    }

    /// <summary>
    /// GetMethod and GetProperty find public members only; a wrong name gives null and the call
    /// throws.
    /// </summary>
    private static object Call(object aObj, string aName, params object[] aArgs) =>
      aObj.GetType().GetMethod(aName).Invoke(aObj, aArgs);

    private static object Get(object aObj, string aName) => aObj.GetType().GetProperty(aName).GetValue(aObj);

    /// <summary>The Car value the model's evaluator gives for Price, Safety and Comfort.</summary>
    private int CarValue(int aPrice, int aSafety, int aComfort)
    {
      var lAlt = new DexiAlternative();
      lAlt[fPrice] = new DexiIntSingle(aPrice);
      lAlt[fSafety] = new DexiIntSingle(aSafety);
      lAlt[fComfort] = new DexiIntSingle(aComfort);
      new DexiEvaluator(fModel).Evaluate(lAlt, fCar);
      return lAlt[fCar].AsInteger;
    }

    [Fact]
    public void ExportExpandedWritesEveryCombinationAndStopsOnCancel()
    {
      // FormExportExpanded is internal to the program: reached by reflection.
      var lFormType = typeof(FormRunner).Assembly.GetType("DexiWin.FormExportExpanded");
      // Passing true lets Activator use a non-public constructor.
      using (var lForm = (Form)Activator.CreateInstance(lFormType, true))
      {
        Call(lForm, "SetForm", fModel, fCar);
        Assert.False((bool)Get(lForm, "Error"));
        // 2 × 2 × 2 = 8 combinations of Price, Safety and Comfort.
        Assert.Equal(8L, (long)Get(lForm, "SampleSize"));
        var lInputs = (DexiList<DexiAttribute>)Get(lForm, "Inputs");
        var lFile = Path.GetTempFileName();
        try
        {
          // -1 never matches a row index, so the first pass runs to the end. The second pass
          // cancels while writing row 2.
          foreach (var lCancelAt in new[] { -1, 2 })
          {
            var lWriter = new DexiExpandedDataWriter(new DexiSamplingEvaluator(fModel, new DexiSampler(lInputs), fCar));
            using (var lRunner = new FormRunner())
            {
              // As CtrlFormModel.OnExpandedDataWrite: Cancel in the runner cancels the writer.
              lWriter.OnDataWrite = (i, n) => {
                if (i == lCancelAt)
                  ((IButtonControl)lRunner.CancelButton).PerformClick();
                if (lRunner.Cancelled)
                  lWriter.Cancel();
                else
                  lRunner.Percentage = (int)Math.Round(100d * i / n);
              };
              lRunner.OnRun = () => lWriter.SaveToTab(lFile, ValueStringType.Text);
              lRunner.Show();
              // Pumps messages at most 100 times, or until the runner has closed after its run.
              for (var k = 0; k < 100 && lRunner.Visible; k++)
                Application.DoEvents();
              Assert.False(lRunner.Visible);
              Assert.Equal(lCancelAt >= 0, lRunner.Cancelled);
            }
            var lLines = File.ReadAllLines(lFile);
            Assert.Equal("Price\tSafety\tComfort\tCar", lLines[0]);
            if (lCancelAt >= 0)
            {
              // The header plus rows 0 to lCancelAt: with cancel at 2, that is 4 lines. The
              // cancelling row is still written.
              Assert.Equal(1 + lCancelAt + 1, lLines.Length);
              continue;
            }
            Assert.Equal(9, lLines.Length);
            var lCombos = lLines.Skip(1).Select(l => l.Split('\t')).ToList();
            // All 8 combinations appear, and each row's Car value matches the evaluator on the
            // original tree.
            Assert.Equal(8, lCombos.Select(c => c[0] + c[1] + c[2]).Distinct().Count());
            foreach (var c in lCombos)
              Assert.Equal(fCar.Scale.IndexOfValue(c[3]),
                CarValue(fPrice.Scale.IndexOfValue(c[0]), fSafety.Scale.IndexOfValue(c[1]), fComfort.Scale.IndexOfValue(c[2])));
          }
        }
        finally
        {
          File.Delete(lFile);
        }
      }
    }

    [Fact]
    public void FlattenReplacesSubtreeWithOneTableEvaluatingAsIt()
    {
      using (var lForm = new FormFlattenTables())
      {
        lForm.SetForm(fModel, fCar);
        ((CheckBox)lForm.Controls["ChkInPlace"]).Checked = true;
        Assert.False(lForm.Error);
        Assert.Equal(8L, lForm.SpaceSize);
        // Expected values are taken before flattening, while Car still evaluates through Tech.
        var lExpected = new int[2, 2, 2];
        for (var p = 0; p < 2; p++)
          for (var s = 0; s < 2; s++)
            for (var c = 0; c < 2; c++)
              lExpected[p, s, c] = CarValue(p, s, c);
        // As CtrlFormModel.FlattenTables in place.
        var lFlat = fModel.FlattenTables(fCar, lForm.InPlace);
        // FlattenTables gives a new attribute. ReplaceAttribute puts it where Car was, and
        // LinkAttributes is then run on the changed tree.
        DexiAttribute.MetaClass.Instance.ReplaceAttribute(fCar, lFlat);
        fModel.LinkAttributes();
        Assert.Same(lFlat, fModel.First);
        Assert.Equal(new[] { "Price", "Safety", "Comfort" }, lFlat.AllInputs().Select(a => a.Name));
        Assert.True(lFlat.AllInputs().All(a => a.IsBasic));
        var lFunct = (DexiTabularFunction)lFlat.Funct;
        for (var p = 0; p < 2; p++)
          for (var s = 0; s < 2; s++)
            for (var c = 0; c < 2; c++)
              Assert.Equal(lExpected[p, s, c], lFunct.Evaluate(new DexiValue[] { new DexiIntSingle(p), new DexiIntSingle(s), new DexiIntSingle(c) }).AsInteger);
      }
    }

    [Fact]
    public void DecomposeGivesTwoTablesComposingToTheOriginal()
    {
      // Fit (no, yes) = (X and Y) or Z over three (0, 1) inputs; the pair X, Y has 2 classes.
      var lFit = Add(fModel.Root, "Fit", "no", "yes");
      foreach (var n in new[] { "X", "Y", "Z" })
        Add(lFit, n, "0", "1");
      // Rule index = X × 4 + Y × 2 + Z. Only (1, 1, 0) and the rules with Z = 1 give yes.
      Table(lFit, 0, 1, 0, 1, 0, 1, 1, 1);
      fModel.LinkAttributes();
      using (var lForm = new FormDecomposeTables())
      {
        lForm.SetForm(fModel, lFit);
        Assert.Equal("X, Y, Z", lForm.LblArgData.Text);
        var lRows = lForm.ViewDecompositions.Items.Cast<OLVListItem>().Select(i => (DecompositionObject)i.RowObject).ToList();
        Assert.Equal(3, lRows.Count);
        // OK stays disabled until a decomposition row is checked.
        Assert.False(lForm.BtnOK.Enabled);
        lForm.ViewDecompositions.BooleanCheckStatePutter(lRows[0], true);
        Assert.True(lForm.BtnOK.Enabled);
        var lSel = lForm.SelectedDecomposition;
        Assert.Equal("X", lSel.AttName1);
        Assert.Equal(2, lSel.Classes);
        // As CtrlFormModel.DecomposeTable.
        var lNew = fModel.DecomposeTable(lFit, lSel.Decomposer);
        fModel.Root.AddInput(lNew);
        fModel.LinkAttributes();
        Assert.Equal(new[] { "X_Y", "Z" }, lNew.AllInputs().Select(a => a.Name));
        var lMid = lNew[0];
        Assert.Equal(new[] { "X", "Y" }, lMid.AllInputs().Select(a => a.Name));
        // X_Y stands for the pair with its two classes. For every x, y and z, feeding its value
        // with z into the new top table must give Fit's original rule.
        Assert.Equal(2, lMid.Scale.Count);
        var lOrig = (DexiTabularFunction)lFit.Funct;
        for (var x = 0; x < 2; x++)
          for (var y = 0; y < 2; y++)
            for (var z = 0; z < 2; z++)
            {
              var m = lMid.Funct.Evaluate(new DexiValue[] { new DexiIntSingle(x), new DexiIntSingle(y) });
              var v = lNew.Funct.Evaluate(new DexiValue[] { m, new DexiIntSingle(z) });
              Assert.Equal(lOrig.get_RuleValue(lOrig.IndexOfRule(new[] { x, y, z })).AsInteger, v.AsInteger);
            }
      }
    }

    [Fact]
    public void SubtreeThatCannotBeFlattenedIsRefused()
    {
      // Tech's inputs are basic: no subordinate tables. Price is basic.
      Assert.False(fModel.CanFlattenTables(fTech, false));
      // Price is basic, so FlattenTables on it gives null rather than an attribute.
      Assert.False(fModel.CanFlattenTables(fPrice, false));
      Assert.Null(fModel.FlattenTables(fPrice, false));
      // A continuous basic attribute under Car: no table over it.
      var lWeight = fModel.AddInputTo(fTech);
      lWeight.Name = "Weight";
      lWeight.Scale = new DexiContinuousScale();
      Assert.False(fModel.CanFlattenTables(fCar, false));
      fModel.DeleteSubtree(lWeight);
      // Tech's table is set again for its two remaining inputs after Weight is deleted.
      Table(fTech, 0, 1, 1, 2);
      Assert.True(fModel.CanFlattenTables(fCar, true));
      // An attribute outside linked to Tech inside: Car can be flattened beside, not in place.
      var lSummary = Add(fModel.Root, "Summary", "no", "yes");
      Add(lSummary, "Tech", "bad", "ok", "good");
      // With linking on, Summary's own Tech, which has the same name and values, is linked to the
      // Tech inside Car.
      fModel.Settings.Linking = true;
      fModel.LinkAttributes();
      Assert.True(fModel.CanFlattenTables(fCar, false));
      Assert.False(fModel.CanFlattenTables(fCar, true));
      using (var lForm = new FormFlattenTables())
      {
        lForm.SetForm(fModel, fCar);
        Assert.False(lForm.Error);
        ((CheckBox)lForm.Controls["ChkInPlace"]).Checked = true;
        Assert.True(lForm.Error);
        Assert.False(lForm.Controls["BtnOK"].Enabled);
      }
    }
  }
}
