/*
 * A resizable dialog that lists a discrete scale's values in an ObjectListView. Each insertion,
 * deletion, duplication and move goes through EditValues, which applies one index change to the
 * scale and to both function copies when present. It also queues the same change for the
 * alternatives, which BtnOK_Click replays. UpdateForm runs after selection changes and edits; it
 * enables the tools according to the selection and the scale size, and checks the button of the
 * selected value's group. Names are edited in place in the list or through the name dialog.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DexiLibrary;
using DexiUtils;

namespace DexiWin
{
  /// <summary>
  /// Editor of a discrete scale, working on a copy that CtrlFormModel sets to the attribute on OK:
  /// values added above and below, deleted, duplicated, moved, named and described, put into the
  /// bad, neutral or good group; the order; the scale's name and description. Every insertion,
  /// deletion, duplication and move is carried at once into copies of the attribute's function
  /// (its output values, Funct) and of the parent's decision table (this input's values,
  /// ParentFunct), and on OK into the attribute's alternative values.
  /// </summary>
  public class FormScaleEditDiscrete : Form
  {
    private ToolStrip ToolValues;
    private ToolStripButton ItemToolAddUp, ItemToolAddDown, ItemToolDelete, ItemToolDuplicate,
      ItemToolEdit, ItemToolDescr, ItemToolMoveUp, ItemToolMoveDown, ItemToolBad, ItemToolNeutral,
      ItemToolGood, ItemToolScaleDescr;
    private ToolStripComboBox ItemToolOrder;
    private ObjectListView ViewValues;
    private OLVColumn ColName, ColDescription;
    private Panel PanelButtons;
    private Button BtnOK, BtnCancel;
    private ImageList fImages;

    private string fFormText;
    private DexiModel fModel;
    private DexiAttribute fAttribute;
    private DexiDiscreteScale fScale;
    private DexiFunction fFunct;
    private DexiTabularFunction fParentFunct;
    /// <summary>
    /// Position of the attribute among its parent's inputs, which is the argument the parent-table
    /// edits change; -1 when there is no parent table.
    /// </summary>
    private int fArgIdx;
    /// <summary>
    /// Edits for the attribute's alternative values, kept in the order they were made. They run
    /// only in BtnOK_Click and are cleared there and in SetForm, so Cancel leaves the alternatives
    /// untouched.
    /// </summary>
    private readonly List<Action<DexiAttribute>> fValueEdits = new List<Action<DexiAttribute>>();
    /// <summary>
    /// While above zero, UpdateForm and the order combo's handler return at once.
    /// </summary>
    private int fUpdateLevel;

    public FormScaleEditDiscrete()
    {
      InitializeComponent();
      fFormText = Text;
      fImages = new ImageList { ColorDepth = ColorDepth.Depth32Bit, ImageSize = new Size(16, 16) };
      foreach (var key in new[] { "ImgValueBad", "ImgValue", "ImgValueGood" })
        fImages.Images.Add(key, DEXiWin.Properties.Resources.ResourceManager.GetObject(key) as Image ?? new Bitmap(16, 16));
      ViewValues.SmallImageList = fImages;
      ViewValues.FullRowSelect = true;
      ViewValues.SelectedBackColor = AppSettings.SelectedColor;
      ViewValues.SelectedForeColor = ViewValues.ForeColor;
      ColName.AspectGetter = x => (x as DexiScaleValue)?.Name;
      // Cell edits write straight into the scale value, so renaming in place needs no EditValues
      // call.
      ColName.AspectPutter = (x, v) => ((DexiScaleValue)x).Name = Convert.ToString(v);
      ColName.Renderer = new ValueRenderer { Form = this };
      // The category (-1, 0 or 1) plus one indexes the three image keys; for example, good (1)
      // gives ImgValueGood.
      ColName.ImageGetter = x => new[] { "ImgValueBad", "ImgValue", "ImgValueGood" }[ValueCategory(x) + 1];
      ColDescription.AspectGetter = x => (x as DexiScaleValue)?.Description;
      ColDescription.AspectPutter = (x, v) => ((DexiScaleValue)x).Description = Convert.ToString(v);
    }

    private ToolStripButton NewTool(string aName, string aText, Image aImage, EventHandler aClick)
    {
      // The tooltip drops the '&' mnemonic marker, because only the image is shown.
      var b = new ToolStripButton { Name = aName, Text = aText, ToolTipText = aText.Replace("&", ""), Image = aImage, DisplayStyle = ToolStripItemDisplayStyle.Image };
      b.Click += aClick;
      return b;
    }

    private void InitializeComponent()
    {
      ToolValues = new ToolStrip();
      ViewValues = new ObjectListView();
      ColName = new OLVColumn();
      ColDescription = new OLVColumn();
      PanelButtons = new Panel();
      BtnOK = new Button();
      BtnCancel = new Button();
      ((System.ComponentModel.ISupportInitialize)ViewValues).BeginInit();
      SuspendLayout();
      // 
      // ToolValues
      // 
      ItemToolAddUp = NewTool("ItemToolAddUp", "Add value &above", DEXiWin.Properties.Resources.ImgValueAddUp, ItemToolAddUp_Click);
      ItemToolAddDown = NewTool("ItemToolAddDown", "Add value &below", DEXiWin.Properties.Resources.ImgValueAddDown, ItemToolAddDown_Click);
      ItemToolDelete = NewTool("ItemToolDelete", "&Delete value", DEXiWin.Properties.Resources.ImgValueDelete, ItemToolDelete_Click);
      ItemToolDuplicate = NewTool("ItemToolDuplicate", "D&uplicate value", DEXiWin.Properties.Resources.ImgValueDuplicate, ItemToolDuplicate_Click);
      ItemToolEdit = NewTool("ItemToolEdit", "&Edit value name", DEXiWin.Properties.Resources.ImgValueEdit, ItemToolEdit_Click);
      ItemToolDescr = NewTool("ItemToolDescr", "Value &name and description", DEXiWin.Properties.Resources.ImgValueDescr, ItemToolDescr_Click);
      ItemToolMoveUp = NewTool("ItemToolMoveUp", "Move value &up", DEXiWin.Properties.Resources.ImgMoveUp, ItemToolMoveUp_Click);
      ItemToolMoveDown = NewTool("ItemToolMoveDown", "Move value d&own", DEXiWin.Properties.Resources.ImgMoveDown, ItemToolMoveDown_Click);
      ItemToolBad = NewTool("ItemToolBad", "Bad value", DEXiWin.Properties.Resources.ImgValueBad, ItemToolBad_Click);
      ItemToolNeutral = NewTool("ItemToolNeutral", "Neutral value", DEXiWin.Properties.Resources.ImgValue, ItemToolNeutral_Click);
      ItemToolGood = NewTool("ItemToolGood", "Good value", DEXiWin.Properties.Resources.ImgValueGood, ItemToolGood_Click);
      ItemToolScaleDescr = NewTool("ItemToolScaleDescr", "&Scale name and description", DEXiWin.Properties.Resources.ImgScaleDescr, ItemToolScaleDescr_Click);
      ItemToolOrder = new ToolStripComboBox { Name = "ItemToolOrder", DropDownStyle = ComboBoxStyle.DropDownList, ToolTipText = "Scale order" };
      ItemToolOrder.Items.AddRange(new object[] { "none", "ascending", "descending" }); // as DexiOrder
      ItemToolOrder.SelectedIndexChanged += ItemToolOrder_SelectedIndexChanged;
      ToolValues.Items.AddRange(new ToolStripItem[] {
        ItemToolAddUp, ItemToolAddDown, ItemToolDelete, ItemToolDuplicate, ItemToolEdit, ItemToolDescr,
        new ToolStripSeparator(), ItemToolMoveUp, ItemToolMoveDown,
        new ToolStripSeparator(), ItemToolBad, ItemToolNeutral, ItemToolGood,
        new ToolStripSeparator(), new ToolStripLabel("Order"), ItemToolOrder,
        new ToolStripSeparator(), ItemToolScaleDescr });
      ToolValues.GripStyle = ToolStripGripStyle.Hidden;
      ToolValues.Name = "ToolValues";
      ToolValues.TabIndex = 1;
      // 
      // ViewValues
      // 
      ColName.Text = "Value";
      ColName.Width = 180;
      ColName.Sortable = false;
      ColDescription.Text = "Description";
      ColDescription.Width = 300;
      ColDescription.Sortable = false;
      ColDescription.FillsFreeSpace = true;
      ViewValues.AllColumns.Add(ColName);
      ViewValues.AllColumns.Add(ColDescription);
      ViewValues.Columns.AddRange(new ColumnHeader[] { ColName, ColDescription });
      ViewValues.CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick;
      ViewValues.Dock = DockStyle.Fill;
      ViewValues.HideSelection = false;
      ViewValues.MultiSelect = false;
      ViewValues.Name = "ViewValues";
      ViewValues.TabIndex = 0;
      ViewValues.UseCompatibleStateImageBehavior = false;
      ViewValues.View = View.Details;
      ViewValues.SelectedIndexChanged += ViewValues_SelectedIndexChanged;
      // 
      // PanelButtons
      // 
      BtnOK.DialogResult = DialogResult.OK;
      BtnOK.Location = new Point(10, 8);
      BtnOK.Name = "BtnOK";
      BtnOK.Size = new Size(75, 23);
      BtnOK.TabIndex = 0;
      BtnOK.Text = "&OK";
      BtnOK.Click += BtnOK_Click;
      BtnCancel.DialogResult = DialogResult.Cancel;
      BtnCancel.Location = new Point(92, 8);
      BtnCancel.Name = "BtnCancel";
      BtnCancel.Size = new Size(75, 23);
      BtnCancel.TabIndex = 1;
      BtnCancel.Text = "&Cancel";
      PanelButtons.Controls.Add(BtnOK);
      PanelButtons.Controls.Add(BtnCancel);
      PanelButtons.Dock = DockStyle.Bottom;
      PanelButtons.Name = "PanelButtons";
      PanelButtons.Size = new Size(540, 40);
      PanelButtons.TabIndex = 2;
      // 
      // FormScaleEditDiscrete
      // 
      CancelButton = BtnCancel;
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(540, 360);
      Controls.Add(ViewValues);
      Controls.Add(PanelButtons);
      Controls.Add(ToolValues);
      MinimumSize = new Size(420, 240);
      Name = "FormScaleEditDiscrete";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "Scale of \"{0}\"";
      ((System.ComponentModel.ISupportInitialize)ViewValues).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }

    /// <summary>
    /// Sets the form to edit aScale, a copy of aAtt's scale (or a new scale); the attribute's and
    /// its parent's functions are copied so that they can follow the value edits.
    /// </summary>
    public void SetForm(DexiModel aModel, DexiAttribute aAtt, DexiDiscreteScale aScale)
    {
      Font = AppData.CurrentAppFont;
      fModel = aModel;
      fAttribute = aAtt;
      fScale = aScale;
      fFunct = aAtt?.Funct?.CopyFunction() as DexiFunction;
      // Only a tabular parent function is copied. With any other parent function, or no parent,
      // ParentFunct is null and value edits skip it.
      fParentFunct = aAtt?.Parent?.Funct is DexiTabularFunction pf ? pf.CopyFunction() as DexiTabularFunction : null;
      // aAtt and its parent are not null here, since a non-null fParentFunct could only come from
      // aAtt.Parent.
      fArgIdx = fParentFunct == null ? -1 : aAtt.Parent.InpIndex(aAtt);
      fValueEdits.Clear();
      Text = string.Format(fFormText, aAtt?.Name);
      fUpdateLevel++;
      try
      {
        // The raised level makes the combo's handler return, so loading the order is not treated
        // as a user change.
        ItemToolOrder.SelectedIndex = (int)fScale.Order;
      }
      finally
      {
        fUpdateLevel--;
      }
      ViewValues.SetObjects(fScale.ScaleValues);
      // Selects the first value, or nothing for an empty scale; the setter also calls UpdateForm.
      SelectedIndex = fScale.Count > 0 ? 0 : -1;
      ActiveControl = ViewValues;
      UpdateForm();
    }

    #region Properties

    /// <summary>
    /// The edited scale.
    /// </summary>
    public new DexiScale Scale
    {
      get { return fScale; }
    }

    /// <summary>
    /// The attribute's function adapted to the edited values, null when it has none.
    /// </summary>
    public DexiFunction Funct
    {
      get { return fFunct; }
    }

    /// <summary>
    /// The parent's decision table adapted to the edited values, null when there is none.
    /// </summary>
    public DexiFunction ParentFunct
    {
      get { return fParentFunct; }
    }

    /// <summary>
    /// Index of the selected value, -1 if none.
    /// </summary>
    public int SelectedIndex
    {
      get { return ViewValues.SelectedIndex; }
      // The tools depend on the selection, so setting the index refreshes them at once.
      set { ViewValues.SelectedIndex = value; UpdateForm(); }
    }

    #endregion

    public void UpdateForm()
    {
      if (fUpdateLevel > 0 || fScale == null)
        return;
      int idx = SelectedIndex;
      bool sel = idx >= 0;
      AppUtils.Enable(sel, ItemToolDuplicate, ItemToolEdit, ItemToolDescr);
      // Delete needs at least two values, so it never leaves the scale empty.
      AppUtils.Enable(sel && fScale.Count > 1, ItemToolDelete);
      AppUtils.Enable(idx > 0, ItemToolMoveUp);
      AppUtils.Enable(sel && idx < fScale.Count - 1, ItemToolMoveDown);
      AppUtils.Enable(sel && fScale.IsOrdered, ItemToolBad, ItemToolNeutral, ItemToolGood);
      // int.MinValue matches no category, so all three group buttons are unchecked when nothing is
      // selected or the scale is unordered.
      int ctg = sel && fScale.IsOrdered ? fScale.Category(idx) : int.MinValue;
      ItemToolBad.Checked = ctg == DexiScale.BadCategory;
      ItemToolNeutral.Checked = ctg == DexiScale.NeutralCategory;
      ItemToolGood.Checked = ctg == DexiScale.GoodCategory;
      // OK requires at least one value.
      AppUtils.Enable(fScale.Count > 0, BtnOK);
    }

    /// <summary>
    /// -1 (bad), 0 (neutral) or 1 (good) for a row of the list.
    /// </summary>
    private int ValueCategory(object aValue)
    {
      // A row is matched to its value by position in the scale; a row not found there shows as
      // neutral.
      int idx = fScale == null ? -1 : fScale.ScaleValues.IndexOf(aValue as DexiScaleValue);
      return idx < 0 ? DexiScale.NeutralCategory : fScale.Category(idx);
    }

    /// <summary>
    /// A value edit: on the scale, on the attribute's function (its output classes), on the
    /// parent's table (argument fArgIdx) and, recorded for OK, on the alternative values; then the
    /// list is rebuilt and value aSelect selected.
    /// </summary>
    private void EditValues(int aSelect, Action aScale, Action<DexiFunction> aFunct,
      Action<DexiTabularFunction> aParent, Action<DexiAttribute> aValues)
    {
      // The scale changes first, then the function copies with the same indices, so they stay in
      // step. For example, inserting at 2 shifts the old value 2 to index 3 in the scale, the
      // function's classes and the parent table alike.
      aScale();
      if (fFunct != null)
        aFunct(fFunct);
      if (fParentFunct != null)
        aParent(fParentFunct);
      fValueEdits.Add(aValues);
      // The list is reset from the scale because insertions and deletions change its rows.
      ViewValues.SetObjects(fScale.ScaleValues);
      SelectedIndex = aSelect;
    }

    private string NewValueName()
    {
      var names = fScale.NameList();
      // Numbering starts at count plus one and skips names already in use. For example, with three
      // values the new one is value4, or value5 if value4 exists.
      int n = fScale.Count + 1;
      while (names.Contains("value" + n))
        n++;
      return "value" + n;
    }

    /// <summary>
    /// Adds a new value above or below the selected one (without selection: first or last).
    /// </summary>
    public void AddValue(bool aAbove)
    {
      int sel = SelectedIndex;
      // For example, with 3 values and index 1 selected, above inserts at 1 and below at 2; with
      // no selection, above inserts at 0 and below at 3, the end.
      int idx = sel < 0 ? (aAbove ? 0 : fScale.Count) : aAbove ? sel : sel + 1;
      var name = NewValueName();
      EditValues(idx, () => fScale.InsertValue(idx, name), f => f.InsertClass(idx),
        p => p.InsertArgValue(fArgIdx, idx), a => a.InsertScaleValue(idx));
    }

    public void DeleteValue()
    {
      int idx = SelectedIndex;
      if (idx < 0 || fScale.Count <= 1)
        return;
      // The selection stays at the deleted position or moves to the new last value; for example,
      // deleting index 3 of 4 selects index 2.
      EditValues(Math.Min(idx, fScale.Count - 2), () => fScale.DeleteValue(idx), f => f.DeleteClass(idx),
        p => p.DeleteArgValue(fArgIdx, idx), a => a.DeleteScaleValue(idx));
    }

    public void DuplicateValue()
    {
      int idx = SelectedIndex;
      if (idx < 0)
        return;
      // The copy goes right after the original and becomes the selection.
      EditValues(idx + 1, () => fScale.DuplicateValue(idx), f => f.DuplicateClass(idx),
        p => p.DuplicateArgValue(fArgIdx, idx), a => a.DuplicateScaleValue(idx));
    }

    /// <summary>
    /// Moves the selected value aBy places (-1 up, +1 down).
    /// </summary>
    public void MoveValue(int aBy)
    {
      int idx = SelectedIndex;
      int to = idx + aBy;
      // Moves past either end are ignored; for example, moving index 0 up gives -1 and does
      // nothing.
      if (idx < 0 || to < 0 || to >= fScale.Count)
        return;
      EditValues(to, () => fScale.MoveValue(idx, to), f => f.MoveClass(idx, to),
        p => p.MoveArgValue(fArgIdx, idx, to), a => a.MoveScaleValue(idx, to));
    }

    /// <summary>
    /// Puts the selected value into the bad (-1), neutral (0) or good (1) group of an ordered
    /// scale; the groups stay contiguous, so neighbouring values may change group too.
    /// </summary>
    public void SetCategory(int aCategory)
    {
      int idx = SelectedIndex;
      if (idx < 0 || !fScale.IsOrdered)
        return;
      // This is not routed through EditValues, because the values keep their indices and the
      // functions and alternatives need no change; only the rows' colours and icons are redrawn.
      fScale.SetCategory(idx, aCategory);
      ViewValues.RefreshObjects(fScale.ScaleValues);
      UpdateForm();
    }

    public void SetOrder(DexiOrder aOrder)
    {
      // Only the combo is set here; its SelectedIndexChanged handler writes the order into the
      // scale.
      ItemToolOrder.SelectedIndex = (int)aOrder;
    }

    private void EditNameDescr(DexiObject aObj, string aWhat)
    {
      FormNameEdit f = AppData.NameEditForm;
      f.SetForm($"{aWhat} name and description", $"{aWhat} &name", $"{aWhat} &description");
      f.SetTexts(aObj.Name, aObj.Description);
      // The object changes only on OK; Cancel leaves its name and description as they were.
      if (f.ShowDialog() == DialogResult.OK)
      {
        aObj.Name = f.NameText;
        aObj.Description = f.DescriptionText;
      }
    }

    private void ItemToolAddUp_Click(object sender, EventArgs e)
    {
      // AddValue selects the new value, so the name edit that follows opens on it.
      AddValue(true);
      ItemToolEdit_Click(sender, e);
    }

    private void ItemToolAddDown_Click(object sender, EventArgs e)
    {
      AddValue(false);
      ItemToolEdit_Click(sender, e);
    }

    private void ItemToolDelete_Click(object sender, EventArgs e)
    {
      DeleteValue();
    }

    private void ItemToolDuplicate_Click(object sender, EventArgs e)
    {
      DuplicateValue();
    }

    private void ItemToolEdit_Click(object sender, EventArgs e)
    {
      // Editing in place starts only when there is a selected row and the list is visible.
      var item = ViewValues.ModelToItem(ViewValues.SelectedObject);
      if (item != null && ViewValues.Visible)
        ViewValues.StartCellEdit(item, 0);
    }

    private void ItemToolDescr_Click(object sender, EventArgs e)
    {
      if (ViewValues.SelectedObject is DexiScaleValue v)
      {
        EditNameDescr(v, "Value");
        // Redraws the row with the name and description the dialog may have changed.
        ViewValues.RefreshObject(v);
      }
    }

    private void ItemToolMoveUp_Click(object sender, EventArgs e)
    {
      MoveValue(-1);
    }

    private void ItemToolMoveDown_Click(object sender, EventArgs e)
    {
      MoveValue(1);
    }

    private void ItemToolBad_Click(object sender, EventArgs e)
    {
      SetCategory(DexiScale.BadCategory);
    }

    private void ItemToolNeutral_Click(object sender, EventArgs e)
    {
      SetCategory(DexiScale.NeutralCategory);
    }

    private void ItemToolGood_Click(object sender, EventArgs e)
    {
      SetCategory(DexiScale.GoodCategory);
    }

    private void ItemToolScaleDescr_Click(object sender, EventArgs e)
    {
      EditNameDescr(fScale, "Scale");
    }

    private void ItemToolOrder_SelectedIndexChanged(object sender, EventArgs e)
    {
      if (fUpdateLevel > 0 || fScale == null)
        return;
      fScale.Order = (DexiOrder)ItemToolOrder.SelectedIndex;
      // The shown groups depend on the order, so every row is redrawn and the group buttons are
      // updated.
      ViewValues.RefreshObjects(fScale.ScaleValues);
      UpdateForm();
    }

    private void ViewValues_SelectedIndexChanged(object sender, EventArgs e)
    {
      UpdateForm();
    }

    /// <summary>
    /// Draws a value's name in the colour and style of its group (model settings), as the scale
    /// is shown elsewhere.
    /// </summary>
    private class ValueRenderer : BaseRenderer
    {
      public FormScaleEditDiscrete Form;

      public override void Render(Graphics g, Rectangle r)
      {
        var cs = new CompositeString();
        // The name is one composite part tagged with the value's group, from which DrawComposite
        // takes the colour and style.
        cs.Add(Convert.ToString(Aspect), Form.ValueCategory(RowObject));
        CompositeModelScaleRenderer.DrawComposite(this, Form.fModel?.Settings, g, r, cs);
      }
    }

    private void BtnOK_Click(object sender, EventArgs e)
    {
      // The alternative values follow the value edits in the order they were made.
      if (fAttribute != null)
        foreach (var edit in fValueEdits)
          edit(fAttribute);
      // Cleared once applied, so the same edits are never replayed twice.
      fValueEdits.Clear();
    }

    protected override void Dispose(bool aDisposing)
    {
      if (aDisposing)
      {
        // The list is detached from the image list before the images are disposed.
        ViewValues.SmallImageList = null;
        fImages?.Dispose();
      }
      base.Dispose(aDisposing);
    }
  }
}
