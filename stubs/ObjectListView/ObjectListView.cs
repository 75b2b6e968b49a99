// Stand-in for the ObjectListView library (namespace BrightIdeasSoftware), which no package registry
// serves here, written from this program's calls to it. This file holds the list itself: an
// owner-drawn System.Windows.Forms.ListView in Details view whose rows are model objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace BrightIdeasSoftware
{
  /// <summary>
  /// A list whose rows are model objects and whose cells are read through the columns. Rows are
  /// real items, re-read in place by Refresh and RefreshObject(s), and rebuilt only when the rows
  /// themselves change. Everything is owner-drawn: check boxes, images, renderers, decorations and
  /// (in TreeListView) the tree. SelectionChanged comes once, when the application is next idle and
  /// the selected items differ from those last reported, because Mono raises SelectedIndexChanged
  /// several times for a single click.
  /// </summary>
  public class ObjectListView : ListView, ISupportInitialize
  {
    public enum CellEditActivateMode { None, SingleClick, DoubleClick, F2Only, SingleClickAlways }
    public enum ColumnSelectBehaviour { None, InlineMenu, Submenu, ModelDialog }

    internal const TextFormatFlags TextFlags =
      TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
    internal const int Indent = 16;
    private const int CheckWidth = 16;

    private readonly List<OLVColumn> fAllColumns = new List<OLVColumn>();
    private readonly HashSet<object> fDisabled = new HashSet<object>();
    internal List<object> fObjects = new List<object>();
    private bool fCheckBoxes, fFullRowSelect, fFitting, fSelectionPending, fEditEnding;
    private ListViewItem[] fReportedSelection = new ListViewItem[0];
    private Control fEditor;
    private CellEditEventArgs fEditArgs;

    public ObjectListView()
    {
      OwnerDraw = true;
      View = View.Details;
      base.FullRowSelect = true;
    }

    // Settings that only the designers set; nothing here reads them.
    public bool HasCollapsibleGroups { get; set; }
    public bool IsSearchOnSortColumn { get; set; }
    public bool SelectAllOnControlA { get; set; }
    public bool SelectColumnsMenuStaysOpen { get; set; }
    public bool SelectColumnsOnRightClick { get; set; }
    public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; }
    public bool ShowFilterMenuOnRightClick { get; set; }
    public bool UseSubItemCheckBoxes { get; set; }

    /// <summary>Every column, shown or not; RebuildColumns shows those that are IsVisible.</summary>
    public List<OLVColumn> AllColumns => fAllColumns;
    public CellEditActivateMode CellEditActivation { get; set; }
    public bool CellEditUseWholeCell { get; set; }
    public Color SelectedBackColor { get; set; }
    public Color SelectedForeColor { get; set; }
    public bool ShowImagesOnSubItems { get; set; }
    public bool UseCellFormatEvents { get; set; }
    public bool IsSimpleDragSource { get; set; }
    public bool IsSimpleDropSink { get; set; }

    /// <summary>
    /// Check boxes are drawn by the list, after the tree indent, so the native ones stay off. The
    /// state comes from BooleanCheckStateGetter, else the bool aspect CheckedAspectName, else the
    /// last value that the putter returned.
    /// </summary>
    public new bool CheckBoxes
    {
      get => fCheckBoxes;
      set { fCheckBoxes = value; Invalidate(); }
    }
    public string CheckedAspectName { get; set; }
    public Func<object, bool> BooleanCheckStateGetter { get; set; }
    /// <summary>Gets the row and the new state; returns the state to keep if there is no getter.</summary>
    public Func<object, bool, bool> BooleanCheckStatePutter { get; set; }

    /// <summary>
    /// Only how a selected row is drawn: the native list always selects full rows, because Mono
    /// otherwise takes only its own idea of the text area as the row (for selection, clicks,
    /// double-clicks and drags), and that is not where the text is drawn here.
    /// </summary>
    public new bool FullRowSelect
    {
      get => fFullRowSelect;
      set { fFullRowSelect = value; Invalidate(); }
    }

    public event CellEditEventHandler CellEditStarting, CellEditValidating, CellEditFinishing, CellEditFinished;
    public event EventHandler<FormatRowEventArgs> FormatRow;
    public event EventHandler<FormatCellEventArgs> FormatCell;
    public event EventHandler<ToolTipShowingEventArgs> CellToolTipShowing;
    public event EventHandler<ModelDropEventArgs> ModelCanDrop, ModelDropped;
    public event EventHandler SelectionChanged;

    void ISupportInitialize.BeginInit() { }
    void ISupportInitialize.EndInit() => EnsureAllColumns();

    private void EnsureAllColumns()
    {
      if (fAllColumns.Count == 0)
        fAllColumns.AddRange(Columns.OfType<OLVColumn>());
    }

    internal virtual bool IsTree => false;

    // Rows

    /// <summary>Replaces the rows; null clears them. The selection is not kept.</summary>
    public virtual void SetObjects(IEnumerable aObjects)
    {
      fObjects = aObjects == null ? new List<object>() : aObjects.Cast<object>().ToList();
      BuildList(false);
    }

    public virtual void ClearObjects() => SetObjects(null);

    internal virtual List<OLVListItem> MakeRows() => fObjects.Select(m => new OLVListItem(m)).ToList();

    /// <summary>
    /// Brings the items in line with the rows. Keeping the state, they are updated in place when
    /// they are the same objects in the same order, else rebuilt and the selection put back; not
    /// keeping it, they are rebuilt without selection.
    /// </summary>
    internal void BuildList(bool aPreserveState)
    {
      var rows = MakeRows();
      var items = Items.Cast<OLVListItem>().ToList();
      if (aPreserveState && rows.Select(r => r.RowObject).SequenceEqual(items.Select(i => i.RowObject)))
      {
        for (int i = 0; i < rows.Count; i++)
        {
          items[i].fLevel = rows[i].fLevel;
          items[i].fCanExpand = rows[i].fCanExpand;
          items[i].fExpanded = rows[i].fExpanded;
          UpdateItem(items[i], i);
        }
      }
      else
      {
        var selected = aPreserveState ? SelectedItems.Cast<OLVListItem>().Select(i => i.RowObject).ToList() : new List<object>();
        var focused = aPreserveState ? (FocusedItem as OLVListItem)?.RowObject : null;
        BeginUpdate();
        try
        {
          Items.Clear();
          for (int i = 0; i < rows.Count; i++)
            UpdateItem(rows[i], i);
          Items.AddRange(rows.ToArray());
          foreach (var m in selected)
            SelectObject(m);
          if (focused != null)
            FocusedObject = focused;
        }
        finally
        {
          EndUpdate();
        }
      }
      FitFreeSpace();
      ScheduleSelectionChanged();
      Invalidate();
    }

    /// <summary>Re-reads one row: texts, check state, enabled state, formatting and tool tip.</summary>
    private void UpdateItem(OLVListItem aItem, int aIndex)
    {
      var m = aItem.RowObject;
      var subs = aItem.SubItems;
      if (!(subs[0] is OLVListSubItem))
        subs[0] = new OLVListSubItem();
      while (subs.Count < Columns.Count)
        subs.Add(new OLVListSubItem());
      while (subs.Count > Math.Max(1, Columns.Count))
        subs.RemoveAt(subs.Count - 1);
      aItem.fEnabled = !IsDisabled(m);
      aItem.fChecked = BooleanCheckStateGetter != null ? BooleanCheckStateGetter(m)
        : !string.IsNullOrEmpty(CheckedAspectName) ? OLVColumn.GetAspect(m, CheckedAspectName) is bool b && b
        : aItem.fChecked;
      foreach (OLVListSubItem s in subs)
      {
        s.BackColor = Color.Empty;
        s.Decoration = null;
      }
      FormatRow?.Invoke(this, new FormatRowEventArgs(aIndex, aItem));
      for (int i = 0; i < Columns.Count; i++)
      {
        var col = Columns[i] as OLVColumn;
        var sub = (OLVListSubItem)subs[i];
        sub.Text = col == null || col.CheckBoxes ? "" : col.GetStringValue(m);
        if (UseCellFormatEvents && col != null)
          FormatCell?.Invoke(this, new FormatCellEventArgs(aIndex, aItem, col, sub));
      }
      if (CellToolTipShowing != null)
      {
        var e = new ToolTipShowingEventArgs(m);
        CellToolTipShowing(this, e);
        aItem.ToolTipText = e.Text ?? "";
      }
    }

    public OLVListItem ModelToItem(object aModel)
    {
      if (aModel != null)
        foreach (OLVListItem item in Items)
          if (Equals(item.RowObject, aModel))
            return item;
      return null;
    }

    /// <summary>Re-reads every row in place, then repaints.</summary>
    public override void Refresh()
    {
      for (int i = 0; i < Items.Count; i++)
        UpdateItem((OLVListItem)Items[i], i);
      base.Refresh();
    }

    /// <summary>Re-reads the row in place; null and objects that are not shown are ignored.</summary>
    public void RefreshObject(object aModel) => RefreshObjects(new[] { aModel });

    public virtual void RefreshObjects(IList aModels)
    {
      if (aModels == null)
        return;
      foreach (var m in aModels)
      {
        var item = ModelToItem(m);
        if (item != null)
          UpdateItem(item, item.Index);
      }
      Invalidate();
    }

    /// <summary>Disabled rows are greyed, can't be selected and their check box can't be toggled.</summary>
    public void DisableObject(object aModel)
    {
      if (aModel == null)
        return;
      fDisabled.Add(aModel);
      var item = ModelToItem(aModel);
      if (item != null)
      {
        item.Selected = false;
        RefreshObject(aModel);
      }
    }

    public void EnableObject(object aModel)
    {
      if (aModel != null && fDisabled.Remove(aModel))
        RefreshObject(aModel);
    }

    public void EnableObjects(IList aModels)
    {
      if (aModels != null)
        foreach (var m in aModels)
          EnableObject(m);
    }

    private bool IsDisabled(object aModel) => aModel != null && fDisabled.Contains(aModel);

    // Selection

    /// <summary>The row object if exactly one row is selected, else null.</summary>
    public object SelectedObject => SelectedIndices.Count == 1 ? ((OLVListItem)Items[SelectedIndices[0]]).RowObject : null;

    /// <summary>The display index of the single selected row, else -1.</summary>
    public int SelectedIndex
    {
      get => SelectedIndices.Count == 1 ? SelectedIndices[0] : -1;
      set
      {
        if (value == SelectedIndex && (value >= 0 || SelectedIndices.Count == 0))
          return;
        SelectedIndices.Clear();
        if (value >= 0 && value < Items.Count)
          Items[value].Selected = true;
        ScheduleSelectionChanged();
      }
    }

    public object FocusedObject
    {
      get => (FocusedItem as OLVListItem)?.RowObject;
      set
      {
        var item = ModelToItem(value);
        if (item != null)
          item.Focused = true;
      }
    }

    /// <summary>Selects the row if it is shown and enabled; without MultiSelect, alone.</summary>
    public void SelectObject(object aModel)
    {
      var item = ModelToItem(aModel);
      if (item == null || !item.fEnabled)
        return;
      if (!MultiSelect)
        foreach (var other in SelectedItems.Cast<ListViewItem>().Where(i => i != item).ToList())
          other.Selected = false;
      item.Selected = true;
      ScheduleSelectionChanged();
    }

    internal ListViewItem CurrentItem => SelectedIndices.Count > 0 ? Items[SelectedIndices[0]] : FocusedItem;

    /// <summary>A click on a disabled row leaves the selection as it was.</summary>
    protected override void OnSelectedIndexChanged(EventArgs e)
    {
      var disabled = SelectedItems.Cast<OLVListItem>().Where(i => !i.fEnabled).ToList();
      foreach (var item in disabled)
        item.Selected = false;
      if (disabled.Count > 0 && SelectedIndices.Count == 0)
        foreach (var item in fReportedSelection.Where(i => i.ListView == this))
          item.Selected = true;
      base.OnSelectedIndexChanged(e);
      ScheduleSelectionChanged();
    }

    private void ScheduleSelectionChanged()
    {
      if (fSelectionPending || IsDisposed)
        return;
      fSelectionPending = true;
      Application.Idle += OnIdle;
    }

    private void OnIdle(object aSender, EventArgs e)
    {
      Application.Idle -= OnIdle;
      fSelectionPending = false;
      if (IsDisposed)
        return;
      var now = SelectedItems.Cast<ListViewItem>().ToArray();
      if (now.SequenceEqual(fReportedSelection))
        return;
      fReportedSelection = now;
      SelectionChanged?.Invoke(this, EventArgs.Empty);
    }

    protected override void Dispose(bool aDisposing)
    {
      if (fSelectionPending)
        Application.Idle -= OnIdle;
      fSelectionPending = false;
      base.Dispose(aDisposing);
    }

    // Columns

    /// <summary>Shows the IsVisible columns of AllColumns, in their order.</summary>
    public void RebuildColumns()
    {
      EnsureAllColumns();
      FinishEdit(true);
      BeginUpdate();
      try
      {
        Columns.Clear();
        Columns.AddRange(fAllColumns.Where(c => c.IsVisible).ToArray());
      }
      finally
      {
        EndUpdate();
      }
      BuildList(true);
    }

    /// <summary>Columns that FillsFreeSpace share the width that the others leave.</summary>
    private void FitFreeSpace()
    {
      var fill = Columns.OfType<OLVColumn>().Where(c => c.FillsFreeSpace).ToList();
      if (fFitting || fill.Count == 0)
        return;
      int free = ClientSize.Width - Columns.Cast<ColumnHeader>().Where(c => !fill.Contains(c)).Sum(c => c.Width);
      int header = HeaderStyle == ColumnHeaderStyle.None ? 0 : Font.Height + 8;
      if (Items.Count > 0 && Items[Items.Count - 1].Bounds.Bottom - Items[0].Bounds.Top > ClientSize.Height - header)
        free -= SystemInformation.VerticalScrollBarWidth;
      fFitting = true;
      try
      {
        foreach (var c in fill)
          c.Width = Math.Max(c.MinimumWidth, free / fill.Count);
      }
      finally
      {
        fFitting = false;
      }
    }

    protected override void OnClientSizeChanged(EventArgs e)
    {
      base.OnClientSizeChanged(e);
      FitFreeSpace();
    }

    protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
    {
      base.OnColumnWidthChanged(e);
      FitFreeSpace();
      Invalidate();
    }

    internal int ContentWidth(OLVColumn aColumn)
    {
      int w = 20;
      foreach (OLVListItem item in Items)
      {
        var text = CellParts(item, aColumn, new Rectangle(0, 0, 10000, 16), out _, out _, out _);
        w = Math.Max(w, text.X + TextRenderer.MeasureText(item.SubItems[aColumn.Index].Text, Font).Width + 6);
      }
      return w;
    }

    // Geometry and drawing

    internal Rectangle CellBounds(OLVListItem aItem, int aColumn)
    {
      var row = aItem.Bounds;
      int x = row.X;
      foreach (var c in Columns.Cast<ColumnHeader>().OrderBy(c => c.DisplayIndex))
      {
        if (c.Index == aColumn)
          return new Rectangle(x, row.Y, c.Width, row.Height);
        x += c.Width;
      }
      return Rectangle.Empty;
    }

    /// <summary>Splits a cell into tree glyph, check box and image; returns the text area.</summary>
    internal Rectangle CellParts(OLVListItem aItem, OLVColumn aColumn, Rectangle aCell,
      out Rectangle aGlyph, out Rectangle aCheck, out Rectangle aImage)
    {
      int x = aCell.X;
      bool first = aColumn.Index == 0;
      Rectangle Part(int aWidth)
      {
        var r = new Rectangle(x, aCell.Y, aWidth, aCell.Height);
        x += aWidth;
        return r;
      }
      if (first && IsTree)
        x += aItem.fLevel * Indent;
      aGlyph = first && IsTree ? Part(Indent) : Rectangle.Empty;
      aCheck = aColumn.CheckBoxes || (first && CheckBoxes) ? Part(CheckWidth) : Rectangle.Empty;
      aImage = SmallImageList != null && aColumn.ImageGetter != null && (first || ShowImagesOnSubItems)
        ? Part(SmallImageList.ImageSize.Width + 2) : Rectangle.Empty;
      return Rectangle.FromLTRB(Math.Min(x, aCell.Right), aCell.Y, aCell.Right, aCell.Bottom);
    }

    /// <summary>The row and column under a point in client coordinates, or null.</summary>
    private OLVListItem HitCell(Point aPoint, out int aColumn)
    {
      aColumn = -1;
      foreach (OLVListItem item in Items)
      {
        var b = item.Bounds;
        if (aPoint.Y < b.Top || aPoint.Y >= b.Bottom)
          continue;
        for (int i = 0; i < Columns.Count; i++)
          if (CellBounds(item, i).Contains(aPoint))
          {
            aColumn = i;
            return item;
          }
        return null;
      }
      return null;
    }

    public OlvListViewHitTestInfo OlvHitTest(int aX, int aY) =>
      new OlvListViewHitTestInfo(HitCell(new Point(aX, aY), out _)?.RowObject);

    protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
    {
      e.DrawDefault = true;
      base.OnDrawColumnHeader(e);
    }

    protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
    {
      base.OnDrawSubItem(e);
      var item = e.Item as OLVListItem;
      var col = e.ColumnIndex < Columns.Count ? Columns[e.ColumnIndex] as OLVColumn : null;
      if (item == null || col == null || !(item.SubItems[e.ColumnIndex] is OLVListSubItem sub))
      {
        e.DrawDefault = true;
        return;
      }
      var g = e.Graphics;
      var cell = new Rectangle(e.Bounds.X, e.Bounds.Y, col.Width, e.Bounds.Height);
      var text = CellParts(item, col, cell, out var glyph, out var check, out var image);
      bool selected = item.Selected && (FullRowSelect || col.Index == 0);
      var back = selected ? (SelectedBackColor.IsEmpty ? SystemColors.Highlight : SelectedBackColor) : sub.BackColor;
      var fore = !item.fEnabled ? SystemColors.GrayText
        : selected ? (SelectedForeColor.IsEmpty ? SystemColors.HighlightText : SelectedForeColor) : ForeColor;
      using (var b = new SolidBrush(sub.BackColor))
        g.FillRectangle(b, cell);
      if (selected)
        using (var b = new SolidBrush(back))
          g.FillRectangle(b, FullRowSelect ? cell : text);
      if (item.fCanExpand && !glyph.IsEmpty)
      {
        var box = new Rectangle(glyph.X + (glyph.Width - 9) / 2, glyph.Y + (glyph.Height - 9) / 2, 8, 8);
        g.FillRectangle(SystemBrushes.Window, box);
        g.DrawRectangle(SystemPens.ControlDark, box);
        g.DrawLine(SystemPens.ControlText, box.X + 2, box.Y + 4, box.Right - 2, box.Y + 4);
        if (!item.fExpanded)
          g.DrawLine(SystemPens.ControlText, box.X + 4, box.Y + 2, box.X + 4, box.Bottom - 2);
      }
      if (!check.IsEmpty)
      {
        bool on = col.CheckBoxes ? col.GetValue(item.RowObject) is bool v && v : item.fChecked;
        var state = on
          ? (item.fEnabled ? CheckBoxState.CheckedNormal : CheckBoxState.CheckedDisabled)
          : (item.fEnabled ? CheckBoxState.UncheckedNormal : CheckBoxState.UncheckedDisabled);
        CheckBoxRenderer.DrawCheckBox(g, new Point(check.X + 1, check.Y + (check.Height - 13) / 2), state);
      }
      if (!image.IsEmpty)
      {
        var v = col.ImageGetter(item.RowObject);
        int index = v is int i ? i : v is string key ? SmallImageList.Images.IndexOfKey(key) : -1;
        if (index >= 0 && index < SmallImageList.Images.Count)
          SmallImageList.Draw(g, image.X, image.Y + (image.Height - SmallImageList.ImageSize.Height) / 2, index);
      }
      if (col.Renderer != null)
        col.Renderer.RenderCell(g, text, this, item, col, fore, back);
      else if (sub.Text.Length > 0)
      {
        var align = col.TextAlign == HorizontalAlignment.Right ? TextFormatFlags.Right
          : col.TextAlign == HorizontalAlignment.Center ? TextFormatFlags.HorizontalCenter : TextFormatFlags.Left;
        TextRenderer.DrawText(g, sub.Text, Font, text, fore, TextFlags | align);
      }
      sub.Decoration?.Draw(g, cell);
    }

    // Mouse and keys

    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);
      var item = HitCell(e.Location, out int ci);
      if (item == null || e.Button != MouseButtons.Left || !(Columns[ci] is OLVColumn col))
        return;
      CellParts(item, col, CellBounds(item, ci), out var glyph, out var check, out _);
      if (glyph.Contains(e.Location) && item.fCanExpand)
        ToggleExpansion(item.RowObject);
      else if (check.Contains(e.Location))
        ToggleCheck(item, col);
    }

    protected override void OnMouseDoubleClick(MouseEventArgs e)
    {
      base.OnMouseDoubleClick(e);
      if (CellEditActivation != CellEditActivateMode.DoubleClick || e.Button != MouseButtons.Left)
        return;
      // Not on the glyph, check box or image.
      var item = HitCell(e.Location, out int ci);
      if (item != null && Columns[ci] is OLVColumn col && e.X >= CellParts(item, col, CellBounds(item, ci), out _, out _, out _).X)
        StartCellEdit(item, ci);
    }

    /// <summary>
    /// F2 edits the first editable cell unless a KeyDown handler has opened an editor; Space toggles
    /// the check box. Handled is not looked at for these two keys, because Mono's list sets it for
    /// any key that it reads as a letter for its type-ahead search (F2 is 'q').
    /// </summary>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      base.OnKeyDown(e);
      if (!(CurrentItem is OLVListItem item))
        return;
      if (e.KeyCode == Keys.F2 && fEditor == null
        && (CellEditActivation == CellEditActivateMode.DoubleClick || CellEditActivation == CellEditActivateMode.F2Only))
      {
        var col = Columns.OfType<OLVColumn>().FirstOrDefault(c => c.IsEditable);
        if (col != null)
          StartCellEdit(item, col.Index);
      }
      else if (e.KeyCode == Keys.Space && CheckBoxes)
        ToggleCheck(item, null);
      else
        return;
      e.Handled = true;
    }

    internal virtual void ToggleExpansion(object aModel) { }

    /// <summary>
    /// Toggles the list's check box of the row (aColumn null or without CheckBoxes) or the column's.
    /// The putter, or else the aspect, takes the new state; then every row is re-read, since a
    /// putter may change others too, and ItemChecked is raised.
    /// </summary>
    private void ToggleCheck(OLVListItem aItem, OLVColumn aColumn)
    {
      if (aItem.ListView != this || !aItem.fEnabled)
        return;
      var m = aItem.RowObject;
      if (aColumn != null && aColumn.CheckBoxes)
      {
        bool on = !(aColumn.GetValue(m) is bool v && v);
        if (aColumn.Index == 0 && BooleanCheckStatePutter != null)
          BooleanCheckStatePutter(m, on);
        else
          aColumn.PutValue(m, on);
      }
      else
      {
        bool on = !aItem.fChecked;
        if (BooleanCheckStatePutter != null)
          on = BooleanCheckStatePutter(m, on);
        else if (!string.IsNullOrEmpty(CheckedAspectName))
          OLVColumn.PutAspect(m, CheckedAspectName, on);
        aItem.fChecked = on;
      }
      Refresh();
      OnItemChecked(new ItemCheckedEventArgs(aItem));
    }

    // Cell editing

    /// <summary>
    /// Opens an editor over the cell: an IntUpDown for an int aspect, else a TextBox. It is placed
    /// before CellEditStarting, which may move it or cancel. Enter or leaving the editor validates
    /// and commits; Escape cancels.
    /// </summary>
    public void StartCellEdit(OLVListItem aItem, int aSubItemIndex)
    {
      if (aItem == null || aItem.ListView != this || aSubItemIndex < 0 || aSubItemIndex >= Columns.Count)
        return;
      var col = Columns[aSubItemIndex] as OLVColumn;
      if (col == null || !col.IsEditable || !aItem.fEnabled)
        return;
      FinishEdit(false);
      if (fEditor != null)
        return;
      var value = col.GetValue(aItem.RowObject);
      Control editor = value is int n
        ? new IntUpDown { Value = n, fKeyHandler = EditorKey }
        : (Control)new CellTextBox { Text = Convert.ToString(value), fKeyHandler = EditorKey };
      var cell = CellBounds(aItem, aSubItemIndex);
      editor.Font = Font;
      editor.Bounds = CellEditUseWholeCell || col.CellEditUseWholeCell ? cell : CellParts(aItem, col, cell, out _, out _, out _);
      Controls.Add(editor);
      editor.BringToFront();
      fEditor = editor;
      fEditArgs = new CellEditEventArgs(col, aItem.RowObject, editor);
      CellEditStarting?.Invoke(this, fEditArgs);
      if (fEditArgs.Cancel)
      {
        fEditor = null;
        fEditArgs = null;
        Controls.Remove(editor);
        editor.Dispose();
        return;
      }
      editor.Leave += (s, e) => FinishEdit(false, true);
      editor.Focus();
      (editor as TextBox)?.SelectAll();
    }

    private bool EditorKey(Keys aKey)
    {
      if (aKey == Keys.Enter)
        FinishEdit(false);
      else if (aKey == Keys.Escape)
        FinishEdit(true);
      else
        return false;
      return true;
    }

    /// <summary>
    /// Ends the open edit. A commit raises CellEditValidating; if that cancels, the editor stays
    /// open after Enter, and the edit is cancelled when the editor lost the focus. Then comes
    /// CellEditFinishing; unless cancelled, the column writes the value, the row is re-read and
    /// CellEditFinished follows. A cancelled edit raises only CellEditFinishing, with Cancel set.
    /// </summary>
    private void FinishEdit(bool aCancel, bool aLeaving = false)
    {
      var editor = fEditor;
      var args = fEditArgs;
      if (editor == null || fEditEnding)
        return;
      fEditEnding = true;
      try
      {
        args.Cancel = false;
        args.NewValue = EditorValue(editor);
        if (!aCancel)
        {
          CellEditValidating?.Invoke(this, args);
          if (args.Cancel && !aLeaving)
            return;
          aCancel = args.Cancel;
        }
        args.Cancel = aCancel;
        CellEditFinishing?.Invoke(this, args);
        fEditor = null;
        fEditArgs = null;
        bool focused = editor.ContainsFocus;
        Controls.Remove(editor);
        editor.Dispose();
        if (focused)
          Focus();
        if (args.Cancel)
          return;
        args.Column.PutValue(args.RowObject, args.NewValue);
        RefreshObject(args.RowObject);
        CellEditFinished?.Invoke(this, args);
      }
      finally
      {
        fEditEnding = false;
      }
    }

    private static object EditorValue(Control aEditor)
    {
      if (!(aEditor is IntUpDown box))
        return aEditor.Text;
      if (!decimal.TryParse(box.Text, NumberStyles.Integer, CultureInfo.CurrentCulture, out decimal v))
        v = box.Value;
      return (int)Math.Max(box.Minimum, Math.Min(box.Maximum, v));
    }

    // Drag and drop within and between lists

    private class DragData
    {
      internal ObjectListView fSource;
      internal IList fModels;
    }

    protected override void OnItemDrag(ItemDragEventArgs e)
    {
      base.OnItemDrag(e);
      if (!IsSimpleDragSource)
        return;
      var models = new ArrayList(SelectedItems.Cast<OLVListItem>().Select(i => i.RowObject).ToList());
      if (models.Count == 0 && e.Item is OLVListItem item)
        models.Add(item.RowObject);
      if (models.Count > 0)
        DoDragDrop(new DataObject(typeof(DragData).FullName, new DragData { fSource = this, fModels = models }), DragDropEffects.Move);
    }

    protected override void OnDragEnter(DragEventArgs e)
    {
      base.OnDragEnter(e);
      RaiseDrop(e, false);
    }

    protected override void OnDragOver(DragEventArgs e)
    {
      base.OnDragOver(e);
      RaiseDrop(e, false);
    }

    protected override void OnDragDrop(DragEventArgs e)
    {
      base.OnDragDrop(e);
      RaiseDrop(e, true);
    }

    /// <summary>ModelCanDrop decides the effect; handlers start from None.</summary>
    private void RaiseDrop(DragEventArgs e, bool aDrop)
    {
      if (!IsSimpleDropSink)
        return;
      var data = e.Data?.GetData(typeof(DragData).FullName) as DragData;
      var target = HitCell(PointToClient(new Point(e.X, e.Y)), out _)?.RowObject;
      var args = new ModelDropEventArgs(data?.fSource, data?.fModels ?? new ArrayList(), target)
        { Effect = aDrop ? e.Effect : DragDropEffects.None };
      if (data != null)
        (aDrop ? ModelDropped : ModelCanDrop)?.Invoke(this, args);
      e.Effect = args.Effect;
    }
  }
}
