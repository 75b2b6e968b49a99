using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

using BrightIdeasSoftware;

using DexiLibrary;
using DexiUtils;
using Res = DEXiWin.Properties.Resources;

namespace DexiWin
{
  /// <summary>
  /// The common part of the Alternatives and Evaluation tabs: the attribute tree with one column per
  /// shown alternative, the current alternative (the column that Left/Right step through, shown as
  /// the highlighted cell of the selected row), and the View menu: expand and collapse, resize
  /// columns, and which alternatives are shown. Subclasses say what a cell shows and which set of
  /// FormModel.AltVisibility they use.
  /// </summary>
  public class CtrlFormAltTree : CtrlForm
  {
    protected DexiModel fModel;
    protected int fUpdateLevel;
    protected int fAlt = -1;
    private readonly List<OLVColumn> fAltColumns = new List<OLVColumn>();
    private readonly List<ToolStripMenuItem> fShortcutItems = new List<ToolStripMenuItem>();

    protected readonly TreeListView AltTree = new TreeListView();
    protected readonly OLVColumn ColAttribute = new OLVColumn();
    protected readonly MenuStrip FormMenu = new MenuStrip();
    protected readonly ToolStrip FormTool = new ToolStrip();
    protected readonly ContextMenuStrip PopMenu = new ContextMenuStrip();
    protected readonly ToolStripMenuItem ItemMenuEdit = new ToolStripMenuItem("&Edit") { MergeAction = MergeAction.MatchOnly };
    protected readonly ToolStripMenuItem ItemMenuView = new ToolStripMenuItem("&View") { MergeAction = MergeAction.Insert, MergeIndex = 2 };
    protected readonly ToolStripMenuItem ItemMenuShown = new ToolStripMenuItem("S&hown alternatives");

    public CtrlFormAltTree()
      : base()
    {
      CtrlMenu = FormMenu;
      CtrlTool = FormTool;

      ColAttribute.Text = "Attribute";
      ColAttribute.Width = 250;
      ColAttribute.MinimumWidth = 100;
      ColAttribute.AspectName = "Name";
      ColAttribute.IsEditable = false;
      ColAttribute.ImageGetter = AttributeImageGetter;
      AltTree.AllColumns.Add(ColAttribute);
      AltTree.Columns.Add(ColAttribute);
      AltTree.Dock = DockStyle.Fill;
      AltTree.HideSelection = false;
      AltTree.MultiSelect = false;
      AltTree.FullRowSelect = false;
      AltTree.CellEditActivation = ObjectListView.CellEditActivateMode.None;
      AltTree.UseCellFormatEvents = true;
      AltTree.SmallImageList = AppData.ModelImages;
      AltTree.ContextMenuStrip = PopMenu;
      AltTree.CanExpandGetter = x => x is DexiAttribute && (x as DexiAttribute).IsAggregate;
      AltTree.ChildrenGetter = x => x is DexiAttribute ? (x as DexiAttribute).AllInputs() : null;
      AltTree.FormatCell += AltTree_FormatCell;
      AltTree.SelectionChanged += (s, e) => { AltTree.Refresh(); UpdateForm(); };
      AltTree.MouseDown += AltTree_MouseDown;
      AltTree.ColumnClick += (s, e) => { if (AltTree.Columns[e.Column].Tag is int i) SetCurrent(i); };

      FormMenu.Items.AddRange(new ToolStripItem[] { ItemMenuEdit, ItemMenuView });
      ItemMenuView.DropDownItems.AddRange(new ToolStripItem[] {
        new ToolStripMenuItem("Expand &all", Res.ImgTreeExpandAll, (s, e) => ViewTree(() => AltTree.ExpandAll())),
        new ToolStripMenuItem("Expand &one level", Res.ImgTreeExpandOne, (s, e) => ViewTree(() => AltTree.ExpandOneLevel())),
        new ToolStripMenuItem("&Collapse all", Res.ImgTreeCollapseAll, (s, e) => ViewTree(() => AltTree.CollapseAll())),
        new ToolStripMenuItem("Collapse one le&vel", Res.ImgTreeCollapseOne, (s, e) => ViewTree(() => AltTree.CollapseOneLevel())),
        new ToolStripMenuItem("&Resize columns", null, (s, e) => ResizeColumns()) { ShortcutKeyDisplayString = "F8" },
        new ToolStripSeparator(),
        ItemMenuShown});
      // One item per alternative, made afresh each time the list opens; a click shows or hides it.
      ItemMenuShown.DropDownItems.Add("-");
      ItemMenuShown.DropDownOpening += (s, e) =>
      {
        ItemMenuShown.DropDownItems.Clear();
        ItemMenuShown.DropDownItems.Add(new ToolStripMenuItem("&All", null, (s1, e1) => ShowAll()));
        ItemMenuShown.DropDownItems.Add(new ToolStripSeparator());
        for (int i = 0; i < AltCount; i++)
        {
          int lAlt = i;
          ItemMenuShown.DropDownItems.Add(new ToolStripMenuItem(Model.AltNames[i].Name, null,
            (s1, e1) => SetShown(lAlt, !IsShown(lAlt))) { Checked = IsShown(i) });
        }
      };
      Controls.Add(AltTree);
      Controls.Add(FormTool);
      Controls.Add(FormMenu);
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        AltTree.SmallImageList = null;
        fModel = null;
      }
      base.Dispose(disposing);
    }

