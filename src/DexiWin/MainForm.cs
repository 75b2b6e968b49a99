using System;
using System.Windows.Forms;
using DexiLibrary;
using Res = DEXiWin.Properties.Resources;

namespace DexiWin {
  /// <summary>
  /// The main window: an MDI container for model windows (FormModel). The visible tab of the
  /// active model window merges its menus and tool bar into MainMenu and MainTool: its File items
  /// go to indices 7-10 of File, its Edit items follow Undo and Redo, its View is inserted at 2.
  /// </summary>
  public class MainForm : Form {
    private MenuStrip MainMenu;
    private ToolStrip MainTool;
    private OpenFileDialog OpenModelDialog;
    private ToolStripMenuItem ItemMenuFile, ItemMenuNew, ItemMenuOpen, ItemMenuSave, ItemMenuSaveAs, ItemMenuClose,
      ItemMenuSettings, ItemMenuImport, ItemMenuImportAlt, ItemMenuImportFnc, ItemMenuExport, ItemMenuExportModel,
      ItemMenuExportTree, ItemMenuExportAlt, ItemMenuExportFnc, ItemMenuExportExpanded, ItemMenuExit,
      ItemMenuEdit, ItemMenuUndo, ItemMenuRedo, ItemMenuWindow, ItemMenuHelp, ItemMenuSystem;
    private ToolStrip fMergedMenu, fMergedTool;
    private ToolStripButton ItemToolNew, ItemToolOpen, ItemToolSave, ItemToolUndo, ItemToolRedo;

    public MainForm() {
      InitializeComponent();
      AppData.AppForm = this;
      Application.Idle += Application_Idle;
    }

    private ToolStripMenuItem MenuItem(string aText, EventHandler aClick, Keys aKeys = Keys.None, System.Drawing.Image aImage = null) {
      return new ToolStripMenuItem(aText, aImage, aClick) { ShortcutKeys = aKeys };
    }

    private ToolStripButton ToolButton(string aText, System.Drawing.Image aImage, EventHandler aClick) {
      return new ToolStripButton(aText, aImage, aClick) { DisplayStyle = ToolStripItemDisplayStyle.Image };
    }

