/*
 * Edits a discretization function that maps intervals of one numeric input to output values. The
 * list rows are plain ints, even for intervals and odd for the inner bounds, and every column
 * getter maps a row back into Funct. Each edit goes to Funct and then FunctionChanged, which
 * recomputes derived values, rebuilds the list, records an undo state and updates the buttons;
 * undo and redo round-trip through GetFunctionState and SetFunctionState. SetForm must run before
 * any edit, as it builds the columns and records the first undo state.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DexiLibrary;
using DexiUtils;
using Res = DEXiWin.Properties.Resources;

namespace DexiWin {
  /// <summary>
  /// The discretization editor. It edits a copy of the attribute's function (CtrlFormModel applies
  /// it on OK). The list shows the intervals with their values and, between them, the inner
  /// bounds. A bound is added (splitting the interval it falls in), edited or deleted (joining its
  /// two intervals) from the Bound box and its association; an interval's value is chosen or typed
  /// in the Value box or typed into its cell. Values not entered are derived and drawn grey.
  /// Every change can be undone (FunctionDiscretizeUndoRedo).
  /// </summary>
  public class FormFunctEditDiscretize : Form {
    /// <summary>
    /// Shared formatter for bound numbers and interval values.
    /// </summary>
    private static readonly DexiScaleStrings fStrings = new DexiScaleStrings(false, ValueStringType.Text, -1);
    private ToolStrip ToolBounds, ToolValue;
    private ToolStripButton BtnBoundAdd, BtnBoundEdit, BtnBoundDelete, BtnUndo, BtnRedo;
    private ToolStripTextBox TextBound;
    private ToolStripComboBox ComboAssociation, ComboValue;
    private ObjectListView ViewIntervals;
    private OLVColumn ColInterval, ColValue;
    private Button BtnOK, BtnCancel;
    private FunctionDiscretizeUndoRedo fUndoRedo;
    /// <summary>
    /// Above zero while code fills or sets ComboValue, so its selection handler does not apply the
    /// value as a user edit.
    /// </summary>
    private int fUpdateLevel;

    public FormFunctEditDiscretize() {
      Text = "Discretization";
      ClientSize = new Size(560, 400);
      MinimumSize = new Size(480, 250);
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      TextBound = new ToolStripTextBox { ToolTipText = "Bound" };
      TextBound.TextBox.MinimumSize = new Size(90, 0); // Mono sizes the box to its text otherwise
      ComboAssociation = new ToolStripComboBox { DropDownStyle = ComboBoxStyle.DropDownList, AutoSize = false, Width = 170, ToolTipText = "The interval that takes a number equal to the bound" };
      ComboAssociation.Items.AddRange(new object[] { "belongs to the lower interval", "belongs to the upper interval" });
      ComboAssociation.SelectedIndex = 0;
      // BoundValue.Value is read only inside the lambda, and DoBound calls it only when the text
      // holds a number.
      BtnBoundAdd = FormFunctEditTabular.ToolButton(Res.ImgBoundAdd, "Add bound", (s, e) => DoBound(() => AddBound(BoundValue.Value, Association)));
      BtnBoundEdit = FormFunctEditTabular.ToolButton(Res.ImgBoundEdit, "Change the selected bound", (s, e) => DoBound(() => EditBound(SelectedBound, BoundValue.Value, Association)));
      // With no bound selected the index is -1, which DeleteBound ignores.
      BtnBoundDelete = FormFunctEditTabular.ToolButton(Res.ImgBoundDelete, "Delete the selected bound", (s, e) => DeleteBound(SelectedBound));
      BtnUndo = FormFunctEditTabular.ToolButton(Res.ImgUndo, "Undo", (s, e) => Undo());
      BtnRedo = FormFunctEditTabular.ToolButton(Res.ImgRedo, "Redo", (s, e) => Redo());
      // Typing a bound only re-evaluates which buttons are enabled.
      TextBound.TextChanged += (s, e) => UpdateForm();
      ToolBounds = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
      ToolBounds.Items.AddRange(new ToolStripItem[] { new ToolStripLabel("Bound:"), TextBound, ComboAssociation, BtnBoundAdd, BtnBoundEdit, BtnBoundDelete,
        new ToolStripSeparator(), BtnUndo, BtnRedo });
      ComboValue = new ToolStripComboBox { AutoSize = false, Width = 200, ToolTipText = "Value of the selected interval: choose or type, then Enter" };
      // A choice from the list applies at once when it comes from the user; typed text applies on
      // Enter, and the key is kept from going further.
      ComboValue.SelectedIndexChanged += (s, e) => { if (fUpdateLevel == 0 && ComboValue.SelectedIndex >= 0) ApplyValueText(ComboValue.Text); };
      ComboValue.KeyDown += (s, e) => { if (e.KeyCode == Keys.Enter) { ApplyValueText(ComboValue.Text); e.Handled = e.SuppressKeyPress = true; } };
      ToolValue = new ToolStrip { GripStyle = ToolStripGripStyle.Hidden };
      ToolValue.Items.AddRange(new ToolStripItem[] { new ToolStripLabel("Value:"), ComboValue });
      ViewIntervals = new ObjectListView {
        Dock = DockStyle.Fill, FullRowSelect = true, HideSelection = false, MultiSelect = false,
        CellEditActivation = ObjectListView.CellEditActivateMode.DoubleClick, SelectedBackColor = AppSettings.SelectedColor
      };
      ViewIntervals.SelectedForeColor = ViewIntervals.ForeColor;
      ViewIntervals.SelectionChanged += (s, e) => SelectionChanged();
      // Odd rows are bounds and have no value to edit.
      ViewIntervals.CellEditStarting += (s, e) => e.Cancel = (int)e.RowObject % 2 == 1;
      // Text that ParseValue cannot read for the output scale is rejected.
      ViewIntervals.CellEditValidating += (s, e) => e.Cancel = !FormFunctEditTabular.ParseValue(Convert.ToString(e.NewValue), Attribute.Scale, out _);
      var lPanel = new Panel { Dock = DockStyle.Bottom, Height = 40 };
      BtnOK = new Button { Text = "OK", DialogResult = DialogResult.OK, Anchor = AnchorStyles.Top | AnchorStyles.Right, Size = new Size(75, 23) };
      BtnCancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Anchor = AnchorStyles.Top | AnchorStyles.Right, Size = new Size(75, 23) };
      // The positions use the panel's width before docking; the right anchor keeps the buttons at
      // the right edge as the panel resizes.
      BtnOK.Location = new Point(lPanel.Width - 170, 9);
      BtnCancel.Location = new Point(lPanel.Width - 88, 9);
      lPanel.Controls.AddRange(new Control[] { BtnOK, BtnCancel });
      // The list is added first so it is docked last and fills the space left by the tool strips
      // and the button panel.
      Controls.Add(ViewIntervals);
      Controls.Add(ToolValue);
      Controls.Add(ToolBounds);
      Controls.Add(lPanel);
      CancelButton = BtnCancel;
      fUndoRedo = new FunctionDiscretizeUndoRedo(this);
    }

    public DexiModel Model { get; private set; }
    public DexiAttribute Attribute { get; private set; }
    public DexiDiscretizeFunction Funct { get; private set; }
    public FunctionDiscretizeUndoRedo UndoRedo => fUndoRedo;

    /// <summary>
    /// Scale of the single input, used for writing and colouring bound numbers; it may be null.
    /// </summary>
    private DexiScale InputScale => Attribute[0].Scale;

    // Rows are ints: 2i is interval i, 2i-1 the inner bound i between intervals i-1 and i.
    private static int IntervalRow(int aInterval) => 2 * aInterval;
    /// <summary>
    /// With three intervals the rows are 0..4: intervals on 0, 2 and 4, bounds 1 and 2 on rows 1
    /// and 3; SelectedBound maps row 3 back to (3 + 1) / 2 = 2.
    /// </summary>
    private static int BoundRow(int aBound) => 2 * aBound - 1;

    /// <summary>The selected inner bound (1 .. IntervalCount - 1), else -1.</summary>
    public int SelectedBound => ViewIntervals.SelectedIndex % 2 == 1 ? (ViewIntervals.SelectedIndex + 1) / 2 : -1;

    /// <summary>The selected interval, else -1.</summary>
    public int SelectedInterval => ViewIntervals.SelectedIndex >= 0 && ViewIntervals.SelectedIndex % 2 == 0 ? ViewIntervals.SelectedIndex / 2 : -1;

    /// <summary>
    /// Null when the Bound text is not a number, which disables adding and changing.
    /// </summary>
    private double? BoundValue => AppUtils.EditedFloatNumber(TextBound.Text);
    /// <summary>
    /// Index 1 means the upper interval takes a number equal to the bound, anything else the lower
    /// one.
    /// </summary>
    private DexiBoundAssociation Association => ComboAssociation.SelectedIndex == 1 ? DexiBoundAssociation.Up : DexiBoundAssociation.Down;

    public void SetForm(DexiModel aModel, DexiAttribute aAttribute, DexiDiscretizeFunction aFunct) {
      Font = AppData.CurrentAppFont;
      Model = aModel;
      Attribute = aAttribute;
      Funct = aFunct;
      Text = string.Format("Discretization: {0}", aAttribute.Name);
      // Null without a model; the renderers then get no settings.
      var lSettings = aModel?.Settings;
      ColInterval = new OLVColumn { Text = aAttribute[0].Name, Width = 220, IsEditable = false,
        AspectGetter = r => RowText((int)r).AsString,
        Renderer = new FunctCellRenderer { Settings = lSettings, Getter = r => RowText((int)r) } };
      // Bound rows show an empty value; a typed value is parsed and goes through SetIntervalValue,
      // which records an undo state, and unreadable text is dropped.
      ColValue = new OLVColumn { Text = aAttribute.Name, Width = 200, FillsFreeSpace = true, MinimumWidth = 80,
        AspectGetter = r => (int)r % 2 == 1 ? "" : FormFunctEditTabular.ValueText(Funct.IntervalValue[(int)r / 2], Attribute.Scale),
        AspectPutter = (r, v) => { if (FormFunctEditTabular.ParseValue(Convert.ToString(v), Attribute.Scale, out var lVal)) SetIntervalValue((int)r / 2, lVal); },
        Renderer = new FunctCellRenderer { Settings = lSettings,
          Derived = r => (int)r % 2 == 0 && !Funct.IntervalEntered[(int)r / 2],
          Getter = r => (int)r % 2 == 1 ? new CompositeString() : fStrings.ValueOnScaleComposite(Funct.IntervalValue[(int)r / 2], Attribute.Scale) } };
      ViewIntervals.AllColumns.Clear();
      ViewIntervals.AllColumns.AddRange(new[] { ColInterval, ColValue });
      ViewIntervals.RebuildColumns();
      // The choices are filled under fUpdateLevel so that filling is not taken as a user
      // selection.
      fUpdateLevel++;
      try {
        ComboValue.Items.Clear();
        ComboValue.Items.AddRange(FormFunctEditTabular.ValueChoices(aAttribute.Scale).ToArray());
      }
      finally {
        fUpdateLevel--;
      }
      // The first interval is selected, then the undo history is cleared and the opening state
      // recorded, so undo can return to it but no further.
      UpdateList(0);
      fUndoRedo.Clear();
      fUndoRedo.AddState();
    }

    /// <summary>An interval as "[low; high)", a bound as its number and the interval that takes it.</summary>
    private CompositeString RowText(int aRow) {
      var lResult = new CompositeString();
      void Bound(DexiBound aBound) => lResult.Add(fStrings.ValueOnScaleComposite(aBound.Bound, InputScale).AsString, InputScale?.Category(aBound.Bound) ?? 0);
      if (aRow % 2 == 1) {
        // Row r holds bound (r + 1) / 2, which is the low bound of that interval: row 3 shows
        // IntervalLowBound[2].
        var lBound = Funct.IntervalLowBound[(aRow + 1) / 2];
        lResult.Add("    ");
        Bound(lBound);
        lResult.Add(lBound.Association == DexiBoundAssociation.Up ? "  (belongs up)" : "  (belongs down)");
      }
      else {
        DexiBound lLow = Funct.IntervalLowBound[aRow / 2], lHigh = Funct.IntervalHighBound[aRow / 2];
        lResult.Add(lLow.Association == DexiBoundAssociation.Up ? "[" : "(");
        Bound(lLow);
        lResult.Add("; ");
        Bound(lHigh);
        lResult.Add(lHigh.Association == DexiBoundAssociation.Up ? ")" : "]");
      }
      return lResult;
    }

    private void UpdateList(int aSelectRow) {
      // 2 × IntervalCount − 1 rows; Max keeps the count at zero when there are no intervals, and
      // the selection is clamped to the last row, or -1 on an empty list.
      ViewIntervals.SetObjects(Enumerable.Range(0, Math.Max(0, 2 * Funct.IntervalCount - 1)).Cast<object>().ToList());
      ViewIntervals.SelectedIndex = Math.Min(aSelectRow, ViewIntervals.Items.Count - 1);
      SelectionChanged();
    }

    /// <summary>Recomputes the derived values, saves an undo state and shows aSelectRow selected.</summary>
    private void FunctionChanged(int aSelectRow) {
      // Derived values are recomputed before the list is rebuilt so it shows them, and the undo
      // state is recorded after both so it holds the finished change.
      Funct.ReviseFunction(true);
      UpdateList(aSelectRow);
      fUndoRedo.AddState();
      UpdateForm();
    }

    public bool AddBound(double aBound, DexiBoundAssociation aAssociation) {
      // A positive index means the bound was inserted; its row is then selected, while on failure
      // nothing changes and DoBound warns.
      var lIdx = Funct.AddBound(aBound, aAssociation);
      if (lIdx > 0)
        FunctionChanged(BoundRow(lIdx));
      return lIdx > 0;
    }

    public bool EditBound(int aIdx, double aBound, DexiBoundAssociation aAssociation) {
      var lResult = Funct.EditBound(aIdx, aBound, aAssociation);
      if (lResult)
        FunctionChanged(BoundRow(aIdx));
      return lResult;
    }

    public void DeleteBound(int aIdx) {
      // Only inner bounds 1 .. IntervalCount − 1 exist as rows, so anything else is ignored.
      if (aIdx <= 0 || aIdx >= Funct.IntervalCount)
        return;
      Funct.DeleteBound(aIdx);
      // The joined interval keeps index aIdx − 1: deleting bound 2 joins intervals 1 and 2 and
      // selects row 2.
      FunctionChanged(IntervalRow(aIdx - 1));
    }

    /// <summary>Sets the interval's value as entered; null makes it derived.</summary>
    public void SetIntervalValue(int aInterval, DexiValue aValue) {
      Funct.SetIntervalValue(aInterval, aValue);
      FunctionChanged(IntervalRow(aInterval));
    }

    private void DoBound(Func<bool> aAction) {
      // Warns both when the text is not a number and when the add or change is refused.
      if (BoundValue == null || !aAction())
        MessageBox.Show("The bound must be a number strictly inside an interval (or, when changed, between the neighbouring bounds).",
          "Bound", MessageBoxButtons.OK, MessageBoxIcon.Warning);
    }

    public bool ApplyValueText(string aText) {
      // Nothing happens when a bound row or no row is selected.
      if (SelectedInterval < 0)
        return false;
      if (!FormFunctEditTabular.ParseValue(aText, Attribute.Scale, out var lValue)) {
        MessageBox.Show(string.Format("\"{0}\" is not a value of {1}.", aText, Attribute.Name), "Value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      SetIntervalValue(SelectedInterval, lValue);
      return true;
    }

    public void Undo() {
      fUndoRedo.Undo();
      UpdateForm();
    }

    public void Redo() {
      fUndoRedo.Redo();
      UpdateForm();
    }

    /// <summary>
    /// The function is copied, so later edits do not alter the stored state.
    /// </summary>
    public FunctionDiscretizeEditState GetFunctionState() =>
      new FunctionDiscretizeEditState { Funct = (DexiDiscretizeFunction)Funct.CopyFunction(), SelectedIndex = ViewIntervals.SelectedIndex };

    public void SetFunctionState(FunctionDiscretizeEditState aState) {
      // Restoring does not record a new undo state; a stored selection of -1 becomes row 0.
      Funct.SetUndoState(aState.Funct);
      UpdateList(Math.Max(0, aState.SelectedIndex));
    }

    protected void UpdateForm() {
      BtnBoundAdd.Enabled = BoundValue != null;
      BtnBoundEdit.Enabled = BoundValue != null && SelectedBound > 0;
      BtnBoundDelete.Enabled = SelectedBound > 0;
      ComboValue.Enabled = SelectedInterval >= 0;
      BtnUndo.Enabled = fUndoRedo.CanUndo;
      BtnRedo.Enabled = fUndoRedo.CanRedo;
    }

    protected void SelectionChanged() {
      fUpdateLevel++;
      try {
        // Only a bound row refills the Bound box and its association; on an interval row the box
        // keeps its text for adding a bound.
        if (SelectedBound > 0) {
          var lBound = Funct.IntervalLowBound[SelectedBound];
          TextBound.Text = Utils.FltToStr(lBound.Bound, false);
          ComboAssociation.SelectedIndex = lBound.Association == DexiBoundAssociation.Up ? 1 : 0;
        }
        ComboValue.Text = SelectedInterval < 0 ? "" : FormFunctEditTabular.ValueText(Funct.IntervalValue[SelectedInterval], Attribute.Scale);
      }
      finally {
        fUpdateLevel--;
      }
      UpdateForm();
    }
  }
}
