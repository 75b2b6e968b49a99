/*
 * Shows a report as an HTML page in an embedded WebBrowser, with menu, toolbar and context-menu
 * commands for report parameters, zoom, printing, copying, saving and opening in the system
 * browser. Setting Report stores the report and calls RemakeReport. That evaluates the model if it
 * needs it, rebuilds the report and turns it into HTML through BrowserManager.ReportHtml. SetHtml
 * then loads the page and refreshes command state in UpdateForm. DataChanged, SettingsChanged and
 * the tab becoming visible all rebuild the page the same way. The parameter and manager forms are
 * optional, are shared with the HTML builder and are disposed together with this control.
 */
namespace DexiWin {
  using System.ComponentModel;
  using System.Windows.Forms;
  using DexiLibrary;
  using DexiUtils;
  using System.Drawing;
  using RemObjects.Elements.RTL;
  using System;

  public class CtrlFormBrowse : CtrlForm, ITabReportCtrlForm {
    private System.Windows.Forms.ToolStripMenuItem ItemMenuBrowse;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuEditAddReport;
    private System.Windows.Forms.ToolStripSeparator FirstFileSeparator;
    private System.Windows.Forms.ToolStripSeparator FirstEditSeparator;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuSave;
    private System.Windows.Forms.ToolStripButton ItemToolPrintPreview;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuPrintPreview;
    private System.Windows.Forms.ToolStripMenuItem ItemPopSettings;
    private System.Windows.Forms.ToolStripButton ItemToolSettings;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuFile;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuSettings;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuPrint;
    private System.Windows.Forms.SaveFileDialog SaveHtmlDialog;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
    private System.Windows.Forms.ToolStripMenuItem ItemPopPrint;
    private System.Windows.Forms.ToolStripMenuItem ItemPopPrintPreview;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuZoomIn;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuZoomOut;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuZoomReset;
    private System.Windows.Forms.ToolStripMenuItem ItemPopZoomIn;
    private System.Windows.Forms.ToolStripMenuItem ItemPopZoomOut;
    private System.Windows.Forms.ToolStripMenuItem ItemPopZoomReset;
    private System.Windows.Forms.ToolStripMenuItem ItemToolZoomIn;
    private System.Windows.Forms.ToolStripMenuItem ItemToolZoomOut;
    private System.Windows.Forms.ToolStripMenuItem ItemToolZoomReset;
    private System.Windows.Forms.WebBrowser Browser;
    private System.Windows.Forms.ContextMenuStrip BrowseMenu;
    private System.Windows.Forms.FontDialog FontDlg;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
    private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
    private System.Windows.Forms.PrintDialog PrintDlg;
    private System.Windows.Forms.PageSetupDialog PageSetupDlg;
    private System.Windows.Forms.ToolStripButton ItemToolBrowse;
    private System.Windows.Forms.ToolStripButton ItemToolSave;
    private System.Windows.Forms.ToolStripSeparator _separator;
    private System.Windows.Forms.ToolStripSplitButton ItemToolZoom;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuViewZoom;
    private System.Windows.Forms.ToolStripButton ItemToolCopy;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuCopy;
    private System.Windows.Forms.ToolTip ToolTips;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuEdit;
    private System.Windows.Forms.ToolStripMenuItem ItemMenuView;
    private System.Windows.Forms.MenuStrip FormMenu;
    private System.Windows.Forms.ToolStrip FormTool;

    private System.ComponentModel.IContainer components = null;
    /// <summary>
    /// When true, UpdateForm hides the first separators of the File and Edit menus.
    /// </summary>
    private bool fFormMode = false;

    private DexiReport fReport = null;
    /// <summary>
    /// Starts as the model's file name in SetReport, then takes the name picked in the save dialog
    /// so the next save proposes it.
    /// </summary>
    private string fFileName;
    /// <summary>
    /// Last HTML given to SetHtml; copy, save and open-in-browser all use this string, not the
    /// browser's current document.
    /// </summary>
    private string fHtml;
    /// <summary>
    /// Either this form or fManagerForm may be set; each one that is set is shown by the settings
    /// command and passed to ReportHtml.
    /// </summary>
    private FormReportParameters fParamForm = null;
    private FormReportManager fManagerForm = null;

    #region ITabCtrlForm interface