    #region Building menus

    /// <summary>
    /// Adds a command to a menu and, if asked, to the tool bar and the tree's pop-up menu; returns
    /// all its items, for AppUtils.Enable.
    /// </summary>
    protected ToolStripItem[] AddCommand(ToolStripMenuItem aMenu, string aText, Image aImage, EventHandler aClick,
      Keys aKeys = Keys.None, string aKeyText = null, bool aTool = true, bool aPop = true)
    {
      var lItems = new List<ToolStripItem>();
      lItems.Add(new ToolStripMenuItem(aText, aImage, aClick) { ShortcutKeys = aKeys, ShortcutKeyDisplayString = aKeyText });
      aMenu.DropDownItems.Add(lItems[0]);
      if (aKeys != Keys.None)
        fShortcutItems.Add((ToolStripMenuItem)lItems[0]);
      if (aTool)
      {
        lItems.Add(new ToolStripButton(aText, aImage, aClick) { DisplayStyle = ToolStripItemDisplayStyle.Image,
          ToolTipText = aText.Replace("&", "").Replace("...", "") });
        FormTool.Items.Add(lItems[1]);
      }
      if (aPop)
      {
        lItems.Add(new ToolStripMenuItem(aText, aImage, aClick));
        PopMenu.Items.Add(lItems[lItems.Count - 1]);
      }
      foreach (var lItem in lItems)
        lItem.ImageTransparentColor = Color.Magenta;
      return lItems.ToArray();
    }

    protected void AddSeparator(ToolStripMenuItem aMenu, bool aTool = true, bool aPop = true)
    {
      aMenu.DropDownItems.Add(new ToolStripSeparator());
      if (aTool)
        FormTool.Items.Add(new ToolStripSeparator());
      if (aPop && PopMenu.Items.Count > 0)
        PopMenu.Items.Add(new ToolStripSeparator());
    }

    /// <summary>The expand/collapse buttons at the end of the tool bar.</summary>
    protected void AddViewButtons()
    {
      FormTool.Items.Add(new ToolStripSeparator());
      foreach (ToolStripItem lItem in ItemMenuView.DropDownItems)
        if (lItem.Image != null)
          FormTool.Items.Add(new ToolStripButton(lItem.Text, lItem.Image, (s, e) => lItem.PerformClick())
            { DisplayStyle = ToolStripItemDisplayStyle.Image, ToolTipText = lItem.Text.Replace("&", ""), ImageTransparentColor = Color.Magenta });
    }

    #endregion

    #region What subclasses say

    /// <summary>The FormModel.AltVisibility set of this tab; null (no model form) shows all.</summary>
    protected virtual SetOfInt Visibility => null;

    /// <summary>The value shown in a cell, or null for an empty cell.</summary>
    protected virtual DexiValue CellValue(DexiAttribute aAtt, int aAlt) => null;

    protected virtual void UpdateCommands() { }

    #endregion

    #region Cells and columns

    protected int AltCount => Model?.AltCount ?? 0;