    private void InitializeComponent() {
      MainMenu = new MenuStrip();
      MainTool = new ToolStrip();
      OpenModelDialog = new OpenFileDialog();
      SuspendLayout();
      // 
      // File
      // 
      ItemMenuNew = MenuItem("&New", ItemMenuNew_Click, Keys.Control | Keys.N, Res.ImgModel);
      ItemMenuOpen = MenuItem("&Open...", ItemMenuOpen_Click, Keys.Control | Keys.O);
      ItemMenuSave = MenuItem("&Save", ItemMenuSave_Click, Keys.Control | Keys.S, Res.PrevSave);
      ItemMenuSaveAs = MenuItem("Save &as...", ItemMenuSaveAs_Click);
      ItemMenuClose = MenuItem("&Close", ItemMenuClose_Click);
      ItemMenuSettings = MenuItem("Se&ttings...", ItemMenuSettings_Click, Keys.None, Res.ImgSettings);
      ItemMenuImportAlt = MenuItem("&Alternatives...", (s, e) => ActiveModel?.ImportAlternatives());
      ItemMenuImportFnc = MenuItem("&Function...", (s, e) => ActiveModel?.ImportFunction());
      ItemMenuImport = new ToolStripMenuItem("&Import", null, ItemMenuImportAlt, ItemMenuImportFnc);
      ItemMenuExportModel = MenuItem("&Model...", (s, e) => ActiveModel?.ExportModel());
      ItemMenuExportTree = MenuItem("&Tree...", (s, e) => ActiveModel?.ExportTree());
      ItemMenuExportAlt = MenuItem("&Alternatives...", (s, e) => ActiveModel?.ExportAlternatives());
      ItemMenuExportFnc = MenuItem("&Function...", (s, e) => ActiveModel?.ExportFunction());
      ItemMenuExportExpanded = MenuItem("&Expanded tables...", (s, e) => ActiveModel?.ExpandTables());
      ItemMenuExport = new ToolStripMenuItem("&Export", null, ItemMenuExportModel, ItemMenuExportTree,
        ItemMenuExportAlt, ItemMenuExportFnc, ItemMenuExportExpanded);
      ItemMenuExit = MenuItem("E&xit", (s, e) => Close(), Keys.Alt | Keys.F4);
      ItemMenuFile = new ToolStripMenuItem("&File", null, ItemMenuNew, ItemMenuOpen, ItemMenuSave, ItemMenuSaveAs,
        ItemMenuClose, new ToolStripSeparator(), ItemMenuSettings, new ToolStripSeparator(), ItemMenuImport, ItemMenuExport,
        new ToolStripSeparator(), ItemMenuExit);
      ItemMenuFile.DropDownOpening += (s, e) => UpdateForm();
      // 
      // Edit
      // 
      ItemMenuUndo = MenuItem("&Undo", (s, e) => ActiveModel?.Undo(), Keys.Control | Keys.Z, Res.ImgUndo);
      ItemMenuRedo = MenuItem("&Redo", (s, e) => ActiveModel?.Redo(), Keys.Control | Keys.Y, Res.ImgRedo);
      ItemMenuEdit = new ToolStripMenuItem("&Edit", null, ItemMenuUndo, ItemMenuRedo);
      ItemMenuEdit.DropDownOpening += (s, e) => UpdateForm();
      // 
      // Window, Help
      // 
      ItemMenuWindow = new ToolStripMenuItem("&Window", null, new ToolStripSeparator());
      ItemMenuWindow.DropDownOpening += ItemMenuWindow_DropDownOpening;
      ItemMenuSystem = MenuItem("&System status...", (s, e) => { using (var f = new FormSystem()) f.ShowDialog(this); }, Keys.F12);
      ItemMenuHelp = new ToolStripMenuItem("&Help", null, ItemMenuSystem);
      // 
      // MainMenu
      // 
      MainMenu.Items.AddRange(new ToolStripItem[] { ItemMenuFile, ItemMenuEdit, ItemMenuWindow, ItemMenuHelp });
      MainMenu.Name = "MainMenu";
      MainMenu.TabIndex = 0;
      // 
      // MainTool
      // 
      ItemToolNew = ToolButton("New model", Res.ImgModel, ItemMenuNew_Click);
      ItemToolOpen = ToolButton("Open model", Res.PrevWindow, ItemMenuOpen_Click);
      ItemToolSave = ToolButton("Save model", Res.PrevSave, ItemMenuSave_Click);
      ItemToolUndo = ToolButton("Undo", Res.ImgUndo, (s, e) => ActiveModel?.Undo());
      ItemToolRedo = ToolButton("Redo", Res.ImgRedo, (s, e) => ActiveModel?.Redo());
      MainTool.Items.AddRange(new ToolStripItem[] { ItemToolNew, ItemToolOpen, ItemToolSave, new ToolStripSeparator(),
        ItemToolUndo, ItemToolRedo });
      MainTool.Name = "MainTool";
      MainTool.TabIndex = 1;
      // 
      // OpenModelDialog
      // 
      OpenModelDialog.DefaultExt = "dxi";
      OpenModelDialog.Filter = "DEXi Model|*.dxi";
      OpenModelDialog.Title = "Open model";
      // 
      // MainForm
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(1000, 700);
      Controls.Add(MainTool);
      Controls.Add(MainMenu);
      IsMdiContainer = true;
      Name = "MainForm";
      Text = DexiString.DexSoftware;
      MdiChildActivate += MainForm_MdiChildActivate;
      Disposed += (s, e) => Application.Idle -= Application_Idle;
      ResumeLayout(false);
      PerformLayout();
      UpdateForm();
    }

    /// <summary>The active model window, null when there is none.</summary>
    public FormModel ActiveModel => ActiveMdiChild as FormModel;

    /// <summary>Opens a model window on aModel.</summary>
    public FormModel OpenModel(DexiModel aModel) {
      var f = new FormModel { MdiParent = this };
      f.OpenForm(aModel);
      return f;
    }