    /// <summary>
    /// The menu and tool strips are handed to the base class; their items carry MergeAction and
    /// MergeIndex values, so they are laid out to merge into another menu.
    /// </summary>
    public CtrlFormBrowse() {
      InitializeComponent();
      this.CtrlMenu = this.FormMenu;
      this.CtrlTool = this.FormTool;
      FontDlg.Font = SystemFonts.DefaultFont;
      Browser.Focus();
    }

    public void Init() {
      this.UpdateForm();
    }

    public void DataChanged() {
      this.RemakeReport();
    }

    /// <summary>
    /// The report is told first so that the rebuild below uses the new settings.
    /// </summary>
    public void SettingsChanged() {
      this.fReport.SettingsChanged();
      this.RemakeReport();
    }

    #endregion

    #region Properties

    public DexiReport Report {
      set { this.SetReport(value); }
      get { return this.fReport; }
    }

    /// <summary>
    /// Setting this does not refresh the menus; it takes effect at the next UpdateForm, for example
    /// from Init or SetHtml.
    /// </summary>
    public bool FormMode {
      set { fFormMode = value; }
      get { return fFormMode; }
    }

    public string Html {
      set { this.SetHtml(value); }
      get { return this.fHtml; }
    }

    public string FileName {
      set { fFileName = value; }
      get { return this.fFileName; }
    }

    public FormReportParameters ParamForm {
      set { this.fParamForm = value; }
      get { return this.fParamForm; }
    }

    public FormReportManager ManagerForm {
      set { this.fManagerForm = value; }
      get { return this.fManagerForm; }
    }

    #endregion

    /// <summary>
    /// Only single reports can be added, and SetReport hides this item for groups. A copy, not the
    /// live report, is appended to the model's first report, and nothing happens when the model has
    /// no reports.
    /// </summary>
    private void ItemMenuEditAddReport_Click(object sender, System.EventArgs e) {
      if ((fReport is DexiReportGroup))
        return;
      if (Report.Model.RptCount <= 0)
        return;
      Report.Model.Reports[0].AddReport((DexiReport)fReport.Copy());
      AppUtils.ModelForm(Report.Model)?.SaveState();
    }

    /// <summary>
    /// Accepting the parameter form copies parameters, format and title back into the report.
    /// Accepting the manager form copies the format, and copies the title only for a non-primary
    /// group, renaming that group's tab page as well. Each accepted dialog rebuilds the page and
    /// saves the model form's state, and if both forms are set they are shown one after the other.
    /// </summary>
    private void ItemToolSettings_Click(object sender, System.EventArgs e) {
      if (fParamForm != null) {
        fParamForm.SetForm(Report);
        if (fParamForm.ShowDialog() == DialogResult.OK) {
          Report.Parameters = fParamForm.Parameters;
          Report.Format = fParamForm.Format;
          Report.Title = fParamForm.ReportTitle;
          RemakeReport();
          AppUtils.ModelForm(Report.Model)?.SaveState();
        }
      }
      if (fManagerForm != null) {
        fManagerForm.SetForm(Report as DexiReportGroup);
        if (fManagerForm.ShowDialog() == DialogResult.OK) {
          Report.Format = fManagerForm.Format;
          if (!Report.Model.ReportIsPrimary(Report) && (Report is DexiReportGroup)) {
            Report.Title = fManagerForm.ReportTitle;
            TabPage lPage = AppUtils.ReportTabPage(Report.Model, Report as DexiReportGroup);
            if (lPage != null)
              lPage.Text = Report.Title;
          }
          RemakeReport();
          AppUtils.ModelForm(Report.Model)?.SaveState();
        }
      }
    }

    private void ItemPopPrint_Click(object sender, System.EventArgs e) {
      Browser.ShowPrintDialog();
    }

    private void ItemToolBrowse_Click(object sender, System.EventArgs e) {
      BrowserManager.OpenInBrowser(Html);
    }

    /// <summary>
    /// Zoom is left to the browser's own Ctrl+0, Ctrl+- and Ctrl++ shortcuts, sent as keystrokes to
    /// the active application; nothing is sent while the browser is still loading.
    /// </summary>
    private void ItemToolZoomReset_Click(object sender, System.EventArgs e) {
      if (!Browser.IsBusy)
        SendKeys.Send("^{0}");
    }

    private void ItemToolZoomOut_Click(object sender, System.EventArgs e) {
      if (!Browser.IsBusy)
        SendKeys.Send("^{-}");
    }

    private void ItemToolZoomIn_Click(object sender, System.EventArgs e) {
      if (!Browser.IsBusy)
        SendKeys.Send("^{+}");
    }