    public bool IsShown(int aAlt) => 0 <= aAlt && aAlt < AltCount && (Visibility == null || Visibility.Contains(aAlt));

    /// <summary>The model indices of the alternatives that have a column, in order.</summary>
    public int[] ShownAlternatives => Enumerable.Range(0, AltCount).Where(IsShown).ToArray();

    /// <summary>The alternative of the current column; -1 when none is shown.</summary>
    public int CurrentAlternative
    {
      get { return IsShown(fAlt) ? fAlt : -1; }
      set { SetCurrent(value); }
    }

    public DexiAttribute SelectedAttribute => AltTree.SelectedObject as DexiAttribute;

    /// <summary>The text of a cell as the tab shows it: a value on the attribute's scale.</summary>
    public string CellText(DexiAttribute aAtt, int aAlt) => ValueComposite(aAtt, aAlt).ToString();

    protected CompositeString ValueComposite(DexiAttribute aAtt, int aAlt)
    {
      if (aAtt == null || aAlt < 0 || aAlt >= AltCount)
        return new CompositeString();
      var lStrings = new DexiScaleStrings(false, ValueStringType.Text, -1);
      return lStrings.ValueOnScaleComposite(CellValue(aAtt, aAlt), aAtt.Scale);
    }

    protected OLVColumn ColumnOf(int aAlt) => fAltColumns.FirstOrDefault(c => (int)c.Tag == aAlt);

    /// <summary>
    /// One column per shown alternative, titled by its name; the attribute column and the widths
    /// of alternatives that keep a column stay.
    /// </summary>
    protected void RebuildAltColumns()
    {
      var lWidths = new Dictionary<string, int>();
      foreach (var c in fAltColumns)
        lWidths[c.Text] = c.Width;
      foreach (var c in fAltColumns)
        AltTree.AllColumns.Remove(c);
      fAltColumns.Clear();
      foreach (var i in ShownAlternatives)
      {
        int lAlt = i;
        var lName = Model.AltNames[i].Name;
        var lCol = new OLVColumn()
        {
          Text = lName, Tag = i, IsEditable = false, MinimumWidth = 40, Sortable = false,
          Width = lWidths.TryGetValue(lName, out int w) ? w : 120,
          AspectGetter = x => CellText(x as DexiAttribute, lAlt),
          Renderer = new AltValueRenderer(this, lAlt),
        };
        fAltColumns.Add(lCol);
        AltTree.AllColumns.Add(lCol);
      }
      if (!IsShown(fAlt))
        fAlt = fAltColumns.Count > 0 ? (int)fAltColumns[0].Tag : -1;
      AltTree.RebuildColumns();
    }

    /// <summary>Reads the tree and the columns anew from the model, keeping expansion and selection.</summary>
    protected void RefreshAll()
    {
      if (Model == null)
        return;
      fUpdateLevel++;
      try
      {
        var lSelected = SelectedAttribute;
        SyncVisibility();
        AltTree.SetObjects(Model.Root.AllInputs());
        AltTree.RebuildAll(true);
        RebuildAltColumns();
        if (lSelected != null)
          AltTree.SelectObject(lSelected);
        if (SelectedAttribute == null && Model.First != null)
          AltTree.SelectObject(Model.First);
      }
      finally
      {
        fUpdateLevel--;
      }
      UpdateForm();
    }

    /// <summary>
    /// When the number of alternatives changed elsewhere (undo, redo, import), those past the old
    /// count are shown and indices past the new count dropped.
    /// </summary>
    private void SyncVisibility()
    {
      var lVis = AppUtils.ModelForm(this)?.AltVisibility;
      if (lVis != null && lVis.AltCount != AltCount)
      {
        foreach (var s in new[] { lVis.AlternativeVisibility, lVis.EvaluationVisibility })
        {
          for (int i = lVis.AltCount; i < AltCount; i++)
            s.Include(i);
          for (int i = AltCount; i < lVis.AltCount; i++)
            s.Exclude(i);
        }
        lVis.AltCount = AltCount;
      }
    }

