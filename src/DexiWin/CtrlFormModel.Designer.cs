namespace DexiWin
{
  using System;
  using System.Collections.Generic;
  using System.Drawing;
  using System.Windows.Forms;
  using BrightIdeasSoftware;
  using DexiUtils;
  using DexiLibrary;
  
  public partial class CtrlFormModel : CtrlForm
  {
    /// <summary>
    /// Most commands exist three times, in the menu, on the toolbar and in the context menu, and
    /// UpdateForm enables each set together.
    /// </summary>
    private ToolStripMenuItem ItemMenuViewAddReport;
    private ToolStripMenuItem ItemMenuDecompose;
    private ToolStripSeparator toolStripSeparator19;
    private ToolStripMenuItem ItemMenuFlatten;

    private SaveFileDialog ExportTabDialog;

    private ToolStripMenuItem ItemPopAttDescr;

    private ToolStripMenuItem ItemPopSelectScale;
    private ToolStripMenuItem ItemPopEditScale;
    private ToolStripMenuItem ItemMenuSelectScale;
    private ToolStripMenuItem ItemMenuResizeColumns;

    private ToolStripSeparator toolStripSeparator18;
    private ToolStripSeparator toolStripSeparator17;
    private ToolStripMenuItem ItemMenuViewTree;
    private ToolStripMenuItem ItemPopEditFunction;

    private ToolStripButton BtnError;

    private ToolStripSeparator toolStripSeparator16;
    private ToolStripSeparator toolStripSeparator15;
    private Button BtnEditFunct;
    private Button BtnSelectScale;
    private Button BtnEditScale;
    private ToolStripSeparator toolStripSeparator13;
    private ToolStripSeparator toolStripSeparator14;
    private ToolStripSeparator toolStripSeparator11;
    private ToolStripSeparator toolStripSeparator12;
    private ContextMenuStrip ModelMenu;
    private ToolStripMenuItem ItemMenuEditFunction;
    private ToolStripMenuItem ItemMenuDeleteFunction;
    private ToolStripMenuItem ItemMenuEditScale;
    private ToolStripMenuItem ItemMenuDeleteScale;
    private ToolStripMenuItem ItemMenuReverseScale;
    private ToolStripMenuItem ItemMenuScale;
    private ToolStripMenuItem ItemMenuFunction;
    private ToolStripSeparator toolStripSeparator10;
    private ToolStripSeparator toolStripSeparator9;
    private ToolStripMenuItem ItemMenuFindNext;
    private ToolStripSeparator toolStripSeparator8;
    private ToolStripMenuItem ItemMenuSearch;

    private ToolStripMenuItem ItemMenuPaste;
    private ToolStripMenuItem ItemMenuCut;
    private ToolStripButton ItemToolPaste;
    private ToolStripButton ItemToolCut;
    private ToolStripButton ItemToolCopy;
    private ToolStripMenuItem ItemMenuCopy;
    private ToolStripSeparator toolStripSeparator7;
    private ToolTip ToolTips;
    private Button BtnAttDescr;
    private ToolStripMenuItem ItemMenuAttDescr;
    private ToolStripButton ItemToolAttDescr;
    private ToolStripSeparator toolStripSeparator6;
    private ToolStripMenuItem ItemMenuViewAttributePanel;
    private ToolStripMenuItem ItemMenuViewDescription;
    private ToolStripMenuItem ItemMenuViewScale;
    private ToolStripMenuItem ItemMenuViewFunction;

    private TextBox TextDescription;
    private TextBox TextName;
    private Label LblDescription;
    private Label LblName;
    private Panel AttPanel;
    private ToolStripSeparator toolStripSeparator4;
    private ToolStripButton ItemToolModelDescr;
    private ToolStripSeparator toolStripSeparator5;
    private ToolStripMenuItem ItemMenuModelDescr;
    private ToolStripButton ItemToolAddAttribute;
    private ToolStripButton ItemToolAddChild;
    private ToolStripButton ItemToolDeleteAttribute;
    private ToolStripButton ItemToolDuplicateAttribute;
    private ToolStripSeparator toolStripSeparator2;
    private ToolStripSeparator toolStripSeparator3;
    private ToolStripButton ItemToolMoveUp;
    private ToolStripButton ItemToolMoveDown;
    private ToolStripMenuItem ItemMenuAddChild;
    private ToolStripMenuItem ItemMenuDeleteAttribute;
    private ToolStripMenuItem ItemMenuDuplicateAttribute;
    private ToolStripMenuItem ItemMenuAddAttribute;
    private ToolStripMenuItem ItemMenuEdit;
    private ToolStripSeparator toolStripSeparator1;
    private ToolStripMenuItem ItemMenuMoveUp;
    private ToolStripMenuItem ItemMenuMoveDown;

    private RichTextBox FunctionText;
    private Label LblFunction;
    private RichTextBox ScaleText;
    private Label LblScale;
    private ToolStripButton ItemToolExpandAll;
    private ToolStripButton ItemToolExpandOne;
    private ToolStripButton ItemToolCollapseAll;
    private ToolStripButton ItemToolCollapseOne;
    private ToolStripMenuItem ItemMenuView;
    private ToolStripMenuItem ItemMenuExpandAll;
    private ToolStripMenuItem ItemMenuExpandOne;
    private ToolStripMenuItem ItemMenuCollapseAll;
    private ToolStripMenuItem ItemMenuCollapseOne;
    
    private ToolStripMenuItem ItemPopSearch;
    private ToolStripMenuItem ItemPopFindNext;
    private ToolStripMenuItem ItemPopCut;
    private ToolStripMenuItem ItemPopCopy;
    private ToolStripMenuItem ItemPopPaste;
    private ToolStripMenuItem ItemPopAddAttribute;
    private ToolStripMenuItem ItemPopAddChild;
    private ToolStripMenuItem ItemPopDeleteAttribute;
    private ToolStripMenuItem ItemPopDuplicateAttribute;
    private ToolStripMenuItem ItemPopMoveUp;
    private ToolStripMenuItem ItemPopMoveDown;
    private ToolStripMenuItem ItemPopDeleteScale;
    private ToolStripMenuItem ItemPopDeleteFunction;

    private OLVColumn ColDescription;
    private OLVColumn ColScale;
    private OLVColumn ColFunction;
    private OLVColumn ColName;
    
    private Splitter ModelSplitter;
    private Splitter FormSplit;  
    /// <summary>
    /// The tree runs in virtual mode with a single selection. Drag and drop between its own rows
    /// triggers restructure or join operations.
    /// </summary>
    private TreeListView TreeViewModel;
    private MenuStrip FormMenu;
    private ToolStrip FormTool;

    /// <summary>
    /// These fields belong to the form logic and are declared here with the designer fields.
    /// </summary>
    private DexiModel fModel;
    private DexiAttribute fSelectedNode;
    private DexiAttribute fLastSelected;

    /// <summary>
    /// The data writer and the runner form are used together: the runner reports progress, and a
    /// cancel in it stops the writer.
    /// </summary>
    private DexiExpandedDataWriter fDataWriter;

    private FormExportExpanded fExpandTablesForm;
    private FormRunner fFormRunner;

    private DexiObjectStrings fModelCheck;

    /// <summary>
    /// Layout is suspended while the controls are created and resumed at the end. Add order
    /// matters: AttPanel fills the space left after the tree docks left.
    /// </summary>
    private void InitializeComponent()
    {
        components = new System.ComponentModel.Container();
        var _res = new System.ComponentModel.ComponentResourceManager(typeof(CtrlFormModel));
        this.FormMenu = new System.Windows.Forms.MenuStrip();
        this.ItemMenuEdit = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator18 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemMenuModelDescr = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuAttDescr = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemMenuSearch = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuFindNext = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemMenuCut = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuPaste = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemMenuAddAttribute = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuAddChild = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuDeleteAttribute = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuDuplicateAttribute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemMenuMoveUp = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuMoveDown = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemMenuScale = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuEditScale = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuSelectScale = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuDeleteScale = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuReverseScale = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuFunction = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuEditFunction = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuDeleteFunction = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator19 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemMenuFlatten = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuDecompose = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuView = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuExpandAll = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuExpandOne = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuCollapseAll = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuCollapseOne = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuResizeColumns = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemMenuViewAttributePanel = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuViewDescription = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuViewScale = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuViewFunction = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemMenuViewAddReport = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemMenuViewTree = new System.Windows.Forms.ToolStripMenuItem();
        this.FormTool = new System.Windows.Forms.ToolStrip();
        this.ItemToolModelDescr = new System.Windows.Forms.ToolStripButton();
        this.ItemToolAttDescr = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemToolCut = new System.Windows.Forms.ToolStripButton();
        this.ItemToolCopy = new System.Windows.Forms.ToolStripButton();
        this.ItemToolPaste = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemToolAddAttribute = new System.Windows.Forms.ToolStripButton();
        this.ItemToolAddChild = new System.Windows.Forms.ToolStripButton();
        this.ItemToolDeleteAttribute = new System.Windows.Forms.ToolStripButton();
        this.ItemToolDuplicateAttribute = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemToolMoveDown = new System.Windows.Forms.ToolStripButton();
        this.ItemToolMoveUp = new System.Windows.Forms.ToolStripButton();
        this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemToolExpandAll = new System.Windows.Forms.ToolStripButton();
        this.ItemToolExpandOne = new System.Windows.Forms.ToolStripButton();
        this.ItemToolCollapseAll = new System.Windows.Forms.ToolStripButton();
        this.ItemToolCollapseOne = new System.Windows.Forms.ToolStripButton();
        this.BtnError = new System.Windows.Forms.ToolStripButton();
        this.TreeViewModel = new BrightIdeasSoftware.TreeListView();
        this.ColName = new BrightIdeasSoftware.OLVColumn();
        this.ColDescription = new BrightIdeasSoftware.OLVColumn();
        this.ColScale = new BrightIdeasSoftware.OLVColumn();
        this.ColFunction = new BrightIdeasSoftware.OLVColumn();
        this.ModelMenu = new System.Windows.Forms.ContextMenuStrip((System.ComponentModel.IContainer)(components as System.ComponentModel.IContainer));
        this.ItemPopCut = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemPopCopy = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemPopPaste = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemPopAddAttribute = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemPopAddChild = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemPopDeleteAttribute = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemPopDuplicateAttribute = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemPopMoveUp = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemPopMoveDown = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemPopAttDescr = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemPopEditScale = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemPopSelectScale = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemPopDeleteScale = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemPopEditFunction = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemPopDeleteFunction = new System.Windows.Forms.ToolStripMenuItem();
        this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
        this.ItemPopSearch = new System.Windows.Forms.ToolStripMenuItem();
        this.ItemPopFindNext = new System.Windows.Forms.ToolStripMenuItem();
        this.FormSplit = new System.Windows.Forms.Splitter();
        this.AttPanel = new System.Windows.Forms.Panel();
        this.BtnEditFunct = new System.Windows.Forms.Button();
        this.BtnSelectScale = new System.Windows.Forms.Button();
        this.BtnEditScale = new System.Windows.Forms.Button();
        this.BtnAttDescr = new System.Windows.Forms.Button();
        this.FunctionText = new System.Windows.Forms.RichTextBox();
        this.LblFunction = new System.Windows.Forms.Label();
        this.LblScale = new System.Windows.Forms.Label();
        this.ScaleText = new System.Windows.Forms.RichTextBox();
        this.TextDescription = new System.Windows.Forms.TextBox();
        this.TextName = new System.Windows.Forms.TextBox();
        this.LblDescription = new System.Windows.Forms.Label();
        this.LblName = new System.Windows.Forms.Label();
        this.ModelSplitter = new System.Windows.Forms.Splitter();
        this.ToolTips = new System.Windows.Forms.ToolTip((System.ComponentModel.IContainer)(components as System.ComponentModel.IContainer));
        this.ExportTabDialog = new System.Windows.Forms.SaveFileDialog();
        this.FormMenu.SuspendLayout();
        this.FormTool.SuspendLayout();
        ((System.ComponentModel.ISupportInitialize)(this.TreeViewModel)).BeginInit();
        this.ModelMenu.SuspendLayout();
        this.AttPanel.SuspendLayout();
        this.SuspendLayout();
        // 
        // FormMenu
        // 
        this.FormMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.ItemMenuEdit,
        this.ItemMenuView});
        this.FormMenu.Location = new System.Drawing.Point(0, 0);
        this.FormMenu.Name = "FormMenu";
        this.FormMenu.Size = new System.Drawing.Size(1332, 24);
        this.FormMenu.TabIndex = 0;
        this.FormMenu.Text = "menuStrip1";
        // 
        // ItemMenuEdit
        // 
        this.ItemMenuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.toolStripSeparator18,
        this.ItemMenuModelDescr,
        this.ItemMenuAttDescr,
        this.toolStripSeparator8,
        this.ItemMenuSearch,
        this.ItemMenuFindNext,
        this.toolStripSeparator4,
        this.ItemMenuCut,
        this.ItemMenuCopy,
        this.ItemMenuPaste,
        this.toolStripSeparator1,
        this.ItemMenuAddAttribute,
        this.ItemMenuAddChild,
        this.ItemMenuDeleteAttribute,
        this.ItemMenuDuplicateAttribute,
        this.toolStripSeparator9,
        this.ItemMenuMoveUp,
        this.ItemMenuMoveDown,
        this.toolStripSeparator10,
        this.ItemMenuScale,
        this.ItemMenuFunction});
        this.ItemMenuEdit.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
        this.ItemMenuEdit.MergeIndex = 11;
        this.ItemMenuEdit.Name = "ItemMenuEdit";
        this.ItemMenuEdit.Size = new System.Drawing.Size(39, 20);
        this.ItemMenuEdit.Text = "&Edit";
        // 
        // toolStripSeparator18
        // 
        this.toolStripSeparator18.Name = "toolStripSeparator18";
        this.toolStripSeparator18.Size = new System.Drawing.Size(211, 6);
        // 
        // ItemMenuModelDescr
        // 
        this.ItemMenuModelDescr.Image = global::DEXiWin.Properties.Resources.ImgModelDescr;
        this.ItemMenuModelDescr.Name = "ItemMenuModelDescr";
        this.ItemMenuModelDescr.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuModelDescr.Text = "Model description...";
        this.ItemMenuModelDescr.ToolTipText = "Edit model description";
        this.ItemMenuModelDescr.Click += new System.EventHandler(this.ItemMenuModelDescr_Click);
        // 
        // ItemMenuAttDescr
        // 
        this.ItemMenuAttDescr.Image = global::DEXiWin.Properties.Resources.ImgAttributeDescr;
        this.ItemMenuAttDescr.Name = "ItemMenuAttDescr";
        this.ItemMenuAttDescr.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuAttDescr.Text = "Attribute description...";
        this.ItemMenuAttDescr.ToolTipText = "Edit attribute name and description";
        this.ItemMenuAttDescr.Click += new System.EventHandler(this.ItemToolAttDescr_Click);
        // 
        // toolStripSeparator8
        // 
        this.toolStripSeparator8.Name = "toolStripSeparator8";
        this.toolStripSeparator8.Size = new System.Drawing.Size(211, 6);
        // 
        // ItemMenuSearch
        // 
        this.ItemMenuSearch.Image = global::DEXiWin.Properties.Resources.ImgSearch;
        this.ItemMenuSearch.Name = "ItemMenuSearch";
        this.ItemMenuSearch.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.F | System.Windows.Forms.Keys.Control)));
        this.ItemMenuSearch.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuSearch.Text = "&Search...";
        this.ItemMenuSearch.Click += new System.EventHandler(this.ItemMenuSearch_Click);
        // 
        // ItemMenuFindNext
        // 
        this.ItemMenuFindNext.Image = global::DEXiWin.Properties.Resources.ImgFindNext;
        this.ItemMenuFindNext.Name = "ItemMenuFindNext";
        this.ItemMenuFindNext.ShortcutKeys = System.Windows.Forms.Keys.F3;
        this.ItemMenuFindNext.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuFindNext.Text = "Find next";
        this.ItemMenuFindNext.Click += new System.EventHandler(this.ItemMenuFindNext_Click);
        // 
        // toolStripSeparator4
        // 
        this.toolStripSeparator4.Name = "toolStripSeparator4";
        this.toolStripSeparator4.Size = new System.Drawing.Size(211, 6);
        // 
        // ItemMenuCut
        // 
        this.ItemMenuCut.Image = ((System.Drawing.Image)(_res.GetObject("ItemMenuCut.Image")));
        this.ItemMenuCut.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemMenuCut.Name = "ItemMenuCut";
        this.ItemMenuCut.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.X | System.Windows.Forms.Keys.Control)));
        this.ItemMenuCut.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuCut.Text = "Cu&t";
        this.ItemMenuCut.ToolTipText = "Cut subtree";
        this.ItemMenuCut.Click += new System.EventHandler(this.ItemToolCut_Click);
        // 
        // ItemMenuCopy
        // 
        this.ItemMenuCopy.Image = ((System.Drawing.Image)(_res.GetObject("ItemMenuCopy.Image")));
        this.ItemMenuCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemMenuCopy.Name = "ItemMenuCopy";
        this.ItemMenuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
        this.ItemMenuCopy.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuCopy.Text = "&Copy";
        this.ItemMenuCopy.ToolTipText = "Copy attribute and subtree";
        this.ItemMenuCopy.Click += new System.EventHandler(this.ItemToolCopy_Click);
        // 
        // ItemMenuPaste
        // 
        this.ItemMenuPaste.Image = ((System.Drawing.Image)(_res.GetObject("ItemMenuPaste.Image")));
        this.ItemMenuPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemMenuPaste.Name = "ItemMenuPaste";
        this.ItemMenuPaste.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.V | System.Windows.Forms.Keys.Control)));
        this.ItemMenuPaste.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuPaste.Text = "&Paste";
        this.ItemMenuPaste.ToolTipText = "Paste subtree";
        this.ItemMenuPaste.Click += new System.EventHandler(this.ItemToolPaste_Click);
        // 
        // toolStripSeparator1
        // 
        this.toolStripSeparator1.Name = "toolStripSeparator1";
        this.toolStripSeparator1.Size = new System.Drawing.Size(211, 6);
        // 
        // ItemMenuAddAttribute
        // 
        this.ItemMenuAddAttribute.Image = global::DEXiWin.Properties.Resources.ImgAttributeAddDown;
        this.ItemMenuAddAttribute.Name = "ItemMenuAddAttribute";
        this.ItemMenuAddAttribute.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton) 
        | System.Windows.Forms.Keys.Back) 
        | System.Windows.Forms.Keys.Space) 
        | System.Windows.Forms.Keys.Control)));
        this.ItemMenuAddAttribute.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuAddAttribute.Text = "Add &attribute";
        this.ItemMenuAddAttribute.ToolTipText = "Add attribute at the same level";
        this.ItemMenuAddAttribute.Click += new System.EventHandler(this.ItemToolAddAttribute_Click);
        // 
        // ItemMenuAddChild
        // 
        this.ItemMenuAddChild.Image = global::DEXiWin.Properties.Resources.ImgAttributeAddRight;
        this.ItemMenuAddChild.Name = "ItemMenuAddChild";
        this.ItemMenuAddChild.ShortcutKeys = ((System.Windows.Forms.Keys)((((((System.Windows.Forms.Keys.LButton | System.Windows.Forms.Keys.MButton) 
        | System.Windows.Forms.Keys.Back) 
        | System.Windows.Forms.Keys.Space) 
        | System.Windows.Forms.Keys.Shift) 
        | System.Windows.Forms.Keys.Control)));
        this.ItemMenuAddChild.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuAddChild.Text = "Add &child";
        this.ItemMenuAddChild.ToolTipText = "Add child attribute";
        this.ItemMenuAddChild.Click += new System.EventHandler(this.ItemToolAddChild_Click);
        // 
        // ItemMenuDeleteAttribute
        // 
        this.ItemMenuDeleteAttribute.Image = global::DEXiWin.Properties.Resources.ImgAttributeDelete;
        this.ItemMenuDeleteAttribute.Name = "ItemMenuDeleteAttribute";
        this.ItemMenuDeleteAttribute.ShortcutKeys = ((System.Windows.Forms.Keys)(((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
        | System.Windows.Forms.Keys.Back) 
        | System.Windows.Forms.Keys.Space) 
        | System.Windows.Forms.Keys.Control)));
        this.ItemMenuDeleteAttribute.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuDeleteAttribute.Text = "&Delete attribute";
        this.ItemMenuDeleteAttribute.ToolTipText = "Delete attribute or subtree";
        this.ItemMenuDeleteAttribute.Click += new System.EventHandler(this.ItemToolDeleteAttribute_Click);
        // 
        // ItemMenuDuplicateAttribute
        // 
        this.ItemMenuDuplicateAttribute.Image = global::DEXiWin.Properties.Resources.ImgAttributeDuplicate;
        this.ItemMenuDuplicateAttribute.Name = "ItemMenuDuplicateAttribute";
        this.ItemMenuDuplicateAttribute.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.D | System.Windows.Forms.Keys.Control)));
        this.ItemMenuDuplicateAttribute.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuDuplicateAttribute.Text = "D&uplicate attribute";
        this.ItemMenuDuplicateAttribute.ToolTipText = "Duplicate attribute or subtree";
        this.ItemMenuDuplicateAttribute.Click += new System.EventHandler(this.ItemToolDuplicateAttribute_Click);
        // 
        // toolStripSeparator9
        // 
        this.toolStripSeparator9.Name = "toolStripSeparator9";
        this.toolStripSeparator9.Size = new System.Drawing.Size(211, 6);
        // 
        // ItemMenuMoveUp
        // 
        this.ItemMenuMoveUp.Image = global::DEXiWin.Properties.Resources.ImgMoveUp;
        this.ItemMenuMoveUp.Name = "ItemMenuMoveUp";
        this.ItemMenuMoveUp.ShortcutKeys = ((System.Windows.Forms.Keys)((((System.Windows.Forms.Keys.RButton | System.Windows.Forms.Keys.MButton) 
        | System.Windows.Forms.Keys.Space) 
        | System.Windows.Forms.Keys.Control)));
        this.ItemMenuMoveUp.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuMoveUp.Text = "Move up";
        this.ItemMenuMoveUp.ToolTipText = "Move attribute up";
        this.ItemMenuMoveUp.Click += new System.EventHandler(this.ItemToolMoveUp_Click);
        // 
        // ItemMenuMoveDown
        // 
        this.ItemMenuMoveDown.Image = global::DEXiWin.Properties.Resources.ImgMoveDown;
        this.ItemMenuMoveDown.Name = "ItemMenuMoveDown";
        this.ItemMenuMoveDown.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Back | System.Windows.Forms.Keys.Space) 
        | System.Windows.Forms.Keys.Control)));
        this.ItemMenuMoveDown.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuMoveDown.Text = "Move down";
        this.ItemMenuMoveDown.ToolTipText = "Move attribute down";
        this.ItemMenuMoveDown.Click += new System.EventHandler(this.ItemToolMoveDown_Click);
        // 
        // toolStripSeparator10
        // 
        this.toolStripSeparator10.Name = "toolStripSeparator10";
        this.toolStripSeparator10.Size = new System.Drawing.Size(211, 6);
        // 
        // ItemMenuScale
        // 
        this.ItemMenuScale.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.ItemMenuEditScale,
        this.ItemMenuSelectScale,
        this.ItemMenuDeleteScale,
        this.ItemMenuReverseScale});
        this.ItemMenuScale.Image = ((System.Drawing.Image)(_res.GetObject("ItemMenuScale.Image")));
        this.ItemMenuScale.Name = "ItemMenuScale";
        this.ItemMenuScale.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuScale.Text = "&Scale";
        // 
        // ItemMenuEditScale
        // 
        this.ItemMenuEditScale.Image = global::DEXiWin.Properties.Resources.ImgScale;
        this.ItemMenuEditScale.Name = "ItemMenuEditScale";
        this.ItemMenuEditScale.Size = new System.Drawing.Size(143, 22);
        this.ItemMenuEditScale.Text = "&Edit scale...";
        this.ItemMenuEditScale.Click += new System.EventHandler(this.BtnEditScale_Click);
        // 
        // ItemMenuSelectScale
        // 
        this.ItemMenuSelectScale.Image = global::DEXiWin.Properties.Resources.ImgScaleSelect;
        this.ItemMenuSelectScale.Name = "ItemMenuSelectScale";
        this.ItemMenuSelectScale.Size = new System.Drawing.Size(143, 22);
        this.ItemMenuSelectScale.Text = "&Select scale...";
        this.ItemMenuSelectScale.Click += new System.EventHandler(this.BtnSelectScale_Click);
        // 
        // ItemMenuDeleteScale
        // 
        this.ItemMenuDeleteScale.Image = global::DEXiWin.Properties.Resources.ImgScaleDelete;
        this.ItemMenuDeleteScale.Name = "ItemMenuDeleteScale";
        this.ItemMenuDeleteScale.Size = new System.Drawing.Size(143, 22);
        this.ItemMenuDeleteScale.Text = "&Delete scale";
        this.ItemMenuDeleteScale.Click += new System.EventHandler(this.ItemMenuDeleteScale_Click);
        // 
        // ItemMenuReverseScale
        // 
        this.ItemMenuReverseScale.Image = global::DEXiWin.Properties.Resources.ImgScaleReverse;
        this.ItemMenuReverseScale.Name = "ItemMenuReverseScale";
        this.ItemMenuReverseScale.Size = new System.Drawing.Size(143, 22);
        this.ItemMenuReverseScale.Text = "&Reverse scale";
        this.ItemMenuReverseScale.Click += new System.EventHandler(this.ItemMenuReverseScale_Click);
        // 
        // ItemMenuFunction
        // 
        this.ItemMenuFunction.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.ItemMenuEditFunction,
        this.ItemMenuDeleteFunction,
        this.toolStripSeparator19,
        this.ItemMenuFlatten,
        this.ItemMenuDecompose});
        this.ItemMenuFunction.Image = global::DEXiWin.Properties.Resources.ImgFunction;
        this.ItemMenuFunction.Name = "ItemMenuFunction";
        this.ItemMenuFunction.Size = new System.Drawing.Size(214, 22);
        this.ItemMenuFunction.Text = "&Function";
        // 
        // ItemMenuEditFunction
        // 
        this.ItemMenuEditFunction.Image = global::DEXiWin.Properties.Resources.ImgFunction;
        this.ItemMenuEditFunction.Name = "ItemMenuEditFunction";
        this.ItemMenuEditFunction.Size = new System.Drawing.Size(222, 22);
        this.ItemMenuEditFunction.Text = "&Edit function...";
        this.ItemMenuEditFunction.Click += new System.EventHandler(this.ItemMenuEditFunction_Click);
        // 
        // ItemMenuDeleteFunction
        // 
        this.ItemMenuDeleteFunction.Image = global::DEXiWin.Properties.Resources.ImgFunctionDelete;
        this.ItemMenuDeleteFunction.Name = "ItemMenuDeleteFunction";
        this.ItemMenuDeleteFunction.Size = new System.Drawing.Size(222, 22);
        this.ItemMenuDeleteFunction.Text = "&Delete function";
        this.ItemMenuDeleteFunction.Click += new System.EventHandler(this.ItemMenuDeleteFunction_Click);
        // 
        // toolStripSeparator19
        // 
        this.toolStripSeparator19.Name = "toolStripSeparator19";
        this.toolStripSeparator19.Size = new System.Drawing.Size(219, 6);
        // 
        // ItemMenuFlatten
        // 
        this.ItemMenuFlatten.Name = "ItemMenuFlatten";
        this.ItemMenuFlatten.Size = new System.Drawing.Size(222, 22);
        this.ItemMenuFlatten.Text = "&Flatten decision tables...";
        this.ItemMenuFlatten.ToolTipText = "Flatten (join) subordinate decision tables into one";
        this.ItemMenuFlatten.Click += new System.EventHandler(this.ItemMenuFlatten_Click);
        // 
        // ItemMenuDecompose
        // 
        this.ItemMenuDecompose.Name = "ItemMenuDecompose";
        this.ItemMenuDecompose.Size = new System.Drawing.Size(222, 22);
        this.ItemMenuDecompose.Text = "Decompose decision table...";
        this.ItemMenuDecompose.Click += new System.EventHandler(this.ItemMenuDecompose_Click);
        // 
        // ItemMenuView
        // 
        this.ItemMenuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.ItemMenuExpandAll,
        this.ItemMenuExpandOne,
        this.ItemMenuCollapseAll,
        this.ItemMenuCollapseOne,
        this.ItemMenuResizeColumns,
        this.toolStripSeparator6,
        this.ItemMenuViewAttributePanel,
        this.ItemMenuViewDescription,
        this.ItemMenuViewScale,
        this.ItemMenuViewFunction,
        this.toolStripSeparator17,
        this.ItemMenuViewAddReport,
        this.ItemMenuViewTree});
        this.ItemMenuView.MergeAction = System.Windows.Forms.MergeAction.Insert;
        this.ItemMenuView.MergeIndex = 2;
        this.ItemMenuView.Name = "ItemMenuView";
        this.ItemMenuView.Size = new System.Drawing.Size(44, 20);
        this.ItemMenuView.Text = "&View";
        // 
        // ItemMenuExpandAll
        // 
        this.ItemMenuExpandAll.Image = global::DEXiWin.Properties.Resources.ImgTreeExpandAll;
        this.ItemMenuExpandAll.Name = "ItemMenuExpandAll";
        this.ItemMenuExpandAll.Size = new System.Drawing.Size(174, 22);
        this.ItemMenuExpandAll.Text = "Expand &all";
        this.ItemMenuExpandAll.Click += new System.EventHandler(this.ItemMenuExpandAll_Click);
        // 
        // ItemMenuExpandOne
        // 
        this.ItemMenuExpandOne.Image = global::DEXiWin.Properties.Resources.ImgTreeExpandOne;
        this.ItemMenuExpandOne.Name = "ItemMenuExpandOne";
        this.ItemMenuExpandOne.Size = new System.Drawing.Size(174, 22);
        this.ItemMenuExpandOne.Text = "Expand &one level";
        this.ItemMenuExpandOne.Click += new System.EventHandler(this.ItemMenuExpandOne_Click);
        // 
        // ItemMenuCollapseAll
        // 
        this.ItemMenuCollapseAll.Image = global::DEXiWin.Properties.Resources.ImgTreeCollapseAll;
        this.ItemMenuCollapseAll.Name = "ItemMenuCollapseAll";
        this.ItemMenuCollapseAll.Size = new System.Drawing.Size(174, 22);
        this.ItemMenuCollapseAll.Text = "&Collapse all";
        this.ItemMenuCollapseAll.Click += new System.EventHandler(this.ItemMenuCollapseAll_Click);
        // 
        // ItemMenuCollapseOne
        // 
        this.ItemMenuCollapseOne.Image = global::DEXiWin.Properties.Resources.ImgTreeCollapseOne;
        this.ItemMenuCollapseOne.Name = "ItemMenuCollapseOne";
        this.ItemMenuCollapseOne.Size = new System.Drawing.Size(174, 22);
        this.ItemMenuCollapseOne.Text = "Collapse one le&vel";
        this.ItemMenuCollapseOne.Click += new System.EventHandler(this.ItemMenuCollapseOne_Click);
        // 
        // ItemMenuResizeColumns
        // 
        this.ItemMenuResizeColumns.Name = "ItemMenuResizeColumns";
        this.ItemMenuResizeColumns.ShortcutKeyDisplayString = "F8";
        this.ItemMenuResizeColumns.Size = new System.Drawing.Size(174, 22);
        this.ItemMenuResizeColumns.Text = "&Resize columns";
        this.ItemMenuResizeColumns.ToolTipText = "Resize columns";
        this.ItemMenuResizeColumns.Click += new System.EventHandler(this.ItemMenuResizeColumns_Click);
        // 
        // toolStripSeparator6
        // 
        this.toolStripSeparator6.Name = "toolStripSeparator6";
        this.toolStripSeparator6.Size = new System.Drawing.Size(171, 6);
        // 
        // ItemMenuViewAttributePanel
        // 
        this.ItemMenuViewAttributePanel.Name = "ItemMenuViewAttributePanel";
        this.ItemMenuViewAttributePanel.Size = new System.Drawing.Size(174, 22);
        this.ItemMenuViewAttributePanel.Text = "Attribute &panel";
        this.ItemMenuViewAttributePanel.Click += new System.EventHandler(this.ItemMenuViewAttributePanel_Click);
        // 
        // ItemMenuViewDescription
        // 
        this.ItemMenuViewDescription.Name = "ItemMenuViewDescription";
        this.ItemMenuViewDescription.Size = new System.Drawing.Size(174, 22);
        this.ItemMenuViewDescription.Text = "&Description";
        this.ItemMenuViewDescription.Click += new System.EventHandler(this.ItemMenuViewDescription_Click);
        // 
        // ItemMenuViewScale
        // 
        this.ItemMenuViewScale.Name = "ItemMenuViewScale";
        this.ItemMenuViewScale.Size = new System.Drawing.Size(174, 22);
        this.ItemMenuViewScale.Text = "&Scale";
        this.ItemMenuViewScale.Click += new System.EventHandler(this.ItemMenuViewScale_Click);
        // 
        // ItemMenuViewFunction
        // 
        this.ItemMenuViewFunction.Name = "ItemMenuViewFunction";
        this.ItemMenuViewFunction.Size = new System.Drawing.Size(174, 22);
        this.ItemMenuViewFunction.Text = "&Function";
        this.ItemMenuViewFunction.Click += new System.EventHandler(this.ItemMenuViewFunction_Click);
        // 
        // toolStripSeparator17
        // 
        this.toolStripSeparator17.Name = "toolStripSeparator17";
        this.toolStripSeparator17.Size = new System.Drawing.Size(171, 6);
        // 
        // ItemMenuViewAddReport
        // 
        this.ItemMenuViewAddReport.Image = global::DEXiWin.Properties.Resources.ImgReport;
        this.ItemMenuViewAddReport.Name = "ItemMenuViewAddReport";
        this.ItemMenuViewAddReport.Size = new System.Drawing.Size(174, 22);
        this.ItemMenuViewAddReport.Text = "Add report";
        this.ItemMenuViewAddReport.Click += new System.EventHandler(this.ItemMenuViewAddReport_Click);
        // 
        // ItemMenuViewTree
        // 
        this.ItemMenuViewTree.Image = global::DEXiWin.Properties.Resources.DirTopDown;
        this.ItemMenuViewTree.Name = "ItemMenuViewTree";
        this.ItemMenuViewTree.Size = new System.Drawing.Size(174, 22);
        this.ItemMenuViewTree.Text = "&Tree view";
        this.ItemMenuViewTree.Click += new System.EventHandler(this.ItemMenuViewTree_Click);
        // 
        // FormTool
        // 
        this.FormTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.ItemToolModelDescr,
        this.ItemToolAttDescr,
        this.toolStripSeparator5,
        this.ItemToolCut,
        this.ItemToolCopy,
        this.ItemToolPaste,
        this.toolStripSeparator2,
        this.ItemToolAddAttribute,
        this.ItemToolAddChild,
        this.ItemToolDeleteAttribute,
        this.ItemToolDuplicateAttribute,
        this.toolStripSeparator3,
        this.ItemToolMoveDown,
        this.ItemToolMoveUp,
        this.toolStripSeparator7,
        this.ItemToolExpandAll,
        this.ItemToolExpandOne,
        this.ItemToolCollapseAll,
        this.ItemToolCollapseOne,
        this.BtnError});
        this.FormTool.Location = new System.Drawing.Point(0, 24);
        this.FormTool.Name = "FormTool";
        this.FormTool.Size = new System.Drawing.Size(1332, 25);
        this.FormTool.TabIndex = 1;
        this.FormTool.Text = "toolStrip1";
        // 
        // ItemToolModelDescr
        // 
        this.ItemToolModelDescr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolModelDescr.Image = global::DEXiWin.Properties.Resources.ImgModelDescr;
        this.ItemToolModelDescr.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolModelDescr.Name = "ItemToolModelDescr";
        this.ItemToolModelDescr.Size = new System.Drawing.Size(23, 22);
        this.ItemToolModelDescr.Text = "Model description...";
        this.ItemToolModelDescr.ToolTipText = "Edit model name and description";
        this.ItemToolModelDescr.Click += new System.EventHandler(this.ItemMenuModelDescr_Click);
        // 
        // ItemToolAttDescr
        // 
        this.ItemToolAttDescr.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolAttDescr.Image = global::DEXiWin.Properties.Resources.ImgAttributeDescr;
        this.ItemToolAttDescr.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolAttDescr.Name = "ItemToolAttDescr";
        this.ItemToolAttDescr.Size = new System.Drawing.Size(23, 22);
        this.ItemToolAttDescr.Text = "Attribute description...";
        this.ItemToolAttDescr.ToolTipText = "Edit attribute name and description";
        this.ItemToolAttDescr.Click += new System.EventHandler(this.ItemToolAttDescr_Click);
        // 
        // toolStripSeparator5
        // 
        this.toolStripSeparator5.Name = "toolStripSeparator5";
        this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
        // 
        // ItemToolCut
        // 
        this.ItemToolCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolCut.Image = ((System.Drawing.Image)(_res.GetObject("ItemToolCut.Image")));
        this.ItemToolCut.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolCut.Name = "ItemToolCut";
        this.ItemToolCut.Size = new System.Drawing.Size(23, 22);
        this.ItemToolCut.Text = "C&ut";
        this.ItemToolCut.ToolTipText = "Cut subtree";
        this.ItemToolCut.Click += new System.EventHandler(this.ItemToolCut_Click);
        // 
        // ItemToolCopy
        // 
        this.ItemToolCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolCopy.Image = ((System.Drawing.Image)(_res.GetObject("ItemToolCopy.Image")));
        this.ItemToolCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolCopy.Name = "ItemToolCopy";
        this.ItemToolCopy.Size = new System.Drawing.Size(23, 22);
        this.ItemToolCopy.Text = "&Copy";
        this.ItemToolCopy.ToolTipText = "Copy attribute and subtree";
        this.ItemToolCopy.Click += new System.EventHandler(this.ItemToolCopy_Click);
        // 
        // ItemToolPaste
        // 
        this.ItemToolPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolPaste.Image = ((System.Drawing.Image)(_res.GetObject("ItemToolPaste.Image")));
        this.ItemToolPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolPaste.Name = "ItemToolPaste";
        this.ItemToolPaste.Size = new System.Drawing.Size(23, 22);
        this.ItemToolPaste.Text = "&Paste";
        this.ItemToolPaste.ToolTipText = "Paste subtree";
        this.ItemToolPaste.Click += new System.EventHandler(this.ItemToolPaste_Click);
        // 
        // toolStripSeparator2
        // 
        this.toolStripSeparator2.Name = "toolStripSeparator2";
        this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
        // 
        // ItemToolAddAttribute
        // 
        this.ItemToolAddAttribute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolAddAttribute.Image = global::DEXiWin.Properties.Resources.ImgAttributeAddDown;
        this.ItemToolAddAttribute.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolAddAttribute.Name = "ItemToolAddAttribute";
        this.ItemToolAddAttribute.Size = new System.Drawing.Size(23, 22);
        this.ItemToolAddAttribute.Text = "Add attribute";
        this.ItemToolAddAttribute.ToolTipText = "Add attribute at the same level";
        this.ItemToolAddAttribute.Click += new System.EventHandler(this.ItemToolAddAttribute_Click);
        // 
        // ItemToolAddChild
        // 
        this.ItemToolAddChild.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolAddChild.Image = global::DEXiWin.Properties.Resources.ImgAttributeAddRight;
        this.ItemToolAddChild.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolAddChild.Name = "ItemToolAddChild";
        this.ItemToolAddChild.Size = new System.Drawing.Size(23, 22);
        this.ItemToolAddChild.Text = "Add child";
        this.ItemToolAddChild.ToolTipText = "Add child attribute";
        this.ItemToolAddChild.Click += new System.EventHandler(this.ItemToolAddChild_Click);
        // 
        // ItemToolDeleteAttribute
        // 
        this.ItemToolDeleteAttribute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolDeleteAttribute.Image = global::DEXiWin.Properties.Resources.ImgAttributeDelete;
        this.ItemToolDeleteAttribute.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolDeleteAttribute.Name = "ItemToolDeleteAttribute";
        this.ItemToolDeleteAttribute.Size = new System.Drawing.Size(23, 22);
        this.ItemToolDeleteAttribute.Text = "Delete attribute";
        this.ItemToolDeleteAttribute.ToolTipText = "Delete attribute or subtree";
        this.ItemToolDeleteAttribute.Click += new System.EventHandler(this.ItemToolDeleteAttribute_Click);
        // 
        // ItemToolDuplicateAttribute
        // 
        this.ItemToolDuplicateAttribute.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolDuplicateAttribute.Image = global::DEXiWin.Properties.Resources.ImgAttributeDuplicate;
        this.ItemToolDuplicateAttribute.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolDuplicateAttribute.Name = "ItemToolDuplicateAttribute";
        this.ItemToolDuplicateAttribute.Size = new System.Drawing.Size(23, 22);
        this.ItemToolDuplicateAttribute.Text = "Duplicate attribute";
        this.ItemToolDuplicateAttribute.ToolTipText = "Duplicate attribute or subtree";
        this.ItemToolDuplicateAttribute.Click += new System.EventHandler(this.ItemToolDuplicateAttribute_Click);
        // 
        // toolStripSeparator3
        // 
        this.toolStripSeparator3.Name = "toolStripSeparator3";
        this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
        // 
        // ItemToolMoveDown
        // 
        this.ItemToolMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolMoveDown.Image = global::DEXiWin.Properties.Resources.ImgMoveDown;
        this.ItemToolMoveDown.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolMoveDown.Name = "ItemToolMoveDown";
        this.ItemToolMoveDown.Size = new System.Drawing.Size(23, 22);
        this.ItemToolMoveDown.Text = "Move down";
        this.ItemToolMoveDown.ToolTipText = "Move attribute down";
        this.ItemToolMoveDown.Click += new System.EventHandler(this.ItemToolMoveDown_Click);
        // 
        // ItemToolMoveUp
        // 
        this.ItemToolMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolMoveUp.Image = global::DEXiWin.Properties.Resources.ImgMoveUp;
        this.ItemToolMoveUp.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolMoveUp.Name = "ItemToolMoveUp";
        this.ItemToolMoveUp.Size = new System.Drawing.Size(23, 22);
        this.ItemToolMoveUp.Text = "Move up";
        this.ItemToolMoveUp.ToolTipText = "Move attribute up";
        this.ItemToolMoveUp.Click += new System.EventHandler(this.ItemToolMoveUp_Click);
        // 
        // toolStripSeparator7
        // 
        this.toolStripSeparator7.Name = "toolStripSeparator7";
        this.toolStripSeparator7.Size = new System.Drawing.Size(6, 25);
        // 
        // ItemToolExpandAll
        // 
        this.ItemToolExpandAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolExpandAll.Image = global::DEXiWin.Properties.Resources.ImgTreeExpandAll;
        this.ItemToolExpandAll.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolExpandAll.Name = "ItemToolExpandAll";
        this.ItemToolExpandAll.Size = new System.Drawing.Size(23, 22);
        this.ItemToolExpandAll.Text = "Expand all";
        this.ItemToolExpandAll.Click += new System.EventHandler(this.ItemMenuExpandAll_Click);
        // 
        // ItemToolExpandOne
        // 
        this.ItemToolExpandOne.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolExpandOne.Image = global::DEXiWin.Properties.Resources.ImgTreeExpandOne;
        this.ItemToolExpandOne.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolExpandOne.Name = "ItemToolExpandOne";
        this.ItemToolExpandOne.Size = new System.Drawing.Size(23, 22);
        this.ItemToolExpandOne.Text = "Expand one level";
        this.ItemToolExpandOne.Click += new System.EventHandler(this.ItemMenuExpandOne_Click);
        // 
        // ItemToolCollapseAll
        // 
        this.ItemToolCollapseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolCollapseAll.Image = global::DEXiWin.Properties.Resources.ImgTreeCollapseAll;
        this.ItemToolCollapseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolCollapseAll.Name = "ItemToolCollapseAll";
        this.ItemToolCollapseAll.Size = new System.Drawing.Size(23, 22);
        this.ItemToolCollapseAll.Text = "Collapse all";
        this.ItemToolCollapseAll.Click += new System.EventHandler(this.ItemMenuCollapseAll_Click);
        // 
        // ItemToolCollapseOne
        // 
        this.ItemToolCollapseOne.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
        this.ItemToolCollapseOne.Image = global::DEXiWin.Properties.Resources.ImgTreeCollapseOne;
        this.ItemToolCollapseOne.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemToolCollapseOne.Name = "ItemToolCollapseOne";
        this.ItemToolCollapseOne.Size = new System.Drawing.Size(23, 22);
        this.ItemToolCollapseOne.Text = "Collapse one level";
        this.ItemToolCollapseOne.Click += new System.EventHandler(this.ItemMenuCollapseOne_Click);
        // 
        // BtnError
        // 
        this.BtnError.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
        this.BtnError.BackColor = System.Drawing.Color.Red;
        this.BtnError.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
        this.BtnError.ForeColor = System.Drawing.Color.Black;
        this.BtnError.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.BtnError.Name = "BtnError";
        this.BtnError.Size = new System.Drawing.Size(36, 22);
        this.BtnError.Text = "Error";
        this.BtnError.Visible = false;
        this.BtnError.Click += new System.EventHandler(this.BtnError_Click);
        // 
        // TreeViewModel
        // 
        this.TreeViewModel.AllColumns.Add(this.ColName);
        this.TreeViewModel.AllColumns.Add(this.ColDescription);
        this.TreeViewModel.AllColumns.Add(this.ColScale);
        this.TreeViewModel.AllColumns.Add(this.ColFunction);
        this.TreeViewModel.AllowColumnReorder = true;
        this.TreeViewModel.AllowDrop = true;
        this.TreeViewModel.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
        this.TreeViewModel.CellEditUseWholeCell = false;
        this.TreeViewModel.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
        this.ColName,
        this.ColDescription,
        this.ColScale,
        this.ColFunction});
        this.TreeViewModel.ContextMenuStrip = this.ModelMenu;
        this.TreeViewModel.Cursor = System.Windows.Forms.Cursors.Default;
        this.TreeViewModel.Dock = System.Windows.Forms.DockStyle.Left;
        this.TreeViewModel.HasCollapsibleGroups = false;
        this.TreeViewModel.HideSelection = false;
        this.TreeViewModel.IsSimpleDragSource = true;
        this.TreeViewModel.IsSimpleDropSink = true;
        this.TreeViewModel.Location = new System.Drawing.Point(0, 49);
        this.TreeViewModel.MultiSelect = false;
        this.TreeViewModel.Name = "TreeViewModel";
        this.TreeViewModel.SelectAllOnControlA = false;
        this.TreeViewModel.SelectColumnsOnRightClick = false;
        this.TreeViewModel.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
        this.TreeViewModel.ShowGroups = false;
        this.TreeViewModel.Size = new System.Drawing.Size(567, 717);
        this.TreeViewModel.TabIndex = 2;
        this.TreeViewModel.UseCompatibleStateImageBehavior = false;
        this.TreeViewModel.View = System.Windows.Forms.View.Details;
        this.TreeViewModel.VirtualMode = true;
        this.TreeViewModel.Collapsing += new System.EventHandler<TreeBranchCollapsingEventArgs>(this.TreeViewModel_Collapsing);
        this.TreeViewModel.Expanded += new System.EventHandler<TreeBranchExpandedEventArgs>(this.TreeViewModel_Expanded);
        this.TreeViewModel.Collapsed += new System.EventHandler<TreeBranchCollapsedEventArgs>(this.TreeViewModel_Collapsed);
        this.TreeViewModel.CellEditFinished += new BrightIdeasSoftware.CellEditEventHandler(this.TreeViewModel_CellEditFinished);
        this.TreeViewModel.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.TreeViewModel_CellEditStarting);
        this.TreeViewModel.ModelCanDrop += new System.EventHandler<ModelDropEventArgs>(this.TreeViewModel_ModelCanDrop);
        this.TreeViewModel.ModelDropped += new System.EventHandler<ModelDropEventArgs>(this.TreeViewModel_ModelDropped);
        this.TreeViewModel.SelectionChanged += new System.EventHandler(this.TreeViewModel_SelectionChanged);
        this.TreeViewModel.Click += new System.EventHandler(this.TreeViewModel_Click);
        this.TreeViewModel.Enter += new System.EventHandler(this.TreeViewModel_Enter);
        // 
        // ColName
        // 
        this.ColName.AspectName = "Name";
        this.ColName.AspectToStringFormat = "";
        this.ColName.CellPadding = new System.Drawing.Rectangle(0,0,-12,0);
        this.ColName.Groupable = false;
        this.ColName.MinimumWidth = 100;
        this.ColName.Sortable = false;
        this.ColName.Text = "Attribute";
        this.ColName.Width = 200;
        // 
        // ColDescription
        // 
        this.ColDescription.AspectName = "Description";
        this.ColDescription.Groupable = false;
        this.ColDescription.MinimumWidth = 100;
        this.ColDescription.Sortable = false;
        this.ColDescription.Text = "Description";
        this.ColDescription.Width = 200;
        // 
        // ColScale
        // 
        this.ColScale.AspectName = "ScaleComposite";
        this.ColScale.Groupable = false;
        this.ColScale.IsEditable = false;
        this.ColScale.MinimumWidth = 100;
        this.ColScale.Searchable = false;
        this.ColScale.Sortable = false;
        this.ColScale.Text = "Scale";
        this.ColScale.Width = 200;
        // 
        // ColFunction
        // 
        this.ColFunction.AspectName = "FunctString";
        this.ColFunction.Groupable = false;
        this.ColFunction.IsEditable = false;
        this.ColFunction.MinimumWidth = 100;
        this.ColFunction.Searchable = false;
        this.ColFunction.Sortable = false;
        this.ColFunction.Text = "Function";
        this.ColFunction.Width = 200;
        // 
        // ModelMenu
        // 
        this.ModelMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
        this.ItemPopCut,
        this.ItemPopCopy,
        this.ItemPopPaste,
        this.toolStripSeparator11,
        this.ItemPopAddAttribute,
        this.ItemPopAddChild,
        this.ItemPopDeleteAttribute,
        this.ItemPopDuplicateAttribute,
        this.toolStripSeparator13,
        this.ItemPopMoveUp,
        this.ItemPopMoveDown,
        this.toolStripSeparator14,
        this.ItemPopAttDescr,
        this.toolStripSeparator15,
        this.ItemPopEditScale,
        this.ItemPopSelectScale,
        this.ItemPopDeleteScale,
        this.toolStripSeparator16,
        this.ItemPopEditFunction,
        this.ItemPopDeleteFunction,
        this.toolStripSeparator12,
        this.ItemPopSearch,
        this.ItemPopFindNext});
        this.ModelMenu.Name = "ModelMenu";
        this.ModelMenu.Size = new System.Drawing.Size(193, 414);
        // 
        // ItemPopCut
        // 
        this.ItemPopCut.Image = ((System.Drawing.Image)(_res.GetObject("ItemPopCut.Image")));
        this.ItemPopCut.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemPopCut.Name = "ItemPopCut";
        this.ItemPopCut.Size = new System.Drawing.Size(192, 22);
        this.ItemPopCut.Text = "Cu&t";
        this.ItemPopCut.ToolTipText = "Cut subtree";
        this.ItemPopCut.Click += new System.EventHandler(this.ItemToolCut_Click);
        // 
        // ItemPopCopy
        // 
        this.ItemPopCopy.Image = ((System.Drawing.Image)(_res.GetObject("ItemPopCopy.Image")));
        this.ItemPopCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemPopCopy.Name = "ItemPopCopy";
        this.ItemPopCopy.Size = new System.Drawing.Size(192, 22);
        this.ItemPopCopy.Text = "&Copy";
        this.ItemPopCopy.ToolTipText = "Copy attribute and subtree";
        this.ItemPopCopy.Click += new System.EventHandler(this.ItemToolCopy_Click);
        // 
        // ItemPopPaste
        // 
        this.ItemPopPaste.Image = ((System.Drawing.Image)(_res.GetObject("ItemPopPaste.Image")));
        this.ItemPopPaste.ImageTransparentColor = System.Drawing.Color.Magenta;
        this.ItemPopPaste.Name = "ItemPopPaste";
        this.ItemPopPaste.Size = new System.Drawing.Size(192, 22);
        this.ItemPopPaste.Text = "&Paste";
        this.ItemPopPaste.ToolTipText = "Paste subtree";
        this.ItemPopPaste.Click += new System.EventHandler(this.ItemToolPaste_Click);
        // 
        // toolStripSeparator11
        // 
        this.toolStripSeparator11.Name = "toolStripSeparator11";
        this.toolStripSeparator11.Size = new System.Drawing.Size(189, 6);
        // 
        // ItemPopAddAttribute
        // 
        this.ItemPopAddAttribute.Image = global::DEXiWin.Properties.Resources.ImgAttributeAddDown;
        this.ItemPopAddAttribute.Name = "ItemPopAddAttribute";
        this.ItemPopAddAttribute.Size = new System.Drawing.Size(192, 22);
        this.ItemPopAddAttribute.Text = "Add &attribute";
        this.ItemPopAddAttribute.ToolTipText = "Add attribute at the same level";
        this.ItemPopAddAttribute.Click += new System.EventHandler(this.ItemToolAddAttribute_Click);
        // 
        // ItemPopAddChild
        // 
        this.ItemPopAddChild.Image = global::DEXiWin.Properties.Resources.ImgAttributeAddRight;
        this.ItemPopAddChild.Name = "ItemPopAddChild";
        this.ItemPopAddChild.Size = new System.Drawing.Size(192, 22);
        this.ItemPopAddChild.Text = "Add &child";
        this.ItemPopAddChild.ToolTipText = "Add child attribute";
        this.ItemPopAddChild.Click += new System.EventHandler(this.ItemToolAddChild_Click);
        // 
        // ItemPopDeleteAttribute
        // 
        this.ItemPopDeleteAttribute.Image = global::DEXiWin.Properties.Resources.ImgAttributeDelete;
        this.ItemPopDeleteAttribute.Name = "ItemPopDeleteAttribute";
        this.ItemPopDeleteAttribute.Size = new System.Drawing.Size(192, 22);
        this.ItemPopDeleteAttribute.Text = "&Delete attribute";
        this.ItemPopDeleteAttribute.ToolTipText = "Delete attribute or subtree";
        this.ItemPopDeleteAttribute.Click += new System.EventHandler(this.ItemToolDeleteAttribute_Click);
        // 
        // ItemPopDuplicateAttribute
        // 
        this.ItemPopDuplicateAttribute.Image = global::DEXiWin.Properties.Resources.ImgAttributeDuplicate;
        this.ItemPopDuplicateAttribute.Name = "ItemPopDuplicateAttribute";
        this.ItemPopDuplicateAttribute.Size = new System.Drawing.Size(192, 22);
        this.ItemPopDuplicateAttribute.Text = "D&uplicate attribute";
        this.ItemPopDuplicateAttribute.ToolTipText = "Duplicate attribute or subtree";
        this.ItemPopDuplicateAttribute.Click += new System.EventHandler(this.ItemToolDuplicateAttribute_Click);
        // 
        // toolStripSeparator13
        // 
        this.toolStripSeparator13.Name = "toolStripSeparator13";
        this.toolStripSeparator13.Size = new System.Drawing.Size(189, 6);
        // 
        // ItemPopMoveUp
        // 
        this.ItemPopMoveUp.Image = global::DEXiWin.Properties.Resources.ImgMoveUp;
        this.ItemPopMoveUp.Name = "ItemPopMoveUp";
        this.ItemPopMoveUp.Size = new System.Drawing.Size(192, 22);
        this.ItemPopMoveUp.Text = "Move up";
        this.ItemPopMoveUp.ToolTipText = "Move attribute up";
        this.ItemPopMoveUp.Click += new System.EventHandler(this.ItemToolMoveUp_Click);
        // 
        // ItemPopMoveDown
        // 
        this.ItemPopMoveDown.Image = global::DEXiWin.Properties.Resources.ImgMoveDown;
        this.ItemPopMoveDown.Name = "ItemPopMoveDown";
        this.ItemPopMoveDown.Size = new System.Drawing.Size(192, 22);
        this.ItemPopMoveDown.Text = "Move down";
        this.ItemPopMoveDown.ToolTipText = "Move attribute down";
        this.ItemPopMoveDown.Click += new System.EventHandler(this.ItemToolMoveDown_Click);
        // 
        // toolStripSeparator14
        // 
        this.toolStripSeparator14.Name = "toolStripSeparator14";
        this.toolStripSeparator14.Size = new System.Drawing.Size(189, 6);
        // 
        // ItemPopAttDescr
        // 
        this.ItemPopAttDescr.Image = global::DEXiWin.Properties.Resources.ImgAttributeDescr;
        this.ItemPopAttDescr.Name = "ItemPopAttDescr";
        this.ItemPopAttDescr.Size = new System.Drawing.Size(192, 22);
        this.ItemPopAttDescr.Text = "Attribute description...";
        this.ItemPopAttDescr.ToolTipText = "Edit attribute name and description";
        this.ItemPopAttDescr.Click += new System.EventHandler(this.ItemToolAttDescr_Click);
        // 
        // toolStripSeparator15
        // 
        this.toolStripSeparator15.Name = "toolStripSeparator15";
        this.toolStripSeparator15.Size = new System.Drawing.Size(189, 6);
        // 
        // ItemPopEditScale
        // 
        this.ItemPopEditScale.Image = global::DEXiWin.Properties.Resources.ImgScale;
        this.ItemPopEditScale.Name = "ItemPopEditScale";
        this.ItemPopEditScale.Size = new System.Drawing.Size(192, 22);
        this.ItemPopEditScale.Text = "&Edit scale...";
        this.ItemPopEditScale.Click += new System.EventHandler(this.BtnEditScale_Click);
        // 
        // ItemPopSelectScale
        // 
        this.ItemPopSelectScale.Image = global::DEXiWin.Properties.Resources.ImgScaleSelect;
        this.ItemPopSelectScale.Name = "ItemPopSelectScale";
        this.ItemPopSelectScale.Size = new System.Drawing.Size(192, 22);
        this.ItemPopSelectScale.Text = "&Select scale...";
        this.ItemPopSelectScale.Click += new System.EventHandler(this.BtnSelectScale_Click);
        // 
        // ItemPopDeleteScale
        // 
        this.ItemPopDeleteScale.Image = global::DEXiWin.Properties.Resources.ImgScaleDelete;
        this.ItemPopDeleteScale.Name = "ItemPopDeleteScale";
        this.ItemPopDeleteScale.Size = new System.Drawing.Size(192, 22);
        this.ItemPopDeleteScale.Text = "&Delete scale";
        this.ItemPopDeleteScale.Click += new System.EventHandler(this.ItemMenuDeleteScale_Click);
        // 
        // toolStripSeparator16
        // 
        this.toolStripSeparator16.Name = "toolStripSeparator16";
        this.toolStripSeparator16.Size = new System.Drawing.Size(189, 6);
        // 
        // ItemPopEditFunction
        // 
        this.ItemPopEditFunction.Image = global::DEXiWin.Properties.Resources.ImgFunction;
        this.ItemPopEditFunction.Name = "ItemPopEditFunction";
        this.ItemPopEditFunction.Size = new System.Drawing.Size(192, 22);
        this.ItemPopEditFunction.Text = "&Edit function...";
        this.ItemPopEditFunction.Click += new System.EventHandler(this.ItemMenuEditFunction_Click);
        // 
        // ItemPopDeleteFunction
        // 
        this.ItemPopDeleteFunction.Image = global::DEXiWin.Properties.Resources.ImgFunctionDelete;
        this.ItemPopDeleteFunction.Name = "ItemPopDeleteFunction";
        this.ItemPopDeleteFunction.Size = new System.Drawing.Size(192, 22);
        this.ItemPopDeleteFunction.Text = "&Delete function";
        this.ItemPopDeleteFunction.Click += new System.EventHandler(this.ItemMenuDeleteFunction_Click);
        // 
        // toolStripSeparator12
        // 
        this.toolStripSeparator12.Name = "toolStripSeparator12";
        this.toolStripSeparator12.Size = new System.Drawing.Size(189, 6);
        // 
        // ItemPopSearch
        // 
        this.ItemPopSearch.Image = global::DEXiWin.Properties.Resources.ImgSearch;
        this.ItemPopSearch.Name = "ItemPopSearch";
        this.ItemPopSearch.Size = new System.Drawing.Size(192, 22);
        this.ItemPopSearch.Text = "&Search...";
        this.ItemPopSearch.Click += new System.EventHandler(this.ItemMenuSearch_Click);
        // 
        // ItemPopFindNext
        // 
        this.ItemPopFindNext.Image = global::DEXiWin.Properties.Resources.ImgFindNext;
        this.ItemPopFindNext.Name = "ItemPopFindNext";
        this.ItemPopFindNext.Size = new System.Drawing.Size(192, 22);
        this.ItemPopFindNext.Text = "Find next";
        this.ItemPopFindNext.Click += new System.EventHandler(this.ItemMenuFindNext_Click);
        // 
        // FormSplit
        // 
        this.FormSplit.Location = new System.Drawing.Point(567, 49);
        this.FormSplit.Name = "FormSplit";
        this.FormSplit.Size = new System.Drawing.Size(3, 717);
        this.FormSplit.TabIndex = 3;
        this.FormSplit.TabStop = false;
        this.FormSplit.DoubleClick += new System.EventHandler(this.FormSplit_DoubleClick);
        // 
        // AttPanel
        // 
        this.AttPanel.Controls.Add(this.BtnEditFunct);
        this.AttPanel.Controls.Add(this.BtnSelectScale);
        this.AttPanel.Controls.Add(this.BtnEditScale);
        this.AttPanel.Controls.Add(this.BtnAttDescr);
        this.AttPanel.Controls.Add(this.FunctionText);
        this.AttPanel.Controls.Add(this.LblFunction);
        this.AttPanel.Controls.Add(this.LblScale);
        this.AttPanel.Controls.Add(this.ScaleText);
        this.AttPanel.Controls.Add(this.TextDescription);
        this.AttPanel.Controls.Add(this.TextName);
        this.AttPanel.Controls.Add(this.LblDescription);
        this.AttPanel.Controls.Add(this.LblName);
        this.AttPanel.Controls.Add(this.ModelSplitter);
        this.AttPanel.Dock = System.Windows.Forms.DockStyle.Fill;
        this.AttPanel.Location = new System.Drawing.Point(570, 49);
        this.AttPanel.Name = "AttPanel";
        this.AttPanel.Size = new System.Drawing.Size(762, 717);
        this.AttPanel.TabIndex = 4;
        // 
        // BtnEditFunct
        // 
        this.BtnEditFunct.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.BtnEditFunct.Image = global::DEXiWin.Properties.Resources.ImgFunction;
        this.BtnEditFunct.Location = new System.Drawing.Point(720, 216);
        this.BtnEditFunct.Name = "BtnEditFunct";
        this.BtnEditFunct.Size = new System.Drawing.Size(24, 24);
        this.BtnEditFunct.TabIndex = 11;
        this.ToolTips.SetToolTip(this.BtnEditFunct, "Edit function");
        this.BtnEditFunct.UseVisualStyleBackColor = true;
        this.BtnEditFunct.Click += new System.EventHandler(this.ItemMenuEditFunction_Click);
        // 
        // BtnSelectScale
        // 
        this.BtnSelectScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.BtnSelectScale.Image = global::DEXiWin.Properties.Resources.ImgScaleSelect;
        this.BtnSelectScale.Location = new System.Drawing.Point(693, 156);
        this.BtnSelectScale.Name = "BtnSelectScale";
        this.BtnSelectScale.Size = new System.Drawing.Size(24, 24);
        this.BtnSelectScale.TabIndex = 8;
        this.ToolTips.SetToolTip(this.BtnSelectScale, "Select scale");
        this.BtnSelectScale.UseVisualStyleBackColor = true;
        this.BtnSelectScale.Click += new System.EventHandler(this.BtnSelectScale_Click);
        // 
        // BtnEditScale
        // 
        this.BtnEditScale.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.BtnEditScale.Image = global::DEXiWin.Properties.Resources.ImgScale;
        this.BtnEditScale.Location = new System.Drawing.Point(720, 156);
        this.BtnEditScale.Name = "BtnEditScale";
        this.BtnEditScale.Size = new System.Drawing.Size(24, 24);
        this.BtnEditScale.TabIndex = 9;
        this.ToolTips.SetToolTip(this.BtnEditScale, "Edit scale");
        this.BtnEditScale.UseVisualStyleBackColor = true;
        this.BtnEditScale.Click += new System.EventHandler(this.BtnEditScale_Click);
        // 
        // BtnAttDescr
        // 
        this.BtnAttDescr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
        this.BtnAttDescr.Image = global::DEXiWin.Properties.Resources.ImgAttributeDescr;
        this.BtnAttDescr.Location = new System.Drawing.Point(720, 36);
        this.BtnAttDescr.Name = "BtnAttDescr";
        this.BtnAttDescr.Size = new System.Drawing.Size(24, 24);
        this.BtnAttDescr.TabIndex = 5;
        this.ToolTips.SetToolTip(this.BtnAttDescr, "Edit attribute name and description");
        this.BtnAttDescr.UseVisualStyleBackColor = true;
        this.BtnAttDescr.Click += new System.EventHandler(this.ItemToolAttDescr_Click);
        // 
        // FunctionText
        // 
        this.FunctionText.BackColor = System.Drawing.SystemColors.Window;
        this.FunctionText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.FunctionText.Location = new System.Drawing.Point(16, 218);
        this.FunctionText.Multiline = false;
        this.FunctionText.Name = "FunctionText";
        this.FunctionText.ReadOnly = true;
        this.FunctionText.Size = new System.Drawing.Size(599, 20);
        this.FunctionText.TabIndex = 10;
        this.FunctionText.TabStop = false;
        this.FunctionText.Text = "";
        this.FunctionText.WordWrap = false;
        // 
        // LblFunction
        // 
        this.LblFunction.AutoSize = true;
        this.LblFunction.Location = new System.Drawing.Point(14, 200);
        this.LblFunction.Name = "LblFunction";
        this.LblFunction.Size = new System.Drawing.Size(48, 13);
        this.LblFunction.TabIndex = 9;
        this.LblFunction.Text = "Function";
        // 
        // LblScale
        // 
        this.LblScale.AutoSize = true;
        this.LblScale.Location = new System.Drawing.Point(14, 140);
        this.LblScale.Name = "LblScale";
        this.LblScale.Size = new System.Drawing.Size(34, 13);
        this.LblScale.TabIndex = 7;
        this.LblScale.Text = "Scale";
        // 
        // ScaleText
        // 
        this.ScaleText.BackColor = System.Drawing.SystemColors.Window;
        this.ScaleText.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        this.ScaleText.Location = new System.Drawing.Point(16, 158);
        this.ScaleText.Multiline = false;
        this.ScaleText.Name = "ScaleText";
        this.ScaleText.ReadOnly = true;
        this.ScaleText.Size = new System.Drawing.Size(572, 20);
        this.ScaleText.TabIndex = 7;
        this.ScaleText.TabStop = false;
        this.ScaleText.Text = "";
        this.ScaleText.WordWrap = false;
        // 
        // TextDescription
        // 
        this.TextDescription.Location = new System.Drawing.Point(16, 98);
        this.TextDescription.Name = "TextDescription";
        this.TextDescription.Size = new System.Drawing.Size(629, 20);
        this.TextDescription.TabIndex = 6;
        this.TextDescription.TextChanged += new System.EventHandler(this.TextDescription_TextChanged);
        this.TextDescription.Enter += new System.EventHandler(this.TreeViewModel_Enter);
        this.TextDescription.Leave += new System.EventHandler(this.Text_Leave);
        // 
        // TextName
        // 
        this.TextName.Location = new System.Drawing.Point(16, 38);
        this.TextName.Name = "TextName";
        this.TextName.Size = new System.Drawing.Size(599, 20);
        this.TextName.TabIndex = 4;
        this.TextName.TextChanged += new System.EventHandler(this.TextName_TextChanged);
        this.TextName.Enter += new System.EventHandler(this.TreeViewModel_Enter);
        this.TextName.Leave += new System.EventHandler(this.Text_Leave);
        // 
        // LblDescription
        // 
        this.LblDescription.AutoSize = true;
        this.LblDescription.Location = new System.Drawing.Point(14, 80);
        this.LblDescription.Name = "LblDescription";
        this.LblDescription.Size = new System.Drawing.Size(100, 13);
        this.LblDescription.TabIndex = 5;
        this.LblDescription.Text = "Attribute &description";
        // 
        // LblName
        // 
        this.LblName.AutoSize = true;
        this.LblName.Location = new System.Drawing.Point(14, 20);
        this.LblName.Name = "LblName";
        this.LblName.Size = new System.Drawing.Size(75, 13);
        this.LblName.TabIndex = 3;
        this.LblName.Text = "Attribute &name";
        // 
        // ModelSplitter
        // 
        this.ModelSplitter.Cursor = System.Windows.Forms.Cursors.HSplit;
        this.ModelSplitter.Dock = System.Windows.Forms.DockStyle.Top;
        this.ModelSplitter.Location = new System.Drawing.Point(0, 0);
        this.ModelSplitter.Name = "ModelSplitter";
        this.ModelSplitter.Size = new System.Drawing.Size(762, 3);
        this.ModelSplitter.TabIndex = 1;
        this.ModelSplitter.TabStop = false;
        // 
        // ExportTabDialog
        // 
        this.ExportTabDialog.DefaultExt = "dat";
        this.ExportTabDialog.Filter = "Tab-delimited|*.tab|Comma-separated (CSV)|*.csv";
        this.ExportTabDialog.Title = "Export decision tables data";
        // 
        // CtrlFormModel
        // 
        this.Controls.Add(this.AttPanel);
        this.Controls.Add(this.FormSplit);
        this.Controls.Add(this.TreeViewModel);
        this.Controls.Add(this.FormTool);
        this.Controls.Add(this.FormMenu);
        this.Name = "CtrlFormModel";
        this.Size = new System.Drawing.Size(1332, 766);
        this.FormMenu.ResumeLayout(false);
        this.FormMenu.PerformLayout();
        this.FormTool.ResumeLayout(false);
        this.FormTool.PerformLayout();
        ((System.ComponentModel.ISupportInitialize)(this.TreeViewModel)).EndInit();
        this.ModelMenu.ResumeLayout(false);
        this.AttPanel.ResumeLayout(false);
        this.AttPanel.PerformLayout();
        this.ResumeLayout(false);
        this.PerformLayout();
    }
  }
}
