/*
 * Edits a tabular decision function with one list row per rule. Rows are rule indices as ints:
 * input columns read Funct[arg, rule], while the Entered and value columns read and write the
 * rule's entered flag and value. Every edit goes through SetRuleValues or SetRuleEntered into
 * FunctionValueChanged, which recomputes the derived rules, refreshes the list, the Value box and
 * the buttons. ToolButton, ValueText, ValueChoices and ParseValue are also used by the
 * discretization editor; window size and column widths are kept per function object in a weak
 * table.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DexiLibrary;
using DexiUtils;
using Res = DEXiWin.Properties.Resources;

namespace DexiWin {
  /// <summary>
  /// The decision-table editor. It edits a copy of the attribute's function (CtrlFormModel applies
  /// it on OK): one row per rule, the input values and the output value. A value is chosen from
  /// the Value box (for all selected rules), typed into the value cell, or edited as a set or
  /// distribution with FormValueEditor. Entered rules are drawn in the scale's colours and marked
  /// in the Entered column; the others are derived (ReviseFunction) and drawn grey. FormWeights,
  /// FormSymmetricity and FormFunctChart work on the same copy and call FunctionValueChanged.
  /// </summary>
  public class FormFunctEditTabular : Form {
    /// <summary>
    /// Shared formatter used by ValueText and the cell renderers.
    /// </summary>
    private static readonly DexiScaleStrings fStrings = new DexiScaleStrings(false, ValueStringType.Text, -1);
    /// <summary>Display format (window size, column widths) kept per function.</summary>
    private static readonly ConditionalWeakTable<DexiFunction, int[]> fFormats = new ConditionalWeakTable<DexiFunction, int[]>();

    private readonly string fFormText = "Decision table: {0}";
    private ToolStrip ToolMain;
    private ToolStripButton BtnEditValue, BtnClearValue, BtnWeights, BtnSymmetricity, BtnChart;
    private ToolStripComboBox ComboValue;
    private ObjectListView ViewRules;
    private OLVColumn ColRule, ColEntered, ColValue;
    private Label LblStatus;
    private Button BtnOK, BtnCancel;
    /// <summary>
    /// Above zero while code sets ComboValue, so its selection handler does not treat that as a
    /// user choice.
    /// </summary>
    private int fUpdateLevel;

    public FormFunctEditTabular() {
      Text = "Decision table";
      ClientSize = new Size(640, 480);
      MinimumSize = new Size(400, 250);
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      ToolMain = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
      BtnEditValue = ToolButton(Res.ImgRuleEdit, "Edit the value of the selected rule as a set or distribution", BtnEditValue_Click);
      BtnClearValue = ToolButton(Res.ImgRuleDelete, "Clear the entered values of the selected rules (they become derived)", BtnClearValue_Click);
      BtnWeights = ToolButton(Res.ImgWeights, "Weights", BtnWeights_Click);
      BtnSymmetricity = ToolButton(Res.ImgSymmetricity, "Symmetricity", BtnSymmetricity_Click);
      BtnChart = ToolButton(Res.ImgFunction3D, "3D chart of the function", BtnChart_Click);
      ComboValue = new ToolStripComboBox { AutoSize = false, Width = 200, ToolTipText = "Value of the selected rules: choose or type, then Enter" };
      // A list choice applies at once to all selected rules; typed text applies on Enter.
      ComboValue.SelectedIndexChanged += (s, e) => { if (fUpdateLevel == 0 && ComboValue.SelectedIndex >= 0) ApplyValueText(ComboValue.Text); };
      ComboValue.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { ApplyValueText(ComboValue.Text); e.Handled = e.SuppressKeyPress = true; } };
      ToolMain.Items.AddRange(new ToolStripItem[] { new ToolStripLabel("Value:"), ComboValue, BtnEditValue, BtnClearValue,
        new ToolStripSeparator(), BtnWeights, BtnSymmetricity, BtnChart });
      ViewRules = new ObjectListView {
        Dock = DockStyle.Fill, FullRowSelect = true, HideSelection = false, MultiSelect = true,
        CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick, UseCellFormatEvents = true,
        SelectedBackColor = AppSettings.SelectedColor
      };
      ViewRules.SelectedForeColor = ViewRules.ForeColor;
      ViewRules.SelectionChanged += (s, e) => SelectionChanged();
      ViewRules.CellEditValidating += (s, e) => e.Cancel = !ParseValue(Convert.ToString(e.NewValue), Attribute.Scale, out _);
      // Value cells of derived rules also get a light grey background, besides the grey text from
      // their renderer.
      ViewRules.FormatCell += (s, e) => {
        if (e.Column == ColValue && !Funct.get_RuleEntered(RuleOf(e.Model)))
          e.SubItem.BackColor = Color.FromArgb(240, 240, 240);
      };
      var lPanel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
      BtnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Top | AnchorStyles.Right, Size = new Size(75, 23) };
      BtnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right, Size = new Size(75, 23) };
      BtnOK.Location = new Point(lPanel.Width - 170, 9);
      BtnCancel.Location = new Point(lPanel.Width - 88, 9);
      LblStatus = new Label { Location = new Point(8, 13), AutoSize = true };
      lPanel.Controls.AddRange(new Control[] { LblStatus, BtnOK, BtnCancel });
      Controls.Add(ViewRules);
      Controls.Add(ToolMain);
      Controls.Add(lPanel);
      CancelButton = BtnCancel;
      Shown += (s, e) => ViewRules.Focus();
    }

    internal static ToolStripButton ToolButton(Image aImage, string aText, EventHandler aClick) {
      // Without an image the button shows its text instead.
      var lResult = new ToolStripButton(aText, aImage, aClick) { DisplayStyle = aImage == null ? ToolStripItemDisplayStyle.Text : ToolStripItemDisplayStyle.Image };
      return lResult;
    }

    public DexiModel Model { get; private set; }
    public DexiAttribute Attribute { get; private set; }
    public DexiTabularFunction Funct { get; private set; }

    /// <summary>Selected rules, in rule order.</summary>
    public int[] SelectedRules => ViewRules.SelectedIndices.Cast<int>().OrderBy(i => i).ToArray();

    private static int RuleOf(object aRow) => (int)aRow;

    public void SetForm(DexiModel aModel, DexiAttribute aAttribute, DexiTabularFunction aFunct) {
      Font = AppData.CurrentAppFont;
      Model = aModel;
      Attribute = aAttribute;
      Funct = aFunct;
      Text = string.Format(fFormText, aAttribute.Name);
      var lSettings = aModel?.Settings;
      // Rules are shown 1-based.
      ColRule = new OLVColumn { Text = "Rule", Width = 50, IsEditable = false, AspectGetter = r => RuleOf(r) + 1 };
      var lCols = new List<OLVColumn> { ColRule };
      for (int k = 0; k < Funct.ArgCount; k++) {
        // A copy per iteration: the lambdas below would otherwise all see the loop variable's
        // final value, ArgCount.
        int lArg = k;
        lCols.Add(new OLVColumn {
          Text = aAttribute[k].Name, Width = 100, IsEditable = false,
          AspectGetter = r => ValueText(new DexiIntSingle(Funct[lArg, RuleOf(r)]), Attribute[lArg].Scale),
          Renderer = new FunctCellRenderer { Settings = lSettings, Getter = r => fStrings.ValueOnScaleComposite(Funct[lArg, RuleOf(r)], Attribute[lArg].Scale) }
        });
      }
      // Ticking goes through SetRuleEntered, which may refuse the mark.
      ColEntered = new OLVColumn { Text = "Entered", Width = 55, IsEditable = false, CheckBoxes = true,
        AspectGetter = r => Funct.get_RuleEntered(RuleOf(r)), AspectPutter = (r, v) => SetRuleEntered(RuleOf(r), (bool)v) };
      ColValue = new OLVColumn { Text = aAttribute.Name, Width = 150, FillsFreeSpace = true, MinimumWidth = 80,
        AspectGetter = r => ValueText(Funct.get_RuleValue(RuleOf(r)), Attribute.Scale),
        AspectPutter = (r, v) => { if (ParseValue(Convert.ToString(v), Attribute.Scale, out var lVal)) SetRuleValues(new[] { RuleOf(r) }, lVal); },
        Renderer = new FunctCellRenderer { Settings = lSettings, Derived = r => !Funct.get_RuleEntered(RuleOf(r)),
          Getter = r => fStrings.ValueOnScaleComposite(Funct.get_RuleValue(RuleOf(r)), Attribute.Scale) } };
      lCols.Add(ColEntered);
      lCols.Add(ColValue);
      ViewRules.AllColumns.Clear();
      ViewRules.AllColumns.AddRange(lCols);
      ViewRules.RebuildColumns();
      // One row per rule, 0 .. Count − 1.
      ViewRules.SetObjects(Enumerable.Range(0, Funct.Count).Cast<object>().ToList());
      fUpdateLevel++;
      try {
        ComboValue.Items.Clear();
        ComboValue.Items.AddRange(ValueChoices(aAttribute.Scale).ToArray());
      }
      finally {
        fUpdateLevel--;
      }
      if (Funct.Count > 0)
        ViewRules.SelectedIndex = 0;
      UpdateForm();
    }

    /// <summary>Restores the window size and column widths last saved for aFunct.</summary>
    public void FormatForm(DexiFunction aFunct) {
      // The saved array is width, height and one width per column, so it must have Columns.Count +
      // 2 entries: three inputs give six columns and eight numbers; any other length is ignored.
      if (aFunct == null || !fFormats.TryGetValue(aFunct, out var lFormat) || lFormat.Length != ViewRules.Columns.Count + 2)
        return;
      Size = new Size(lFormat[0], lFormat[1]);
      for (int i = 0; i < ViewRules.Columns.Count; i++)
        ViewRules.Columns[i].Width = lFormat[i + 2];
    }

    /// <summary>Keeps the window size and column widths with the edited function (and the original).</summary>
    public void SaveFormFormat(DexiFunction aOriginal, DexiTabularFunction aFunct) {
      // Same layout as FormatForm reads: width, height, then the column widths in display order.
      var lFormat = new[] { Width, Height }.Concat(ViewRules.Columns.Cast<ColumnHeader>().Select(c => c.Width)).ToArray();
      foreach (var f in new DexiFunction[] { aOriginal, aFunct }.Where(f => f != null)) {
        // Remove comes first because ConditionalWeakTable.Add throws on a key already present;
        // storing under both functions lets either one restore the format.
        fFormats.Remove(f);
        fFormats.Add(f, lFormat);
      }
    }

    /// <summary>
    /// Called after the rule values of Funct changed (here, or by FormWeights and
    /// FormSymmetricity): with aRevise, the derived rules are recomputed; the view follows.
    /// </summary>
    public void FunctionValueChanged(bool aRevise) {
      // With aRevise false the rule values are taken as they stand and only the view is refreshed.
      if (aRevise)
        Funct.ReviseFunction(true);
      ViewRules.Refresh();
      SelectionChanged();
    }

    /// <summary>Sets the rules to aValue as entered; a null value makes them derived.</summary>
    public void SetRuleValues(int[] aRules, DexiValue aValue) {
      foreach (var r in aRules) {
        // A null value leaves the stored value in place but clears the entered flag, so the
        // revision recomputes the rule as derived.
        if (aValue != null)
          Funct.set_RuleValue(r, aValue);
        Funct.set_RuleEntered(r, aValue != null);
      }
      FunctionValueChanged(true);
    }

    public void SetRuleEntered(int aRule, bool aEntered) {
      // A rule can be marked entered only when DexiValue.ValueIsDefined accepts its current value;
      // otherwise ticking leaves it derived.
      Funct.set_RuleEntered(aRule, aEntered && DexiValue.ValueIsDefined(Funct.get_RuleValue(aRule)));
      FunctionValueChanged(true);
    }

    /// <summary>Parses aText (a value name, "a:b", "a; b", "a/0.3; b/0.7", "*") and sets the selected rules.</summary>
    public bool ApplyValueText(string aText) {
      // Empty text or "*" parses to null, so the selected rules become derived.
      if (!ParseValue(aText, Attribute.Scale, out var lValue)) {
        MessageBox.Show(string.Format("\"{0}\" is not a value of {1}.", aText, Attribute.Name), "Value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      SetRuleValues(SelectedRules, lValue);
      return true;
    }

    protected void UpdateForm() {
      var lSel = SelectedRules;
      // Value box and Clear need a selection; the value editor works on exactly one rule.
      AppUtils.Enable(lSel.Length > 0, ComboValue, BtnClearValue);
      BtnEditValue.Enabled = lSel.Length == 1;
      BtnWeights.Enabled = Funct.CanUseWeights();
      BtnSymmetricity.Enabled = BtnChart.Enabled = Funct.ArgCount >= 2;
      // Status: the function's status text, the count of entered rules and the defined share as a
      // percentage with two decimals.
      LblStatus.Text = string.Format("{0}: {1} rules entered, {2}% defined", Funct.FunctStatus, Funct.ItemRatio, Utils.FltToStr(100 * Funct.Defined, 2));
    }

    protected void SelectionChanged() {
      var lSel = SelectedRules;
      fUpdateLevel++;
      try {
        // With several rules selected the box shows the value of the lowest one.
        ComboValue.Text = lSel.Length == 0 ? "" : ValueText(Funct.get_RuleValue(lSel[0]), Attribute.Scale);
      }
      finally {
        fUpdateLevel--;
      }
      UpdateForm();
    }

    private void BtnEditValue_Click(object sender, EventArgs e) {
      var lSel = SelectedRules;
      if (lSel.Length != 1)
        return;
      using (var f = new FormValueEditor()) {
        f.SetForm(Attribute, "rule " + (lSel[0] + 1), Funct.get_RuleValue(lSel[0]));
        // An undefined result from the editor makes the rule derived instead of entered.
        if (f.ShowDialog(this) == DialogResult.OK)
          SetRuleValues(lSel, DexiValue.ValueIsDefined(f.Value) ? f.Value : null);
      }
    }

    private void BtnClearValue_Click(object sender, EventArgs e) => SetRuleValues(SelectedRules, null);

    private void BtnWeights_Click(object sender, EventArgs e) {
      using (var f = new FormWeights()) {
        // FormWeights gets this form and so works on the same copy of the function.
        f.SetForm(this);
        f.ShowDialog(this);
      }
    }

    private void BtnSymmetricity_Click(object sender, EventArgs e) {
      using (var f = new FormSymmetricity()) {
        f.SetForm(this);
        f.ShowDialog(this);
      }
    }

    private void BtnChart_Click(object sender, EventArgs e) {
      using (var f = new FormFunctChart()) {
        f.SetForm(Model, Attribute, Funct);
        f.ShowDialog(this);
      }
    }

    // Value texts, shared with FormFunctEditDiscretize.

    internal static string ValueText(DexiValue aValue, DexiScale aScale) =>
      aValue == null ? "*" : fStrings.ValueOnScaleComposite(aValue, aScale).AsString;

    /// <summary>"*", the single values and, on an ordered scale, the intervals.</summary>
    internal static List<string> ValueChoices(DexiScale aScale) {
      // "*" first, then each single value, then on an ordered scale every interval low < high: an
      // ordered three-value scale gives 1 + 3 + 3 = 7 entries, the intervals being 0–1, 0–2 and
      // 1–2.
      var lResult = new List<string> { "*" };
      var n = aScale?.Count ?? 0;
      for (int i = 0; i < n; i++)
        lResult.Add(ValueText(new DexiIntSingle(i), aScale));
      if (aScale != null && aScale.IsOrdered)
        for (int lLow = 0; lLow < n; lLow++)
          for (int lHigh = lLow + 1; lHigh < n; lHigh++)
            lResult.Add(ValueText(new DexiIntInterval(lLow, lHigh), aScale));
      return lResult;
    }

    /// <summary>
    /// Reads what ValueText writes: "" or "*" give null (no value); value names, "a:b", "a; c",
    /// "a/0.3; b/0.7". False when a part names no value of aScale.
    /// </summary>
    internal static bool ParseValue(string aText, DexiScale aScale, out DexiValue aValue) {
      aValue = null;
      // Tried in order: a whole value name, then a single interval with ":" and no ";", then a
      // ";"-separated set or distribution.
      aText = (aText ?? "").Trim();
      if (aText == "" || aText == "*")
        return true;
      int Index(string s) => aScale?.IndexOfValue(s.Trim()) ?? -1;
      if (Index(aText) >= 0) {
        aValue = new DexiIntSingle(Index(aText));
        return true;
      }
      // Both ends must name values with high ≥ low; on a scale low, medium, high, "low:high" gives
      // DexiIntInterval(0, 2) and "medium:medium" a single value.
      if (aText.Contains(":") && !aText.Contains(";")) {
        int lLow = Index(Utils.LeftOf(aText, ":")), lHigh = Index(Utils.RightOf(aText, ":"));
        if (lLow < 0 || lHigh < lLow)
          return false;
        aValue = lLow == lHigh ? new DexiIntSingle(lLow) : new DexiIntInterval(lLow, lHigh);
        return true;
      }
      // Each part is "name" or "name/number", membership 1 by default; a repeated name overwrites
      // its earlier membership, and a "/" in any part makes the whole a distribution.
      var lMems = new double[aScale?.Count ?? 0];
      var lDistr = false;
      foreach (var lPart in aText.Split(';').Select(p => p.Trim()).Where(p => p != "")) {
        var lIdx = Index(Utils.LeftOf(lPart, "/"));
        // A membership text that is not a number makes the whole parse fail.
        var lMem = lPart.Contains("/") ? AppUtils.EditedFloatNumber(Utils.RightOf(lPart, "/")) : 1.0;
        if (lIdx < 0 || lMem == null)
          return false;
        lMems[lIdx] = lMem.Value;
        lDistr |= lPart.Contains("/");
      }
      var lSet = Enumerable.Range(0, lMems.Length).Where(i => lMems[i] != 0).ToArray();
      // "a/0; b/0" leaves no value with non-zero membership and is rejected; "a; c" gives the set
      // {0, 2}.
      if (lSet.Length == 0)
        return false;
      aValue = lDistr ? new DexiDistribution(0, lMems) : lSet.Length == 1 ? new DexiIntSingle(lSet[0]) : (DexiValue)new DexiIntSet(lSet);
      return true;
    }
  }

  /// <summary>
  /// A cell of a function editor: the composite string Getter gives, in the colours of the model
  /// settings, or plain grey when Derived says the row's value was not entered.
  /// </summary>
  internal class FunctCellRenderer : BaseRenderer {
    public DexiSettings Settings { get; set; }
    public Func<object, CompositeString> Getter { get; set; }
    public Func<object, bool> Derived { get; set; }

    /// <summary>
    /// Without a Derived function every cell is drawn in the settings' colours; a derived row is
    /// drawn as plain grey text inset by 2 pixels, on one line, ending with an ellipsis when too
    /// long.
    /// </summary>
    public override void Render(Graphics g, Rectangle r) {
      var lStr = Getter(RowObject);
      if (Derived != null && Derived(RowObject))
        TextRenderer.DrawText(g, lStr.AsString, Font, new Rectangle(r.X + 2, r.Y, r.Width - 2, r.Height), SystemColors.GrayText,
          TextFormatFlags.NoPadding | TextFormatFlags.SingleLine | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.EndEllipsis);
      else
        CompositeModelScaleRenderer.DrawComposite(this, Settings, g, r, lStr);
    }
  }
}