    /// <summary>Applies an index change to both tabs' visibility sets (they hold model indices).</summary>
    protected void AdjustVisibility(Action<SetOfInt> aChange)
    {
      var lVis = AppUtils.ModelForm(this)?.AltVisibility;
      if (lVis != null)
      {
        aChange(lVis.AlternativeVisibility);
        if (lVis.EvaluationVisibility != lVis.AlternativeVisibility)
          aChange(lVis.EvaluationVisibility);
        lVis.AltCount = AltCount;
      }
    }

    public void SetShown(int aAlt, bool aShown)
    {
      if (Visibility == null || aAlt < 0 || aAlt >= AltCount)
        return;
      if (aShown)
        Visibility.Include(aAlt);
      else
        Visibility.Exclude(aAlt);
      RebuildAltColumns();
      UpdateForm();
    }

    public void ShowAll()
    {
      if (Visibility == null)
        return;
      Visibility.Include(Enumerable.Range(0, AltCount));
      RebuildAltColumns();
      UpdateForm();
    }

    protected void SetCurrent(int aAlt)
    {
      if (!IsShown(aAlt))
        return;
      fAlt = aAlt;
      AltTree.Refresh();
      UpdateForm();
    }

    /// <summary>The column under a point of the tree, or null.</summary>
    protected OLVColumn ColumnAt(Point aPoint)
    {
      var lItem = AltTree.GetItemAt(0, aPoint.Y) ?? (AltTree.Items.Count > 0 ? AltTree.Items[0] : null);
      int x = lItem?.Bounds.X ?? 0;
      foreach (var c in AltTree.Columns.Cast<ColumnHeader>().OrderBy(c => c.DisplayIndex))
      {
        if (aPoint.X >= x && aPoint.X < x + c.Width)
          return c as OLVColumn;
        x += c.Width;
      }
      return null;
    }

    private void AltTree_MouseDown(object sender, MouseEventArgs e)
    {
      if (ColumnAt(e.Location)?.Tag is int i)
        SetCurrent(i);
    }

    /// <summary>The current cell (selected row, current column) is highlighted.</summary>
    private void AltTree_FormatCell(object sender, FormatCellEventArgs e)
    {
      if (e.Column.Tag is int i && i == fAlt && e.Model == AltTree.SelectedObject)
      {
        e.SubItem.BackColor = AppSettings.SelectedColor;
        e.SubItem.Decoration = new CellBorderDecoration() { BorderPen = AppSettings.EditPen, FillBrush = null };
      }
    }

    protected object AttributeImageGetter(object aRow)
    {
      var lAtt = aRow as DexiAttribute;
      var lName = lAtt == null ? "?" : lAtt.IsLinked ? "Link" : lAtt.IsAggregate ? "Root" : "Basic";
      int lInd = AppData.ModelImages.Images.IndexOfKey(lName);
      return lInd >= 0 ? lInd : (int?)null;
    }

    #endregion

    #region Commands

    private void ViewTree(Action aAction)
    {
      aAction();
      UpdateForm();
    }

    protected void UpdateForm()
    {
      if (fUpdateLevel > 0 || Model == null)
        return;
      AppUtils.Enable(AltCount > 0, ItemMenuShown);
      UpdateCommands();
      AppUtils.UpdateModelForm(this);
      AppData.AppForm?.UpdateForm();
    }

    public void SaveState()
    {
      AppUtils.ModelForm(this)?.SaveState();
    }

    public DexiModel Model
    {
      get { return fModel; }
      set { fModel = value; }
    }

    public void Init()
    {
      RefreshAll();
      AltTree.ExpandAll();
    }

