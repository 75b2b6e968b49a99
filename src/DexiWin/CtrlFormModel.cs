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
  /// <summary>
  /// Wires the designer-built menu and toolbar into the base form and installs the tree callbacks.
  /// Only aggregate attributes report children, so basic attributes never show an expand glyph.
  /// </summary>
  public CtrlFormModel()
  {
    var __self__ = this;
    this.InitializeComponent();

    CtrlMenu = FormMenu;
    CtrlTool = FormTool;

    // The buttons keep their distance to the panel's right edge, also while hidden, and each edit
    // box ends 6 pixels before its button; the description box, which has no button, at the right
    // edge of the description-edit button. Done here rather than by anchors, which Mono loses
    // when the panel is squeezed to nothing or a hidden button is shown again.
    var buttons = new Control[] { BtnAttDescr, BtnSelectScale, BtnEditScale, BtnEditFunct };
    var gaps = buttons.Select(b => AttPanel.Width - b.Left).ToArray();
    void FitBoxes()
    {
      for (var i = 0; i < buttons.Length; i++)
        buttons[i].Left = AttPanel.Width - gaps[i];
      TextName.Width = Math.Max(0, BtnAttDescr.Left - 6 - TextName.Left);
      TextDescription.Width = Math.Max(0, BtnAttDescr.Right - TextDescription.Left);
      ScaleText.Width = Math.Max(0, BtnSelectScale.Left - 6 - ScaleText.Left);
      FunctionText.Width = Math.Max(0, BtnEditFunct.Left - 6 - FunctionText.Left);
    }
    FitBoxes();
    AttPanel.Resize += (s, e) => FitBoxes();

    TreeViewModel.SmallImageList = AppData.ModelImages;
    // CanExpandGetter and ChildrenGetter must agree: a node that reports expandable but yields no
    // inputs would show an empty branch.
    TreeViewModel.CanExpandGetter = (x) => (x is DexiAttribute) && (x as DexiAttribute).IsAggregate;
    TreeViewModel.ChildrenGetter = (x) => (x is DexiAttribute ? (x as DexiAttribute).AllInputs() : null) as IEnumerable;
    ColName.ImageGetter = AttributeImageGetter;
  }

  public void Init()
  {
    var __self__ = this;

    // The top level of the tree is the inputs of the root, so the root itself is never a row.
    TreeViewModel.SetObjects(Model?.Root?.AllInputs());
    TreeViewModel.ExpandAll();
    // With no selection, the first attribute is selected so the panel and the menu states have a
    // node to work on. This comes after the expansion, which rebuilds the rows and, on Mono, would
    // lose a selection made before the list has its window handle.
    if (TreeViewModel.SelectedObject == null)
      SelectRootIfUnselected(null);
    TreeViewModel.Focus();
    // Remembered so that a click on empty space can restore this selection.
    fLastSelected = SelectedNode;

    UpdateForm();
  }

  public void UpdateForm()
  {
    var __self__ = this;

    // Skips refreshing while a batch update holds the level above zero. The caller then calls
    // UpdateForm itself once the level drops.
    if (fUpdateLevel > 0)
      return;

    ItemMenuViewAttributePanel.Checked = fAttPanelVisible;
    ItemMenuViewDescription.Checked = fDescrVisible;
    ItemMenuViewScale.Checked = fScaleVisible;
    ItemMenuViewFunction.Checked = fFunctVisible;

    TreeViewModel.Refresh();

    var att = SelectedNode;
    // Protection disables every editing command below, whatever the selection.
    var protect = Model.Settings.ModelProtect;

    AppUtils.Show(fAttPanelVisible, FormSplit, AttPanel);
    AppUtils.Show(fDescrVisible, ColDescription);
    AppUtils.Show(fScaleVisible, ColScale);
    AppUtils.Show(fFunctVisible, ColFunction);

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
    // Find next is only available after a non-empty search string has been entered.
    AppUtils.Enable(!String.IsNullOrEmpty(AppData.SearchParams.SearchString), ItemMenuFindNext, ItemPopFindNext);
    AppUtils.Enable(att != null && !protect, ItemMenuEditScale, ItemPopEditScale, BtnEditScale,
      ItemMenuSelectScale, ItemPopSelectScale, BtnSelectScale);
    AppUtils.Enable(att?.Scale != null && !protect, ItemMenuDeleteScale, ItemPopDeleteScale);
    // Reversal needs an ordered scale, so it is disabled when the order is None.
    AppUtils.Enable(att?.Scale != null && att.Scale.Order != DexiOrder.None && !protect, ItemMenuReverseScale);
    AppUtils.Enable(att?.Funct != null && !protect, ItemMenuDeleteFunction, ItemPopDeleteFunction);
    AppUtils.Enable(CanFlattenTables() && !protect, ItemMenuFlatten);
    AppUtils.Enable(CanDecomposeTable() && !protect, ItemMenuDecompose);

    // The function row is shown only for aggregate attributes, because basic attributes have no
    // function.
    AppUtils.Show(DexiAttribute.MetaClass.Instance.AttributeIsAggregate(att), FunctionText, LblFunction, BtnEditFunct);
    // An existing function can always be opened, even when the model is protected. Creating a new
    // one requires that some function type is possible and the model is unprotected.
    AppUtils.Enable(att?.Funct == null ? DexiFunction.MetaClass.Instance.CanCreateAnyFunctionOn(att) && !protect
      : true, ItemMenuEditFunction, ItemPopEditFunction, BtnEditFunct);
    TreeViewModel.Dock = fAttPanelVisible ? DockStyle.Left : DockStyle.Fill;

    AppUtils.UpdateModelForm(this);
    if (AppData.AppForm != null)
      AppData.AppForm.UpdateForm();

    // The model check is cleared here, so the error button stays hidden.
    fModelCheck = null;
    AppUtils.Show(fModelCheck != null, BtnError);
  }

  /// <summary>
  /// Copies the selected attribute into the panel. The level is raised so that setting the text
  /// boxes does not write back into the model through the TextChanged handlers.
  /// </summary>
  public void SelectionChanged()
  {
    var __self__ = this;

    fUpdateLevel++;
    try
    {
      fSelectedNode = TreeViewModel?.SelectedObject as DexiAttribute;
      // The selection can be empty after a rebuild, so the first attribute is selected instead. If
      // the model has no attributes, the panel is cleared and hidden.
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
        SetNameDesc(SelectedNode.Name, SelectedNode.Description);
        ScaleText.Clear();
        FunctionText.Clear();
        ScaleText.SetScale(SelectedNode?.Scale, ScaleText.BackColor, true);
        FunctionText.Text = (SelectedNode.Funct != null ? SelectedNode.Funct.FunctString : "Undefined");

        AttPanel.Visible = fAttPanelVisible;
        // After an insert, the focus goes to the name box so the new attribute can be named
        // straight away.
        if (fAttInserted)
          SelectNameEdit();
      }
    }
    finally
    {
      fUpdateLevel--;
    }

    UpdateForm();

    // These run after UpdateForm so that the insert flag applies to this one selection only.
    fLastSelected = SelectedNode;
    fAttInserted = false;
  }

  /// <summary>
  /// Searches forward from the selected attribute in input order and wraps around to the start. The
  /// selected attribute is checked last, or never if it is the only match.
  /// </summary>
  public void FindNext()
  {
    var __self__ = this;

    var fAllList = new DexiList<DexiAttribute>();
    if (SelectedNode == null)
      return;
    Model.Root.CollectInputs(fAllList, null);

    bool MatchesString(string aString)
    {
      if (AppData.SearchParams.MatchCase)
      {
        var bb1 = AppData.SearchParams.SearchString;
        // An empty search string matches every attribute.
        return ((bb1 == null ? 0 : bb1.Length) == 0) ? true : aString.Contains(bb1);
      }
      else
      {
        // Case-insensitive matching compares upper-cased text against the upper-cased search
        // string that is stored with the search parameters.
        var bb2 = aString.ToUpper();
        var bb3 = AppData.SearchParams.SearchStringUpper;
        return ((bb3 == null ? 0 : bb3.Length) == 0) ? true : bb2.Contains(bb3);
      }
    }

    bool MatchesAttribute(DexiAttribute aAtt)
    {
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
      for (var i = aFrom; i <= aTo; i++)
      {
        var att = (fAllList as List<DexiAttribute>)[i];
        if (MatchesAttribute(att))
          return att;
      }
      return Result;
    }

    // The list is flattened from the root, so an attribute that is not in it cannot be the
    // starting point.
    var bbi = (fAllList as List<DexiAttribute>).IndexOf(SelectedNode);
    if (bbi < 0)
      return;
    // For example, with 5 attributes and attribute 2 selected, indices 3 and 4 are searched first,
    // then 0 and 1.
    var res = FindInRange(bbi + 1, fAllList.Count - 1);
    res ??= FindInRange(0, bbi - 1);
    if (res != null)
    {
      // Every collapsed ancestor below the root is expanded so that the match is visible before it
      // is selected.
      for (var j = res.Parent; j != null && j != Model.Root; j = j.Parent)
        TreeViewModel.Expand(j);
      TreeViewModel.SelectObject(res);
      UpdateForm();
    }
  }

  /// <summary>
  /// Reloads the tree after a structural change and selects the given object. UpdateForm runs once,
  /// at the end.
  /// </summary>
  public void UpdateAfterRestructure(DexiObject aSelect = null)
  {
    var __self__ = this;

    fUpdateLevel++;
    try
    {
      // If SetObjects throws NullReferenceException, the view is cleared and reloaded, then fully
      // expanded, because a fresh load loses the expansion state.
      try
      {
        TreeViewModel.SetObjects(Model == null ? null : Model.Root.AllInputs());
      }
      catch (NullReferenceException)
      {
        TreeViewModel.ClearObjects();
        TreeViewModel.SetObjects(Model == null ? null : Model.Root.AllInputs());
        TreeViewModel.ExpandAll();
      }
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
    var __self__ = this;

    if (SelectedNode == null)
      return;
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
    var __self__ = this;

    return SelectedNode != null && (SelectedNode.Funct == null ? DexiFunction.MetaClass.Instance.CanCreateAnyFunctionOn(SelectedNode) : true);
  }

  public bool CanExportFunct()
  {
    var __self__ = this;

    return SelectedNode?.Funct != null;
  }

  /// <summary>
  /// CanExpandTables and CanFlattenTables both require a tabular function on the selection.
  /// </summary>
  public bool CanExpandTables() => SelectedNode?.Funct != null && SelectedNode?.Funct is DexiTabularFunction;

  public bool CanFlattenTables() => SelectedNode?.Funct != null && SelectedNode?.Funct is DexiTabularFunction;

  public bool CanDecomposeTable()
  {
    var __self__ = this;

    var fFunct = SelectedNode?.Funct;
    // Decomposition needs more than two arguments and a root that can take a new input, because
    // the result is added under the root.
    return fFunct != null && fFunct is DexiTabularFunction && fFunct.ArgCount > 2 && Model.CanAddInputTo(Model.Root);
  }

  public void ImportFunct(string aFileName)
  {
    var __self__ = this;

    if (!CanImportFunct())
      return;
    // A missing function is created first, so that the file has something to load into.
    var fFunct = SelectedNode?.Funct;
    if (fFunct == null)
    {
      fFunct = DexiFunction.MetaClass.Instance.CreateOn(SelectedNode);
      SelectedNode.Funct = fFunct;
    }
    if (fFunct == null)
      return;

    // The two counters mean bounds and intervals for a discretize function, and rules and changed
    // values for a table, as the message shows.
    fFunct.LoadFromFile(aFileName, Model.Settings, out var b1, out var int2);
    Model.Modify(); SaveState(); SelectionChanged(); UpdateForm();
    MessageBox.Show(String.Format((fFunct is DexiDiscretizeFunction ? "Import function: bounds: {0}; intervals: {1}"
      : "Import function: imported rules: {0}; changed values: {1}"), b1, int2),
      "Information", MessageBoxButtons.OK, MessageBoxIcon.Information);
  }

  public void ExportFunct(string aFileName, bool aAsCsv = false)
  {
    var __self__ = this;

    if (!CanExportFunct())
      return;
    var fFunct = SelectedNode?.Funct;
    fFunct.SaveToFile(aFileName, Model.Settings, aAsCsv);
  }

  public void FlattenTables()
  {
    var __self__ = this;
    if (Model == null || SelectedNode == null)
      return;
    var fForm = new FormFlattenTables();
    fForm.SetForm(Model, SelectedNode);
    if (fForm.ShowDialog() != DialogResult.OK)
      return;
    var fattf = Model.FlattenTables(SelectedNode, fForm.InPlace);
    if (fattf == null)
      return;
    // An in-place result replaces the selection. Otherwise the flattened attribute is added as a
    // new top-level input.
    if (fForm.InPlace)
      DexiAttribute.MetaClass.Instance.ReplaceAttribute(SelectedNode, fattf);
    else
      Model.Root.AddInput(fattf);

    // The attributes are re-linked before the model is marked and saved, so the stored state has
    // consistent links.
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(fattf);
  }

  public void DecomposeTable()
  {
    var __self__ = this;
    if (Model == null || SelectedNode == null)
      return;
    var fForm = new FormDecomposeTables();
    fForm.SetForm(Model, SelectedNode);
    if (fForm.ShowDialog() != DialogResult.OK)
      return;
    var fode = fForm.SelectedDecomposition;
    if (fode == null)
      return;
    var fatt = Model.DecomposeTable(SelectedNode, fode.Decomposer);
    if (fatt == null)
      return;
    Model.Root.AddInput(fatt);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(fatt);
  }

  public void SaveState()
  {
    var __self__ = this;

    AppUtils.ModelForm(this).SaveState();
  }

  public void ModelChanged()
  {
    var __self__ = this;

    UpdateAfterRestructure(SelectedNode);
  }

  public void ResizeColumns()
  {
    var __self__ = this;

    ColName.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
    if (ColDescription.IsVisible)
      ColDescription.AutoResize(ColumnHeaderAutoResizeStyle.ColumnContent);
    // The columns are measured over all attributes. The scale column also fits its header and the
    // "Undefined" text.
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
      var __self__ = this;
      return fModel;
    }
    set
    {
      var __self__ = this;

      SetModel(value);
    }
  }

  public string VisibleElements
  {
    get
    {
      var __self__ = this;
      return GetVisibleElements();
    }
    set
    {
      var __self__ = this;
      SetVisibleElements(value);
    }
  }

  public int[] ColumnWidths
  {
    get
    {
      var __self__ = this;
      return GetColumnWidths();
    }
    set
    {
      var __self__ = this;
      SetColumnWidths(value);
    }
  }

  private DexiAttribute SelectedNode
  {
    get
    {
      var __self__ = this;
      return fSelectedNode;
    }
  }

  /// <summary>
  /// Returns true when the attribute selected before the collapse lies below the branch being
  /// collapsed.
  /// </summary>
  private bool IsCollapsingDescendant()
  {
    var __self__ = this;

    var Result = false;
    for (var a = (fPreCollapseSelected as DexiAttribute)?.Parent; a != null; a = a.Parent)
      if (a == fCollapsingObject)
        return true;
    return Result;
  }

  /// <summary>
  /// Serialises the subtree once and uses it in two places. A copy is kept inside the app, and the
  /// joined text is put on the clipboard in HTML format so that it can be pasted elsewhere.
  /// </summary>
  private DexiAttribute CopySubtree(DexiAttribute aAtt)
  {
    var __self__ = this;

    DexiAttribute Result = default;
    if (CanCopySubtree(aAtt))
    {
      var lsl = new List<string>();
      Model.SaveToStringList(aAtt, ref lsl);
      Result = Model.LoadFromStringList(lsl);
      AppData.SubtreeCopy = Result;
      Clipboard.SetText(RemObjects.Elements.RTL.String.Join(" ", lsl), TextDataFormat.Html);
    }
    return Result;
  }

  private bool CanCopySubtree(DexiAttribute aAtt)
  {
    var __self__ = this;

    // Copy, cut and paste also require the tree to have focus, so that the shortcuts in the text
    // boxes keep their normal text editing meaning.
    var Result = SelectedNode != null && TreeViewModel.Focused;
    return Result;
  }

  private bool CanDeleteSubtree(DexiAttribute aAtt)
  {
    var __self__ = this;

    var Result = Model.CanDeleteBasic(aAtt) || Model.CanDeleteSubtree(aAtt);
    return Result;
  }

  private DexiList<DexiObject> CutSubtreeDeletes(DexiAttribute aAtt)
  {
    var __self__ = this;

    DexiList<DexiObject> Result = default;
    if (CanCutSubtree(aAtt) && aAtt?.Parent?.Funct != null)
    {
      Result = new DexiList<DexiObject>();
      var fObj = aAtt.Parent.Funct;
      Result.Add(fObj);
    }
    return Result;
  }

  private bool CanCutSubtree(DexiAttribute aAtt)
  {
    var __self__ = this;

    // Top-level attributes cannot be cut.
    var Result = aAtt != null && aAtt.Parent != null && aAtt.Parent != Model.Root
      && TreeViewModel.Focused;
    return Result;
  }

  private bool CanPasteFromApp() => AppData.SubtreeCopy != null && TreeViewModel.Focused;

  private bool CanPasteFromClipboard()
  {
    var __self__ = this;

    var Result = false;
    if (!TreeViewModel.Focused)
      return Result;
    if (!Clipboard.ContainsText(TextDataFormat.Html))
      return Result;
    var fStr = Clipboard.GetText();
    // The clipboard text is accepted only if it is wrapped in SUBTREE tags.
    Result = fStr.StartsWith("<SUBTREE>") && fStr.EndsWith("</SUBTREE>");
    return Result;
  }

  private bool CanPasteSubtree(DexiAttribute aAtt)
  {
    var __self__ = this;

    var Result = false;
    // Paste replaces a basic, non-top-level attribute. An in-app copy needs a compatible scale.
    // Clipboard text needs the target to have no scale, and both cases need the target to have no
    // function.
    if ((CanPasteFromApp() || CanPasteFromClipboard())
      && DexiAttribute.MetaClass.Instance.AttributeIsBasic(aAtt)
      && aAtt.Parent != null)
    {
      var b = !CanPasteFromApp() ? aAtt.Scale == null : DexiScale.MetaClass.Instance.AssignmentCompatibleScales(aAtt.Scale, AppData.SubtreeCopy.Scale);
      Result = b && aAtt.Funct == null;
    }
    return Result;
  }

  /// <summary>
  /// Progress callback for the expanded-data writer. A cancel in the runner form is passed on to
  /// the writer, and DoEvents keeps the form responsive while it runs.
  /// </summary>
  protected void OnExpandedDataWrite(int aIndex, int aCount)
  {
    var __self__ = this;
    if (fFormRunner == null)
      return;
    if (fFormRunner.Cancelled)
      fDataWriter.Cancel();
    else
      fFormRunner.Percentage = (int)Math.Round(100d * aIndex / aCount);
    Application.DoEvents();
  }

  private System.ComponentModel.Container components = null;

  private int fUpdateLevel = 0;

  private object fCollapsingObject = default;

  private object fPreCollapseSelected = default;

  private bool fAttPanelVisible = true;

  private bool fDescrVisible = true;

  private bool fScaleVisible = true;

  private bool fFunctVisible = true;

  private bool fAttInserted = false;

  private bool fEditChanged = false;

  protected void SetupForm()
  {
    var __self__ = this;

    var s = DexiModelExtend.AppSettings(fModel);
    if (s == null)
      return;
    var fst = s.MainFormMaximized ? FormWindowState.Maximized : FormWindowState.Normal;
    // Width and height are restored one at a time, and each only when it differs, so that
    // unchanged sizes cause no resize.
    if (AppData.AppForm.Size.Width != s.MainFormSize.Width)
      AppData.AppForm.Size = new Size(s.MainFormSize.Width, AppData.AppForm.Size.Height);
    if (AppData.AppForm.Size.Height != s.MainFormSize.Height)
      AppData.AppForm.Size = new Size(AppData.AppForm.Size.Width, s.MainFormSize.Height);
    if (AppData.AppForm.WindowState != fst)
      AppData.AppForm.WindowState = fst;
    // The visibility strings and widths are restored, then the columns are rebuilt so that the
    // restored visibility takes effect.
    VisibleElements = s.ModelFormVisibleElements;
    ColumnWidths = s.ModelFormColumnWidths;
    AppUtils.Show(fDescrVisible, ColDescription);
    AppUtils.Show(fScaleVisible, ColScale);
    AppUtils.Show(fFunctVisible, ColFunction);
    TreeViewModel.RebuildColumns();
  }

  protected void SetModel(DexiModel aModel)
  {
    var __self__ = this;

    fModel = aModel;
    // The renderers get the new model's settings, which are null when the model is cleared.
    ColScale.Renderer = new CompositeModelScaleRenderer() { Settings = fModel?.Settings };
    ColFunction.Renderer = new CompositeModelFunctRenderer() { Settings = fModel?.Settings };
    SetupForm();
  }

  /// <summary>
  /// With no node given, the first attribute is selected. With a node given, its top-level ancestor
  /// is selected, which stays visible after a full collapse.
  /// </summary>
  protected void SelectRootIfUnselected(DexiAttribute lNode)
  {
    var __self__ = this;

    if (lNode == null)
    {
      var fa = Model?.First;
      if (fa != null)
        TreeViewModel.SelectObject(fa);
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
    var __self__ = this;

    // The level is raised so that the TextChanged handlers do not treat this programmatic set as a
    // user edit.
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
  /// Returns a copy of an existing scale so that a cancelled edit leaves the original unchanged.
  /// Returns null when there is no attribute or the creation dialog is cancelled.
  /// </summary>
  protected DexiScale MakeScaleForEditing(DexiAttribute aAtt)
  {
    var __self__ = this;

    DexiScale Result = null;
    if (aAtt == null)
      return Result;
    if (aAtt.Scale != null)
      Result = (DexiScale)aAtt.Scale.CopyScale();
    else
    {
      bool discrete = true;
      var p = SelectedNode.Parent;
      // The user is asked for discrete or continuous only when the attribute is the single input
      // of a parent without a function. In every other case a discrete scale is created.
      if (aAtt.IsBasic && p != null && p.Funct == null && p.InpCount == 1)
        using (var fForm = new FormScaleCreate())
        {
          fForm.SetForm(aAtt);
          if (fForm.ShowDialog() != DialogResult.OK)
            return Result;
          discrete = fForm.Discrete;
        }
      Result = (discrete ? DexiScale.MetaClass.Instance.NewDiscreteScale()
        : DexiScale.MetaClass.Instance.NewContinuousScale());
    }
    return Result;
  }

  protected int[] GetColumnWidths()
  {
    var __self__ = this;

    var Result = Utils.NewIntArray(4, 0);
    Result[0] = ColName.Width;
    Result[1] = ColDescription.Width;
    Result[2] = ColScale.Width;
    Result[3] = ColFunction.Width;
    return Result;
  }

  protected void SetColumnWidths(int[] aWidths)
  {
    var __self__ = this;

    // Null or empty widths leave the designer defaults. Missing entries and non-positive widths
    // are skipped one by one.
    if ((aWidths?.Length ?? 0) == 0)
      return;
    var aIdx = 0; if (aIdx <= aWidths.Length - 1) { var w = aWidths[aIdx]; if (w > 0) ColName.Width = w; }
    aIdx = 1; if (aIdx <= aWidths.Length - 1) { var w = aWidths[aIdx]; if (w > 0) ColDescription.Width = w; }
    aIdx = 2; if (aIdx <= aWidths.Length - 1) { var w = aWidths[aIdx]; if (w > 0) ColScale.Width = w; }
    aIdx = 3; if (aIdx <= aWidths.Length - 1) { var w = aWidths[aIdx]; if (w > 0) ColFunction.Width = w; }
  }

  protected override void Dispose(bool disposing)
  {
    var __self__ = this;

    if (disposing)
    {
      if (components != null)
        components.Dispose();
      TreeViewModel.SmallImageList = null;
      fModel = null;
      fSelectedNode = null;
      fLastSelected = null;
    }
    base.Dispose(disposing);
  }

  private void FormSplit_DoubleClick(object sender, EventArgs e)
  {
    var __self__ = this;

    // The 2 pixels of slack keep the widest row from being clipped.
    TreeViewModel.Width = TreeViewModel.CalcTreeWidth() + 2;
  }

  private void TextDescription_TextChanged(object sender, EventArgs e)
  {
    var __self__ = this;

    // The edit is applied only when the user typed in this box. Programmatic sets are blocked by
    // the update level and by the active-control check.
    if (fUpdateLevel <= 0 && ActiveControl == TextDescription && SelectedNode != null)
    {
      SelectedNode.Description = TextDescription.Text;
      Model.Modify();
      fEditChanged = true;
    }
  }

  private void TextName_TextChanged(object sender, EventArgs e)
  {
    var __self__ = this;

    if (fUpdateLevel <= 0 && ActiveControl == TextName && SelectedNode != null)
    {
      SelectedNode.Name = TextName.Text;
      // Names take part in linking, so renaming re-links the attributes. A description change does
      // not.
      Model.LinkAttributes();
      Model.Modify();
      fEditChanged = true;
    }
  }

  /// <summary>
  /// The state is saved once when the focus leaves the box, not on every keystroke.
  /// </summary>
  private void Text_Leave(object sender, EventArgs e)
  {
    var __self__ = this;

    if (!fEditChanged)
      return;
    SaveState();
    UpdateForm();
    fEditChanged = false;
  }

  private void TreeViewModel_Enter(object sender, EventArgs e)
  {
    var __self__ = this;

    fEditChanged = false;
    UpdateForm();
  }

  private void TreeViewModel_SelectionChanged(object sender, EventArgs e)
  {
    var __self__ = this;

    SelectionChanged();
  }

  private void TreeViewModel_CellEditFinished(object sender, CellEditEventArgs e)
  {
    var __self__ = this;

    // The edit finishes with a full SelectionChanged so that the side panel shows the new text.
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
    var __self__ = this;

    TreeViewModel.SelectObject(e.RowObject);
    TreeViewModel.FocusedObject = e.RowObject;
    // The editor is narrowed so that it does not cover the neighbouring column. For the
    // description, it is moved to start at that column's left edge.
    if (e.Column == ColName)
      e.Control.Width = ColName.Width - e.Control.Location.X;
    else if (e.Column == ColDescription)
    {
      var p = e.Control.Location;
      p.X = ColName.Width;
      e.Control.Location = p;
      e.Control.Width = ColDescription.Width;
    }
  }

  private void TreeViewModel_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    // Clicking empty space clears the selection, so the last selected attribute is selected again.
    if (TreeViewModel.SelectedObject == null && fLastSelected != null)
      TreeViewModel.SelectObject(fLastSelected);
  }

  private void TreeViewModel_Collapsing(object sender, TreeBranchCollapsingEventArgs e)
  {
    var __self__ = this;

    // The selection is recorded before the collapse, because collapsing can drop a selected row
    // that is hidden.
    fCollapsingObject = e.Model;
    fPreCollapseSelected = TreeViewModel.SelectedObject;
  }

  private void TreeViewModel_Collapsed(object sender, TreeBranchCollapsedEventArgs e)
  {
    var __self__ = this;

    if (e.Model == fCollapsingObject && fPreCollapseSelected != null)
    {
      var o = TreeViewModel.SelectedObject;
      // If the collapse hid the selected row, the collapsed node is selected instead.
      if (o == null && IsCollapsingDescendant())
        TreeViewModel.SelectObject(fCollapsingObject);
    }

    fCollapsingObject = null;
    fPreCollapseSelected = null;
    UpdateForm();
  }

  private void TreeViewModel_Expanded(object sender, TreeBranchExpandedEventArgs e)
  {
    var __self__ = this;

    UpdateForm();
  }

  private void TreeViewModel_ModelCanDrop(object sender, ModelDropEventArgs e)
  {
    var __self__ = this;

    // Dropping is denied by default. It is allowed only for a single attribute dragged within this
    // tree onto another attribute, when joining or moving is possible.
    e.Effect = DragDropEffects.None;
    if (Model.Settings.ModelProtect)
      return;
    if (e.SourceListView != TreeViewModel || e.TargetModel as DexiAttribute == null
      || e.SourceModels.Count != 1 || e.SourceModels[0] as DexiAttribute == null)
      return;
    var tAtt = e.SourceModels[0] as DexiAttribute;
    var aAtt = e.TargetModel as DexiAttribute;
    if (Model.CanJoinAttributes(tAtt, aAtt) || Model.CanMoveSubtree(tAtt, aAtt))
      e.Effect = DragDropEffects.Move;
  }

  private void TreeViewModel_ModelDropped(object sender, ModelDropEventArgs e)
  {
    var __self__ = this;

    if (e.SourceListView != TreeViewModel || e.TargetModel as DexiAttribute == null
      || e.SourceModels.Count != 1 || e.SourceModels[0] as DexiAttribute == null)
      return;
    var aAtt = e.SourceModels[0] as DexiAttribute;
    var tAtt = e.TargetModel as DexiAttribute;
    var p = aAtt.Parent;
    if (p == null)
      return;

    if (Model.Settings.Warnings)
    {
      var fd = Model.MoveSubtreeDeletes(aAtt, tAtt);
      if (fd != null)
      {
        // A confirmation is built only for one or two affected functions. For any other count the
        // prompt text is empty.
        var ss = fd.Count switch
        {
          1 => $"Moving subtree \"{aAtt.Name}\" to \"{tAtt.Name}\" will delete the function of \"{fd[0].Str}\".\rMove anyway?",
          2 => $"Moving subtree \"{aAtt.Name}\" to \"{tAtt.Name}\" will delete the functions of \"{fd[0].Str}\" and \"{fd[1].Str}\".\rMove anyway?",
          _ => "",
        };
        if (MessageBox.Show(ss, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }

    // A parent losing its only input is collapsed first, so that it does not stay expanded with no
    // children.
    if (p != null && p.InpCount == 1)
      TreeViewModel.Collapse(p);
    // Joining takes precedence over moving, which matches the order used in ModelCanDrop.
    if (Model.CanJoinAttributes(aAtt, tAtt))
      Model.JoinAttributes(aAtt, tAtt);
    else if (Model.CanMoveSubtree(aAtt, tAtt))
      Model.MoveSubtree(aAtt, tAtt);
    TreeViewModel.Expand(tAtt);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(aAtt);
  }

  private void ItemMenuCollapseAll_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    fUpdateLevel++;
    try
    {
      var fa = TreeViewModel.SelectedObject as DexiAttribute;
      TreeViewModel.CollapseAll();
      // After a full collapse, the former selection is mapped to its top-level ancestor, which
      // stays visible.
      SelectRootIfUnselected(fa);
    }
    finally { fUpdateLevel--; }
    UpdateForm();
  }

  private void ItemMenuCollapseOne_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    fUpdateLevel++;
    try
    {
      TreeViewModel.CollapseOneLevel();
    }
    finally { fUpdateLevel--; }
    UpdateForm();
  }

  private void ItemMenuExpandAll_Click(object sender, EventArgs e)
  {
    var __self__ = this;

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
    var __self__ = this;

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
    var __self__ = this;

    // The shared menu shortcuts can still fire while this control is hidden, so they are ignored
    // then.
    if (!Visible)
      return;
    AppData.SearchForm.SearchParams = AppData.SearchParams;
    if (AppData.SearchForm.ShowDialog() == DialogResult.OK)
    {
      AppData.SearchParams = AppData.SearchForm.SearchParams;
      FindNext();
    }
  }

  private void ItemMenuFindNext_Click(object sender, EventArgs e)
  {
    var __self__ = this;
    if (!Visible)
      return;
    FindNext();
  }

  private void ItemMenuViewAttributePanel_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    fAttPanelVisible = !fAttPanelVisible;
    UpdateForm();
  }

  private void ItemMenuViewDescription_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    fDescrVisible = !fDescrVisible;
    AppUtils.Show(fDescrVisible, ColDescription);
    TreeViewModel.RebuildColumns();
    UpdateForm();
  }

  private void ItemMenuViewScale_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    fScaleVisible = !fScaleVisible;
    AppUtils.Show(fScaleVisible, ColScale);
    TreeViewModel.RebuildColumns();
    UpdateForm();
  }

  private void ItemMenuViewFunction_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    fFunctVisible = !fFunctVisible;
    AppUtils.Show(fFunctVisible, ColFunction);
    TreeViewModel.RebuildColumns();
    UpdateForm();
  }

  private void ItemMenuViewAddReport_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    FormModel f = AppUtils.ModelForm(this);
    if (f != null)
      f.NewReport(null);
  }

  private void ItemMenuViewTree_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    FormModel f = AppUtils.ModelForm(this);
    if (f != null)
      f.OpenTreeGraphic();
  }

  private void ItemMenuModelDescr_Click(object sender, EventArgs e)
  {
    var __self__ = this;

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
    var __self__ = this;

    if (SelectedNode == null)
      return;
    FormNameEdit f = AppData.NameEditForm;
    f.SetForm("Attribute name and description", "Attribute &name", "Attribute &description");
    f.SetTexts(SelectedNode.Name, SelectedNode.Description);
    if (f.ShowDialog() == DialogResult.OK)
    {
      SelectedNode.Name = f.NameText; SelectedNode.Description = f.DescriptionText;
      // The text boxes are refreshed directly because SelectionChanged is not called here.
      SetNameDesc(f.NameText, f.DescriptionText); Model.LinkAttributes();
      Model.Modify(); SaveState(); UpdateForm();
    }
  }

  private void ItemToolAddAttribute_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    if (!Visible || !Model.CanAddSibling(SelectedNode))
      return;
    if (Model.Settings.Warnings)
    {
      var fd = Model.AddSiblingDeletes(SelectedNode);
      if (fd != null)
      {
        var ss = "Adding a new attribute will delete the function \"{0}\".\rDo you still want to add a new attribute?";
        if (MessageBox.Show(String.Format(ss, SelectedNode?.Parent?.Name), "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }
    var fa = Model.AddSibling(SelectedNode);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(fa);
    fAttInserted = true;
  }

  private void ItemToolDuplicateAttribute_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    if (!Visible || !Model.CanDuplicateSubtree(SelectedNode))
      return;
    var fa = Model.DuplicateSubtree(SelectedNode);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(fa);
  }

  private void ItemToolAddChild_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    if (!Visible || !Model.CanAddInputTo(SelectedNode))
      return;
    if (Model.Settings.Warnings)
    {
      var fd = Model.AddInputToDeletes(SelectedNode);
      if (fd != null)
      {
        var ss = "Adding a new attribute will delete the function \"{0}\".\rDo you still want to add a new attribute?";
        if (MessageBox.Show(String.Format(ss, SelectedNode?.Name), "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }

    var fa = Model.AddInputTo(SelectedNode);
    // The tree is rebuilt once so that the parent's new child exists, then the parent is expanded,
    // then the tree is rebuilt again to select the new child.
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure();
    TreeViewModel.Expand(SelectedNode);
    UpdateAfterRestructure(fa);
    fAttInserted = true;
  }

  private void ItemToolMoveDown_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    if (!Visible || !Model.CanMoveNext(SelectedNode))
      return;
    Model.MoveNext(SelectedNode);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(SelectedNode);
  }

  private void ItemToolMoveUp_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    if (!Visible || !Model.CanMovePrev(SelectedNode))
      return;
    Model.MovePrev(SelectedNode);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(SelectedNode);
  }

  private void BtnEditScale_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    if (SelectedNode == null)
      return;
    if (Model.Settings.Warnings)
    {
      var fd = Model.EditScaleAffects(SelectedNode);
      if (fd != null)
      {
        var ss = fd.Count switch
        {
          1 => $"Editing the scale of \"{SelectedNode.Name}\" may affect the function of \"{fd[0].Str}\".\rEdit anyway?",
          2 => $"Editing the scale of \"{SelectedNode.Name}\" may affect the functions of \"{fd[0].Str}\" and {fd[1].Str}.\rEdit anyway?",
          _ => "",
        };
        if (MessageBox.Show(ss, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }
    var fScale = MakeScaleForEditing(SelectedNode);
    if (fScale == null)
      return;
    switch (fScale)
    {
      case DexiDiscreteScale:
        using (var f = new FormScaleEditDiscrete())
        {
          f.SetForm(Model, SelectedNode, fScale as DexiDiscreteScale);
          if (f.ShowDialog() == DialogResult.OK)
          {
            // The discrete editor can return changed functions for the parent and for the
            // attribute. Both are applied before the new scale is set.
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
          f.SetForm(SelectedNode, fScale as DexiContinuousScale);
          if (f.ShowDialog() == DialogResult.OK)
          {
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
    var __self__ = this;
  }

  private void BtnSelectScale_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    if (SelectedNode == null)
      return;
    DexiScaleList fl = Model.GetScalesFor(SelectedNode);
    using (var f = new FormScaleSelect())
    {
      f.SetForm(SelectedNode, fl, Model.DefaultScale);
      if (f.ShowDialog() == DialogResult.OK)
      {
        Model.DefaultScale = f.DefaultScale;
        var fScale = f.SelectedScale;
        // The default scale is saved even when the chosen scale cannot be set. The chosen scale is
        // copied so that attributes never share one scale object.
        if (SelectedNode.CanSetScale(fScale))
        {
          SelectedNode.Scale = (fScale?.CopyScale() as DexiScale);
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
    var __self__ = this;

    if (SelectedNode == null || SelectedNode.Scale == null)
      return;
    if (Model.Settings.Warnings)
    {
      var fd = Model.DeleteScaleDeletes(SelectedNode);
      if (fd != null)
      {
        var ss = fd.Count switch
        {
          1 => $"Deleting the scale of \"{SelectedNode.Name}\" will also delete the function of \"{fd[0].Str}\".\rDelete anyway?",
          2 => $"Deleting the scale of \"{SelectedNode.Name}\" will also delete the functions of \"{fd[0].Str}\" and {fd[1].Str}.\rDelete anyway?",
          _ => "",
        };
        if (MessageBox.Show(ss, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }
    // Deleting a scale also drops the parent's function and this attribute's own function, because
    // both depend on the scale.
    if (SelectedNode.Parent != null)
      SelectedNode.Parent.Funct = null;
    SelectedNode.Funct = null;
    SelectedNode.Scale = null;
    Model.LinkAttributes();
    Model.Modify();
    SaveState();
    TreeViewModel.RefreshObject(SelectedNode?.Parent);
    TreeViewModel.RefreshObject(SelectedNode);
    SelectionChanged();
    UpdateForm();
  }

  private void ItemMenuReverseScale_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    if (SelectedNode == null || SelectedNode.Scale == null || SelectedNode.Scale.Order == DexiOrder.None)
      return;
    if (Model.Settings.Warnings)
    {
      var fd = Model.ReverseScaleAffects(SelectedNode);
      if (fd != null)
      {
        var ss = fd.Count switch
        {
          1 => $"Reversing the scale of \"{SelectedNode.Name}\" will affect the function of \"{fd[0].Str}\".\rReverse anyway?",
          2 => $"Reversing the scale of \"{SelectedNode.Name}\" will affect the functions of \"{fd[0].Str}\" and {fd[1].Str}.\rReverse anyway?",
          _ => "",
        };
        if (MessageBox.Show(ss, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
          return;
      }
    }
    // Reversing keeps everything consistent by also reversing the attribute's function classes,
    // the parent table's column for this input, and the alternative values.
    SelectedNode.Scale.Reverse();
    SelectedNode.Funct?.ReverseClass();
    var fAtt = SelectedNode.Parent;
    var fFunct = fAtt?.Funct;
    if (fFunct != null && fFunct is DexiTabularFunction)
      (fFunct as DexiTabularFunction).ReverseAttr(fAtt.InpIndex(SelectedNode));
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
    var __self__ = this;

    if (SelectedNode == null || SelectedNode?.Scale == null)
      return;
    var fFunct = SelectedNode?.Funct;
    if (fFunct == null)
    {
      if (DexiTabularFunction.MetaClass.Instance.CanCreateOn(SelectedNode))
      {
        // Tables with more than 500 cells need an explicit confirmation before they are created.
        if (SelectedNode.SpaceSize > 500)
        {
          var ss = "You are about to create a decision table of size {0}, which is a lot." +
            "Editing can be slow and difficult.\rAre you sure to create such a decision table?";
          if (MessageBox.Show(String.Format(ss, SelectedNode.SpaceSize), "Warning", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) != DialogResult.Yes)
            return;
        }
        // A new table starts with Rounding -1.
        fFunct = new DexiTabularFunction(SelectedNode) { Rounding = -1 };
      }
      else if (DexiDiscretizeFunction.MetaClass.Instance.CanCreateOn(SelectedNode))
      {
        fFunct = new DexiDiscretizeFunction(SelectedNode);
        (fFunct as DexiDiscretizeFunction).AdaptIntervalsToInputScale();
      }
      else
        return;
    }
    switch (fFunct)
    {
      case DexiTabularFunction:
        using (var f = new FormFunctEditTabular())
        {
          // The editor works on a copy and its result is applied only on OK. The original is still
          // passed in so that its display format can be read and saved.
          var fFunctCopy = (DexiTabularFunction)(fFunct as DexiTabularFunction).CopyFunction();
          f.SetForm(Model, SelectedNode, fFunctCopy);
          f.FormatForm(fFunct);
          if (f.ShowDialog() == DialogResult.OK)
          {
            if (f.Funct != null)
            {
              SelectedNode.Funct = f.Funct;
              f.SaveFormFormat(fFunct, f.Funct);
            }
            Model.Modify(); SaveState(); SelectionChanged(); UpdateForm();
          }
        }
        break;
      case DexiDiscretizeFunction:
        using (var f = new FormFunctEditDiscretize())
        {
          var fFunctCopy = (DexiDiscretizeFunction)(fFunct as DexiDiscretizeFunction).CopyFunction();
          f.SetForm(Model, SelectedNode, fFunctCopy);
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
    var __self__ = this;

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
    var __self__ = this;

    if (!Visible || !CanCopySubtree(SelectedNode))
      return;
    CopySubtree(SelectedNode);
  }

  private void ItemToolPaste_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    if (!Visible || !CanPasteSubtree(SelectedNode))
      return;
    DexiAttribute fAtt = null;
    // Clipboard text takes precedence over the in-app copy when both are available.
    if (CanPasteFromClipboard())
    {
      var lsl = new List<string>();
      string s = Clipboard.GetText();
      lsl.Add(s);
      fAtt = Model.LoadFromStringList(lsl);
    }
    else if (CanPasteFromApp())
      fAtt = Model.CloneSubtree(AppData.SubtreeCopy);
    if (fAtt == null)
      return;
    // The pasted subtree replaces the selected basic attribute in its position.
    DexiAttribute.MetaClass.Instance.ReplaceAttribute(SelectedNode, fAtt);
    Model.LinkAttributes();
    Model.Modify();
    SaveState();
    UpdateAfterRestructure(fAtt);
  }

  /// <summary>
  /// The question asked before a delete (or a cut) of aAtt that also deletes its parent's
  /// function; null when nothing is lost or the warnings are off.
  /// </summary>
  private string DeleteQuestion(DexiAttribute aAtt, bool aCut)
  {
    var fd = !Model.Settings.Warnings ? null : aCut ? CutSubtreeDeletes(aAtt) as object : Model.DeleteSubtreeDeletes(aAtt);
    if (fd == null)
      return null;
    return String.Format("{0} {1} \"{2}\" will delete the function of \"{3}\".\r{4} anyway?", aCut ? "Cutting" : "Deleting",
      aAtt.IsAggregate ? "subtree" : "attribute", aAtt.Name, aAtt.Parent.Name, aCut ? "Cut" : "Delete");
  }

  /// <summary>The attribute selected after aAtt is removed: its next sibling, else the previous one, else its parent.</summary>
  private DexiAttribute SelectionAfterRemove(DexiAttribute aAtt)
  {
    var p = aAtt.Parent;
    var i = aAtt.ParentIndex();
    return i < p.InpCount - 1 ? p[i + 1] : i > 0 ? p[i - 1] : p;
  }

  /// <summary>Removes aAtt with its subtree, after the question if it loses a function.</summary>
  private void RemoveSubtree(DexiAttribute aAtt, bool aCut)
  {
    var q = DeleteQuestion(aAtt, aCut);
    if (q != null && MessageBox.Show(q, "Confirm", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question) != DialogResult.Yes)
      return;
    var fa = SelectionAfterRemove(aAtt);
    // A cut first puts the subtree on the in-app and system clipboards.
    if (aCut)
      CopySubtree(aAtt);
    Model.DeleteSubtree(aAtt);
    Model.LinkAttributes(); Model.Modify(); SaveState(); UpdateAfterRestructure(fa);
  }

  private void ItemToolCut_Click(object sender, EventArgs e)
  {
    var __self__ = this;

    if (!Visible || !CanCutSubtree(SelectedNode))
      return;
    RemoveSubtree(SelectedNode, true);
  }

  private void ItemToolDeleteAttribute_Click(object sender, EventArgs e)
  {
    var __self__ = this;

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
    var __self__ = this;

    string Flag(bool b) => b ? "1" : "0";
    return Flag(fAttPanelVisible) + Flag(fDescrVisible) + Flag(fScaleVisible) + Flag(fFunctVisible);
  }

  /// <summary>Reads the flags of GetVisibleElements; a missing flag leaves its part as it is.</summary>
  protected void SetVisibleElements(string aElements)
  {
    var __self__ = this;

    if (aElements == null)
      return;
    bool Flag(int i, bool b) => i < aElements.Length ? aElements[i] == '1' : b;
    fAttPanelVisible = Flag(0, fAttPanelVisible);
    fDescrVisible = Flag(1, fDescrVisible);
    fScaleVisible = Flag(2, fScaleVisible);
    fFunctVisible = Flag(3, fFunctVisible);
  }

  private void ItemMenuFlatten_Click(object sender, EventArgs e)
  {
    var __self__ = this;
    if (!CanFlattenTables())
      return;
    FlattenTables();
  }

  private void ItemMenuDecompose_Click(object sender, EventArgs e)
  {
    var __self__ = this;
    // The guard uses CanFlattenTables, and DecomposeTable shows its own dialog to choose the
    // decomposition.
    if (!CanFlattenTables())
      return;
    DecomposeTable();
  }

  private void ItemMenuResizeColumns_Click(object sender, EventArgs e)
  {
    var __self__ = this;
    ResizeColumns();
  }

  /// <summary>
  /// Exports the expanded decision tables of the selection: FormExportExpanded chooses the
  /// sampling and value format, ExportTabDialog the file (FilterIndex 2: CSV, else tab); the
  /// records are then written while FormRunner shows the progress and can cancel.
  /// </summary>
  public void ExpandTables()
  {
    var __self__ = this;
    if (!CanExpandTables())
      return;
    fExpandTablesForm = new FormExportExpanded();
    try
    {
      var fForm = fExpandTablesForm;
      fForm.SetForm(Model, SelectedNode);
      if (fForm.ShowDialog() != DialogResult.OK || ExportTabDialog.ShowDialog() != DialogResult.OK)
        return;
      var fSize = (int)fForm.SamplingSize;
      var fSampler = !fForm.Sampling ? new DexiSampler(fForm.Inputs)
        : fForm.Unique ? new DexiRandomDistinctSampler(fForm.Inputs, fSize) : new DexiRandomSampler(fForm.Inputs, fSize);
      fDataWriter = new DexiExpandedDataWriter(new DexiSamplingEvaluator(Model, fSampler, fForm.Root));
      fDataWriter.OnDataWrite = OnExpandedDataWrite;
      var fFileName = ExportTabDialog.FileName;
      var fAsCsv = ExportTabDialog.FilterIndex == 2;
      fFormRunner = new FormRunner();
      fFormRunner.OnRun = () => {
        if (fAsCsv)
          fDataWriter.SaveToCsv(fFileName, fForm.DataType, fForm.CsvInvariant);
        else
          fDataWriter.SaveToTab(fFileName, fForm.DataType);
      };
      fFormRunner.ShowDialog();
    }
    finally
    {
      fFormRunner?.Dispose();
      fExpandTablesForm.Dispose();
      fFormRunner = null;
      fExpandTablesForm = null;
      fDataWriter = null;
    }
  }
}
