/*
 * Edits a decision model's attribute tree in a tree-list view, with a side panel that shows the
 * selected attribute's name, description, scale and function. The tree's selection event feeds
 * SelectionChanged, which caches the attribute in fSelectedNode, fills the panel and calls
 * UpdateForm; UpdateForm enables each command from the model's Can… queries and the ModelProtect
 * setting. Every structural edit follows the same order: change the model, LinkAttributes, Modify,
 * SaveState, then UpdateAfterRestructure or SelectionChanged to rebuild the view. The counter
 * fUpdateLevel is shared by all of these: while it is above zero, UpdateForm and the text-change
 * handlers do nothing, so the code can fill controls and move the selection without side effects.
 * Decision tables can also be imported, exported, flattened, decomposed and written out in
 * expanded form behind a cancellable progress form.
 */
namespace DexiWin;

using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Drawing;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DexiUtils;
using DexiLibrary;

public partial class CtrlFormModel : CtrlForm
{
  public CtrlFormModel()
  {
    this.InitializeComponent();

    // The designer-built menu strip and tool strip are handed to the CtrlForm base through these
    // properties.
    CtrlMenu = FormMenu;
    CtrlTool = FormTool;

    // The buttons keep their distance to the panel's right edge, also while hidden, and each edit
    // box ends 6 pixels before its button; the description box, which has no button, at the right
    // edge of the description-edit button. Done here rather than by anchors, which Mono loses
    // when the panel is squeezed to nothing or a hidden button is shown again.
    var buttons = new Control[] { BtnAttDescr, BtnSelectScale, BtnEditScale, BtnEditFunct };
    // Each button's distance from the panel's right edge is measured once, from the designer
    // layout. For example, a panel width of 762 and BtnEditFunct.Left of 720 give a gap of 42; at
    // a panel width of 900 the button moves to 858, and FunctionText becomes 858 - 6 - 16 = 836
    // wide.
    var gaps = buttons.Select(b => AttPanel.Width - b.Left).ToArray();
    void FitBoxes()
    {
      for (var i = 0; i < buttons.Length; i++)
        buttons[i].Left = AttPanel.Width - gaps[i];
      // Math.Max clamps each width to zero, so a panel narrower than the button column leaves an
      // empty box instead of setting a negative width.
      TextName.Width = Math.Max(0, BtnAttDescr.Left - 6 - TextName.Left);
      TextDescription.Width = Math.Max(0, BtnAttDescr.Right - TextDescription.Left);
      ScaleText.Width = Math.Max(0, BtnSelectScale.Left - 6 - ScaleText.Left);
      FunctionText.Width = Math.Max(0, BtnEditFunct.Left - 6 - FunctionText.Left);
    }
    // The boxes are fitted once here so they match the panel before its first Resize event.
    FitBoxes();
    AttPanel.Resize += (s, e) => FitBoxes();

    TreeViewModel.SmallImageList = AppData.ModelImages;
    // Only aggregate attributes get an expand glyph, and children come from AllInputs. Any row
    // that is not a DexiAttribute gets no children.
    TreeViewModel.CanExpandGetter = (x) => (x is DexiAttribute) && (x as DexiAttribute).IsAggregate;
    TreeViewModel.ChildrenGetter = (x) => (x is DexiAttribute ? (x as DexiAttribute).AllInputs() : null) as IEnumerable;
    // Row icons are string keys from AttributeImageGetter, looked up in the AppData.ModelImages
    // list set just above.
    ColName.ImageGetter = AttributeImageGetter;
  }

  public void Init()
  {
    // The root itself is never a row; its inputs are the top-level rows. With no model or no root,
    // null is passed instead of a list.
    TreeViewModel.SetObjects(Model?.Root?.AllInputs());
    TreeViewModel.ExpandAll();
    // With no selection, the first attribute is selected so the panel and the menu states have a
    // node to work on. This comes after the expansion, which rebuilds the rows and, on Mono, would
    // lose a selection made before the list has its window handle.
    if (TreeViewModel.SelectedObject == null)
      SelectRootIfUnselected(null);
    TreeViewModel.Focus();
    // fLastSelected is what TreeViewModel_Click restores when a click leaves no row selected.
    fLastSelected = SelectedNode;

    UpdateForm();
  }

  public void UpdateForm()
  {
    // While fUpdateLevel is above zero the refresh is skipped. The code that raised the level
    // calls UpdateForm once after lowering it, so a batch of changes ends in one refresh.
    if (fUpdateLevel > 0)
      return;

    ItemMenuViewAttributePanel.Checked = fAttPanelVisible;
    ItemMenuViewDescription.Checked = fDescrVisible;
    ItemMenuViewScale.Checked = fScaleVisible;
    ItemMenuViewFunction.Checked = fFunctVisible;

    TreeViewModel.Refresh();

    var att = SelectedNode;
    // Model is read without a null check here, so UpdateForm needs a model to be set.
    var protect = Model.Settings.ModelProtect;

    AppUtils.Show(fAttPanelVisible, FormSplit, AttPanel);
    AppUtils.Show(fDescrVisible, ColDescription);
    AppUtils.Show(fScaleVisible, ColScale);
    AppUtils.Show(fFunctVisible, ColFunction);

    // With ModelProtect on, every editing command is disabled. The view commands and Find next
    // stay available.
    AppUtils.Enable(!protect, ItemToolModelDescr, TextName, TextDescription);
    AppUtils.Enable(att != null && !protect, ItemToolAttDescr, ItemMenuAttDescr, ItemPopAttDescr, BtnAttDescr);
    AppUtils.Enable(Model.CanMoveNext(att) && !protect, ItemToolMoveDown, ItemMenuMoveDown, ItemPopMoveDown);
    AppUtils.Enable(Model.CanMovePrev(att) && !protect, ItemToolMoveUp, ItemMenuMoveUp, ItemPopMoveUp);
    AppUtils.Enable(Model.CanAddInputTo(att) && !protect, ItemToolAddChild, ItemMenuAddChild, ItemPopAddChild);
    AppUtils.Enable(Model.CanAddSibling(att) && !protect, ItemToolAddAttribute, ItemMenuAddAttribute, ItemPopAddAttribute);
    AppUtils.Enable(CanDeleteSubtree(att) && !protect, ItemToolDeleteAttribute, ItemMenuDeleteAttribute, ItemPopDeleteAttribute);
    AppUtils.Enable(Model.CanDuplicateSubtree(att) && !protect, ItemToolDuplicateAttribute, ItemMenuDuplicateAttribute, ItemPopDuplicateAttribute);
    AppUtils.Enable(CanCopySubtree(att) && !protect, ItemToolCopy, ItemMenuCopy, ItemPopCopy);
    AppUtils.Enable(CanCutSubtree(att) && !protect, ItemToolCut, ItemMenuCut, ItemPopCut);
    AppUtils.Enable(CanPasteSubtree(att) && !protect, ItemToolPaste, ItemMenuPaste, ItemPopPaste);
    // Find next depends only on a stored search string, not on the selection.
    AppUtils.Enable(!String.IsNullOrEmpty(AppData.SearchParams.SearchString), ItemMenuFindNext, ItemPopFindNext);
    AppUtils.Enable(att != null && !protect, ItemMenuEditScale, ItemPopEditScale, BtnEditScale,
      ItemMenuSelectScale, ItemPopSelectScale, BtnSelectScale);
    AppUtils.Enable(att?.Scale != null && !protect, ItemMenuDeleteScale, ItemPopDeleteScale);
    // Only a scale with an order other than DexiOrder.None can be reversed.
    AppUtils.Enable(att?.Scale != null && att.Scale.Order != DexiOrder.None && !protect, ItemMenuReverseScale);
    AppUtils.Enable(att?.Funct != null && !protect, ItemMenuDeleteFunction, ItemPopDeleteFunction);
    AppUtils.Enable(CanFlattenTables() && !protect, ItemMenuFlatten);
    AppUtils.Enable(CanDecomposeTable() && !protect, ItemMenuDecompose);

    // The function label, box and button are shown only for aggregate attributes.
    AppUtils.Show(DexiAttribute.MetaClass.Instance.AttributeIsAggregate(att), FunctionText, LblFunction, BtnEditFunct);
    // When the attribute already has a function, the edit command stays enabled whatever
    // ModelProtect says. Protection blocks only the creation of a new function.
    AppUtils.Enable(att?.Funct == null ? DexiFunction.MetaClass.Instance.CanCreateAnyFunctionOn(att) && !protect
      : true, ItemMenuEditFunction, ItemPopEditFunction, BtnEditFunct);
    // With the panel hidden, the tree is docked to fill the whole control.
    TreeViewModel.Dock = fAttPanelVisible ? DockStyle.Left : DockStyle.Fill;

    // The owning model form and then the application form refresh their own command states after
    // this control's.
    AppUtils.UpdateModelForm(this);
    if (AppData.AppForm != null)
      AppData.AppForm.UpdateForm();

    fModelCheck = null;
    AppUtils.Show(fModelCheck != null, BtnError);
  }