    public virtual void DataChanged()
    {
      RefreshAll();
    }

    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      if (Visible && Model != null)
        DataChanged();
    }

    /// <summary>
    /// Left/Right (forwarded by FormModel) step the current column through the shown alternatives;
    /// with Ctrl they go to MoveCurrent. In an open cell editor they move the caret.
    /// </summary>
    public void DoKeyDown(object sender, KeyEventArgs e)
    {
      bool lLeft = e.KeyCode == Keys.Left;
      var lBox = Editor;
      if (lBox != null)
      {
        lBox.SelectionStart = Math.Max(0, lBox.SelectionStart + (lLeft ? -1 : 1));
        lBox.SelectionLength = 0;
        return;
      }
      if (e.Control)
      {
        MoveCurrent(lLeft);
        return;
      }
      var lShown = ShownAlternatives;
      int lPos = Array.IndexOf(lShown, fAlt) + (lLeft ? -1 : 1);
      if (0 <= lPos && lPos < lShown.Length)
        SetCurrent(lShown[lPos]);
    }

    protected virtual void MoveCurrent(bool aLeft) { }

    /// <summary>
    /// This tab's shortcuts go first, before the form looks at all menus: under Mono the hidden
    /// menus of the other tabs would otherwise take shortcuts they share (Ctrl+Ins, Ctrl+Del, Ctrl+D).
    /// </summary>
    protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
    {
      var lItem = fShortcutItems.FirstOrDefault(i => i.ShortcutKeys == keyData && i.Enabled);
      if (lItem == null)
        return base.ProcessCmdKey(ref msg, keyData);
      lItem.PerformClick();
      return true;
    }

    /// <summary>The open cell editor, if it has the focus.</summary>
    protected TextBox Editor => AltTree.Controls.OfType<TextBox>().FirstOrDefault(b => b.Focused);

    public void ResizeColumns()
    {
      ColAttribute.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
      foreach (var c in fAltColumns)
      {
        c.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
        c.Width = Math.Max(c.Width, TextRenderer.MeasureText(c.Text, AltTree.Font).Width + 12);
      }
    }

    #endregion

    /// <summary>Draws a cell's value in the colours of its categories on the scale (bad, neutral, good).</summary>
    private class AltValueRenderer : BaseRenderer
    {
      private readonly CtrlFormAltTree fOwner;
      private readonly int fAlt;

      public AltValueRenderer(CtrlFormAltTree aOwner, int aAlt)
      {
        fOwner = aOwner;
        fAlt = aAlt;
      }

      public override void Render(Graphics g, Rectangle r)
      {
        var lSettings = fOwner.Model?.Settings;
        var lElements = fOwner.ValueComposite(RowObject as DexiAttribute, fAlt).Elements;
        if (lSettings == null || lElements == null)
          return;
        int x = r.X + 3;
        foreach (var lElement in lElements)
        {
          var lColor = new ColorData(lElement.Tag < 0 ? lSettings.BadColor : lElement.Tag > 0 ? lSettings.GoodColor : lSettings.NeutralColor).NewColor();
          var lFlags = TextFormatFlags.NoPadding | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
          var lRect = new Rectangle(x, r.Y, Math.Max(0, r.Right - x), r.Height);
          TextRenderer.DrawText(g, lElement.Str, Font, lRect, lColor, lFlags);
          // Measured with a following dot, so that trailing spaces count.
          x += TextRenderer.MeasureText(g, lElement.Str + ".", Font, new Size(int.MaxValue, r.Height), lFlags).Width
            - TextRenderer.MeasureText(g, ".", Font, new Size(int.MaxValue, r.Height), lFlags).Width;
          if (x >= r.Right)
            break;
        }
      }
    }
  }

  /// <summary>
  /// The Alternatives tab: the values of the alternatives' basic attributes, entered in place (a
  /// discrete value by its name, a continuous one as a number) or through FormValueEditor (sets and
  /// distributions); adding, deleting, duplicating and moving alternatives; their names and
  /// descriptions. Every edit goes through the model, marks it modified and saves an undo state.
  /// </summary>
  public class CtrlFormAlternatives : CtrlFormAltTree
  {
    private readonly ToolStripItem[] ItemDescr, ItemAddLeft, ItemAddRight, ItemDelete, ItemDuplicate, ItemMoveLeft, ItemMoveRight, ItemEditValue;

    public CtrlFormAlternatives()
      : base()
    {
      Name = "CtrlFormAlternatives";
      AddSeparator(ItemMenuEdit, false);
      ItemDescr = AddCommand(ItemMenuEdit, "Alternative &name and description...", Res.ImgAlternativeDescr, (s, e) => { if (Visible) EditNameDescription(); });
      AddSeparator(ItemMenuEdit);
      ItemAddLeft = AddCommand(ItemMenuEdit, "Add alternative &left", Res.ImgAlternativeAddLeft, (s, e) => { if (Visible) AddAlternative(true); },
        Keys.Control | Keys.Shift | Keys.Insert);
      ItemAddRight = AddCommand(ItemMenuEdit, "Add alternative &right", Res.ImgAlternativeAddRight, (s, e) => { if (Visible) AddAlternative(false); },
        Keys.Control | Keys.Insert);
      ItemDelete = AddCommand(ItemMenuEdit, "&Delete alternative", Res.ImgAlternativeDelete, ItemDelete_Click, Keys.Control | Keys.Delete);
      ItemDuplicate = AddCommand(ItemMenuEdit, "D&uplicate alternative", Res.ImgAlternativeDuplicate, (s, e) => { if (Visible) DuplicateAlternative(); },
        Keys.Control | Keys.D);
      AddSeparator(ItemMenuEdit);
      ItemMoveLeft = AddCommand(ItemMenuEdit, "Move le&ft", Res.ImgMoveLeft, (s, e) => { if (Visible && Editor == null) MoveCurrent(true); }, Keys.Control | Keys.Left);
      ItemMoveRight = AddCommand(ItemMenuEdit, "Move r&ight", Res.ImgMoveRight, (s, e) => { if (Visible && Editor == null) MoveCurrent(false); }, Keys.Control | Keys.Right);
      AddSeparator(ItemMenuEdit);
      ItemEditValue = AddCommand(ItemMenuEdit, "&Edit value...", Res.ImgEdit, (s, e) => { if (Visible) EditValue(true); }, Keys.None, "Enter");
      AddViewButtons();

      AltTree.KeyDown += AltTree_KeyDown;
      AltTree.MouseDoubleClick += (s, e) => { if (ColumnAt(e.Location)?.Tag is int) EditValue(false); };
      AltTree.CellEditStarting += AltTree_CellEditStarting;
      AltTree.CellEditValidating += AltTree_CellEditValidating;
      AltTree.CellEditFinishing += AltTree_CellEditFinishing;
    }

    protected override SetOfInt Visibility => AppUtils.ModelForm(this)?.AltVisibility?.AlternativeVisibility;

    /// <summary>Basic attributes show their values (a linked one its link's); aggregate cells are empty.</summary>
    protected override DexiValue CellValue(DexiAttribute aAtt, int aAlt) =>
      aAtt.IsBasic ? Model[aAlt, aAtt.Link ?? aAtt] : null;

    /// <summary>Values are entered for basic attributes that have a scale and take no link's value.</summary>
    public static bool CanEditValue(DexiAttribute aAtt) => aAtt != null && aAtt.IsBasic && !aAtt.IsLinked && aAtt.Scale != null;

    protected override void UpdateCommands()
    {
      int lAlt = CurrentAlternative;
      var lShown = ShownAlternatives;
      int lPos = Array.IndexOf(lShown, lAlt);
      AppUtils.Enable(lAlt >= 0, ItemDescr);
      AppUtils.Enable(lAlt >= 0, ItemDelete);
      AppUtils.Enable(lAlt >= 0, ItemDuplicate);
      AppUtils.Enable(lAlt >= 0 || lShown.Length == 0, ItemAddLeft);
      AppUtils.Enable(lAlt >= 0 || lShown.Length == 0, ItemAddRight);
      AppUtils.Enable(lPos > 0, ItemMoveLeft);
      AppUtils.Enable(lPos >= 0 && lPos < lShown.Length - 1, ItemMoveRight);
      AppUtils.Enable(lAlt >= 0 && CanEditValue(SelectedAttribute), ItemEditValue);
    }

    /// <summary>Redraws after an alternative edit; the edit is recorded for undo.</summary>
    private void AlternativesEdited(int aCurrent)
    {
      Model.Modify();
      SaveState();
      fAlt = aCurrent;
      RebuildAltColumns();
      AltTree.Refresh();
      UpdateForm();
    }

    #region Alternatives

    /// <summary>
    /// Inserts a new alternative left or right of the current one (at the end when none is shown),
    /// shown on both tabs; returns its index.
    /// </summary>
    public int AddAlternative(bool aLeft)
    {
      int lAlt = CurrentAlternative;
      int lIdx = lAlt < 0 ? AltCount : aLeft ? lAlt : lAlt + 1;
      lIdx = Model.InsertAlternative(lIdx, "New alternative");
      AdjustVisibility(s => s.IncludeIndex(lIdx));
      AlternativesEdited(lIdx);
      return lIdx;
    }

    public void DeleteAlternative()
    {
      int lAlt = CurrentAlternative;
      if (lAlt < 0)
        return;
      var lShown = ShownAlternatives;
      int lPos = Array.IndexOf(lShown, lAlt);
      Model.DeleteAlternative(lAlt);
      AdjustVisibility(s => s.ExcludeIndex(lAlt));
      // The next shown alternative becomes current, else the previous one.
      int lNext = lPos + 1 < lShown.Length ? lShown[lPos + 1] - 1 : lPos > 0 ? lShown[lPos - 1] : -1;
      AlternativesEdited(lNext);
    }

    private void ItemDelete_Click(object sender, EventArgs e)
    {
      int lAlt = CurrentAlternative;
      if (!Visible || lAlt < 0)
        return;
      if (Model.Settings.Warnings && MessageBox.Show(String.Format("Delete alternative \"{0}\"?", Model.AltNames[lAlt].Name),
          "Confirm", MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
        return;
      DeleteAlternative();
    }

    /// <summary>Inserts a copy of the current alternative right of it; the copy becomes current.</summary>
    public void DuplicateAlternative()
    {
      int lAlt = CurrentAlternative;
      if (lAlt < 0)
        return;
      Model.DuplicateAlternative(lAlt);
      AdjustVisibility(s => s.IncludeIndex(lAlt + 1));
      AlternativesEdited(lAlt + 1);
    }

    /// <summary>Moves the current alternative to the place of its shown neighbour on the left or right.</summary>
    protected override void MoveCurrent(bool aLeft)
    {
      var lShown = ShownAlternatives;
      int lPos = Array.IndexOf(lShown, CurrentAlternative) + (aLeft ? -1 : 1);
      if (CurrentAlternative < 0 || lPos < 0 || lPos >= lShown.Length)
        return;
      int lFrom = CurrentAlternative;
      int lTo = lShown[lPos];
      Model.MoveAlternative(lFrom, lTo);
      AdjustVisibility(s => s.Move(lFrom, lTo));
      AlternativesEdited(lTo);
    }

    public void MoveAlternative(bool aLeft) => MoveCurrent(aLeft);

    public void EditNameDescription()
    {
      int lAlt = CurrentAlternative;
      if (lAlt < 0)
        return;
      var lAltObj = Model.AltNames[lAlt];
      FormNameEdit f = AppData.NameEditForm;
      f.SetForm("Alternative name and description", "Alternative &name", "Alternative &description");
      f.SetTexts(lAltObj.Name, lAltObj.Description);
      if (f.ShowDialog() == DialogResult.OK)
      {
        lAltObj.Name = f.NameText;
        lAltObj.Description = f.DescriptionText;
        AlternativesEdited(lAlt);
      }
    }

    #endregion

    #region Values

    /// <summary>
    /// Reads a typed value for aAtt: "" no value, "*" undefined, a value name (any case) on a
    /// discrete scale, a number on a continuous one. Returns null when it reads, else the message
    /// that refuses it.
    /// </summary>
    public string ValueError(DexiAttribute aAtt, string aText, out DexiValue aValue)
    {
      aValue = null;
      var s = (aText ?? "").Trim();
      if (s == "")
        return null;
      if (s == "*")
      {
        aValue = new DexiUndefinedValue();
        return null;
      }
      if (aAtt.Scale is DexiDiscreteScale lScale)
      {
        var lNames = lScale.NameList();
        int i = lScale.IndexOfValue(s);
        if (i < 0)
          i = lNames.FindIndex(n => String.Equals(n, s, StringComparison.CurrentCultureIgnoreCase));
        if (i >= 0)
        {
          aValue = new DexiIntSingle(i);
          return null;
        }
        return String.Format("\"{0}\" is not a value of \"{1}\".\rEnter one of: {2}; or \"*\" for undefined.",
          s, aAtt.Name, String.Join(", ", lNames));
      }
      double? lNum = AppUtils.EditedFloatNumber(s);
      if (lNum.HasValue && !Double.IsNaN(lNum.Value) && !Double.IsInfinity(lNum.Value))
      {
        aValue = new DexiFltSingle(lNum.Value);
        return null;
      }
      return String.Format("\"{0}\" is not a number; \"{1}\" takes a number, or \"*\" for undefined.", s, aAtt.Name);
    }

    /// <summary>Sets the value of attribute aAtt of alternative aAlt.</summary>
    public void SetValue(int aAlt, DexiAttribute aAtt, DexiValue aValue)
    {
      if (!CanEditValue(aAtt) || aAlt < 0 || aAlt >= AltCount)
        return;
      Model[aAlt, aAtt] = aValue;
      Model.Modify();
      SaveState();
      AltTree.Refresh();
      UpdateForm();
    }

    /// <summary>Enters a typed value; an invalid one is refused with a message and changes nothing.</summary>
    public bool EnterValue(int aAlt, DexiAttribute aAtt, string aText)
    {
      var lError = ValueError(aAtt, aText, out DexiValue lValue);
      if (lError != null)
      {
        MessageBox.Show(lError, "Invalid value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        return false;
      }
      SetValue(aAlt, aAtt, lValue);
      return true;
    }

    private static bool IsMultiple(DexiValue aValue) =>
      aValue != null && !DexiValue.ValueIsUndefined(aValue) && !aValue.IsFloat && !aValue.IsSingle;

    /// <summary>
    /// Edits the current cell: in place, unless aDialog or the value is a set or distribution on a
    /// discrete scale, which FormValueEditor edits.
    /// </summary>
    public void EditValue(bool aDialog)
    {
      int lAlt = CurrentAlternative;
      var lAtt = SelectedAttribute;
      if (lAlt < 0 || !CanEditValue(lAtt))
        return;
      if (lAtt.Scale is DexiDiscreteScale && (aDialog || IsMultiple(Model[lAlt, lAtt])))
      {
        using (var f = new FormValueEditor())
        {
          f.SetForm(lAtt, Model.AltNames[lAlt].Name, DexiValue.MetaClass.Instance.CopyValue(Model[lAlt, lAtt]));
          if (f.ShowDialog() == DialogResult.OK)
            SetValue(lAlt, lAtt, f.Value);
        }
        return;
      }
      var lCol = ColumnOf(lAlt);
      lCol.IsEditable = true;
      try
      {
        AltTree.StartCellEdit(AltTree.ModelToItem(lAtt), lCol.Index);
      }
      finally
      {
        lCol.IsEditable = false;
      }
    }

    private void AltTree_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.KeyCode == Keys.F2 || e.KeyCode == Keys.Enter)
      {
        EditValue(false);
        e.Handled = true;
      }
    }

    /// <summary>A discrete value is typed by name, with the names offered as completions.</summary>
    private void AltTree_CellEditStarting(object sender, CellEditEventArgs e)
    {
      if (e.RowObject is DexiAttribute lAtt && lAtt.Scale is DexiDiscreteScale lScale && e.Control is TextBox lBox)
      {
        lBox.AutoCompleteCustomSource.AddRange(lScale.NameList().ToArray());
        lBox.AutoCompleteSource = AutoCompleteSource.CustomSource;
        lBox.AutoCompleteMode = AutoCompleteMode.Append;
      }
    }

    private void AltTree_CellEditValidating(object sender, CellEditEventArgs e)
    {
      var lError = ValueError(e.RowObject as DexiAttribute, Convert.ToString(e.NewValue), out _);
      if (lError != null)
      {
        e.Cancel = true;
        MessageBox.Show(lError, "Invalid value", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        // After Enter the editor stays open for a correction.
        e.Control.Focus();
      }
    }

    private void AltTree_CellEditFinishing(object sender, CellEditEventArgs e)
    {
      if (e.Cancel || !(e.Column.Tag is int lAlt) || !(e.RowObject is DexiAttribute lAtt))
        return;
      if (ValueError(lAtt, Convert.ToString(e.NewValue), out DexiValue lValue) == null
          && !DexiValue.ValuesAreEqual(lValue, Model[lAlt, lAtt]))
        SetValue(lAlt, lAtt, lValue);
    }

    #endregion
  }
}