    /// <summary>
    /// Cancelling the dialog leaves fFileName unchanged; the file receives the cached HTML string.
    /// </summary>
    private void ItemToolSave_Click(object sender, System.EventArgs e) {
      this.SaveHtmlDialog.FileName = fFileName;
      if (this.SaveHtmlDialog.ShowDialog() == DialogResult.OK) {
        fFileName = this.SaveHtmlDialog.FileName;
        File.WriteText(fFileName, Html, null, false);
      }
    }

    private void ItemToolPrintPreview_Click(object sender, System.EventArgs e) {
      Browser.ShowPrintPreviewDialog();
    }

    /// <summary>
    /// The report may have changed while the tab was hidden (a chart added, elements edited
    /// elsewhere), so it is made again when shown.
    /// </summary>
    private void CtrlFormBrowse_VisibleChanged(object sender, System.EventArgs e) {
      Update();
      if (Visible && fReport != null)
        RemakeReport();
    }

    private void ItemToolCopy_Click(object sender, System.EventArgs e) {
      Clipboard.SetText(Html);
    }

    /// <summary>
    /// The parameter and manager forms are owned here, so they are disposed unless already
    /// disposed, and then cleared.
    /// </summary>
    protected override void Dispose(bool disposing) {
      if (disposing) {
        if (components != null) {
          components.Dispose();
        }
        if (fParamForm != null) {
          if (!fParamForm.IsDisposed)
            fParamForm.Dispose();
          fParamForm = null;
        }
        if (fManagerForm != null) {
          if (!fManagerForm.IsDisposed)
            fManagerForm.Dispose();
          fManagerForm = null;
        }
      }
      base.Dispose(disposing);
    }