  public void SelectionChanged()
  {
    // Raising the level mutes the UpdateForm calls of any nested SelectionChanged that the
    // SelectObject in SelectRootIfUnselected may trigger, so only the UpdateForm at the end runs.
    fUpdateLevel++;
    try
    {
      fSelectedNode = TreeViewModel?.SelectedObject as DexiAttribute;
      // An empty tree selection falls back to the model's first attribute. Only when that also
      // fails is the panel cleared and hidden.
      if (SelectedNode == null)
        SelectRootIfUnselected(null);
      if (SelectedNode == null)
      {
        TextName.Clear();
        TextDescription.Clear();
        ScaleText.Clear();
        FunctionText.Clear();
        AttPanel.Visible = false;
      }
      else
      {
        // SetNameDesc raises the level itself, so filling the boxes does not reach the TextChanged
        // handlers that write into the model.
        SetNameDesc(SelectedNode.Name, SelectedNode.Description);
        ScaleText.Clear();
        FunctionText.Clear();
        ScaleText.SetScale(SelectedNode?.Scale, ScaleText.BackColor, true);
        // An attribute without a function shows the text "Undefined" in the function box.
        FunctionText.Text = (SelectedNode.Funct != null ? SelectedNode.Funct.FunctString : "Undefined");

        AttPanel.Visible = fAttPanelVisible;
        // Right after an insert, focus moves to the name box with its text selected, so typing
        // replaces the new attribute's name.
        if (fAttInserted)
          SelectNameEdit();
      }
    }
    finally
    {
      fUpdateLevel--;
    }

    UpdateForm();

    fLastSelected = SelectedNode;
    // The flag is reset here, so only the first SelectionChanged after an insert moves focus to
    // the name box.
    fAttInserted = false;
  }

  /// <summary>
  /// Searches all attributes under the root, starting just after the selection and wrapping around.
  /// For example, with 10 attributes and index 7 selected, it tests 8 and 9, then 0 to 6; the
  /// selected attribute itself is never tested. Nothing happens without a selection.
  /// </summary>
  public void FindNext()
  {
    var lAllList = new DexiList<DexiAttribute>();
    if (SelectedNode == null)
      return;
    Model.Root.CollectInputs(lAllList, null);

    bool MatchesString(string aString)
    {
      // With MatchCase on, the text is searched as typed. Otherwise the attribute text is
      // upper-cased and compared with SearchStringUpper. An empty search string matches any text.
      if (AppData.SearchParams.MatchCase)
      {
        var lSearch = AppData.SearchParams.SearchString;
        return ((lSearch == null ? 0 : lSearch.Length) == 0) ? true : aString.Contains(lSearch);
      }
      else
      {
        var lText = aString.ToUpper();
        var lSearchUpper = AppData.SearchParams.SearchStringUpper;
        return ((lSearchUpper == null ? 0 : lSearchUpper.Length) == 0) ? true : lText.Contains(lSearchUpper);
      }
    }

    bool MatchesAttribute(DexiAttribute aAtt)
    {
      // Name, description and scale text are tested in that order, each only when its search flag
      // is set. An attribute without a scale cannot match on its scale.
      if (AppData.SearchParams.SearchName && MatchesString(aAtt.Name))
        return true;
      if (AppData.SearchParams.SearchDescr && MatchesString(aAtt.Description))
        return true;
      if (AppData.SearchParams.SearchScale && aAtt.Scale != null && MatchesString(aAtt.Scale.ScaleString))
        return true;
      return false;
    }
    DexiAttribute FindInRange(int aFrom, int aTo)
    {
      DexiAttribute Result = default(DexiAttribute);
      // When aFrom is greater than aTo the loop does not run and null is returned. For example,
      // with the last attribute selected, the forward range is empty and only the wrap-around
      // range is searched.
      for (var i = aFrom; i <= aTo; i++)
      {
        var att = lAllList[i];
        if (MatchesAttribute(att))
          return att;
      }
      return Result;
    }

    var lIndex = lAllList.IndexOf(SelectedNode);
    // If the selection is not in the collected list, the search stops without any result.
    if (lIndex < 0)
      return;
    var res = FindInRange(lIndex + 1, lAllList.Count - 1);
    res ??= FindInRange(0, lIndex - 1);
    if (res != null)
    {
      // Every ancestor below the root is expanded first, so the found row is visible before it is
      // selected.
      for (var j = res.Parent; j != null && j != Model.Root; j = j.Parent)
        TreeViewModel.Expand(j);
      TreeViewModel.SelectObject(res);
      UpdateForm();
    }
  }

  /// <summary>
  /// Reloads the rows after the attribute structure has changed, then optionally selects aSelect.
  /// Passing null keeps whatever selection the rebuild leaves. UpdateForm runs once, after the
  /// level is lowered.
  /// </summary>
  public void UpdateAfterRestructure(DexiObject aSelect = null)
  {
    fUpdateLevel++;
    try
    {
      try
      {
        TreeViewModel.SetObjects(Model == null ? null : Model.Root.AllInputs());
      }
      catch (NullReferenceException)
      {
        // When SetObjects throws a NullReferenceException, the list is cleared and loaded again.
        // This fallback also expands every branch, unlike the normal path.
        TreeViewModel.ClearObjects();
        TreeViewModel.SetObjects(Model == null ? null : Model.Root.AllInputs());
        TreeViewModel.ExpandAll();
      }
      // RebuildAll(true) rebuilds the whole tree while keeping its expansion state.
      TreeViewModel.RebuildAll(true);
      if (aSelect != null)
        TreeViewModel.SelectObject(aSelect);
    }
    finally
    {
      fUpdateLevel--;
    }

    UpdateForm();
  }

  public void SelectNameEdit()
  {
    if (SelectedNode == null)
      return;
    // When the panel, and so the name box, is hidden, focus goes to the selected tree row instead.
    if (TextName.Visible)
    {
      TextName.Focus();
      TextName.SelectAll();
    }
    else
    {
      TreeViewModel.Focus();
      TreeViewModel.FocusedObject = SelectedNode;
    }
  }

  public bool CanImportFunct()
  {
    // Import needs a selection and either an existing function or a function type that can be
    // created on the attribute.
    return SelectedNode != null && (SelectedNode.Funct == null ? DexiFunction.MetaClass.Instance.CanCreateAnyFunctionOn(SelectedNode) : true);
  }

  public bool CanExportFunct()
  {
    return SelectedNode?.Funct != null;
  }

  /// <summary>
  /// Expanded export requires the selected attribute's function to be a DexiTabularFunction.
  /// </summary>
  public bool CanExpandTables() => SelectedNode?.Funct != null && SelectedNode?.Funct is DexiTabularFunction;

  public bool CanFlattenTables() => SelectedNode?.Funct != null && SelectedNode?.Funct is DexiTabularFunction;

  public bool CanDecomposeTable()
  {
    var lFunct = SelectedNode?.Funct;
    // Decomposition needs a tabular function of more than two arguments. The root must also accept
    // a new input, because DecomposeTable adds the result under the root.
    return lFunct != null && lFunct is DexiTabularFunction && lFunct.ArgCount > 2 && Model.CanAddInputTo(Model.Root);
  }

