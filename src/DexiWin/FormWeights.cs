/*
 * Shows and edits the per-argument weights of a tabular function, with its owning editor form as
 * the link. SetForm must run first: it loads the function's required and actual weights into two
 * double arrays, and mirrors them as whole-number rows in the list view. Edits live only in the
 * rows until Apply or OK. Those buttons read the required column back into the array, store it in
 * the function with the chosen rounding, revise the function and notify the editor. The normalize
 * buttons rescale both arrays in place without touching the function.
 */
using BrightIdeasSoftware;
using DexiLibrary;
using DexiUtils;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DexiWin {
  /// <summary>
  /// A form for browsing and editing weights in a tabular function.
  /// </summary>
  public partial class FormWeights : Form {

         
    public FormWeights() {
      InitializeComponent();
      // Keeps the designer title, which holds a {0} placeholder, so each later SetForm call can
      // format it again with the attribute's name.
      fFormText = Text;
      ColRequired.CellEditUseWholeCell = true;
      ViewWeights.FullRowSelect = true;
      ViewWeights.SelectedBackColor = AppSettings.SelectedColor;
      ViewWeights.SelectedForeColor = ViewWeights.ForeColor;
      }

    public WeightObject SelectedWeight {
      get { return ViewWeights?.SelectedObject as WeightObject; }
      }


    public void SetForm(FormFunctEditTabular aFunctEditForm) {
      Font = AppData.CurrentAppFont;
      fFunctEditForm = aFunctEditForm;
      fAttribute = fFunctEditForm.Attribute;
      Text = string.Format(fFormText, fAttribute?.Name);
      fUpdateLevel = 0;
      fLastSelected = null;
      fFunct = fFunctEditForm.Funct;
      // Actual weights are recalculated before being copied, so the table starts from current
      // values rather than stale ones.
      UpdateActualWeights();
      GetActFromFunct();
      GetReqFromFunct();
      fWeights = new List<WeightObject>();
      // One row per function argument, named after the attribute's matching subattribute, so the
      // row index lines up with the index into both weight arrays.
      for (int i = 0; i < fFunct.ArgCount; i++) {
        fWeights.Add(new WeightObject { Name = fAttribute[i].Name });
        }
      WeightsToTable();
      ViewWeights.SetObjects(fWeights);
      // Maps the function's rounding code (-1, 0 or 1) onto the three radio buttons. SetReqToFunct
      // maps it back.
      RBtnDown.Checked = fFunct.Rounding == -1;
      RBtnNone.Checked = fFunct.Rounding == 0;
      RBtnUp.Checked = fFunct.Rounding == 1;
      SelectionChanged();
      }
     

    public void EditCell() {
      if (SelectedWeight == null)
        return;
      ViewWeights.StartCellEdit(ViewWeights.ModelToItem(SelectedWeight), ColRequired.Index);
      }

    protected int WeightFltToInt(double aFlt) {
      // Clamps to 0..100 before rounding: -5 gives 0, 120 gives 100 and 37.6 gives 38. Math.Round
      // rounds halves to even, so 12.5 gives 12.
      int result = (int)Math.Round(Math.Min(100, Math.Max(0, aFlt)));
      return result;
      }


    protected void UpdateActualWeights() {
      fFunct.CalcActualWeights(true);
      }

    protected void WeightsToTable() {
      for (int i = 0; i < fWeights.Count; i++) {
        fWeights[i].Required = WeightFltToInt(fRequiredWeights[i]);
        fWeights[i].Actual = WeightFltToInt(fActualWeights[i]);
        } 
      }

    protected void TableToWeights() {
      for (int i = 0; i < fWeights.Count; i++) {
        fRequiredWeights[i] = fWeights[i].Required;
        fActualWeights[i] = fWeights[i].Actual;
        }
      }

    protected void GetActFromFunct() {
      fActualWeights = fFunct.ActualWeights.CopyFltArray(0, -1);
      }

    protected void GetReqFromFunct() {
      fRequiredWeights = fFunct.RequiredWeights.CopyFltArray(0, -1);
      }

    protected void GetReqFromTable() {
      for (int i = 0; i < fWeights.Count; i++) {
        fRequiredWeights[i] = fWeights[i].Required;
        }
      }


    protected void SetReqToFunct() {
      fFunct.Rounding = RBtnDown.Checked ? -1 : RBtnUp.Checked ? 1 : 0;
      fFunct.UseWeights = true;
      // Hands the function its own copy, so later edits to the form's array do not reach it until
      // the next Apply or OK.
      fFunct.RequiredWeights = fRequiredWeights.CopyFltArray(0, -1);
      fFunct.ReviseFunction(true);
      }


    protected void SelectionChanged() {
      // Selecting a row from inside this method raises the selection event again. The counter
      // makes that nested call return at once.
      if (fUpdateLevel > 0)
        return;
      // Repaints the previously selected row so it loses the highlight drawn by
      // ViewWeights_FormatCell.
      ViewWeights.RefreshObject(fLastSelected);
      fUpdateLevel++;
      try {
        WeightObject sel = SelectedWeight;
        // When the selection is cleared, the last row or else the first is selected again, so a
        // row stays selected whenever the list is not empty.
        if (sel == null) {
          if (fLastSelected != null)
            ViewWeights.SelectObject(fLastSelected);
          else if (fWeights.Count > 0)
            ViewWeights.SelectObject(fWeights[0]);
          }
        sel = SelectedWeight;
        if (sel != null)
          ViewWeights.RefreshObject(sel);
        }
      finally {
        fUpdateLevel--;
        }
      fLastSelected = SelectedWeight;
      }


    private void BtnApply_Click(object sender, EventArgs e) {
      GetReqFromTable();
      SetReqToFunct();
      fFunctEditForm.FunctionValueChanged(true);
      // After the function is revised, both arrays are reloaded from it, so the table shows the
      // weights the function actually holds.
      UpdateActualWeights();
      GetReqFromFunct();
      GetActFromFunct();
      WeightsToTable();
      ViewWeights.RefreshObjects(fWeights);
      }

    private void BtnOK_Click(object sender, EventArgs e) {
      // The OK button also closes the dialog through its DialogResult, so no table refresh is
      // needed.
      GetReqFromTable();
      SetReqToFunct();
      fFunctEditForm.FunctionValueChanged(true);
      }

    private void BtnMax100_Click(object sender, EventArgs e) {
      GetReqFromTable();
      // Actual weights come fresh from the function, not from the rounded table, so repeated
      // normalizing does not build up rounding error.
      GetActFromFunct();
      Values.NormMax(ref fRequiredWeights, 100);
      Values.NormMax(ref fActualWeights, 100);
      WeightsToTable();
      ViewWeights.RefreshObjects(fWeights);
      }

    private void BtnSum100_Click(object sender, EventArgs e) {
      GetReqFromTable();
      GetActFromFunct();
      Values.NormSum(ref fRequiredWeights, 100);
      Values.NormSum(ref fActualWeights, 100);
      WeightsToTable();
      ViewWeights.RefreshObjects(fWeights);
      }


    private void ViewWeights_CellEditFinished(object sender, CellEditEventArgs e) {
      // Moves to the next row after each edit, so weights can be typed in one after another. It
      // stops at the last row.
      if (SelectedWeight != null && SelectedWeight != fWeights.Last()) {
        ViewWeights.SelectedIndex++;
        ViewWeights.Focus();
        ViewWeights.RefreshObjects(fWeights);
        }
      }

    private void FormWeights_Shown(object sender, EventArgs e) {
      ViewWeights.Focus();
      }

    private void ViewWeights_SelectionChanged(object sender, EventArgs e) {
      SelectionChanged();
      }

    private void ViewWeights_CellEditStarting(object sender, CellEditEventArgs e) {
      if (SelectedWeight == null)
        return;
      if (e.Column != ColRequired)
        return;
      // Limits the spinner to the same 0..100 range that WeightFltToInt enforces. It selects the
      // text so that typing replaces the old value.
      if (e.Control is IntUpDown) {
        var nud = e.Control as IntUpDown;
        nud.Minimum = 0;
        nud.Maximum = 100;
        nud.Select(0, nud.Text.Length); 
        }
      }

    private void ViewWeights_KeyDown(object sender, KeyEventArgs e) {
      if (SelectedWeight == null)
        return;
      if (e.KeyCode == Keys.F2) {
        EditCell(); 
        e.Handled = true;
        }
      }


    private void ViewWeights_MouseClick(object sender, MouseEventArgs e) {
      if (sender == ViewWeights) {
        // Selects the row under the pointer, wherever in the row the click lands, and then
        // repaints all rows so the highlight follows.
        var hit = ViewWeights.OlvHitTest(e.Location.X, e.Location.Y);
        if ((hit != null) && (hit.RowObject != null)) {
          ViewWeights.SelectObject(hit.RowObject);
          }
        ViewWeights.RefreshObjects(fWeights);
        }
      }


    protected override void Dispose(bool aDisposing) {
      if (aDisposing && (components != null)) {
        components.Dispose();
        }
      base.Dispose(aDisposing);
      }

    private System.ComponentModel.Container components = null;


    private string fFormText;
    private FormFunctEditTabular fFunctEditForm;
    private DexiAttribute fAttribute;
    private DexiTabularFunction fFunct;
    private double[] fRequiredWeights;
    private double[] fActualWeights;
    private List<WeightObject> fWeights;
    private WeightObject fLastSelected;
    /// <summary>
    /// Nesting depth of SelectionChanged. Above zero, selection events are ignored.
    /// </summary>
    private int fUpdateLevel;


    private void ViewWeights_FormatCell(object sender, FormatCellEventArgs e) {
      // Colors the whole selected row, and outlines its Required cell to mark the only editable
      // cell.
      if (e.RowIndex == ViewWeights.SelectedIndex) {
        e.SubItem.BackColor = AppSettings.SelectedColor;
        if (e.Column == ColRequired) {
          var decorator = new CellBorderDecoration {
            BoundsPadding = new Size(0, -1),
            BorderPen = AppSettings.EditPen,
            FillBrush = null,
            CornerRounding = 0.0f
            };
          e.SubItem.Decoration = decorator;
          }
        }
      }
    }
  }