    #region Windows Form Designer generated code
    /// <summary>
    ///Required method for Designer support - do not modify 
    ///the contents of this method with the code editor.
    ///</summary>
    private void InitializeComponent() {
      this.components = new System.ComponentModel.Container();
      System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlFormBrowse));
      this.FormMenu = new System.Windows.Forms.MenuStrip();
      this.ItemMenuFile = new System.Windows.Forms.ToolStripMenuItem();
      this.FirstFileSeparator = new System.Windows.Forms.ToolStripSeparator();
      this.ItemMenuSave = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemMenuPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemMenuPrint = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemMenuEdit = new System.Windows.Forms.ToolStripMenuItem();
      this.FirstEditSeparator = new System.Windows.Forms.ToolStripSeparator();
      this.ItemMenuSettings = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemMenuEditAddReport = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
      this.ItemMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemMenuView = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemMenuViewZoom = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemMenuZoomIn = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemMenuZoomOut = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemMenuZoomReset = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
      this.ItemMenuBrowse = new System.Windows.Forms.ToolStripMenuItem();
      this.FormTool = new System.Windows.Forms.ToolStrip();
      this.ItemToolSettings = new System.Windows.Forms.ToolStripButton();
      this.ItemToolPrintPreview = new System.Windows.Forms.ToolStripButton();
      this.ItemToolZoom = new System.Windows.Forms.ToolStripSplitButton();
      this.ItemToolZoomIn = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemToolZoomOut = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemToolZoomReset = new System.Windows.Forms.ToolStripMenuItem();
      this._separator = new System.Windows.Forms.ToolStripSeparator();
      this.ItemToolCopy = new System.Windows.Forms.ToolStripButton();
      this.ItemToolSave = new System.Windows.Forms.ToolStripButton();
      this.ItemToolBrowse = new System.Windows.Forms.ToolStripButton();
      this.ToolTips = new System.Windows.Forms.ToolTip(this.components);
      this.PageSetupDlg = new System.Windows.Forms.PageSetupDialog();
      this.BrowseMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
      this.ItemPopZoomIn = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemPopZoomOut = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemPopZoomReset = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
      this.ItemPopSettings = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemPopPrintPreview = new System.Windows.Forms.ToolStripMenuItem();
      this.ItemPopPrint = new System.Windows.Forms.ToolStripMenuItem();
      this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
      this.SaveHtmlDialog = new System.Windows.Forms.SaveFileDialog();
      this.PrintDlg = new System.Windows.Forms.PrintDialog();
      this.FontDlg = new System.Windows.Forms.FontDialog();
      this.Browser = new WebBrowser();
      this.FormMenu.SuspendLayout();
      this.FormTool.SuspendLayout();
      this.BrowseMenu.SuspendLayout();
      this.SuspendLayout();
      // 
      // FormMenu
      // 
      this.FormMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemMenuFile,
            this.ItemMenuEdit,
            this.ItemMenuView});
      this.FormMenu.Location = new System.Drawing.Point(0, 0);
      this.FormMenu.Name = "FormMenu";
      this.FormMenu.Size = new System.Drawing.Size(1502, 24);
      this.FormMenu.TabIndex = 0;
      this.FormMenu.Text = "menuStrip1";
      // 
      // ItemMenuFile
      // 
      this.ItemMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FirstFileSeparator,
            this.ItemMenuSave,
            this.ItemMenuPrintPreview,
            this.ItemMenuPrint});
      this.ItemMenuFile.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
      this.ItemMenuFile.Name = "ItemMenuFile";
      this.ItemMenuFile.Size = new System.Drawing.Size(37, 20);
      this.ItemMenuFile.Text = "&File";
      // 
      // FirstFileSeparator
      // 
      this.FirstFileSeparator.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.FirstFileSeparator.MergeIndex = 7;
      this.FirstFileSeparator.Name = "FirstFileSeparator";
      this.FirstFileSeparator.Size = new System.Drawing.Size(149, 6);
      // 
      // ItemMenuSave
      // 
      this.ItemMenuSave.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.ItemMenuSave.MergeIndex = 8;
      this.ItemMenuSave.Name = "ItemMenuSave";
      this.ItemMenuSave.Size = new System.Drawing.Size(152, 22);
      this.ItemMenuSave.Text = "Save &report...";
      this.ItemMenuSave.Click += new System.EventHandler(this.ItemToolSave_Click);
      // 
      // ItemMenuPrintPreview
      // 
      this.ItemMenuPrintPreview.Image = global::DEXiWin.Properties.Resources.PrevPrint;
      this.ItemMenuPrintPreview.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.ItemMenuPrintPreview.MergeIndex = 9;
      this.ItemMenuPrintPreview.Name = "ItemMenuPrintPreview";
      this.ItemMenuPrintPreview.Size = new System.Drawing.Size(152, 22);
      this.ItemMenuPrintPreview.Text = "&Print preview...";
      this.ItemMenuPrintPreview.Click += new System.EventHandler(this.ItemToolPrintPreview_Click);
      // 
      // ItemMenuPrint
      // 
      this.ItemMenuPrint.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.ItemMenuPrint.MergeIndex = 10;
      this.ItemMenuPrint.Name = "ItemMenuPrint";
      this.ItemMenuPrint.Size = new System.Drawing.Size(152, 22);
      this.ItemMenuPrint.Text = "Print...";
      this.ItemMenuPrint.ToolTipText = "Print HTML document";
      this.ItemMenuPrint.Click += new System.EventHandler(this.ItemPopPrint_Click);
      // 
      // ItemMenuEdit
      // 
      this.ItemMenuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.FirstEditSeparator,
            this.ItemMenuSettings,
            this.ItemMenuEditAddReport,
            this.toolStripSeparator5,
            this.ItemMenuCopy});
      this.ItemMenuEdit.MergeAction = System.Windows.Forms.MergeAction.MatchOnly;
      this.ItemMenuEdit.Name = "ItemMenuEdit";
      this.ItemMenuEdit.Size = new System.Drawing.Size(39, 20);
      this.ItemMenuEdit.Text = "&Edit";
      // 
      // FirstEditSeparator
      // 
      this.FirstEditSeparator.Name = "FirstEditSeparator";
      this.FirstEditSeparator.Size = new System.Drawing.Size(177, 6);
      // 
      // ItemMenuSettings
      // 
      this.ItemMenuSettings.Image = global::DEXiWin.Properties.Resources.ImgSettings;
      this.ItemMenuSettings.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.ItemMenuSettings.MergeIndex = 7;
      this.ItemMenuSettings.Name = "ItemMenuSettings";
      this.ItemMenuSettings.Size = new System.Drawing.Size(180, 22);
      this.ItemMenuSettings.Text = "&Report parameters...";
      this.ItemMenuSettings.Click += new System.EventHandler(this.ItemToolSettings_Click);
      // 
      // ItemMenuEditAddReport
      // 
      this.ItemMenuEditAddReport.Name = "ItemMenuEditAddReport";
      this.ItemMenuEditAddReport.Size = new System.Drawing.Size(180, 22);
      this.ItemMenuEditAddReport.Text = "&Add to Report";
      this.ItemMenuEditAddReport.ToolTipText = "Add this report as a section to the main Report tab";
      this.ItemMenuEditAddReport.Click += new System.EventHandler(this.ItemMenuEditAddReport_Click);
      // 
      // toolStripSeparator5
      // 
      this.toolStripSeparator5.Name = "toolStripSeparator5";
      this.toolStripSeparator5.Size = new System.Drawing.Size(177, 6);
      // 
      // ItemMenuCopy
      // 
      this.ItemMenuCopy.Image = ((System.Drawing.Image)(resources.GetObject("ItemMenuCopy.Image")));
      this.ItemMenuCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ItemMenuCopy.Name = "ItemMenuCopy";
      this.ItemMenuCopy.ShortcutKeys = System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C;
      this.ItemMenuCopy.Size = new System.Drawing.Size(180, 22);
      this.ItemMenuCopy.Text = "&Copy";
      this.ItemMenuCopy.ToolTipText = "Copy HTML page";
      this.ItemMenuCopy.Click += new System.EventHandler(this.ItemToolCopy_Click);
      // 
      // ItemMenuView
      // 
      this.ItemMenuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemMenuViewZoom,
            this.ItemMenuBrowse});
      this.ItemMenuView.MergeAction = System.Windows.Forms.MergeAction.Insert;
      this.ItemMenuView.MergeIndex = 2;
      this.ItemMenuView.Name = "ItemMenuView";
      this.ItemMenuView.Size = new System.Drawing.Size(44, 20);
      this.ItemMenuView.Text = "&View";
      // 
      // ItemMenuViewZoom
      // 
      this.ItemMenuViewZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemMenuZoomIn,
            this.ItemMenuZoomOut,
            this.ItemMenuZoomReset,
            this.toolStripSeparator1});
      this.ItemMenuViewZoom.Image = global::DEXiWin.Properties.Resources.PrevZoom;
      this.ItemMenuViewZoom.Name = "ItemMenuViewZoom";
      this.ItemMenuViewZoom.Size = new System.Drawing.Size(210, 22);
      this.ItemMenuViewZoom.Text = "&Zoom";
      // 
      // ItemMenuZoomIn
      // 
      this.ItemMenuZoomIn.Name = "ItemMenuZoomIn";
      this.ItemMenuZoomIn.Size = new System.Drawing.Size(127, 22);
      this.ItemMenuZoomIn.Text = "Zoom in";
      this.ItemMenuZoomIn.ToolTipText = "Zoom in";
      this.ItemMenuZoomIn.Click += new System.EventHandler(this.ItemToolZoomIn_Click);
      // 
      // ItemMenuZoomOut
      // 
      this.ItemMenuZoomOut.Name = "ItemMenuZoomOut";
      this.ItemMenuZoomOut.Size = new System.Drawing.Size(127, 22);
      this.ItemMenuZoomOut.Text = "Zoom out";
      this.ItemMenuZoomOut.ToolTipText = "Zoom out";
      this.ItemMenuZoomOut.Click += new System.EventHandler(this.ItemToolZoomOut_Click);
      // 
      // ItemMenuZoomReset
      // 
      this.ItemMenuZoomReset.Name = "ItemMenuZoomReset";
      this.ItemMenuZoomReset.Size = new System.Drawing.Size(127, 22);
      this.ItemMenuZoomReset.Text = "Reset";
      this.ItemMenuZoomReset.ToolTipText = "Reset zoom";
      this.ItemMenuZoomReset.Click += new System.EventHandler(this.ItemToolZoomReset_Click);
      // 
      // toolStripSeparator1
      // 
      this.toolStripSeparator1.Name = "toolStripSeparator1";
      this.toolStripSeparator1.Size = new System.Drawing.Size(124, 6);
      // 
      // ItemMenuBrowse
      // 
      this.ItemMenuBrowse.Image = global::DEXiWin.Properties.Resources.PrevBrowse;
      this.ItemMenuBrowse.Name = "ItemMenuBrowse";
      this.ItemMenuBrowse.Size = new System.Drawing.Size(210, 22);
      this.ItemMenuBrowse.Text = "Open in system &browser...";
      this.ItemMenuBrowse.Click += new System.EventHandler(this.ItemToolBrowse_Click);
      this.FormTool.ImeMode = System.Windows.Forms.ImeMode.Off;
      this.FormTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemToolSettings,
            this.ItemToolPrintPreview,
            this.ItemToolZoom,
            this._separator,
            this.ItemToolCopy,
            this.ItemToolSave,
            this.ItemToolBrowse});
      this.FormTool.Location = new System.Drawing.Point(0, 24);
      this.FormTool.Name = "FormTool";
      this.FormTool.Size = new System.Drawing.Size(1502, 25);
      this.FormTool.TabIndex = 1;
      this.FormTool.Text = "toolStrip1";
      // 
      // ItemToolSettings
      // 
      this.ItemToolSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ItemToolSettings.Image = global::DEXiWin.Properties.Resources.ImgSettings;
      this.ItemToolSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ItemToolSettings.Name = "ItemToolSettings";
      this.ItemToolSettings.Size = new System.Drawing.Size(23, 22);
      this.ItemToolSettings.Text = "Report parameters";
      this.ItemToolSettings.Click += new System.EventHandler(this.ItemToolSettings_Click);
      // 
      // ItemToolPrintPreview
      // 
      this.ItemToolPrintPreview.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ItemToolPrintPreview.Image = global::DEXiWin.Properties.Resources.PrevPrint;
      this.ItemToolPrintPreview.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ItemToolPrintPreview.Name = "ItemToolPrintPreview";
      this.ItemToolPrintPreview.Size = new System.Drawing.Size(23, 22);
      this.ItemToolPrintPreview.Text = "Print preview";
      this.ItemToolPrintPreview.Click += new System.EventHandler(this.ItemToolPrintPreview_Click);
      // 
      // ItemToolZoom
      // 
      this.ItemToolZoom.AutoToolTip = false;
      this.ItemToolZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemToolZoomIn,
            this.ItemToolZoomOut,
            this.ItemToolZoomReset});
      this.ItemToolZoom.Image = global::DEXiWin.Properties.Resources.PrevZoom;
      this.ItemToolZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ItemToolZoom.Name = "ItemToolZoom";
      this.ItemToolZoom.Size = new System.Drawing.Size(71, 22);
      this.ItemToolZoom.Text = "&Zoom";
      this.ItemToolZoom.ToolTipText = "Zoom";
      // 
      // ItemToolZoomIn
      // 
      this.ItemToolZoomIn.Name = "ItemToolZoomIn";
      this.ItemToolZoomIn.Size = new System.Drawing.Size(127, 22);
      this.ItemToolZoomIn.Text = "Zoom in";
      this.ItemToolZoomIn.ToolTipText = "Zoom in";
      this.ItemToolZoomIn.Click += new System.EventHandler(this.ItemToolZoomIn_Click);
      // 
      // ItemToolZoomOut
      // 
      this.ItemToolZoomOut.Name = "ItemToolZoomOut";
      this.ItemToolZoomOut.Size = new System.Drawing.Size(127, 22);
      this.ItemToolZoomOut.Text = "Zoom out";
      this.ItemToolZoomOut.ToolTipText = "Zoom out";
      this.ItemToolZoomOut.Click += new System.EventHandler(this.ItemToolZoomOut_Click);
      // 
      // ItemToolZoomReset
      // 
      this.ItemToolZoomReset.Name = "ItemToolZoomReset";
      this.ItemToolZoomReset.Size = new System.Drawing.Size(127, 22);
      this.ItemToolZoomReset.Text = "Reset";
      this.ItemToolZoomReset.ToolTipText = "Reset zoom";
      this.ItemToolZoomReset.Click += new System.EventHandler(this.ItemToolZoomReset_Click);
      // 
      // _separator
      // 
      this._separator.Name = "_separator";
      this._separator.Size = new System.Drawing.Size(6, 25);
      this._separator.Visible = false;
      // 
      // ItemToolCopy
      // 
      this.ItemToolCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ItemToolCopy.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolCopy.Image")));
      this.ItemToolCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ItemToolCopy.Name = "ItemToolCopy";
      this.ItemToolCopy.Size = new System.Drawing.Size(23, 22);
      this.ItemToolCopy.Text = "&Copy";
      this.ItemToolCopy.ToolTipText = "Copy HTML document to clipboard";
      this.ItemToolCopy.Click += new System.EventHandler(this.ItemToolCopy_Click);
      // 
      // ItemToolSave
      // 
      this.ItemToolSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ItemToolSave.Image = global::DEXiWin.Properties.Resources.PrevSave;
      this.ItemToolSave.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ItemToolSave.Name = "ItemToolSave";
      this.ItemToolSave.Size = new System.Drawing.Size(23, 22);
      this.ItemToolSave.Text = "Save";
      this.ItemToolSave.ToolTipText = "Save report";
      this.ItemToolSave.Click += new System.EventHandler(this.ItemToolSave_Click);
      // 
      // ItemToolBrowse
      // 
      this.ItemToolBrowse.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
      this.ItemToolBrowse.Image = global::DEXiWin.Properties.Resources.PrevBrowse;
      this.ItemToolBrowse.ImageTransparentColor = System.Drawing.Color.Magenta;
      this.ItemToolBrowse.Name = "ItemToolBrowse";
      this.ItemToolBrowse.Size = new System.Drawing.Size(23, 22);
      this.ItemToolBrowse.Text = "Browse";
      this.ItemToolBrowse.ToolTipText = "Open report in system browser";
      this.ItemToolBrowse.Click += new System.EventHandler(this.ItemToolBrowse_Click);
      //
      // PageSetupDlg
      //
      this.PageSetupDlg.EnableMetric = true;
      // 
      // ReportMenu
      // 
      this.BrowseMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ItemPopZoomIn,
            this.ItemPopZoomOut,
            this.ItemPopZoomReset,
            this.toolStripSeparator3,
            this.ItemPopSettings,
            this.ItemPopPrintPreview,
            this.ItemPopPrint});
      this.BrowseMenu.Name = "ReportMenu";
      this.BrowseMenu.Size = new System.Drawing.Size(181, 142);
      // 
      // ItemPopZoomIn
      // 
      this.ItemPopZoomIn.Name = "ItemPopZoomIn";
      this.ItemPopZoomIn.Size = new System.Drawing.Size(180, 22);
      this.ItemPopZoomIn.Text = "Zoom in";
      this.ItemPopZoomIn.ToolTipText = "Zoom in";
      this.ItemPopZoomIn.Click += new System.EventHandler(this.ItemToolZoomIn_Click);
      // 
      // ItemPopZoomOut
      // 
      this.ItemPopZoomOut.Name = "ItemPopZoomOut";
      this.ItemPopZoomOut.Size = new System.Drawing.Size(180, 22);
      this.ItemPopZoomOut.Text = "Zoom out";
      this.ItemPopZoomOut.ToolTipText = "Zoom out";
      this.ItemPopZoomOut.Click += new System.EventHandler(this.ItemToolZoomOut_Click);
      // 
      // ItemPopZoomReset
      // 
      this.ItemPopZoomReset.Name = "ItemPopZoomReset";
      this.ItemPopZoomReset.Size = new System.Drawing.Size(180, 22);
      this.ItemPopZoomReset.Text = "Reset";
      this.ItemPopZoomReset.ToolTipText = "Reset zoom";
      this.ItemPopZoomReset.Click += new System.EventHandler(this.ItemToolZoomReset_Click);
      // 
      // toolStripSeparator3
      // 
      this.toolStripSeparator3.Name = "toolStripSeparator3";
      this.toolStripSeparator3.Size = new System.Drawing.Size(177, 6);
      // 
      // ItemPopSettings
      // 
      this.ItemPopSettings.Image = global::DEXiWin.Properties.Resources.ImgSettings;
      this.ItemPopSettings.Name = "ItemPopSettings";
      this.ItemPopSettings.Size = new System.Drawing.Size(180, 22);
      this.ItemPopSettings.Text = "Report parameters...";
      this.ItemPopSettings.Click += new System.EventHandler(this.ItemToolSettings_Click);
      // 
      // ItemPopPrintPreview
      // 
      this.ItemPopPrintPreview.Image = global::DEXiWin.Properties.Resources.PrevPrint;
      this.ItemPopPrintPreview.Name = "ItemPopPrintPreview";
      this.ItemPopPrintPreview.Size = new System.Drawing.Size(180, 22);
      this.ItemPopPrintPreview.Text = "Print preview...";
      this.ItemPopPrintPreview.ToolTipText = "Preview print document";
      this.ItemPopPrintPreview.Click += new System.EventHandler(this.ItemToolPrintPreview_Click);
      // 
      // ItemPopPrint
      // 
      this.ItemPopPrint.Name = "ItemPopPrint";
      this.ItemPopPrint.Size = new System.Drawing.Size(180, 22);
      this.ItemPopPrint.Text = "Print...";
      this.ItemPopPrint.ToolTipText = "Print HTML document";
      this.ItemPopPrint.Click += new System.EventHandler(this.ItemPopPrint_Click);
      // 
      // toolStripSeparator2
      // 
      this.toolStripSeparator2.Name = "toolStripSeparator2";
      this.toolStripSeparator2.Size = new System.Drawing.Size(159, 6);
      // 
      // SaveHtmlDialog
      // 
      this.SaveHtmlDialog.Filter = "HTML File|*.html";
      // 
      // PrintDlg
      // 
      this.PrintDlg.AllowCurrentPage = true;
      this.PrintDlg.AllowSelection = true;
      this.PrintDlg.AllowSomePages = true;
      this.PrintDlg.UseEXDialog = true;
      // 
      // Browser
      // 
      this.Browser.AllowNavigation = false;
      this.Browser.AllowWebBrowserDrop = false;
      this.Browser.ContextMenuStrip = this.BrowseMenu;
      this.Browser.Dock = DockStyle.Fill;
      this.Browser.IsWebBrowserContextMenuEnabled = false;
      this.Browser.Location = new System.Drawing.Point(0, 49);
      this.Browser.MinimumSize = new System.Drawing.Size(20, 20);
      this.Browser.Name = "Browser";
      this.Browser.ScriptErrorsSuppressed = true;
      this.Browser.Size = new System.Drawing.Size(1502, 717);
      this.Browser.TabIndex = 2;
      // 
      // CtrlFormBrowse
      // 
      this.Controls.Add(this.Browser);
      this.Controls.Add(this.FormTool);
      this.Controls.Add(this.FormMenu);
      this.Name = "CtrlFormBrowse";
      this.Size = new System.Drawing.Size(1502, 766);
      this.VisibleChanged += new System.EventHandler(this.CtrlFormBrowse_VisibleChanged);
      this.FormMenu.ResumeLayout(false);
      this.FormMenu.PerformLayout();
      this.FormTool.ResumeLayout(false);
      this.FormTool.PerformLayout();
      this.BrowseMenu.ResumeLayout(false);
      this.ResumeLayout(false);
      this.PerformLayout();

    }
    #endregion

    #region Methods

    /// <summary>
    /// A null report is ignored and the previous one stays shown. fReport must be assigned before
    /// RemakeReport, which reads it through Report.
    /// </summary>
    protected void SetReport(DexiReport aReport) {
      if (aReport == null)
        return;
      Text = aReport.Title;
      fFileName = aReport.Model.FileName;
      fReport = aReport;
      ItemMenuEditAddReport.Visible = (aReport as DexiReportGroup) == null;
      this.RemakeReport();
    }

    /// <summary>
    /// The first page is loaded through DocumentText because no document exists yet. After that the
    /// page is rewritten in place: a new document replaces the history entry, the HTML is written
    /// into it and the view is refreshed.
    /// </summary>
    protected void SetHtml(string aHtml) {
      fHtml = aHtml;
      if (Browser.Document == null)
        Browser.DocumentText = aHtml;
      else {
        Browser.Document.OpenNew(replaceInHistory: true);
        Browser.Document.Write(aHtml);
        Browser.Refresh();
      }
      this.UpdateForm();
    }

    protected void MakeHtml() {
      // Null forms are passed on as they are; ReportHtml receives both.
      this.SetHtml(BrowserManager.ReportHtml(Report, fParamForm, fManagerForm));
    }

    /// <summary>
    /// Needs a report to be set. Evaluation runs only when the model reports that it needs it, and
    /// the report is rebuilt before its HTML is made.
    /// </summary>
    protected void RemakeReport() {
      Text = this.Report.Title;
      if (this.Report.Model.NeedsEvaluation) this.Report.Model.Evaluate(EvaluationType.Custom);
      this.Report.MakeReport(true);
      this.MakeHtml();
    }

    protected void UpdateForm() {
      FirstEditSeparator.Visible = !FormMode;
      FirstFileSeparator.Visible = !FormMode;
      // Settings commands in all three places are enabled when at least one of the two dialog
      // forms is set.
      AppUtils.Enable((this.fParamForm != null) || (this.fManagerForm != null), this.ItemToolSettings, this.ItemMenuSettings, this.ItemPopSettings);
      AppUtils.UpdateModelForm(this);

      // The main application form is refreshed as well, when it exists.
      MainForm f = AppData.AppForm;
      if (f != null)
        f.UpdateForm();
    }

    #endregion

  }
}