  public void ImportFunct(string aFileName)
  {
    if (!CanImportFunct())
      return;
    var lFunct = SelectedNode?.Funct;
    if (lFunct == null)
    {
      // A missing function is created and attached to the attribute before the file is loaded into
      // it.
      lFunct = DexiFunction.MetaClass.Instance.CreateOn(SelectedNode);
      SelectedNode.Funct = lFunct;
    }
    if (lFunct == null)
      return;

    // The two counts mean bounds and intervals for a discretize function, and rules and changed
    // values for any other function, as the message below reports.
    lFunct.LoadFromFile(aFileName, Model.Settings, out var lCount1, out var lCount2);
    // SelectionChanged rewrites the panel's function text from the loaded function.
    Model.Modify(); SaveState(); SelectionChanged(); UpdateForm();
    MessageBox.Show(String.Format((lFunct is DexiDiscretizeFunction ? "Import function: bounds: {0}; intervals: {1}"
      : "Import function: imported rules: {0}; changed values: {1}"), lCount1, lCount2),
      "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
  }

  public void ExportFunct(string aFileName, bool aAsCsv = false)
  {
    if (!CanExportFunct())
      return;
    var lFunct = SelectedNode?.Funct;
    // aAsCsv selects CSV output; otherwise the function's default file format is written.
    lFunct.SaveToFile(aFileName, Model.Settings, aAsCsv);
  }

  public void FlattenTables()
  {
    if (Model == null || SelectedNode == null)
      return;
    var lForm = new FormFlattenTables();
    lForm.SetForm(Model, SelectedNode);
    if (lForm.ShowDialog() != DialogResult.OK)
      return;
    // A null result from FlattenTables ends the operation with no change to the tree.
    var lFlattened = Model.FlattenTables(SelectedNode, lForm.InPlace);
    if (lFlattened == null)
      return;
    // InPlace swaps the flattened attribute in for the selected one. Otherwise the flattened
    // attribute is added as a new input of the root and the original stays.
    if (lForm.InPlace)
      DexiAttribute.MetaClass.Instance.ReplaceAttribute(SelectedNode, lFlattened);
    else
      Model.Root.AddInput(lFlattened);

    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(lFlattened);
  }

  public void DecomposeTable()
  {
    if (Model == null || SelectedNode == null)
      return;
    var lForm = new FormDecomposeTables();
    lForm.SetForm(Model, SelectedNode);
    if (lForm.ShowDialog() != DialogResult.OK)
      return;
    var lDecomposition = lForm.SelectedDecomposition;
    if (lDecomposition == null)
      return;
    // The chosen decomposition's Decomposer builds a new attribute, which is always added under
    // the root and then selected.
    var lDecomposed = Model.DecomposeTable(SelectedNode, lDecomposition.Decomposer);
    if (lDecomposed == null)
      return;
    Model.Root.AddInput(lDecomposed);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(lDecomposed);
  }

  public void SaveState()
  {
    // State saving is delegated to the model form that owns this control.
    AppUtils.ModelForm(this).SaveState();
  }

  public void ModelChanged()
  {
    // The rows are rebuilt and the selection is kept on the current attribute.
    UpdateAfterRestructure(SelectedNode);
  }

  /// <summary>
  /// Sizes the name and description columns to their content. The scale column gets the largest of
  /// its header width plus 12, the width of "Undefined", and 1.06 times each scale text; the
  /// function column gets its header width plus 12 or the widest function string, without the 6%
  /// margin. For example, a header of 30, "Undefined" at 55 and a widest scale text of 200 give a
  /// scale column of 212. fModel must be set.
  /// </summary>
  public void ResizeColumns()
  {
    ColName.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
    if (ColDescription.IsVisible)
      ColDescription.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
    // One list of the root's attributes serves both the scale and the function measurements.
    List<DexiAttribute> lAttributes = fModel.Root.CollectInputs(null);
    int w;
    if (ColScale.IsVisible)
    {
      // The header measure gets 12 pixels for the header's own padding.
      w = TextRenderer.MeasureText(ColScale.Text, TreeViewModel.Font).Width + 12;
      w = Math.Max(w, TextRenderer.MeasureText("Undefined", TreeViewModel.Font).Width);
      if (lAttributes != null)
      {
        foreach (var a in lAttributes)
          if (a.Scale != null)
            w = Math.Max(w, (int)(1.06 * TextRenderer.MeasureText(a.Scale.ScaleText, TreeViewModel.Font).Width));
      }
      ColScale.Width = w;
    }
    if (ColFunction.IsVisible)
    {
      w = TextRenderer.MeasureText(ColFunction.Text, TreeViewModel.Font).Width + 12;
      if (lAttributes != null)
      {
        foreach (var a in lAttributes)
          if (a.Funct != null)
            w = Math.Max(w, TextRenderer.MeasureText(a.Funct.FunctString, TreeViewModel.Font).Width);
      }
      ColFunction.Width = w;
    }
  }

  public DexiModel Model
  {
    get
    {
      return fModel;
    }
    set
    {
      // Setting a model also installs the column renderers and applies the saved form settings
      // through SetModel.
      SetModel(value);
    }
  }

  public string VisibleElements
  {
    get
    {
      // The four-character flag string is stored per model as ModelFormVisibleElements and read
      // back by SetupForm.
      return GetVisibleElements();
    }
    set
    {
      SetVisibleElements(value);
    }
  }

  public int[] ColumnWidths
  {
    get
    {
      // The widths are in column order: name, description, scale, function. On set, a zero or
      // negative entry leaves its column as it is.
      return GetColumnWidths();
    }
    set
    {
      SetColumnWidths(value);
    }
  }

  private DexiAttribute SelectedNode
  {
    get
    {
      // This returns the cached attribute, which only SelectionChanged and SelectRootIfUnselected
      // update, not the tree's live selection.
      return fSelectedNode;
    }
  }

  private bool IsCollapsingDescendant()
  {
    var Result = false;
    // The walk starts at the parent, so the collapsing node counts only as a proper ancestor. For
    // example, with C under B under A, collapsing A gives true, while collapsing C itself gives
    // false.
    for (var a = (fPreCollapseSelected as DexiAttribute)?.Parent; a != null; a = a.Parent)
      if (a == fCollapsingObject)
        return true;
    return Result;
  }

  /// <summary>
  /// The subtree is serialised to lines and loaded back into a separate attribute, which is kept as
  /// AppData.SubtreeCopy. The lines, joined with spaces, go to the system clipboard as HTML-format
  /// text. The return value is the copy, or null when copying is not allowed.
  /// </summary>
  private DexiAttribute CopySubtree(DexiAttribute aAtt)
  {
    DexiAttribute Result = default;
    if (CanCopySubtree(aAtt))
    {
      var lLines = new List<string>();
      Model.SaveToStringList(aAtt, ref lLines);
      Result = Model.LoadFromStringList(lLines);
      AppData.SubtreeCopy = Result;
      Clipboard.SetText(RemObjects.Elements.RTL.String.Join(" ", lLines), TextDataFormat.Html);
    }
    return Result;
  }

  private bool CanCopySubtree(DexiAttribute aAtt)
  {
    // The result depends only on the current selection and on the tree having focus.
    var Result = SelectedNode != null && TreeViewModel.Focused;
    return Result;
  }

  private bool CanDeleteSubtree(DexiAttribute aAtt)
  {
    // Delete is allowed when the model permits either deleting a basic attribute or deleting a
    // whole subtree.
    var Result = Model.CanDeleteBasic(aAtt) || Model.CanDeleteSubtree(aAtt);
    return Result;
  }

  private DexiList<DexiObject> CutSubtreeDeletes(DexiAttribute aAtt)
  {
    DexiList<DexiObject> Result = default;
    // A list is returned only when the cut is allowed and the parent has a function. Null means a
    // cut loses no function, so no question is asked.
    if (CanCutSubtree(aAtt) && aAtt?.Parent?.Funct != null)
    {
      Result = new DexiList<DexiObject>();
      var lObj = aAtt.Parent.Funct;
      Result.Add(lObj);
    }
    return Result;
  }

  private bool CanCutSubtree(DexiAttribute aAtt)
  {
    // Top-level attributes, whose parent is the root, cannot be cut. Cutting also needs tree
    // focus, so the command is disabled while a panel text box is focused.
    var Result = aAtt != null && aAtt.Parent != null && aAtt.Parent != Model.Root
      && TreeViewModel.Focused;
    return Result;
  }

  private bool CanPasteFromApp() => AppData.SubtreeCopy != null && TreeViewModel.Focused;

  private bool CanPasteFromClipboard()
  {
    var Result = false;
    // Without tree focus the clipboard is not read at all.
    if (!TreeViewModel.Focused)
      return Result;
    if (!Clipboard.ContainsText(TextDataFormat.Html))
      return Result;
    var lStr = Clipboard.GetText();
    // Clipboard text counts as a subtree only when it is wrapped in SUBTREE tags from end to end.
    Result = lStr.StartsWith("<SUBTREE>") && lStr.EndsWith("</SUBTREE>");
    return Result;
  }

  private bool CanPasteSubtree(DexiAttribute aAtt)
  {
    var Result = false;
    // Pasting replaces a basic attribute that has a parent and no function.
    if ((CanPasteFromApp() || CanPasteFromClipboard())
      && DexiAttribute.MetaClass.Instance.AttributeIsBasic(aAtt)
      && aAtt.Parent != null)
    {
      // When an in-app copy exists, it decides the rule: its scale must be assignment-compatible
      // with the target's. A clipboard-only paste instead requires the target to have no scale.
      var b = !CanPasteFromApp() ? aAtt.Scale == null : DexiScale.MetaClass.Instance.AssignmentCompatibleScales(aAtt.Scale, AppData.SubtreeCopy.Scale);
      Result = b && aAtt.Funct == null;
    }
    return Result;
  }

  /// <summary>
  /// Progress callback from the data writer. It forwards a cancel from the runner form to the
  /// writer, or sets the percentage. For example, 50 of 200 records gives 25. DoEvents keeps the
  /// runner form responsive while writing runs on this thread.
  /// </summary>
  protected void OnExpandedDataWrite(int aIndex, int aCount)
  {
    if (fFormRunner == null)
      return;
    if (fFormRunner.Cancelled)
      fDataWriter.Cancel();
    else
      fFormRunner.Percentage = (int)Math.Round(100d * aIndex / aCount);
    Application.DoEvents();
  }

  private System.ComponentModel.Container components = null;

  /// <summary>
  /// Nesting counter. While it is above zero, UpdateForm and the name and description TextChanged
  /// handlers do nothing.
  /// </summary>
  private int fUpdateLevel = 0;

  /// <summary>
  /// Set in TreeViewModel_Collapsing and cleared in TreeViewModel_Collapsed, together with
  /// fPreCollapseSelected.
  /// </summary>
  private object fCollapsingObject = default;

  private object fPreCollapseSelected = default;

  /// <summary>
  /// The four visibility flags default to shown and are stored through VisibleElements.
  /// </summary>
  private bool fAttPanelVisible = true;

  private bool fDescrVisible = true;

  private bool fScaleVisible = true;

  private bool fFunctVisible = true;

  /// <summary>
  /// Set after an attribute is added. The next SelectionChanged moves focus to the name box and
  /// resets the flag.
  /// </summary>
  private bool fAttInserted = false;

  /// <summary>
  /// Set when typing in a panel box has changed the model. Text_Leave then saves the state once per
  /// editing session instead of once per keystroke.
  /// </summary>
  private bool fEditChanged = false;

  protected void SetupForm()
  {
    // Without per-model application settings, the form keeps its current layout.
    var s = DexiModelExtend.AppSettings(fModel);
    if (s == null)
      return;
    var lWindowState = s.MainFormMaximized ? FormWindowState.Maximized : FormWindowState.Normal;
    // The main form's width and height are each assigned only when they differ from the stored
    // size.
    if (AppData.AppForm.Size.Width != s.MainFormSize.Width)
      AppData.AppForm.Size = new Size(s.MainFormSize.Width, AppData.AppForm.Size.Height);
    if (AppData.AppForm.Size.Height != s.MainFormSize.Height)
      AppData.AppForm.Size = new Size(AppData.AppForm.Size.Width, s.MainFormSize.Height);
    if (AppData.AppForm.WindowState != lWindowState)
      AppData.AppForm.WindowState = lWindowState;
    VisibleElements = s.ModelFormVisibleElements;
    ColumnWidths = s.ModelFormColumnWidths;
    // The column visibility is applied and the columns rebuilt here, because setting the flags
    // alone does not touch the columns.
    AppUtils.Show(fDescrVisible, ColDescription);
    AppUtils.Show(fScaleVisible, ColScale);
    AppUtils.Show(fFunctVisible, ColFunction);
    TreeViewModel.RebuildColumns();
  }

  protected void SetModel(DexiModel aModel)
  {
    fModel = aModel;
    // The renderers take the new model's settings, or null when no model is set.
    ColScale.Renderer = new CompositeModelScaleRenderer() { Settings = fModel?.Settings };
    ColFunction.Renderer = new CompositeModelFunctRenderer() { Settings = fModel?.Settings };
    SetupForm();
  }

  /// <summary>
  /// Selects an attribute when there is no selection. With null, the model's first attribute is
  /// selected. Otherwise the top-level ancestor of lNode, the one whose parent is the root, is
  /// selected; for C under B under A under the root, that is A. fSelectedNode is then re-read from
  /// the tree in every case.
  /// </summary>
  protected void SelectRootIfUnselected(DexiAttribute lNode)
  {
    if (lNode == null)
    {
      var lAtt = Model?.First;
      if (lAtt != null)
        TreeViewModel.SelectObject(lAtt);
    }
    else
      for (; lNode != null; lNode = lNode.Parent)
        if (lNode.Parent == Model.Root)
        {
          TreeViewModel.SelectObject(lNode);
          break;
        }
    fSelectedNode = TreeViewModel?.SelectedObject as DexiAttribute;
  }

  protected void SetNameDesc(string aName, string aDesc)
  {
    // Raising the level makes the TextChanged handlers ignore these assignments, so filling the
    // boxes does not modify the model.
    fUpdateLevel++;
    try
    {
      TextName.Text = aName;
      TextDescription.Text = aDesc;
    }
    finally
    {
      fUpdateLevel--;
    }
  }

  /// <summary>
  /// Returns the scale that the edit dialog works on. An existing scale is copied, so the attribute
  /// is unchanged until the dialog is accepted. Without a scale, a new discrete scale is made. A
  /// basic attribute whose parent has no function and only this one input may instead get a
  /// continuous scale, chosen in FormScaleCreate. Cancelling that form returns null.
  /// </summary>
  protected DexiScale MakeScaleForEditing(DexiAttribute aAtt)
  {
    DexiScale Result = null;
    if (aAtt == null)
      return Result;
    if (aAtt.Scale != null)
      Result = (DexiScale)aAtt.Scale.CopyScale();
    else
    {
      bool discrete = true;
      // The parent is taken from SelectedNode; BtnEditScale_Click passes SelectedNode as aAtt.
      var p = SelectedNode.Parent;
      if (aAtt.IsBasic && p != null && p.Funct == null && p.InpCount == 1)
        using (var lForm = new FormScaleCreate())
        {
          lForm.SetForm(aAtt);
          if (lForm.ShowDialog() != DialogResult.OK)
            return Result;
          discrete = lForm.Discrete;
        }
      Result = (discrete ? DexiScale.MetaClass.Instance.NewDiscreteScale()
        : DexiScale.MetaClass.Instance.NewContinuousScale());
    }
    return Result;
  }

  protected int[] GetColumnWidths()
  {
    var Result = Utils.NewIntArray(4, 0);
    Result[0] = ColName.Width;
    Result[1] = ColDescription.Width;
    Result[2] = ColScale.Width;
    Result[3] = ColFunction.Width;
    return Result;
  }

  protected void SetColumnWidths(int[] aWidths)
  {
    // A null or empty array changes nothing. A shorter array sets only the leading columns; for
    // example, [250, 0] sets the name column to 250 and leaves the description width.
    if ((aWidths?.Length ?? 0) == 0)
      return;
    var aIdx = 0; if (aIdx <= aWidths.Length - 1) { var w = aWidths[aIdx]; if (w > 0) ColName.Width = w; }
    aIdx = 1; if (aIdx <= aWidths.Length - 1) { var w = aWidths[aIdx]; if (w > 0) ColDescription.Width = w; }
    aIdx = 2; if (aIdx <= aWidths.Length - 1) { var w = aWidths[aIdx]; if (w > 0) ColScale.Width = w; }
    aIdx = 3; if (aIdx <= aWidths.Length - 1) { var w = aWidths[aIdx]; if (w > 0) ColFunction.Width = w; }
  }

  protected override void Dispose(bool disposing)
  {
    if (disposing)
    {
      if (components != null)
        components.Dispose();
      // The image list from AppData.ModelImages is detached from the tree rather than disposed.
      // The model and selection references are dropped.
      TreeViewModel.SmallImageList = null;
      fModel = null;
      fSelectedNode = null;
      fLastSelected = null;
    }
    base.Dispose(disposing);
  }

  private void FormSplit_DoubleClick(object sender, EventArgs e)
  {
    // Double-clicking the splitter sizes the tree to its computed width plus 2 pixels.
    TreeViewModel.Width = TreeViewModel.CalcTreeWidth() + 2;
  }

  private void TextDescription_TextChanged(object sender, EventArgs e)
  {
    // The description is written back only when the user is typing: the level is zero and the box
    // is the active control. Fills from SetNameDesc never reach the model.
    if (fUpdateLevel <= 0 && ActiveControl == TextDescription && SelectedNode != null)
    {
      SelectedNode.Description = TextDescription.Text;
      Model.Modify();
      fEditChanged = true;
    }
  }

  private void TextName_TextChanged(object sender, EventArgs e)
  {
    if (fUpdateLevel <= 0 && ActiveControl == TextName && SelectedNode != null)
    {
      SelectedNode.Name = TextName.Text;
      // Like every name change in this control, this is followed by LinkAttributes.
      Model.LinkAttributes();
      Model.Modify();
      fEditChanged = true;
    }
  }

  private void Text_Leave(object sender, EventArgs e)
  {
    // The state is saved once, on leaving the box, and only if typing changed the model.
    if (!fEditChanged)
      return;
    SaveState();
    UpdateForm();
    fEditChanged = false;
  }

  /// <summary>
  /// The tree and both text boxes share this Enter handler. The refresh re-enables copy, cut and
  /// paste, which depend on tree focus.
  /// </summary>
  private void TreeViewModel_Enter(object sender, EventArgs e)
  {
    fEditChanged = false;
    UpdateForm();
  }

  private void TreeViewModel_SelectionChanged(object sender, EventArgs e)
  {
    SelectionChanged();
  }

  private void TreeViewModel_CellEditFinished(object sender, CellEditEventArgs e)
  {
    // Edits in the name or description column go to the selected attribute. Every finished edit
    // then reruns SelectionChanged, so the panel shows the new text.
    var s = e.NewValue.ToString();
    if (e.Column == ColName)
    {
      if (SelectedNode != null)
      {
        SelectedNode.Name = s;
        Model.LinkAttributes();
        Model.Modify();
        SaveState();
      }
    }
    else if (e.Column == ColDescription)
      if (SelectedNode != null)
      {
        SelectedNode.Description = s;
        Model.Modify();
        SaveState();
      }
    SelectionChanged();
  }

  private void TreeViewModel_CellEditStarting(object sender, CellEditEventArgs e)
  {
    // The edited row is selected and focused first, so SelectedNode is the attribute that
    // CellEditFinished changes.
    TreeViewModel.SelectObject(e.RowObject);
    TreeViewModel.FocusedObject = e.RowObject;
    if (e.Column == ColName)
      e.Control.Width = ColName.Width - e.Control.Location.X;
    else if (e.Column == ColDescription)
    {
      var p = e.Control.Location;
      // The description editor starts at ColName.Width and is as wide as the description column.
      p.X = ColName.Width;
      e.Control.Location = p;
      e.Control.Width = ColDescription.Width;
    }
  }

  private void TreeViewModel_Click(object sender, EventArgs e)
  {
    // A click that leaves no row selected selects fLastSelected again.
    if (TreeViewModel.SelectedObject == null && fLastSelected != null)
      TreeViewModel.SelectObject(fLastSelected);
  }

  private void TreeViewModel_Collapsing(object sender, TreeBranchCollapsingEventArgs e)
  {
    // The collapsing node and the selection are recorded before the collapse.
    // TreeViewModel_Collapsed needs both.
    fCollapsingObject = e.Model;
    fPreCollapseSelected = TreeViewModel.SelectedObject;
  }

  private void TreeViewModel_Collapsed(object sender, TreeBranchCollapsedEventArgs e)
  {
    if (e.Model == fCollapsingObject && fPreCollapseSelected != null)
    {
      var o = TreeViewModel.SelectedObject;
      // When the collapse hid the selected row, because it lay inside the collapsed branch, the
      // collapsed node itself is selected.
      if (o == null && IsCollapsingDescendant())
        TreeViewModel.SelectObject(fCollapsingObject);
    }

    fCollapsingObject = null;
    fPreCollapseSelected = null;
    UpdateForm();
  }

  private void TreeViewModel_Expanded(object sender, TreeBranchExpandedEventArgs e)
  {
    UpdateForm();
  }

  private void TreeViewModel_ModelCanDrop(object sender, ModelDropEventArgs e)
  {
    // Drops are refused by default and for protected models. Only a single attribute dragged
    // within this tree can be dropped on another attribute.
    e.Effect = DragDropEffects.None;
    if (Model.Settings.ModelProtect)
      return;
    if (e.SourceListView != TreeViewModel || e.TargetModel as DexiAttribute == null
      || e.SourceModels.Count != 1 || e.SourceModels[0] as DexiAttribute == null)
      return;
    var lSource = e.SourceModels[0] as DexiAttribute;
    var lTarget = e.TargetModel as DexiAttribute;
    // The drop is offered as a move when the model can either join the two attributes or move the
    // source subtree under the target.
    if (Model.CanJoinAttributes(lSource, lTarget) || Model.CanMoveSubtree(lSource, lTarget))
      e.Effect = DragDropEffects.Move;
  }

  private void TreeViewModel_ModelDropped(object sender, ModelDropEventArgs e)
  {
    if (e.SourceListView != TreeViewModel || e.TargetModel as DexiAttribute == null
      || e.SourceModels.Count != 1 || e.SourceModels[0] as DexiAttribute == null)
      return;
    var lSource = e.SourceModels[0] as DexiAttribute;
    var lTarget = e.TargetModel as DexiAttribute;
    var p = lSource.Parent;
    if (p == null)
      return;

    if (Model.Settings.Warnings)
    {
      // The question lists the functions that the move would delete. A count other than 1 or 2
      // gives an empty question text.
      var lAffected = Model.MoveSubtreeDeletes(lSource, lTarget);
      if (lAffected != null)
      {
        var ss = lAffected.Count switch
        {
          1 => $"Moving subtree \"{lSource.Name}\" to \"{lTarget.Name}\" will delete the function of \"{lAffected[0].Str}\".\rMove anyway?",
          2 => $"Moving subtree \"{lSource.Name}\" to \"{lTarget.Name}\" will delete the functions of \"{lAffected[0].Str}\" and \"{lAffected[1].Str}\".\rMove anyway?",
          _ => "",
        };
        if (MessageBox.Show(ss, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }

    // A parent whose only input is the dragged one is collapsed before the move takes that input
    // away.
    if (p != null && p.InpCount == 1)
      TreeViewModel.Collapse(p);
    // Joining takes precedence when both a join and a move are allowed.
    if (Model.CanJoinAttributes(lSource, lTarget))
      Model.JoinAttributes(lSource, lTarget);
    else if (Model.CanMoveSubtree(lSource, lTarget))
      Model.MoveSubtree(lSource, lTarget);
    TreeViewModel.Expand(lTarget);
    // The moved or joined source attribute stays selected after the rebuild.
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(lSource);
  }

  private void ItemMenuCollapseAll_Click(object sender, EventArgs e)
  {
    fUpdateLevel++;
    try
    {
      // The selected attribute is remembered, so that after the collapse its top-level ancestor,
      // which remains visible, can be selected.
      var lAtt = TreeViewModel.SelectedObject as DexiAttribute;
      TreeViewModel.CollapseAll();
      SelectRootIfUnselected(lAtt);
    }
    finally { fUpdateLevel--; }
    UpdateForm();
  }

  private void ItemMenuCollapseOne_Click(object sender, EventArgs e)
  {
    fUpdateLevel++;
    // The raised level mutes the UpdateForm calls from the Expanded and Collapsed handlers during
    // the operation. One UpdateForm runs after it.
    try
    {
      TreeViewModel.CollapseOneLevel();
    }
    finally { fUpdateLevel--; }
    UpdateForm();
  }

  private void ItemMenuExpandAll_Click(object sender, EventArgs e)
  {
    fUpdateLevel++;
    try
    {
      TreeViewModel.ExpandAll();
    }
    finally { fUpdateLevel--; }
    UpdateForm();
  }

  private void ItemMenuExpandOne_Click(object sender, EventArgs e)
  {
    fUpdateLevel++;
    try
    {
      TreeViewModel.ExpandOneLevel();
    }
    finally { fUpdateLevel--; }
    UpdateForm();
  }

  private void ItemMenuSearch_Click(object sender, EventArgs e)
  {
    // The command is ignored while this control is hidden.
    if (!Visible)
      return;
    // The shared search dialog starts from the stored parameters. On OK, the new parameters are
    // stored and the search runs from the current selection.
    AppData.SearchForm.SearchParams = AppData.SearchParams;
    if (AppData.SearchForm.ShowDialog() == DialogResult.OK)
    {
      AppData.SearchParams = AppData.SearchForm.SearchParams;
      FindNext();
    }
  }

  private void ItemMenuFindNext_Click(object sender, EventArgs e)
  {
    if (!Visible)
      return;
    FindNext();
  }

  private void ItemMenuViewAttributePanel_Click(object sender, EventArgs e)
  {
    // UpdateForm applies the toggle to the panel, the splitter and the tree's docking.
    fAttPanelVisible = !fAttPanelVisible;
    UpdateForm();
  }

  private void ItemMenuViewDescription_Click(object sender, EventArgs e)
  {
    fDescrVisible = !fDescrVisible;
    AppUtils.Show(fDescrVisible, ColDescription);
    // RebuildColumns runs here because UpdateForm shows or hides the column but does not rebuild
    // the columns.
    TreeViewModel.RebuildColumns();
    UpdateForm();
  }

  private void ItemMenuViewScale_Click(object sender, EventArgs e)
  {
    fScaleVisible = !fScaleVisible;
    AppUtils.Show(fScaleVisible, ColScale);
    TreeViewModel.RebuildColumns();
    UpdateForm();
  }

  private void ItemMenuViewFunction_Click(object sender, EventArgs e)
  {
    fFunctVisible = !fFunctVisible;
    AppUtils.Show(fFunctVisible, ColFunction);
    TreeViewModel.RebuildColumns();
    UpdateForm();
  }

  private void ItemMenuViewAddReport_Click(object sender, EventArgs e)
  {
    // The report is added through the owning model form, and nothing happens if none is found.
    FormModel f = AppUtils.ModelForm(this);
    if (f != null)
      f.NewReport(null);
  }

  private void ItemMenuViewTree_Click(object sender, EventArgs e)
  {
    FormModel f = AppUtils.ModelForm(this);
    if (f != null)
      f.OpenTreeGraphic();
  }

  private void ItemMenuModelDescr_Click(object sender, EventArgs e)
  {
    // The shared name dialog is relabelled for the model on every use.
    FormNameEdit f = AppData.NameEditForm;
    f.SetForm("Model name and description", "Model &name", "Model &description");
    f.SetTexts(Model.Name, Model.Description);
    if (f.ShowDialog() == DialogResult.OK)
    {
      Model.Name = f.NameText; Model.Description = f.DescriptionText;
      Model.Modify(); SaveState(); UpdateForm();
    }
  }

  private void ItemToolAttDescr_Click(object sender, EventArgs e)
  {
    if (SelectedNode == null)
      return;
    FormNameEdit f = AppData.NameEditForm;
    f.SetForm("Attribute name and description", "Attribute &name", "Attribute &description");
    f.SetTexts(SelectedNode.Name, SelectedNode.Description);
    if (f.ShowDialog() == DialogResult.OK)
    {
      SelectedNode.Name = f.NameText; SelectedNode.Description = f.DescriptionText;
      // The panel boxes are updated through SetNameDesc, so their TextChanged handlers do not
      // write the texts a second time.
      SetNameDesc(f.NameText, f.DescriptionText); Model.LinkAttributes();
      Model.Modify(); SaveState(); UpdateForm();
    }
  }

  private void ItemToolAddAttribute_Click(object sender, EventArgs e)
  {
    if (!Visible || !Model.CanAddSibling(SelectedNode))
      return;
    if (Model.Settings.Warnings)
    {
      // A non-null list means adding a sibling would delete the parent's function, and the
      // question names that parent.
      var lAffected = Model.AddSiblingDeletes(SelectedNode);
      if (lAffected != null)
      {
        var ss = "Adding a new attribute will delete the function \"{0}\".\rDo you still want to add a new attribute?";
        if (MessageBox.Show(String.Format(ss, SelectedNode?.Parent?.Name), "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }
    var lAtt = Model.AddSibling(SelectedNode);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(lAtt);
    // The flag is set after the rebuild has selected the new attribute, so a later
    // SelectionChanged puts focus in its name box.
    fAttInserted = true;
  }

  private void ItemToolDuplicateAttribute_Click(object sender, EventArgs e)
  {
    if (!Visible || !Model.CanDuplicateSubtree(SelectedNode))
      return;
    // The duplicate is selected after the rebuild.
    var lAtt = Model.DuplicateSubtree(SelectedNode);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(lAtt);
  }

  private void ItemToolAddChild_Click(object sender, EventArgs e)
  {
    if (!Visible || !Model.CanAddInputTo(SelectedNode))
      return;
    if (Model.Settings.Warnings)
    {
      // Here the affected function belongs to the selected attribute itself, which is the one that
      // gets the new input.
      var lAffected = Model.AddInputToDeletes(SelectedNode);
      if (lAffected != null)
      {
        var ss = "Adding a new attribute will delete the function \"{0}\".\rDo you still want to add a new attribute?";
        if (MessageBox.Show(String.Format(ss, SelectedNode?.Name), "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }

    var lAtt = Model.AddInputTo(SelectedNode);
    // The first rebuild loads the new child into the tree, so the selected node can be expanded
    // over it. The second rebuild selects the child.
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure();
    TreeViewModel.Expand(SelectedNode);
    UpdateAfterRestructure(lAtt);
    fAttInserted = true;
  }

  private void ItemToolMoveDown_Click(object sender, EventArgs e)
  {
    if (!Visible || !Model.CanMoveNext(SelectedNode))
      return;
    // The moved attribute stays selected at its new position.
    Model.MoveNext(SelectedNode);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(SelectedNode);
  }

  private void ItemToolMoveUp_Click(object sender, EventArgs e)
  {
    if (!Visible || !Model.CanMovePrev(SelectedNode))
      return;
    Model.MovePrev(SelectedNode);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(SelectedNode);
  }

  private void BtnEditScale_Click(object sender, EventArgs e)
  {
    if (SelectedNode == null)
      return;
    if (Model.Settings.Warnings)
    {
      // The returned list names the functions that a scale change may affect, and the user
      // confirms before the dialog opens.
      var lAffected = Model.EditScaleAffects(SelectedNode);
      if (lAffected != null)
      {
        var ss = lAffected.Count switch
        {
          1 => $"Editing the scale of \"{SelectedNode.Name}\" may affect the function of \"{lAffected[0].Str}\".\rEdit anyway?",
          2 => $"Editing the scale of \"{SelectedNode.Name}\" may affect the functions of \"{lAffected[0].Str}\" and {lAffected[1].Str}.\rEdit anyway?",
          _ => "",
        };
        if (MessageBox.Show(ss, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }
    var lScale = MakeScaleForEditing(SelectedNode);
    if (lScale == null)
      return;
    switch (lScale)
    {
      case DexiDiscreteScale:
        using (var f = new FormScaleEditDiscrete())
        {
          f.SetForm(Model, SelectedNode, lScale as DexiDiscreteScale);
          if (f.ShowDialog() == DialogResult.OK)
          {
            // The discrete dialog can return new functions for the parent and for this attribute.
            // They are assigned before the edited scale.
            if (f.ParentFunct != null)
              SelectedNode.Parent.Funct = f.ParentFunct;
            if (f.Funct != null)
              SelectedNode.Funct = f.Funct;

            SelectedNode.Scale = f.Scale;
            Model.LinkAttributes(); Model.Modify(); SaveState(); SelectionChanged(); UpdateForm();
          }
        }
        break;
      case DexiContinuousScale:
        using (var f = new FormScaleEditContinuous())
        {
          f.SetForm(SelectedNode, lScale as DexiContinuousScale);
          if (f.ShowDialog() == DialogResult.OK)
          {
            // For a continuous scale, only the scale itself is replaced.
            SelectedNode.Scale = f.Scale;
            Model.LinkAttributes(); Model.Modify(); SaveState(); SelectionChanged(); UpdateForm();
          }
        }
        break;
      default:
        break;
    }
  }

  private void BtnError_Click(object sender, EventArgs e)
  {
  }

  private void BtnSelectScale_Click(object sender, EventArgs e)
  {
    if (SelectedNode == null)
      return;
    // The dialog offers the model's scales that suit this attribute, along with the model's
    // default scale.
    DexiScaleList lScales = Model.GetScalesFor(SelectedNode);
    using (var f = new FormScaleSelect())
    {
      f.SetForm(SelectedNode, lScales, Model.DefaultScale);
      if (f.ShowDialog() == DialogResult.OK)
      {
        // The default scale is stored on OK even when the chosen scale cannot be set.
        Model.DefaultScale = f.DefaultScale;
        var lScale = f.SelectedScale;
        if (SelectedNode.CanSetScale(lScale))
        {
          // A copy is assigned, so the attribute does not share the scale object shown in the
          // list. A null choice stays null.
          SelectedNode.Scale = (lScale?.CopyScale() as DexiScale);
          Model.LinkAttributes();
          Model.Modify();
          SaveState();
          TreeViewModel.RefreshObject(SelectedNode);
          SelectionChanged();
          UpdateForm();
        }
      }
    }
  }

  private void ItemMenuDeleteScale_Click(object sender, EventArgs e)
  {
    if (SelectedNode == null || SelectedNode.Scale == null)
      return;
    if (Model.Settings.Warnings)
    {
      var lAffected = Model.DeleteScaleDeletes(SelectedNode);
      if (lAffected != null)
      {
        var ss = lAffected.Count switch
        {
          1 => $"Deleting the scale of \"{SelectedNode.Name}\" will also delete the function of \"{lAffected[0].Str}\".\rDelete anyway?",
          2 => $"Deleting the scale of \"{SelectedNode.Name}\" will also delete the functions of \"{lAffected[0].Str}\" and {lAffected[1].Str}.\rDelete anyway?",
          _ => "",
        };
        if (MessageBox.Show(ss, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }
    // Deleting a scale also removes the parent's function and this attribute's own function,
    // whatever the warning setting.
    if (SelectedNode.Parent != null)
      SelectedNode.Parent.Funct = null;
    SelectedNode.Funct = null;
    SelectedNode.Scale = null;
    Model.LinkAttributes();
    Model.Modify();
    SaveState();
    // The parent row is refreshed as well, because its function column changes.
    TreeViewModel.RefreshObject(SelectedNode?.Parent);
    TreeViewModel.RefreshObject(SelectedNode);
    SelectionChanged();
    UpdateForm();
  }

  private void ItemMenuReverseScale_Click(object sender, EventArgs e)
  {
    if (SelectedNode == null || SelectedNode.Scale == null || SelectedNode.Scale.Order == DexiOrder.None)
      return;
    if (Model.Settings.Warnings)
    {
      var lAffected = Model.ReverseScaleAffects(SelectedNode);
      if (lAffected != null)
      {
        var ss = lAffected.Count switch
        {
          1 => $"Reversing the scale of \"{SelectedNode.Name}\" will affect the function of \"{lAffected[0].Str}\".\rReverse anyway?",
          2 => $"Reversing the scale of \"{SelectedNode.Name}\" will affect the functions of \"{lAffected[0].Str}\" and {lAffected[1].Str}.\rReverse anyway?",
          _ => "",
        };
        if (MessageBox.Show(ss, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }
    // The scale, this attribute's function classes, the matching argument of a tabular parent
    // function and the alternatives' values are all reversed together, so they stay consistent. A
    // parent function that is not tabular is left as it is.
    SelectedNode.Scale.Reverse();
    SelectedNode.Funct?.ReverseClass();
    var lAtt = SelectedNode.Parent;
    var lFunct = lAtt?.Funct;
    if (lFunct != null && lFunct is DexiTabularFunction)
      (lFunct as DexiTabularFunction).ReverseAttr(lAtt.InpIndex(SelectedNode));
    SelectedNode.ReverseAltValues();
    Model.LinkAttributes();
    Model.Modify();
    SaveState();
    TreeViewModel.RefreshObject(SelectedNode);
    SelectionChanged();
    UpdateForm();
  }

  private void ItemMenuEditFunction_Click(object sender, EventArgs e)
  {
    // A scale is required before a function can be created or edited.
    if (SelectedNode == null || SelectedNode?.Scale == null)
      return;
    var lFunct = SelectedNode?.Funct;
    if (lFunct == null)
    {
      if (DexiTabularFunction.MetaClass.Instance.CanCreateOn(SelectedNode))
      {
        // Above 500 combinations of input values, creating a decision table needs explicit
        // consent. For example, three inputs with 8 values each give 512.
        if (SelectedNode.SpaceSize > 500)
        {
          var ss = "You are about to create a decision table of size {0}, which is a lot." +
            "Editing can be slow and difficult.\rAre you sure to create such a decision table?";
          if (MessageBox.Show(String.Format(ss, SelectedNode.SpaceSize), "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            return;
        }
        // A tabular function is preferred. A discretize function, with intervals adapted to the
        // input scale, is tried only when a table cannot be created on the attribute.
        lFunct = new DexiTabularFunction(SelectedNode) { Rounding = -1 };
      }
      else if (DexiDiscretizeFunction.MetaClass.Instance.CanCreateOn(SelectedNode))
      {
        lFunct = new DexiDiscretizeFunction(SelectedNode);
        (lFunct as DexiDiscretizeFunction).AdaptIntervalsToInputScale();
      }
      else
        return;
    }
    switch (lFunct)
    {
      case DexiTabularFunction:
        using (var f = new FormFunctEditTabular())
        {
          // The dialog edits a copy, so a new function is attached, or an existing one changed,
          // only on OK.
          var lFunctCopy = (DexiTabularFunction)(lFunct as DexiTabularFunction).CopyFunction();
          f.SetForm(Model, SelectedNode, lFunctCopy);
          f.FormatForm(lFunct);
          if (f.ShowDialog() == DialogResult.OK)
          {
            if (f.Funct != null)
            {
              SelectedNode.Funct = f.Funct;
              // The display format of the old function is carried over to the function the dialog
              // returns.
              f.SaveFormFormat(lFunct, f.Funct);
            }
            Model.Modify(); SaveState(); SelectionChanged(); UpdateForm();
          }
        }
        break;
      case DexiDiscretizeFunction:
        using (var f = new FormFunctEditDiscretize())
        {
          var lFunctCopy = (DexiDiscretizeFunction)(lFunct as DexiDiscretizeFunction).CopyFunction();
          f.SetForm(Model, SelectedNode, lFunctCopy);
          if (f.ShowDialog() == DialogResult.OK)
          {
            if (f.Funct != null)
              SelectedNode.Funct = f.Funct;
            Model.Modify(); SaveState(); SelectionChanged(); UpdateForm();
          }
        }
        break;
    }
  }

  private void ItemMenuDeleteFunction_Click(object sender, EventArgs e)
  {
    if (SelectedNode == null || SelectedNode.Funct == null)
      return;
    SelectedNode.Funct = null;
    Model.Modify();
    SaveState();
    TreeViewModel.RefreshObject(SelectedNode);
    SelectionChanged();
    UpdateForm();
  }

  private void ItemToolCopy_Click(object sender, EventArgs e)
  {
    if (!Visible || !CanCopySubtree(SelectedNode))
      return;
    // The returned copy is not needed here; CopySubtree already stores it and fills the clipboard.
    CopySubtree(SelectedNode);
  }

  private void ItemToolPaste_Click(object sender, EventArgs e)
  {
    if (!Visible || !CanPasteSubtree(SelectedNode))
      return;
    DexiAttribute lAtt = null;
    // Clipboard text takes precedence over the in-app copy. The whole text is passed as a single
    // line.
    if (CanPasteFromClipboard())
    {
      var lLines = new List<string>();
      string s = Clipboard.GetText();
      lLines.Add(s);
      lAtt = Model.LoadFromStringList(lLines);
    }
    else if (CanPasteFromApp())
      lAtt = Model.CloneSubtree(AppData.SubtreeCopy);
    if (lAtt == null)
      return;
    // The pasted attribute takes the place of the selected basic attribute and is selected after
    // the rebuild.
    DexiAttribute.MetaClass.Instance.ReplaceAttribute(SelectedNode, lAtt);
    Model.LinkAttributes();
    Model.Modify();
    SaveState();
    UpdateAfterRestructure(lAtt);
  }

  /// <summary>
  /// The question asked before a delete (or a cut) of aAtt that also deletes its parent's
  /// function; null when nothing is lost or the warnings are off.
  /// </summary>
  private string DeleteQuestion(DexiAttribute aAtt, bool aCut)
  {
    // With warnings on, a cut checks only the parent's function, while a delete asks the model.
    // Only whether the result is null matters, because the message always names the parent.
    var lAffected = !Model.Settings.Warnings ? null : aCut ? CutSubtreeDeletes(aAtt) as object : Model.DeleteSubtreeDeletes(aAtt);
    if (lAffected == null)
      return null;
    return String.Format("{0} {1} \"{2}\" will delete the function of \"{3}\".\r{4} anyway?", aCut ? "Cutting" : "Deleting",
      aAtt.IsAggregate ? "subtree" : "attribute", aAtt.Name, aAtt.Parent.Name, aCut ? "Cut" : "Delete");
  }

  /// <summary>The attribute selected after aAtt is removed: its next sibling, else the previous one, else its parent.</summary>
  private DexiAttribute SelectionAfterRemove(DexiAttribute aAtt)
  {
    var p = aAtt.Parent;
    var i = aAtt.ParentIndex();
    // For example, when a parent has three inputs and the last one, index 2, is removed, index 1
    // is selected. Removing an only child selects the parent.
    return i < p.InpCount - 1 ? p[i + 1] : i > 0 ? p[i - 1] : p;
  }

  /// <summary>Removes aAtt with its subtree, after the question if it loses a function.</summary>
  private void RemoveSubtree(DexiAttribute aAtt, bool aCut)
  {
    var q = DeleteQuestion(aAtt, aCut);
    if (q != null && MessageBox.Show(q, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
      return;
    // The next selection is worked out before the deletion, while aAtt still has its parent.
    var lAtt = SelectionAfterRemove(aAtt);
    // A cut first puts the subtree on the in-app and system clipboards.
    if (aCut)
      CopySubtree(aAtt);
    Model.DeleteSubtree(aAtt);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(lAtt);
  }

  private void ItemToolCut_Click(object sender, EventArgs e)
  {
    if (!Visible || !CanCutSubtree(SelectedNode))
      return;
    RemoveSubtree(SelectedNode, true);
  }

  private void ItemToolDeleteAttribute_Click(object sender, EventArgs e)
  {
    if (!Visible || !CanDeleteSubtree(SelectedNode))
      return;
    RemoveSubtree(SelectedNode, false);
  }

  /// <summary>The icon key of an attribute row: linked, aggregate or basic.</summary>
  private object AttributeImageGetter(object aRow)
  {
    var a = aRow as DexiAttribute;
    return a == null ? null : a.IsLinked ? "Link" : a.IsAggregate ? "Root" : "Basic";
  }

  /// <summary>
  /// The shown parts as four flags, "1" shown and "0" hidden: attribute panel, description,
  /// scale and function columns; for example "1011".
  /// </summary>
  protected string GetVisibleElements()
  {
    string Flag(bool b) => b ? "1" : "0";
    return Flag(fAttPanelVisible) + Flag(fDescrVisible) + Flag(fScaleVisible) + Flag(fFunctVisible);
  }

  /// <summary>Reads the flags of GetVisibleElements; a missing flag leaves its part as it is.</summary>
  protected void SetVisibleElements(string aElements)
  {
    if (aElements == null)
      return;
    // For example, "10" shows the panel, hides the description, and leaves the scale and function
    // columns as they are.
    bool Flag(int i, bool b) => i < aElements.Length ? aElements[i] == '1' : b;
    fAttPanelVisible = Flag(0, fAttPanelVisible);
    fDescrVisible = Flag(1, fDescrVisible);
    fScaleVisible = Flag(2, fScaleVisible);
    fFunctVisible = Flag(3, fFunctVisible);
  }

  private void ItemMenuFlatten_Click(object sender, EventArgs e)
  {
    if (!CanFlattenTables())
      return;
    FlattenTables();
  }

  private void ItemMenuDecompose_Click(object sender, EventArgs e)
  {
    if (!CanFlattenTables())
      return;
    DecomposeTable();
  }

  private void ItemMenuResizeColumns_Click(object sender, EventArgs e)
  {
    ResizeColumns();
  }

  /// <summary>
  /// Exports the expanded decision tables of the selection: FormExportExpanded chooses the
  /// sampling and value format, ExportTabDialog the file (FilterIndex 2: CSV, else tab); the
  /// records are then written while FormRunner shows the progress and can cancel.
  /// </summary>
  public void ExpandTables()
  {
    if (!CanExpandTables())
      return;
    fExpandTablesForm = new FormExportExpanded();
    try
    {
      var lForm = fExpandTablesForm;
      lForm.SetForm(Model, SelectedNode);
      if (lForm.ShowDialog() != DialogResult.OK || ExportTabDialog.ShowDialog() != DialogResult.OK)
        return;
      var lSize = (int)lForm.SamplingSize;
      // Without sampling, the sampler is built from the inputs alone. With sampling, a random
      // sample of SamplingSize records is drawn, with distinct records when Unique is set.
      var lSampler = !lForm.Sampling ? new DexiSampler(lForm.Inputs)
        : lForm.Unique ? new DexiRandomDistinctSampler(lForm.Inputs, lSize) : new DexiRandomSampler(lForm.Inputs, lSize);
      fDataWriter = new DexiExpandedDataWriter(new DexiSamplingEvaluator(Model, lSampler, lForm.Root));
      // The writer reports its progress through OnExpandedDataWrite, which reads fFormRunner and
      // fDataWriter.
      fDataWriter.OnDataWrite = OnExpandedDataWrite;
      var lFileName = ExportTabDialog.FileName;
      var lAsCsv = ExportTabDialog.FilterIndex == 2;
      fFormRunner = new FormRunner();
      // The runner form runs this write while its dialog is shown. The file name and format are
      // captured before it starts.
      fFormRunner.OnRun = () => {
        if (lAsCsv)
          fDataWriter.SaveToCsv(lFileName, lForm.DataType, lForm.CsvInvariant);
        else
          fDataWriter.SaveToTab(lFileName, lForm.DataType);
      };
      fFormRunner.ShowDialog();
    }
    finally
    {
      // This cleanup runs on every exit, including a cancel in either dialog, where no runner
      // exists yet. The fields are cleared, so later progress callbacks find no runner and return.
      fFormRunner?.Dispose();
      fExpandTablesForm.Dispose();
      fFormRunner = null;
      fExpandTablesForm = null;
      fDataWriter = null;
    }
  }
}
