/*
 * A dialog that edits a continuous scale live. SetForm loads the order, thresholds, decimals and
 * unit into the controls. Each control change then runs ReadForm, which writes every field back
 * into the same scale object, recolours the threshold boxes and sets whether OK is enabled.
 * Afterwards the caller reads Scale.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DexiLibrary;
using DexiUtils;

namespace DexiWin
{
  /// <summary>
  /// Editor of a continuous scale (a copy, which CtrlFormModel sets to the attribute on OK):
  /// order, bad and good thresholds (empty: none), decimals and unit.
  /// </summary>
  public class FormScaleEditContinuous : Form
  {
    private Label LblOrder, LblBad, LblGood, LblDecimals, LblUnit, LblHint;
    private ComboBox CmbOrder;
    private TextBox TextBad, TextGood, TextUnit;
    private NumericUpDown EditDecimals;
    private Button BtnOK, BtnCancel;

    private string fFormText;
    private DexiAttribute fAttribute;
    private DexiContinuousScale fScale;
    /// <summary>
    /// Above zero while SetForm fills the controls, so Edit_Changed ignores the events this raises
    /// and ReadForm runs once at the end.
    /// </summary>
    private int fUpdateLevel;

    public FormScaleEditContinuous()
    {
      InitializeComponent();
      fFormText = Text;
    }

    private Label NewLabel(string aText, int aTop)
    {
      var l = new Label { AutoSize = true, Location = new Point(12, aTop + 3), Text = aText };
      Controls.Add(l);
      return l;
    }

    private T NewEdit<T>(T aCtrl, int aTop, int aWidth, int aTab) where T : Control
    {
      aCtrl.Location = new Point(120, aTop);
      aCtrl.Size = new Size(aWidth, 20);
      aCtrl.TabIndex = aTab;
      Controls.Add(aCtrl);
      return aCtrl;
    }

    private void InitializeComponent()
    {
      SuspendLayout();
      LblOrder = NewLabel("&Order", 12);
      CmbOrder = NewEdit(new ComboBox { DropDownStyle = ComboBoxStyle.DropDownList, Name = "CmbOrder" }, 12, 120, 0);
      CmbOrder.Items.AddRange(new object[] { "none", "ascending", "descending" }); // as DexiOrder
      LblBad = NewLabel("&Bad threshold", 40);
      TextBad = NewEdit(new TextBox { Name = "TextBad" }, 40, 120, 1);
      LblGood = NewLabel("&Good threshold", 66);
      TextGood = NewEdit(new TextBox { Name = "TextGood" }, 66, 120, 2);
      LblHint = new Label { AutoSize = true, Location = new Point(248, 55), Text = "(empty: none)" };
      Controls.Add(LblHint);
      LblDecimals = NewLabel("&Decimals", 96);
      EditDecimals = NewEdit(new NumericUpDown { Minimum = -1, Maximum = 15, Name = "EditDecimals" }, 96, 60, 3);
      LblUnit = NewLabel("&Unit", 122);
      TextUnit = NewEdit(new TextBox { Name = "TextUnit" }, 122, 120, 4);
      BtnOK = new Button { DialogResult = DialogResult.OK, Location = new Point(12, 160), Name = "BtnOK", Size = new Size(75, 23), TabIndex = 5, Text = "&OK" };
      BtnCancel = new Button { DialogResult = DialogResult.Cancel, Location = new Point(94, 160), Name = "BtnCancel", Size = new Size(75, 23), TabIndex = 6, Text = "&Cancel" };
      Controls.Add(BtnOK);
      Controls.Add(BtnCancel);
      CmbOrder.SelectedIndexChanged += Edit_Changed;
      TextBad.TextChanged += Edit_Changed;
      TextGood.TextChanged += Edit_Changed;
      EditDecimals.ValueChanged += Edit_Changed;
      TextUnit.TextChanged += Edit_Changed;
      AcceptButton = BtnOK;
      CancelButton = BtnCancel;
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(340, 196);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "FormScaleEditContinuous";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Continuous scale of \"{0}\"";
      ResumeLayout(false);
      PerformLayout();
    }

    public void SetForm(DexiAttribute aAtt, DexiContinuousScale aScale)
    {
      Font = AppData.CurrentAppFont;
      fAttribute = aAtt;
      fScale = aScale;
      Text = string.Format(fFormText, fAttribute?.Name);
      fUpdateLevel++;
      try
      {
        CmbOrder.SelectedIndex = (int)fScale.Order;
        TextBad.Text = ThresholdText(fScale.Bad);
        TextGood.Text = ThresholdText(fScale.Good);
        // Clamped to the NumericUpDown's -1..15 range, because setting Value outside
        // Minimum..Maximum throws; for example, 20 decimals shows as 15.
        EditDecimals.Value = Math.Max(-1, Math.Min(15, fScale.FltDecimals));
        TextUnit.Text = fScale.ScaleUnit;
      }
      finally
      {
        fUpdateLevel--;
      }
      ActiveControl = CmbOrder;
      ReadForm();
    }

    /// <summary>
    /// The edited scale.
    /// </summary>
    public new DexiScale Scale
    {
      get { return fScale; }
    }

    protected static string ThresholdText(double aThreshold)
    {
      // Infinity of either sign means no threshold and gives an empty box, which Threshold reads
      // back as null.
      return double.IsInfinity(aThreshold) ? "" : Utils.FloatToStr(aThreshold);
    }

    /// <summary>
    /// A threshold typed in aText: null when empty (no threshold); aValid is false when not a number.
    /// </summary>
    protected static double? Threshold(TextBox aText, out bool aValid)
    {
      aValid = true;
      // Text of only spaces counts as empty, so it means no threshold and stays valid.
      if (aText.Text.Trim() == "")
        return null;
      var d = AppUtils.EditedFloatNumber(aText.Text);
      aValid = d.HasValue;
      return d;
    }

    /// <summary>
    /// Carries the controls into the scale. Thresholds must be numbers and, when both are given on
    /// an ordered scale, bad must be worse than good; otherwise the offending box turns red and
    /// OK is disabled.
    /// </summary>
    protected void ReadForm()
    {
      // Math.Max turns index -1 (nothing selected) into 0, read as None.
      var order = (DexiOrder)Math.Max(0, CmbOrder.SelectedIndex);
      var bad = Threshold(TextBad, out bool badOK);
      var good = Threshold(TextGood, out bool goodOK);
      var ordered = order != DexiOrder.None;
      // A missing threshold or an unordered scale never conflicts. For example, ascending with bad
      // 10 and good 5 is out of order, so both boxes turn red and OK is disabled.
      var inOrder = !ordered || !bad.HasValue || !good.HasValue ||
        (order == DexiOrder.Ascending ? bad.Value < good.Value : bad.Value > good.Value);
      fScale.Order = order;
      // Both bounds start from infinity on every pass; Bad and Good are written below only when
      // the order is set and both texts are valid and in order.
      fScale.BGLow = double.NegativeInfinity;
      fScale.BGHigh = double.PositiveInfinity;
      if (ordered && badOK && goodOK && inOrder)
      {
        if (bad.HasValue)
          fScale.Bad = bad.Value;
        if (good.HasValue)
          fScale.Good = good.Value;
      }
      fScale.FltDecimals = (int)EditDecimals.Value;
      fScale.ScaleUnit = TextUnit.Text;
      TextBad.ForeColor = badOK && inOrder ? SystemColors.WindowText : Color.Red;
      TextGood.ForeColor = goodOK && inOrder ? SystemColors.WindowText : Color.Red;
      AppUtils.Enable(ordered, LblBad, TextBad, LblGood, TextGood);
      // For an unordered scale OK stays enabled even with invalid threshold text, since the
      // thresholds are then not written.
      AppUtils.Enable(!ordered || (badOK && goodOK && inOrder), BtnOK);
    }

    private void Edit_Changed(object sender, EventArgs e)
    {
      // Skips events raised while SetForm loads the controls, and any that arrive before a scale
      // is set.
      if (fUpdateLevel > 0 || fScale == null)
        return;
      ReadForm();
    }
  }
}
