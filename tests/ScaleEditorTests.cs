/*
 * Each test builds a small car model, opens it in the main form and runs a scale editor through
 * its own methods and private controls. The editor starts from the scale copy CtrlFormModel makes.
 * The test then either repeats what happens after OK or just disposes the editor as a cancel. It
 * then checks how the scale names, the tabular functions of the attribute and its parent, the
 * alternative values and the model's Modified flag have changed. Private fields and methods are
 * reached by reflection through Field and ScaleForEditing. xUnit makes a new instance for each
 * test, so every test starts from the model the constructor builds. Tests in the "WinForms"
 * collection do not run in parallel with one another.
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
  /// The scale editors opened as CtrlFormModel opens them (MakeScaleForEditing, SetForm) on a model
  /// window of the main form, edited through their buttons' methods, and applied as
  /// BtnEditScale_Click applies them after OK.
  /// </summary>
  [Collection("WinForms")]
  public class ScaleEditorTests : IDisposable
  {
    private readonly MainForm fMain;
    private readonly FormModel fForm;
    private readonly CtrlFormModel fCtrl;
    private readonly DexiModel fModel;
    private readonly DexiAttribute fCar, fPrice, fTech, fCost;

    // Car (table on Price, Tech) -> Price [bad; good], Tech [bad; ok; good] (table on Engine) -> Engine [weak; strong];
    // Extra -> Cost (continuous); one alternative with Tech = good.
    public ScaleEditorTests()
    {
      fModel = new DexiModel();
      fCar = fModel.First;
      fCar.Name = "Car";
      fCar.Scale = new DexiDiscreteScale(new[] { "low", "high" });
      fPrice = Add(fCar, "Price", "bad", "good");
      fTech = Add(fCar, "Tech", "bad", "ok", "good");
      var engine = Add(fTech, "Engine", "weak", "strong");
      // Tech's table over Engine has two rules: weak (rule 0) gives bad (0) and strong (rule 1)
      // gives good (2), so no rule gives ok.
      var tech = new DexiTabularFunction(fTech);
      tech.set_RuleValue(0, new DexiIntSingle(0));
      tech.set_RuleValue(1, new DexiIntSingle(2));
      fTech.Funct = tech;
      var car = new DexiTabularFunction(fCar);
      // Price (2 values) by Tech (3 values) gives 6 rules, the count the cancel test checks. Rule
      // 5 is the last one, (good, good).
      for (int r = 0; r < car.Count; r++) // rules (Price, Tech): high only for (good, good)
        car.set_RuleValue(r, new DexiIntSingle(r == 5 ? 1 : 0));
      fCar.Funct = car;
      var extra = fModel.AddSibling(fCar);
      extra.Name = "Extra";
      fCost = fModel.AddInputTo(extra);
      fCost.Name = "Cost";
      fCost.Scale = new DexiContinuousScale();
      fModel.LinkAttributes();
      fModel.AddAlternative("A");
      // Alternative A has Tech = good (2), so the tests can see where that value goes when values
      // are inserted, deleted or moved.
      fTech.set_AltValue(0, new DexiIntSingle(2));

      fMain = new MainForm();
      fMain.Show();
      fForm = fMain.OpenModel(fModel);
      fCtrl = fForm.ModelControl;
      // Cleared after the forms are opened, so that only ApplyDiscrete's Modify can set the flag
      // that the add and cancel tests check.
      fModel.Modified = false;
    }

    public void Dispose()
    {
      // Cleared again so the model counts as unmodified when its window and the main form are
      // disposed.
      fModel.Modified = false;
      fForm.Dispose();
      fMain.Dispose();
    }

    private DexiAttribute Add(DexiAttribute aParent, string aName, params string[] aValues)
    {
      var a = fModel.AddInputTo(aParent);
      a.Name = aName;
      a.Scale = new DexiDiscreteScale(aValues);
      return a;
    }

    /// <summary>
    /// Reads a private instance field by name and casts it to T. A wrong name gives a null
    /// FieldInfo, and the call then throws.
    /// </summary>
    private static T Field<T>(object aObj, string aName) =>
      (T)aObj.GetType().GetField(aName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aObj);

    /// <summary>The scale copy CtrlFormModel gives the editor of aAtt.</summary>
    private DexiScale ScaleForEditing(DexiAttribute aAtt)
    {
      // Selecting the attribute in the model tree and raising SelectionChanged puts the control in
      // the state a user's selection would. Only then is the non-public MakeScaleForEditing
      // invoked on the attribute.
      var tree = Field<BrightIdeasSoftware.TreeListView>(fCtrl, "TreeViewModel");
      tree.Focus();
      tree.SelectObject(aAtt);
      fCtrl.SelectionChanged();
      return (DexiScale)typeof(CtrlFormModel).GetMethod("MakeScaleForEditing", BindingFlags.NonPublic | BindingFlags.Instance)
        .Invoke(fCtrl, new object[] { aAtt });
    }

    private FormScaleEditDiscrete OpenDiscrete(DexiAttribute aAtt)
    {
      var f = new FormScaleEditDiscrete();
      // The as cast passes null when the copy is not discrete, so this helper suits only
      // attributes with discrete scales.
      f.SetForm(fModel, aAtt, ScaleForEditing(aAtt) as DexiDiscreteScale);
      f.Show();
      return f;
    }

    /// <summary>OK, then what BtnEditScale_Click does after it.</summary>
    private void ApplyDiscrete(FormScaleEditDiscrete f, DexiAttribute aAtt)
    {
      Field<Button>(f, "BtnOK").PerformClick();
      // A null ParentFunct or Funct leaves that function as it is. The parent's function is
      // replaced first, then the attribute's own function, then its scale. Linking, Modify and
      // SaveState follow the new state.
      if (f.ParentFunct != null)
        aAtt.Parent.Funct = f.ParentFunct;
      if (f.Funct != null)
        aAtt.Funct = f.Funct;
      aAtt.Scale = f.Scale;
      fModel.LinkAttributes(); fModel.Modify(); fCtrl.SaveState();
    }

    /// <summary>
    /// Gives the value index of the rule for the given input value indices, or -1 when that rule is
    /// undefined. For example, Rule(fCar, 1, 2) reads Car's rule for Price good and Tech good.
    /// </summary>
    private static int Rule(DexiAttribute aAtt, params int[] aArgs)
    {
      var t = (DexiTabularFunction)aAtt.Funct;
      var v = t.get_RuleValue(t.IndexOfRule(aArgs));
      return DexiValue.ValueIsUndefined(v) ? -1 : v.AsInteger;
    }

    [Fact]
    public void AddedValueAppearsInTheFunctionsAndValues()
    {
      using (var f = OpenDiscrete(fTech))
      {
        // With good (index 2) selected, the new value goes in at index 2 and good moves to 3, as
        // the name list below shows.
        f.SelectedIndex = 2; // good
        f.AddValue(true);
        ApplyDiscrete(f, fTech);
      }
      Assert.Equal(new[] { "bad", "ok", "value4", "good" }, ((DexiDiscreteScale)fTech.Scale).NameList());
      // Tech's own table gives good as 3 now; the parent's table has a column more, with the new
      // value's rules undefined and the others where their values went.
      Assert.Equal(3, Rule(fTech, 1));
      // Car's table grows from 2 × 3 to 2 × 4 rules. (good, good) moves from Tech index 2 to 3 and
      // keeps high. (good, ok) keeps 0. The new column at Tech index 2 is undefined.
      Assert.Equal(8, ((DexiTabularFunction)fCar.Funct).Count);
      Assert.Equal(1, Rule(fCar, 1, 3));
      Assert.Equal(0, Rule(fCar, 1, 1));
      Assert.Equal(-1, Rule(fCar, 1, 2));
      // The alternative's good moves from 2 to 3 along with the value.
      Assert.Equal(3, fTech.get_AltValue(0).AsInteger);
      Assert.True(fModel.Modified);
    }

    [Fact]
    public void DeleteDuplicateAndMoveAreCarriedIntoTheFunctionsAndValues()
    {
      using (var f = OpenDiscrete(fTech))
      {
        f.SelectedIndex = 0;
        f.DeleteValue();           // ok; good
        f.SelectedIndex = 1;
        f.DuplicateValue();        // ok; good; good
        f.MoveValue(-1);           // ok; good (copy); good
        f.SelectedIndex = 2;
        f.MoveValue(1);            // ignored: the last value
        f.SelectedIndex = 0;
        f.MoveValue(1);            // good (copy); ok; good
        ApplyDiscrete(f, fTech);
      }
      Assert.Equal(new[] { "good", "ok", "good" }, ((DexiDiscreteScale)fTech.Scale).NameList());
      // The original good ends at index 2, so strong still gives 2 and the alternative keeps 2.
      // The copy at index 0 carries copies of good's rules in Car's table, so Price good gives
      // high under both Tech 0 and Tech 2. Bad, deleted, no longer appears.
      Assert.Equal(2, Rule(fTech, 1));
      Assert.Equal(1, Rule(fCar, 1, 2));
      Assert.Equal(1, Rule(fCar, 1, 0));
      Assert.Equal(0, Rule(fCar, 0, 1));
      Assert.Equal(2, fTech.get_AltValue(0).AsInteger);
    }

    [Fact]
    public void GroupsAndOrderAreKept()
    {
      using (var f = OpenDiscrete(fPrice))
      {
        // Price becomes bad for index 0 and good for index 1. The second editor opens on that
        // applied scale and only drops its order.
        f.SelectedIndex = 1;
        f.SetCategory(DexiScale.GoodCategory);
        f.SelectedIndex = 0;
        f.SetCategory(DexiScale.BadCategory);
        ApplyDiscrete(f, fPrice);
      }
      Assert.Equal(DexiScale.BadCategory, fPrice.Scale.Category(0));
      Assert.Equal(DexiScale.GoodCategory, fPrice.Scale.Category(1));

      using (var f = OpenDiscrete(fPrice))
      {
        f.SetOrder(DexiOrder.None);
        ApplyDiscrete(f, fPrice);
      }
      Assert.Equal(DexiOrder.None, fPrice.Scale.Order);
    }

    [Fact]
    public void CancelLeavesTheModelAsItWas()
    {
      var scale = fTech.Scale;
      var techFunct = fTech.Funct;
      var carFunct = fCar.Funct;
      // Disposing the editor without calling ApplyDiscrete stands for Cancel. Assert.Same then
      // checks that the attribute still holds the very same scale and function objects, so every
      // edit touched only the copy from MakeScaleForEditing.
      using (var f = OpenDiscrete(fTech))
      {
        f.SelectedIndex = 0;
        f.AddValue(false);
        f.DeleteValue();
        f.SetCategory(DexiScale.BadCategory);
        // Cancel: nothing is applied.
      }
      Assert.Same(scale, fTech.Scale);
      Assert.Equal(new[] { "bad", "ok", "good" }, ((DexiDiscreteScale)fTech.Scale).NameList());
      Assert.False(fTech.Scale.HasBad);
      Assert.Same(techFunct, fTech.Funct);
      Assert.Same(carFunct, fCar.Funct);
      Assert.Equal(6, ((DexiTabularFunction)fCar.Funct).Count);
      Assert.Equal(2, Rule(fTech, 1));
      Assert.Equal(2, fTech.get_AltValue(0).AsInteger);
      Assert.False(fModel.Modified);
    }

    [Fact]
    public void ContinuousThresholdsAreKept()
    {
      using (var f = new FormScaleEditContinuous())
      {
        // Cost's parent Extra has no function, so applying this editor only replaces the scale.
        f.SetForm(fCost, ScaleForEditing(fCost) as DexiContinuousScale);
        f.Show();
        Field<ComboBox>(f, "CmbOrder").SelectedIndex = (int)DexiOrder.Descending;
        Field<TextBox>(f, "TextBad").Text = "20";
        // Typed as "5,5" and read back as 5.5 below. On a descending scale, bad 20 above good 5.5
        // is accepted.
        Field<TextBox>(f, "TextGood").Text = "5,5";
        Field<NumericUpDown>(f, "EditDecimals").Value = 1;
        Field<TextBox>(f, "TextUnit").Text = "EUR";
        Assert.True(Field<Button>(f, "BtnOK").Enabled);
        fCost.Scale = f.Scale;
      }
      var s = fCost.Scale;
      Assert.Equal(DexiOrder.Descending, s.Order);
      Assert.Equal(20, s.Bad);
      Assert.Equal(5.5, s.Good);
      Assert.Equal(1, s.FltDecimals);
      Assert.Equal("EUR", s.ScaleUnit);

      // Bad better than good, or not a number: OK stays disabled.
      using (var f = new FormScaleEditContinuous())
      {
        // This editor opens on the scale just applied: descending with good 5.5. Bad 1 would then
        // be better than good.
        f.SetForm(fCost, ScaleForEditing(fCost) as DexiContinuousScale);
        f.Show();
        Field<TextBox>(f, "TextBad").Text = "1";
        Assert.False(Field<Button>(f, "BtnOK").Enabled);
        Field<TextBox>(f, "TextBad").Text = "x";
        Assert.False(Field<Button>(f, "BtnOK").Enabled);
      }
    }

    [Fact]
    public void CreateOffersDiscreteFirst()
    {
      using (var f = new FormScaleCreate())
      {
        // Opening on Cost, which is continuous, still starts with Discrete chosen.
        f.SetForm(fCost);
        Assert.True(f.Discrete);
        Field<RadioButton>(f, "RBtnContinuous").Checked = true;
        Assert.False(f.Discrete);
      }
    }

    [Fact]
    public void SelectShowsPredefinedScalesWithTheirStatus()
    {
      using (var f = new FormScaleSelect())
      {
        f.SetForm(fPrice, fModel.GetScalesFor(fPrice), fModel.DefaultScale);
        f.Show();
        Field<CheckBox>(f, "ChkPredefined").Checked = true;
        // fScales is the form's private list of offered scales, and ScaleNameStatus is its private
        // label maker; both are reached by reflection.
        var scales = Field<DexiScaleList>(f, "fScales");
        var status = typeof(FormScaleSelect).GetMethod("ScaleNameStatus", BindingFlags.NonPublic | BindingFlags.Instance);
        Assert.Contains("current", (string)status.Invoke(f, new object[] { fPrice.Scale }));
        // Only scales that Price can take under Car's table: two values.
        Assert.All(scales, s => Assert.Equal(2, s.Count));
        var noYes = scales.First(s => ((DexiDiscreteScale)s)[0] == "no");
        Assert.Contains("predefined", (string)status.Invoke(f, new object[] { noYes }));
        // DoEvents lets the list view's selection handling run before SelectedScale is read.
        Field<BrightIdeasSoftware.ObjectListView>(f, "ViewScales").SelectedIndex = scales.IndexOf(noYes);
        Application.DoEvents();
        Assert.Same(noYes, f.SelectedScale);
      }
    }

    [Fact]
    public void EditingAScaleThatAffectsFunctionsWarnsFirst()
    {
      // BtnEditScale_Click asks before editing when EditScaleAffects names functions.
      var fd = fModel.EditScaleAffects(fTech);
      // Tech has its own table and feeds Car's, so both are named. Price feeds only Car's table.
      // Cost is under Extra, which has no function, so the result is null rather than an empty
      // list.
      Assert.Equal(new[] { "Tech", "Car" }, fd.Select(s => s.Str));
      Assert.Equal(new[] { "Car" }, fModel.EditScaleAffects(fPrice).Select(s => s.Str));
      Assert.Null(fModel.EditScaleAffects(fCost));
    }
  }
}