    /// <summary>Opens the model file aFileName; a file that cannot be read gives a message.</summary>
    public FormModel OpenFile(string aFileName) {
      DexiModel model;
      try {
        model = DexiModel.LoadFromFile(aFileName);
      }
      catch (Exception e) {
        MessageBox.Show(e.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
        return null;
      }
      return OpenModel(model);
    }

    /// <summary>Called by a model window once it is shown.</summary>
    public void ChildOpened() {
      UpdateForm();
    }

    /// <summary>
    /// Called by a closed model window: its merged menus go back to it (under Mono, where it is
    /// disposed first, its Dispose has done so), and the active window's menus are merged again.
    /// </summary>
    public void ChildClosed(FormModel aForm) {
      Merge(null, null);
      var f = ActiveModel;
      if (f != null && f != aForm)
        f.MergeMain();
      UpdateForm();
    }

    /// <summary>Replaces whatever is merged into the main menu and tool bar with aMenu and aTool (null: nothing).</summary>
    public void Merge(MenuStrip aMenu, ToolStrip aTool) {
      // Mono's RevertMerge throws when nothing is merged, so the merged strips are remembered.
      if (fMergedMenu != null)
        ToolStripManager.RevertMerge(MainMenu, fMergedMenu);
      if (fMergedTool != null)
        ToolStripManager.RevertMerge(MainTool, fMergedTool);
      fMergedMenu = aMenu;
      fMergedTool = aTool;
      if (aMenu != null)
        ToolStripManager.Merge(aMenu, MainMenu);
      if (aTool != null)
        ToolStripManager.Merge(aTool, MainTool);
      UpdateForm();
    }

    /// <summary>Enables the main commands for the active model window.</summary>
    public void UpdateForm() {
      var f = ActiveModel;
      bool m = f?.Model != null;
      AppUtils.Enable(m, ItemMenuSave, ItemToolSave, ItemMenuSaveAs, ItemMenuClose, ItemMenuSettings, ItemMenuImportAlt,
        ItemMenuExportModel, ItemMenuExportTree, ItemMenuExportAlt);
      AppUtils.Enable(m && f.CanUndo(), ItemMenuUndo, ItemToolUndo);
      AppUtils.Enable(m && f.CanRedo(), ItemMenuRedo, ItemToolRedo);
      AppUtils.Enable(m && f.CanImportFunct(), ItemMenuImportFnc);
      AppUtils.Enable(m && f.CanExportFunct(), ItemMenuExportFnc);
      AppUtils.Enable(m && f.CanExpandTables(), ItemMenuExportExpanded);
    }

    private void MainForm_MdiChildActivate(object sender, EventArgs e) {
      var f = ActiveModel;
      if (f?.Model == null)
        Merge(null, null);
      else
        f.MergeMain();
    }

    /// <summary>Report tabs queue themselves for formatting; they are formatted when the program is idle.</summary>
    private void Application_Idle(object sender, EventArgs e) {
      while (AppData.ToDoQueue.Count > 0) {
        var c = AppData.ToDoQueue.Dequeue();
        if (!c.IsDisposed)
          c.DoFormat();
      }
    }

    /// <summary>The window list (Mono does not fill MdiWindowListItem): one item per model window.</summary>
    private void ItemMenuWindow_DropDownOpening(object sender, EventArgs e) {
      ItemMenuWindow.DropDownItems.Clear();
      foreach (var f in MdiChildren) {
        var child = f;
        ItemMenuWindow.DropDownItems.Add(new ToolStripMenuItem(f.Text, null, (s, a) => child.Activate()) { Checked = f == ActiveMdiChild });
      }
    }

    private void ItemMenuNew_Click(object sender, EventArgs e) {
      OpenModel(new DexiModel { Name = "New model" });
    }

    private void ItemMenuOpen_Click(object sender, EventArgs e) {
      if (OpenModelDialog.ShowDialog() == DialogResult.OK)
        OpenFile(OpenModelDialog.FileName);
    }

    private void ItemMenuSave_Click(object sender, EventArgs e) {
      ActiveModel?.SaveFile();
    }

    private void ItemMenuSaveAs_Click(object sender, EventArgs e) {
      ActiveModel?.SaveFileAs();
    }

    private void ItemMenuClose_Click(object sender, EventArgs e) {
      ActiveModel?.Close();
    }

    private void ItemMenuSettings_Click(object sender, EventArgs e) {
      var f = ActiveModel;
      if (f == null)
        return;
      using (var s = new FormSettings()) {
        s.SetForm(f.Model);
        if (s.ShowDialog(this) == DialogResult.OK)
          ApplySettings(f, s.Settings, s.ChartParameters);
      }
    }

    /// <summary>Gives aForm's model new settings and chart parameters, as an undoable edit.</summary>
    public static void ApplySettings(FormModel aForm, DexiSettings aSettings, DexiChartParameters aChartParameters) {
      var prev = aForm.Model.Settings;
      aForm.Model.Settings = aSettings;
      aForm.Model.ChartParameters = aChartParameters;
      aForm.ApplySettings(prev);
      aForm.Model.Modify();
      aForm.SaveState();
      aForm.ModelControl.ModelChanged();
      aForm.UpdateForm();
    }
  }
}
