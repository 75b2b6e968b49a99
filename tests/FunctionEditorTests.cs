/*
 * Builds a fresh two-attribute model for each test and opens it in a model window of the main
 * form, so every editor works against a live FormModel and CtrlFormModel. Each test opens an
 * editor on a copy of one function. It edits that copy through the editor's public methods, or
 * through private controls and handlers reached by reflection. The test then either disposes the
 * editor without OK, which leaves the model's function object in place, or applies the copy the
 * way the model control does. Assertions read the editor's working copy during editing, and the
 * model's function and Modified flag afterwards.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DexiLibrary;
using DexiWin;
using Xunit;

namespace DexiTests
{
  /// <summary>
  /// The function editors opened as CtrlFormModel.ItemMenuEditFunction_Click opens them (a copy of
  /// the function, SetForm, FormatForm) on a model window of the main form, edited through the
  /// methods their boxes and buttons call, and applied as that handler applies them after OK.
  /// </summary>
  [Collection("WinForms")]
  public class FunctionEditorTests : IDisposable
  {
    private readonly MainForm fMain;
    private readonly FormModel fForm;
    private readonly CtrlFormModel fCtrl;
    private readonly DexiModel fModel;
    /// <summary>
    /// Car is the top attribute with the tabular function; Safety is its sibling with the
    /// discretization.
    /// </summary>
    private readonly DexiAttribute fCar, fSafety;

    // Car [low; med; high] (table on Price, Tech, both [bad; ok; good]);
    // Safety [low; high] (discretization of Crash, continuous).
    public FunctionEditorTests()
    {
      fModel = new DexiModel();
      fCar = fModel.First;
      fCar.Name = "Car";
      fCar.Scale = new DexiDiscreteScale(new[] { "low", "med", "high" });
      Add(fCar, "Price").Scale = new DexiDiscreteScale(new[] { "bad", "ok", "good" });
      Add(fCar, "Tech").Scale = new DexiDiscreteScale(new[] { "bad", "ok", "good" });
      // The table gets three entered rules out of nine; rule indices run with Tech fastest, so
      // (Price, Tech) = (ok, good) is 1 * 3 + 2 = 5.
      var car = new DexiTabularFunction(fCar) { Rounding = -1 };
      Enter(car, 0, 0);  // (bad, bad) low
      Enter(car, 8, 2);  // (good, good) high
      Enter(car, 1, 0);  // (bad, ok) low
      // ReviseFunction fills the rules not entered from the entered ones;
      // DerivedRulesFollowTheEnteredOnes reads such a derived rule.
      car.ReviseFunction(true);
      fCar.Funct = car;
      fSafety = fModel.AddSibling(fCar);
      fSafety.Name = "Safety";
      fSafety.Scale = new DexiDiscreteScale(new[] { "low", "high" });
      Add(fSafety, "Crash").Scale = new DexiContinuousScale();
      var safety = new DexiDiscretizeFunction(fSafety);
      // Starts from a single interval over Crash, as the discretization tests assert before adding
      // bounds; its value is then set to 0, the index of low.
      safety.AdaptIntervalsToInputScale();
      safety.SetIntervalValue(0, new DexiIntSingle(0));
      fSafety.Funct = safety;
      fModel.LinkAttributes();

      fMain = new MainForm();
      fMain.Show();
      fForm = fMain.OpenModel(fModel);
      fCtrl = fForm.ModelControl;
      // Cleared after opening so that a test's Assert.False(fModel.Modified) measures only what
      // the test itself applied.
      fModel.Modified = false;
    }

    public void Dispose()
    {
      fModel.Modified = false;
      fForm.Dispose();
      fMain.Dispose();
    }

    private DexiAttribute Add(DexiAttribute aParent, string aName)
    {
      var a = fModel.AddInputTo(aParent);
      a.Name = aName;
      return a;
    }

    private static void Enter(DexiTabularFunction aFunct, int aRule, int aValue)
    {
      aFunct.set_RuleValue(aRule, new DexiIntSingle(aValue));
      aFunct.set_RuleEntered(aRule, true);
    }

    /// <summary>
    /// Reads a private instance field by name; a misspelt name makes GetField return null and the
    /// call throw NullReferenceException.
    /// </summary>
    private static T Field<T>(object aObj, string aName) =>
      (T)aObj.GetType().GetField(aName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aObj);

    private FormFunctEditTabular OpenTabular()
    {
      var f = new FormFunctEditTabular();
      // The editor gets a copy, so edits stay out of fCar.Funct until ApplyTabular assigns the
      // copy; FormatForm is given the model's own function.
      f.SetForm(fModel, fCar, (DexiTabularFunction)((DexiTabularFunction)fCar.Funct).CopyFunction());
      f.FormatForm(fCar.Funct);
      f.Show();
      return f;
    }

    /// <summary>OK, then what ItemMenuEditFunction_Click does after it.</summary>
    private void ApplyTabular(FormFunctEditTabular f)
    {
      // Captured before fCar.Funct is overwritten, since SaveFormFormat takes both the original
      // and the edited function.
      var original = fCar.Funct;
      Field<Button>(f, "BtnOK").PerformClick();
      // The editor's Funct is read only after OK; Modify and SaveState then mark the model
      // changed, which the OK tests assert through Modified.
      fCar.Funct = f.Funct;
      f.SaveFormFormat(original, f.Funct);
      fModel.Modify(); fCtrl.SaveState();
    }

    private FormFunctEditDiscretize OpenDiscretize()
    {
      var f = new FormFunctEditDiscretize();
      // Same copy pattern as OpenTabular, without a FormatForm step.
      f.SetForm(fModel, fSafety, (DexiDiscretizeFunction)((DexiDiscretizeFunction)fSafety.Funct).CopyFunction());
      f.Show();
      return f;
    }

    private static void Select(FormFunctEditTabular f, params int[] aRules)
    {
      var view = Field<ListView>(f, "ViewRules");
      // Clearing first makes the listed rules the whole selection, since ApplyValueText acts on
      // every selected rule, as rules 2 and 6 both show later.
      view.SelectedIndices.Clear();
      foreach (var r in aRules)
        view.SelectedIndices.Add(r);
    }

    private static string Value(DexiTabularFunction aFunct, int aRule) =>
      new DexiScaleStrings(false, ValueStringType.Text, -1).ValueOnScaleComposite(aFunct.get_RuleValue(aRule), aFunct.Attribute.Scale).AsString;

    [Fact]
    public void RuleValueEnteredIsInTheFunctionOnOkOnly()
    {
      // Kept to check that Cancel leaves this very object in place and that OK replaces it.
      var funct = (DexiTabularFunction)fCar.Funct;
      // Cancel: the model keeps its function as it was.
      using (var f = OpenTabular())
      {
        Select(f, 4);
        Assert.True(f.ApplyValueText("high"));
        Assert.Equal("high", Value(f.Funct, 4));
      }
      // Only the editor's copy got rule 4; the model's object and its entered flag are as before.
      Assert.Same(funct, fCar.Funct);
      Assert.False(funct.get_RuleEntered(4));
      Assert.False(fModel.Modified);

      // OK: chosen, typed as an interval, and a set from the value editor's value.
      using (var f = OpenTabular())
      {
        Select(f, 4);
        Assert.True(f.ApplyValueText("med"));
        Select(f, 2, 6);
        Assert.True(f.ApplyValueText("low:med"));
        // SetRuleValues takes rule indices and a value directly, the way the value editor hands
        // back a set; {0, 2} on Car's scale reads low; high.
        f.SetRuleValues(new[] { 7 }, new DexiIntSet(new[] { 0, 2 }));
        ApplyTabular(f);
      }
      var t = (DexiTabularFunction)fCar.Funct;
      // ApplyTabular put the edited copy in place of the original, hence a different object.
      Assert.NotSame(funct, t);
      Assert.Equal("med", Value(t, 4));
      Assert.Equal("low:med", Value(t, 2));
      Assert.Equal("low:med", Value(t, 6));
      Assert.Equal("low; high", Value(t, 7));
      Assert.True(t.get_RuleEntered(4) && t.get_RuleEntered(2) && t.get_RuleEntered(7));
      Assert.True(fModel.Modified);
    }

    [Fact]
    public void DerivedRulesFollowTheEnteredOnes()
    {
      using (var f = OpenTabular())
      {
        // (ok, good) and (good, ok) dominate (bad, ok) and are dominated by (good, good).
        Assert.False(f.Funct.get_RuleEntered(5));
        // Before any edit, rule 5 lies between (bad, ok) low and (good, good) high, so all three
        // values remain.
        Assert.Equal("low:high", Value(f.Funct, 5));
        Select(f, 4);
        f.ApplyValueText("med");                // (ok, ok) med: (ok, good) is at least med
        Assert.Equal("med:high", Value(f.Funct, 5));
        Select(f, 4);
        f.ApplyValueText("*");                  // cleared: derived again
        Assert.False(f.Funct.get_RuleEntered(4));
        Assert.Equal("low:high", Value(f.Funct, 5));
      }
    }

    [Fact]
    public void WeightsAppliedChangeTheTableAsFormWeightsComputes()
    {
      using (var f = OpenTabular())
      using (var w = new FormWeights())
      {
        // FormWeights works on the editor given to SetForm and its result lands in the editor's
        // function, which is what is compared below.
        w.SetForm(f);
        w.Show();
        Field<RadioButton>(w, "RBtnUp").Checked = true;
        // One entry per input, Price then Tech, so 80 and 20 are their required weights, matching
        // RequiredWeights in the expected table.
        var weights = Field<System.Collections.Generic.List<WeightObject>>(w, "fWeights");
        weights[0].Required = 80;
        weights[1].Required = 20;
        Field<Button>(w, "BtnOK").PerformClick();

        // fCar.Funct is still the unedited original here, because the editor works on a copy; the
        // expected table applies the same weights and Rounding 1 to it, paired with the Up button
        // checked above.
        var expected = (DexiTabularFunction)fCar.Funct.CopyFunction();
        expected.Rounding = 1;
        expected.UseWeights = true;
        expected.RequiredWeights = new double[] { 80, 20 };
        expected.ReviseFunction(true);
        for (int r = 0; r < expected.Count; r++)
          Assert.Equal(Value(expected, r), Value(f.Funct, r));
        Assert.Equal("med", Value(f.Funct, 5)); // (ok, good): 2 * (80 + 40) / 200 = 1.2
        ApplyTabular(f);
      }
      var t = (DexiTabularFunction)fCar.Funct;
      // After applying, the weight settings live in the model's function itself, not only in its
      // rule values.
      Assert.True(t.UseWeights);
      Assert.Equal(new double[] { 80, 20 }, t.RequiredWeights);
    }

    [Fact]
    public void EnforcedSymmetricityMakesTheTableSymmetric()
    {
      using (var f = OpenTabular())
      using (var s = new FormSymmetricity())
      {
        // Arguments 0 and 1 are Price and Tech; rule 1 (bad, ok) is entered but its mirror, rule 3
        // (ok, bad), is not.
        Assert.False(new DexiSymmetricityStatus(f.Funct, 0, 1).Symmetric); // (bad, ok) entered, (ok, bad) not
        s.SetForm(f);
        s.Show();
        Assert.True(Field<Button>(s, "BtnEnforce").Enabled);
        // Enforcing enters the mirror rule with its entered counterpart's value, after which the
        // dialog disables its button and reports symmetry.
        Field<Button>(s, "BtnEnforce").PerformClick();
        Assert.True(new DexiSymmetricityStatus(f.Funct, 0, 1).Symmetric);
        Assert.True(f.Funct.get_RuleEntered(3));
        Assert.Equal("low", Value(f.Funct, 3));
        Assert.False(Field<Button>(s, "BtnEnforce").Enabled);
        Assert.Contains("symmetric", Field<RichTextBox>(s, "StatusBox").Text);
      }
    }

    [Fact]
    public void ChartShowsTheEditedTable()
    {
      using (var f = OpenTabular())
      using (var c = new Form())
      {
        // FormFunctChart's only content.
        var chart = new CtrlFormFunctChart { Dock = DockStyle.Fill };
        c.Controls.Add(chart);
        // The chart is bound to the editor's working copy, so it draws the table as edited, not
        // the model's function.
        chart.SetForm(f.Model, f.Attribute, f.Funct);
        c.Show();
        Assert.Same(f.Funct, chart.Funct);
        // The chart holds a bitmap once the form is shown.
        Assert.NotNull(Field<System.Drawing.Bitmap>(chart, "fBitmap"));
        // Reversing the output axis through its dimension row.
        var rows = Field<Panel>(chart, "PanelDims").Controls.OfType<CtrlDimItem>().ToList();
        // The output's dimension row is the only one with a negative AttIndex, as Single requires.
        var output = rows.Single(r => r.AttIndex < 0);
        // The private click handler is invoked with the output row as sender; it sets both the
        // chart parameter Rev0 and the row's Reversed flag.
        typeof(CtrlFormFunctChart).GetMethod("DimItem_DirectionClick", BindingFlags.NonPublic | BindingFlags.Instance)
          .Invoke(chart, new object[] { output, EventArgs.Empty });
        Assert.True(chart.Parameters.Rev0);
        Assert.True(output.Reversed);
      }
    }

    [Fact]
    public void BoundAddedSplitsAnInterval()
    {
      using (var f = OpenDiscretize())
      {
        Assert.Equal(1, f.Funct.IntervalCount);
        // A bound at 4 with Up splits the single interval in two, the new one starting at 4; a
        // second bound at the same place is refused with false.
        Assert.True(f.AddBound(4, DexiBoundAssociation.Up));
        Assert.False(f.AddBound(4, DexiBoundAssociation.Down)); // on an existing bound
        Assert.Equal(2, f.Funct.IntervalCount);
        Assert.Equal(4, f.Funct.IntervalLowBound[1].Bound);
        Assert.Equal(0, f.Funct.IntervalValue[1].AsInteger); // both parts keep the value
        Assert.Equal(1, f.SelectedBound);
        f.SetIntervalValue(1, new DexiIntSingle(1));
        // Moving bound 1 to 6 with Down puts 6 itself into the lower interval and anything above
        // it into the upper, as IntervalIndex(6) and IntervalIndex(6.5) show.
        Assert.True(f.EditBound(1, 6, DexiBoundAssociation.Down));
        Field<Button>(f, "BtnOK").PerformClick();
        // Applied by hand as ApplyTabular does, without saving a form format.
        fSafety.Funct = f.Funct;
        fModel.Modify(); fCtrl.SaveState();
      }
      var d = (DexiDiscretizeFunction)fSafety.Funct;
      Assert.Equal(2, d.IntervalCount);
      Assert.Equal(0, d.IntervalIndex(6));
      Assert.Equal(1, d.IntervalIndex(6.5));
      Assert.Equal(1, d.IntervalValue[1].AsInteger);
    }

    [Fact]
    public void DiscretizationEditsAreUndoneAndCancelled()
    {
      var funct = fSafety.Funct;
      using (var f = OpenDiscretize())
      {
        // Bounds at 3 and 7 give three intervals, interval 2 then gets value 1, and deleting bound
        // 1 merges back to two; each step is one undo entry.
        f.AddBound(3, DexiBoundAssociation.Down);
        f.AddBound(7, DexiBoundAssociation.Down);
        f.SetIntervalValue(2, new DexiIntSingle(1));
        f.DeleteBound(1);
        Assert.Equal(2, f.Funct.IntervalCount);
        f.Undo();
        Assert.Equal(3, f.Funct.IntervalCount);
        Assert.Equal(3, f.Funct.IntervalLowBound[1].Bound);
        // The second undo reverts the value set on interval 2, so it reads the 0 it got when it
        // was split off.
        f.Undo();
        Assert.Equal(0, f.Funct.IntervalValue[2].AsInteger); // the parts kept the split interval's value
        f.Redo();
        Assert.Equal(1, f.Funct.IntervalValue[2].AsInteger);
        // These three undos take back the value, bound 7 and bound 3, leaving one interval and
        // nothing left to undo.
        f.Undo(); f.Undo(); f.Undo();
        Assert.Equal(1, f.Funct.IntervalCount);
        Assert.False(f.UndoRedo.CanUndo);
        // Left unapplied; disposing without OK must not reach the model.
        f.AddBound(5, DexiBoundAssociation.Up);
        // Cancel: nothing is applied.
      }
      Assert.Same(funct, fSafety.Funct);
      Assert.Equal(1, ((DexiDiscretizeFunction)fSafety.Funct).IntervalCount);
      Assert.False(fModel.Modified);
    }
  }
}
