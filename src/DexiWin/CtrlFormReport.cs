using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Imaging;
using RemObjects.Elements.RTL;
using DexiUtils;
using DexiLibrary;
using System.Drawing.Printing;

namespace DexiWin {
	public partial class CtrlFormReport : CtrlForm, ITabReportCtrlForm {

		private System.Windows.Forms.ToolStripMenuItem ItemMenuViewAddReport;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
		private ToolStripMenuItem ItemPopCropImage;
		private ToolStripMenuItem ItemPopCropMetafile;
		private ToolStripMenuItem ItemPopCropBitmap;
		private ToolStripMenuItem ItemMenuCopyImage;
		private ToolStripMenuItem ItemMenuCropMetafile;
		private ToolStripMenuItem ItemMenuCropBitmap;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuBrowse;
		private ToolStripMenuItem ItemMenuEditAddReport;
		private ToolStripSeparator FirstFileSeparator;
		private ToolStripSeparator FirstEditSeparator;
		private ToolStripSeparator toolStripSeparator7;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuSave;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuSettings;
		private System.Windows.Forms.ToolStripMenuItem ItemPopSettings;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuPrint;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuPageSetup;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuFile;
		private System.Windows.Forms.ToolStripButton ItemToolSettings;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
		private System.Windows.Forms.FontDialog FontDlg;
		private System.Windows.Forms.ToolStripMenuItem ItemPopActualSize;
		private System.Windows.Forms.ToolStripMenuItem ItemPopFullPage;
		private System.Windows.Forms.ToolStripMenuItem ItemPopPageWidth;
		private System.Windows.Forms.ToolStripMenuItem ItemPopTwoPages;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
		private System.Windows.Forms.ToolStripMenuItem ItemPopCopyBitmap;
		private System.Windows.Forms.ContextMenuStrip ReportMenu;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoom10;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoomActualSize;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoomFullPage;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoomPageWidth;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoomTwoPages;
		private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoom500;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoom200;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoom150;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoom100;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoom75;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoom50;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuZoom25;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuCopyBitmap;
		private System.Windows.Forms.PrintDialog PrintDlg;
		private System.Windows.Forms.SaveFileDialog SaveReportDialog;
		private System.Windows.Forms.Panel PanelMessage;
		private System.Windows.Forms.Label LblMessage;
		private CtrlPreview Viewer;
		private System.Windows.Forms.PageSetupDialog PageSetupDlg;
		private System.Windows.Forms.ToolStripButton ItemToolBrowse;
		private System.Windows.Forms.ToolStripButton ItemToolFirst;
		private System.Windows.Forms.ToolStripButton ItemToolPrev;
		private System.Windows.Forms.ToolStripTextBox ItemToolStartPageEdit;
		private System.Windows.Forms.ToolStripLabel ItemToolPageCountLabel;
		private System.Windows.Forms.ToolStripButton ItemToolNext;
		private System.Windows.Forms.ToolStripButton ItemToolLast;
		private System.Windows.Forms.ToolStripButton ItemToolSave;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoom500;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoom200;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoom150;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoom100;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoom75;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoom50;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoom25;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoom10;
		private System.Windows.Forms.ToolStripSeparator _separator;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoomActualSize;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoomFullPage;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoomPageWidth;
		private System.Windows.Forms.ToolStripMenuItem ItemToolZoomTwoPages;
		private System.Windows.Forms.ToolStripButton ItemToolPageSetup;
		private System.Windows.Forms.ToolStripSplitButton ItemToolZoom;
		private System.Windows.Forms.ToolStripButton ItemToolPrint;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuViewZoom;
		private System.Windows.Forms.ToolStripButton ItemToolCopy;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuCopy;
		private System.Windows.Forms.ToolTip ToolTips;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuEdit;
		private System.Windows.Forms.ToolStripMenuItem ItemMenuView;
		private System.Windows.Forms.ToolStripMenuItem ItemPopCopy;
		private System.Windows.Forms.MenuStrip FormMenu;
		private System.Windows.Forms.ToolStrip FormTool;

		/// <summary>
		/// Owns ToolTips and ReportMenu, which are created with it, and is disposed in Dispose.
		/// </summary>
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Builds the File, Edit and View menus, the toolbar and the preview's context menu. Items
		/// with MergeAction Insert and a MergeIndex are placed into the host's matching File and
		/// Edit menus when the menus are merged. Menu, toolbar and popup items for the same command
		/// share one handler, and both zoom drop-downs route to ItemToolZoom_DropDownItemClicked.
		/// </summary>
		private void InitializeComponent() {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CtrlFormReport));
			this.FormMenu = new System.Windows.Forms.MenuStrip();
			this.ItemMenuFile = new System.Windows.Forms.ToolStripMenuItem();
			this.FirstFileSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.ItemMenuSave = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuPrint = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuPageSetup = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuEdit = new System.Windows.Forms.ToolStripMenuItem();
			this.FirstEditSeparator = new System.Windows.Forms.ToolStripSeparator();
			this.ItemMenuSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuEditAddReport = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
			this.ItemMenuCopyImage = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuCopyBitmap = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuCropMetafile = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuCropBitmap = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuView = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuViewZoom = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuZoomActualSize = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuZoomFullPage = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuZoomPageWidth = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuZoomTwoPages = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.ItemMenuZoom500 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuZoom200 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuZoom150 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuZoom100 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuZoom75 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuZoom50 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuZoom25 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuZoom10 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemMenuBrowse = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
			this.ItemMenuViewAddReport = new System.Windows.Forms.ToolStripMenuItem();
			this.FormTool = new System.Windows.Forms.ToolStrip();
			this.ItemToolSettings = new System.Windows.Forms.ToolStripButton();
			this.ItemToolPrint = new System.Windows.Forms.ToolStripButton();
			this.ItemToolPageSetup = new System.Windows.Forms.ToolStripButton();
			this.ItemToolZoom = new System.Windows.Forms.ToolStripSplitButton();
			this.ItemToolZoomActualSize = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemToolZoomFullPage = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemToolZoomPageWidth = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemToolZoomTwoPages = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.ItemToolZoom500 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemToolZoom200 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemToolZoom150 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemToolZoom100 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemToolZoom75 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemToolZoom50 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemToolZoom25 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemToolZoom10 = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemToolFirst = new System.Windows.Forms.ToolStripButton();
			this.ItemToolPrev = new System.Windows.Forms.ToolStripButton();
			this.ItemToolStartPageEdit = new System.Windows.Forms.ToolStripTextBox();
			this.ItemToolPageCountLabel = new System.Windows.Forms.ToolStripLabel();
			this.ItemToolNext = new System.Windows.Forms.ToolStripButton();
			this.ItemToolLast = new System.Windows.Forms.ToolStripButton();
			this._separator = new System.Windows.Forms.ToolStripSeparator();
			this.ItemToolCopy = new System.Windows.Forms.ToolStripButton();
			this.ItemToolSave = new System.Windows.Forms.ToolStripButton();
			this.ItemToolBrowse = new System.Windows.Forms.ToolStripButton();
			this.ToolTips = new System.Windows.Forms.ToolTip(this.components);
			this.PageSetupDlg = new System.Windows.Forms.PageSetupDialog();
			this.Viewer = new CtrlPreview();
			this.ReportMenu = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.ItemPopActualSize = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemPopFullPage = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemPopPageWidth = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemPopTwoPages = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.ItemPopCropImage = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemPopCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemPopCopyBitmap = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemPopCropMetafile = new System.Windows.Forms.ToolStripMenuItem();
			this.ItemPopCropBitmap = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.ItemPopSettings = new System.Windows.Forms.ToolStripMenuItem();
			this.PanelMessage = new System.Windows.Forms.Panel();
			this.LblMessage = new System.Windows.Forms.Label();
			this.SaveReportDialog = new System.Windows.Forms.SaveFileDialog();
			this.PrintDlg = new System.Windows.Forms.PrintDialog();
			this.FontDlg = new System.Windows.Forms.FontDialog();
			this.FormMenu.SuspendLayout();
			this.FormTool.SuspendLayout();
			this.ReportMenu.SuspendLayout();
			this.PanelMessage.SuspendLayout();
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
			this.FormMenu.Size = new System.Drawing.Size(1307, 24);
			this.FormMenu.TabIndex = 0;
			this.FormMenu.Text = "menuStrip1";
			// 
			// ItemMenuFile
			// 
			this.ItemMenuFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.FirstFileSeparator,
			this.ItemMenuSave,
			this.ItemMenuPrint,
			this.ItemMenuPageSetup});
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
			this.FirstFileSeparator.Size = new System.Drawing.Size(139, 6);
			// 
			// ItemMenuSave
			// 
			this.ItemMenuSave.Image = global::DEXiWin.Properties.Resources.PrevSave;
			this.ItemMenuSave.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.ItemMenuSave.MergeIndex = 8;
			this.ItemMenuSave.Name = "ItemMenuSave";
			this.ItemMenuSave.Size = new System.Drawing.Size(142, 22);
			this.ItemMenuSave.Text = "Save &report...";
			this.ItemMenuSave.Click += new System.EventHandler(this.ItemToolSave_Click);
			// 
			// ItemMenuPrint
			// 
			this.ItemMenuPrint.Image = ((System.Drawing.Image)(resources.GetObject("ItemMenuPrint.Image")));
			this.ItemMenuPrint.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.ItemMenuPrint.MergeIndex = 9;
			this.ItemMenuPrint.Name = "ItemMenuPrint";
			this.ItemMenuPrint.Size = new System.Drawing.Size(142, 22);
			this.ItemMenuPrint.Text = "&Print...";
			this.ItemMenuPrint.Click += new System.EventHandler(this.ItemToolPrint_Click);
			// 
			// ItemMenuPageSetup
			// 
			this.ItemMenuPageSetup.Image = ((System.Drawing.Image)(resources.GetObject("ItemMenuPageSetup.Image")));
			this.ItemMenuPageSetup.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.ItemMenuPageSetup.MergeIndex = 10;
			this.ItemMenuPageSetup.Name = "ItemMenuPageSetup";
			this.ItemMenuPageSetup.Size = new System.Drawing.Size(142, 22);
			this.ItemMenuPageSetup.Text = "Page &setup...";
			this.ItemMenuPageSetup.Click += new System.EventHandler(this.ItemToolPageSetup_Click);
			// 
			// ItemMenuEdit
			// 
			this.ItemMenuEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.FirstEditSeparator,
			this.ItemMenuSettings,
			this.ItemMenuEditAddReport,
			this.toolStripSeparator7,
			this.ItemMenuCopyImage});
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
			this.ItemMenuSettings.Image = ((System.Drawing.Image)(resources.GetObject("ItemMenuSettings.Image")));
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
			// toolStripSeparator7
			// 
			this.toolStripSeparator7.Name = "toolStripSeparator7";
			this.toolStripSeparator7.Size = new System.Drawing.Size(177, 6);
			// 
			// ItemMenuCopyImage
			// 
			this.ItemMenuCopyImage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ItemMenuCopy,
			this.ItemMenuCopyBitmap,
			this.ItemMenuCropMetafile,
			this.ItemMenuCropBitmap});
			this.ItemMenuCopyImage.Image = global::DEXiWin.Properties.Resources.PrevCopy;
			this.ItemMenuCopyImage.Name = "ItemMenuCopyImage";
			this.ItemMenuCopyImage.Size = new System.Drawing.Size(180, 22);
			this.ItemMenuCopyImage.Text = "Copy report page...";
			this.ItemMenuCopyImage.ToolTipText = "Copy current report page to an image";
			// 
			// ItemMenuCopy
			// 
			this.ItemMenuCopy.Image = global::DEXiWin.Properties.Resources.PrevCopyMetafile;
			this.ItemMenuCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ItemMenuCopy.Name = "ItemMenuCopy";
			this.ItemMenuCopy.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.C | System.Windows.Forms.Keys.Control)));
			this.ItemMenuCopy.Size = new System.Drawing.Size(252, 22);
			this.ItemMenuCopy.Text = "&Copy as metafile";
			this.ItemMenuCopy.ToolTipText = "Copy report page as a metafile";
			this.ItemMenuCopy.Click += new System.EventHandler(this.ItemToolCopy_Click);
			// 
			// ItemMenuCopyBitmap
			// 
			this.ItemMenuCopyBitmap.Image = global::DEXiWin.Properties.Resources.PrevCopyBitmap;
			this.ItemMenuCopyBitmap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ItemMenuCopyBitmap.Name = "ItemMenuCopyBitmap";
			this.ItemMenuCopyBitmap.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift | System.Windows.Forms.Keys.C)));
			this.ItemMenuCopyBitmap.Size = new System.Drawing.Size(252, 22);
			this.ItemMenuCopyBitmap.Text = "Copy as &bitmap";
			this.ItemMenuCopyBitmap.ToolTipText = "Copy report page as a bitmap";
			this.ItemMenuCopyBitmap.Click += new System.EventHandler(this.ItemMenuCopyBitmap_Click);
			// 
			// ItemMenuCropMetafile
			// 
			this.ItemMenuCropMetafile.Name = "ItemMenuCropMetafile";
			this.ItemMenuCropMetafile.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.C)));
			this.ItemMenuCropMetafile.Size = new System.Drawing.Size(252, 22);
			this.ItemMenuCropMetafile.Text = "Cro&p to metafile";
			this.ItemMenuCropMetafile.ToolTipText = "Copy report page as a metafile and crop it to useful contents";
			this.ItemMenuCropMetafile.Click += new System.EventHandler(this.ItemMenuCropMetafile_Click);
			// 
			// ItemMenuCropBitmap
			// 
			this.ItemMenuCropBitmap.Name = "ItemMenuCropBitmap";
			this.ItemMenuCropBitmap.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.Shift) 
			| System.Windows.Forms.Keys.C)));
			this.ItemMenuCropBitmap.Size = new System.Drawing.Size(252, 22);
			this.ItemMenuCropBitmap.Text = "Crop to bitmap";
			this.ItemMenuCropBitmap.ToolTipText = "Copy report page as a bitmap and crop it to useful contents";
			this.ItemMenuCropBitmap.Click += new System.EventHandler(this.ItemMenuCropBitmap_Click);
			// 
			// ItemMenuView
			// 
			this.ItemMenuView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ItemMenuViewZoom,
			this.ItemMenuBrowse,
			this.toolStripSeparator5,
			this.ItemMenuViewAddReport});
			this.ItemMenuView.MergeAction = System.Windows.Forms.MergeAction.Insert;
			this.ItemMenuView.MergeIndex = 2;
			this.ItemMenuView.Name = "ItemMenuView";
			this.ItemMenuView.Size = new System.Drawing.Size(44, 20);
			this.ItemMenuView.Text = "&View";
			// 
			// ItemMenuViewZoom
			// 
			this.ItemMenuViewZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ItemMenuZoomActualSize,
			this.ItemMenuZoomFullPage,
			this.ItemMenuZoomPageWidth,
			this.ItemMenuZoomTwoPages,
			this.toolStripSeparator1,
			this.ItemMenuZoom500,
			this.ItemMenuZoom200,
			this.ItemMenuZoom150,
			this.ItemMenuZoom100,
			this.ItemMenuZoom75,
			this.ItemMenuZoom50,
			this.ItemMenuZoom25,
			this.ItemMenuZoom10});
			this.ItemMenuViewZoom.Image = global::DEXiWin.Properties.Resources.PrevZoom;
			this.ItemMenuViewZoom.Name = "ItemMenuViewZoom";
			this.ItemMenuViewZoom.Size = new System.Drawing.Size(170, 22);
			this.ItemMenuViewZoom.Text = "&Zoom";
			this.ItemMenuViewZoom.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ItemToolZoom_DropDownItemClicked);
			// 
			// ItemMenuZoomActualSize
			// 
			this.ItemMenuZoomActualSize.Image = ((System.Drawing.Image)(resources.GetObject("ItemMenuZoomActualSize.Image")));
			this.ItemMenuZoomActualSize.Name = "ItemMenuZoomActualSize";
			this.ItemMenuZoomActualSize.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.ShiftKey | System.Windows.Forms.Keys.Space) 
			| System.Windows.Forms.Keys.Control)));
			this.ItemMenuZoomActualSize.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoomActualSize.Text = "Actual Size";
			// 
			// ItemMenuZoomFullPage
			// 
			this.ItemMenuZoomFullPage.Image = ((System.Drawing.Image)(resources.GetObject("ItemMenuZoomFullPage.Image")));
			this.ItemMenuZoomFullPage.Name = "ItemMenuZoomFullPage";
			this.ItemMenuZoomFullPage.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoomFullPage.Text = "Full Page";
			// 
			// ItemMenuZoomPageWidth
			// 
			this.ItemMenuZoomPageWidth.Image = ((System.Drawing.Image)(resources.GetObject("ItemMenuZoomPageWidth.Image")));
			this.ItemMenuZoomPageWidth.Name = "ItemMenuZoomPageWidth";
			this.ItemMenuZoomPageWidth.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoomPageWidth.Text = "Page Width";
			// 
			// ItemMenuZoomTwoPages
			// 
			this.ItemMenuZoomTwoPages.Image = ((System.Drawing.Image)(resources.GetObject("ItemMenuZoomTwoPages.Image")));
			this.ItemMenuZoomTwoPages.Name = "ItemMenuZoomTwoPages";
			this.ItemMenuZoomTwoPages.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoomTwoPages.Text = "Two Pages";
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			this.toolStripSeparator1.Size = new System.Drawing.Size(168, 6);
			// 
			// ItemMenuZoom500
			// 
			this.ItemMenuZoom500.Name = "ItemMenuZoom500";
			this.ItemMenuZoom500.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoom500.Text = "500%";
			// 
			// ItemMenuZoom200
			// 
			this.ItemMenuZoom200.Name = "ItemMenuZoom200";
			this.ItemMenuZoom200.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoom200.Text = "200%";
			// 
			// ItemMenuZoom150
			// 
			this.ItemMenuZoom150.Name = "ItemMenuZoom150";
			this.ItemMenuZoom150.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoom150.Text = "150%";
			// 
			// ItemMenuZoom100
			// 
			this.ItemMenuZoom100.Name = "ItemMenuZoom100";
			this.ItemMenuZoom100.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoom100.Text = "100%";
			// 
			// ItemMenuZoom75
			// 
			this.ItemMenuZoom75.Name = "ItemMenuZoom75";
			this.ItemMenuZoom75.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoom75.Text = "75%";
			// 
			// ItemMenuZoom50
			// 
			this.ItemMenuZoom50.Name = "ItemMenuZoom50";
			this.ItemMenuZoom50.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoom50.Text = "50%";
			// 
			// ItemMenuZoom25
			// 
			this.ItemMenuZoom25.Name = "ItemMenuZoom25";
			this.ItemMenuZoom25.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoom25.Text = "25%";
			// 
			// ItemMenuZoom10
			// 
			this.ItemMenuZoom10.Name = "ItemMenuZoom10";
			this.ItemMenuZoom10.Size = new System.Drawing.Size(171, 22);
			this.ItemMenuZoom10.Text = "10%";
			// 
			// ItemMenuBrowse
			// 
			this.ItemMenuBrowse.Image = global::DEXiWin.Properties.Resources.PrevBrowse;
			this.ItemMenuBrowse.Name = "ItemMenuBrowse";
			this.ItemMenuBrowse.Size = new System.Drawing.Size(170, 22);
			this.ItemMenuBrowse.Text = "Open in browser...";
			this.ItemMenuBrowse.Click += new System.EventHandler(this.ItemToolBrowse_Click);
			// 
			// toolStripSeparator5
			// 
			this.toolStripSeparator5.Name = "toolStripSeparator5";
			this.toolStripSeparator5.Size = new System.Drawing.Size(167, 6);
			// 
			// ItemMenuViewAddReport
			// 
			this.ItemMenuViewAddReport.Image = global::DEXiWin.Properties.Resources.ImgReport;
			this.ItemMenuViewAddReport.Name = "ItemMenuViewAddReport";
			this.ItemMenuViewAddReport.Size = new System.Drawing.Size(170, 22);
			this.ItemMenuViewAddReport.Text = "Add report";
			this.ItemMenuViewAddReport.Click += new System.EventHandler(this.ItemMenuViewAddReport_Click);
			// 
			// FormTool
			// 
			this.FormTool.ImeMode = System.Windows.Forms.ImeMode.Off;
			this.FormTool.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ItemToolSettings,
			this.ItemToolPrint,
			this.ItemToolPageSetup,
			this.ItemToolZoom,
			this.ItemToolFirst,
			this.ItemToolPrev,
			this.ItemToolStartPageEdit,
			this.ItemToolPageCountLabel,
			this.ItemToolNext,
			this.ItemToolLast,
			this._separator,
			this.ItemToolCopy,
			this.ItemToolSave,
			this.ItemToolBrowse});
			this.FormTool.Location = new System.Drawing.Point(0, 24);
			this.FormTool.Name = "FormTool";
			this.FormTool.Size = new System.Drawing.Size(1307, 25);
			this.FormTool.TabIndex = 1;
			this.FormTool.Text = "toolStrip1";
			// 
			// ItemToolSettings
			// 
			this.ItemToolSettings.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ItemToolSettings.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolSettings.Image")));
			this.ItemToolSettings.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ItemToolSettings.Name = "ItemToolSettings";
			this.ItemToolSettings.Size = new System.Drawing.Size(23, 22);
			this.ItemToolSettings.Text = "Report parameters";
			this.ItemToolSettings.Click += new System.EventHandler(this.ItemToolSettings_Click);
			// 
			// ItemToolPrint
			// 
			this.ItemToolPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ItemToolPrint.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolPrint.Image")));
			this.ItemToolPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ItemToolPrint.Name = "ItemToolPrint";
			this.ItemToolPrint.Size = new System.Drawing.Size(23, 22);
			this.ItemToolPrint.Text = "Print";
			this.ItemToolPrint.ToolTipText = "Print report";
			this.ItemToolPrint.Click += new System.EventHandler(this.ItemToolPrint_Click);
			// 
			// ItemToolPageSetup
			// 
			this.ItemToolPageSetup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ItemToolPageSetup.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolPageSetup.Image")));
			this.ItemToolPageSetup.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ItemToolPageSetup.Name = "ItemToolPageSetup";
			this.ItemToolPageSetup.Size = new System.Drawing.Size(23, 22);
			this.ItemToolPageSetup.Text = "Page setup";
			this.ItemToolPageSetup.ToolTipText = "Set page dimensions";
			this.ItemToolPageSetup.Click += new System.EventHandler(this.ItemToolPageSetup_Click);
			// 
			// ItemToolZoom
			// 
			this.ItemToolZoom.AutoToolTip = false;
			this.ItemToolZoom.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ItemToolZoomActualSize,
			this.ItemToolZoomFullPage,
			this.ItemToolZoomPageWidth,
			this.ItemToolZoomTwoPages,
			this.toolStripSeparator3,
			this.ItemToolZoom500,
			this.ItemToolZoom200,
			this.ItemToolZoom150,
			this.ItemToolZoom100,
			this.ItemToolZoom75,
			this.ItemToolZoom50,
			this.ItemToolZoom25,
			this.ItemToolZoom10});
			this.ItemToolZoom.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolZoom.Image")));
			this.ItemToolZoom.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ItemToolZoom.Name = "ItemToolZoom";
			this.ItemToolZoom.Size = new System.Drawing.Size(71, 22);
			this.ItemToolZoom.Text = "&Zoom";
			this.ItemToolZoom.ToolTipText = "Zoom";
			this.ItemToolZoom.ButtonClick += new System.EventHandler(this.ItemToolZoom_ButtonClick);
			this.ItemToolZoom.DropDownItemClicked += new System.Windows.Forms.ToolStripItemClickedEventHandler(this.ItemToolZoom_DropDownItemClicked);
			// 
			// ItemToolZoomActualSize
			// 
			this.ItemToolZoomActualSize.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolZoomActualSize.Image")));
			this.ItemToolZoomActualSize.Name = "ItemToolZoomActualSize";
			this.ItemToolZoomActualSize.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoomActualSize.Text = "Actual Size";
			// 
			// ItemToolZoomFullPage
			// 
			this.ItemToolZoomFullPage.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolZoomFullPage.Image")));
			this.ItemToolZoomFullPage.Name = "ItemToolZoomFullPage";
			this.ItemToolZoomFullPage.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoomFullPage.Text = "Full Page";
			// 
			// ItemToolZoomPageWidth
			// 
			this.ItemToolZoomPageWidth.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolZoomPageWidth.Image")));
			this.ItemToolZoomPageWidth.Name = "ItemToolZoomPageWidth";
			this.ItemToolZoomPageWidth.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoomPageWidth.Text = "Page Width";
			// 
			// ItemToolZoomTwoPages
			// 
			this.ItemToolZoomTwoPages.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolZoomTwoPages.Image")));
			this.ItemToolZoomTwoPages.Name = "ItemToolZoomTwoPages";
			this.ItemToolZoomTwoPages.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoomTwoPages.Text = "Two Pages";
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			this.toolStripSeparator3.Size = new System.Drawing.Size(132, 6);
			// 
			// ItemToolZoom500
			// 
			this.ItemToolZoom500.Name = "ItemToolZoom500";
			this.ItemToolZoom500.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoom500.Text = "500%";
			// 
			// ItemToolZoom200
			// 
			this.ItemToolZoom200.Name = "ItemToolZoom200";
			this.ItemToolZoom200.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoom200.Text = "200%";
			// 
			// ItemToolZoom150
			// 
			this.ItemToolZoom150.Name = "ItemToolZoom150";
			this.ItemToolZoom150.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoom150.Text = "150%";
			// 
			// ItemToolZoom100
			// 
			this.ItemToolZoom100.Name = "ItemToolZoom100";
			this.ItemToolZoom100.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoom100.Text = "100%";
			// 
			// ItemToolZoom75
			// 
			this.ItemToolZoom75.Name = "ItemToolZoom75";
			this.ItemToolZoom75.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoom75.Text = "75%";
			// 
			// ItemToolZoom50
			// 
			this.ItemToolZoom50.Name = "ItemToolZoom50";
			this.ItemToolZoom50.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoom50.Text = "50%";
			// 
			// ItemToolZoom25
			// 
			this.ItemToolZoom25.Name = "ItemToolZoom25";
			this.ItemToolZoom25.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoom25.Text = "25%";
			// 
			// ItemToolZoom10
			// 
			this.ItemToolZoom10.Name = "ItemToolZoom10";
			this.ItemToolZoom10.Size = new System.Drawing.Size(135, 22);
			this.ItemToolZoom10.Text = "10%";
			// 
			// ItemToolFirst
			// 
			this.ItemToolFirst.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ItemToolFirst.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolFirst.Image")));
			this.ItemToolFirst.ImageTransparentColor = System.Drawing.Color.Red;
			this.ItemToolFirst.Name = "ItemToolFirst";
			this.ItemToolFirst.Size = new System.Drawing.Size(23, 22);
			this.ItemToolFirst.Text = "First Page";
			this.ItemToolFirst.Click += new System.EventHandler(this.ItemToolFirst_Click);
			// 
			// ItemToolPrev
			// 
			this.ItemToolPrev.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ItemToolPrev.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolPrev.Image")));
			this.ItemToolPrev.ImageTransparentColor = System.Drawing.Color.Red;
			this.ItemToolPrev.Name = "ItemToolPrev";
			this.ItemToolPrev.Size = new System.Drawing.Size(23, 22);
			this.ItemToolPrev.Text = "Previous Page";
			this.ItemToolPrev.Click += new System.EventHandler(this.ItemToolPrev_Click);
			// 
			// ItemToolStartPageEdit
			// 
			this.ItemToolStartPageEdit.AutoSize = false;
			this.ItemToolStartPageEdit.Font = new System.Drawing.Font("Segoe UI", 9F);
			this.ItemToolStartPageEdit.Name = "ItemToolStartPageEdit";
			this.ItemToolStartPageEdit.Size = new System.Drawing.Size(32, 23);
			this.ItemToolStartPageEdit.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.ItemToolStartPageEdit.Enter += new System.EventHandler(this.ItemToolStartPageEdit_Enter);
			this.ItemToolStartPageEdit.Leave += new System.EventHandler(this.ItemToolStartPageEdit_Leave);
			this.ItemToolStartPageEdit.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.ItemToolStartPageEdit_KeyPress);
			this.ItemToolStartPageEdit.Validating += new System.ComponentModel.CancelEventHandler(this.ItemToolStartPageEdit_Validating);
			this.ItemToolStartPageEdit.Validated += new System.EventHandler(this.ItemToolStartPageEdit_Validated);
			// 
			// ItemToolPageCountLabel
			// 
			this.ItemToolPageCountLabel.Name = "ItemToolPageCountLabel";
			this.ItemToolPageCountLabel.Size = new System.Drawing.Size(10, 22);
			this.ItemToolPageCountLabel.Text = new string(' ', 1);
			// 
			// ItemToolNext
			// 
			this.ItemToolNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ItemToolNext.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolNext.Image")));
			this.ItemToolNext.ImageTransparentColor = System.Drawing.Color.Red;
			this.ItemToolNext.Name = "ItemToolNext";
			this.ItemToolNext.Size = new System.Drawing.Size(23, 22);
			this.ItemToolNext.Text = "Next Page";
			this.ItemToolNext.Click += new System.EventHandler(this.ItemToolNext_Click);
			// 
			// ItemToolLast
			// 
			this.ItemToolLast.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ItemToolLast.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolLast.Image")));
			this.ItemToolLast.ImageTransparentColor = System.Drawing.Color.Red;
			this.ItemToolLast.Name = "ItemToolLast";
			this.ItemToolLast.Size = new System.Drawing.Size(23, 22);
			this.ItemToolLast.Text = "Last Page";
			this.ItemToolLast.Click += new System.EventHandler(this.ItemToolLast_Click);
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
			this.ItemToolCopy.Image = global::DEXiWin.Properties.Resources.PrevCopyMetafile;
			this.ItemToolCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ItemToolCopy.Name = "ItemToolCopy";
			this.ItemToolCopy.Size = new System.Drawing.Size(23, 22);
			this.ItemToolCopy.Text = "&Copy";
			this.ItemToolCopy.ToolTipText = "Copy report page";
			this.ItemToolCopy.Click += new System.EventHandler(this.ItemToolCopy_Click);
			// 
			// ItemToolSave
			// 
			this.ItemToolSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
			this.ItemToolSave.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolSave.Image")));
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
			this.ItemToolBrowse.Image = ((System.Drawing.Image)(resources.GetObject("ItemToolBrowse.Image")));
			this.ItemToolBrowse.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ItemToolBrowse.Name = "ItemToolBrowse";
			this.ItemToolBrowse.Size = new System.Drawing.Size(23, 22);
			this.ItemToolBrowse.Text = "Browse";
			this.ItemToolBrowse.ToolTipText = "Open report in browser";
			this.ItemToolBrowse.Click += new System.EventHandler(this.ItemToolBrowse_Click);
			// 
			// PageSetupDlg
			// 
			this.PageSetupDlg.EnableMetric = true;
			// 
			// Viewer
			// 
			this.Viewer.AutoScroll = true;
			this.Viewer.AutoScrollMinSize = new System.Drawing.Size(0, 8);
			this.Viewer.ContextMenuStrip = this.ReportMenu;
			this.Viewer.Dock = System.Windows.Forms.DockStyle.Fill;
			this.Viewer.Document = null;
			this.Viewer.Location = new System.Drawing.Point(0, 49);
			this.Viewer.Name = "Viewer";
			this.Viewer.Size = new System.Drawing.Size(1307, 717);
			this.Viewer.TabIndex = 2;
			this.Viewer.StartPageChanged += new System.EventHandler(this.Viewer_StartPageChanged);
			// 
			// ReportMenu
			// 
			this.ReportMenu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ItemPopActualSize,
			this.ItemPopFullPage,
			this.ItemPopPageWidth,
			this.ItemPopTwoPages,
			this.toolStripSeparator2,
			this.ItemPopCropImage,
			this.toolStripSeparator4,
			this.ItemPopSettings});
			this.ReportMenu.Name = "ReportMenu";
			this.ReportMenu.Size = new System.Drawing.Size(181, 148);
			// 
			// ItemPopActualSize
			// 
			this.ItemPopActualSize.Image = ((System.Drawing.Image)(resources.GetObject("ItemPopActualSize.Image")));
			this.ItemPopActualSize.Name = "ItemPopActualSize";
			this.ItemPopActualSize.Size = new System.Drawing.Size(180, 22);
			this.ItemPopActualSize.Text = "Actual Size";
			this.ItemPopActualSize.Click += new System.EventHandler(this.ItemPopActualSize_Click);
			// 
			// ItemPopFullPage
			// 
			this.ItemPopFullPage.Image = ((System.Drawing.Image)(resources.GetObject("ItemPopFullPage.Image")));
			this.ItemPopFullPage.Name = "ItemPopFullPage";
			this.ItemPopFullPage.Size = new System.Drawing.Size(180, 22);
			this.ItemPopFullPage.Text = "Full Page";
			this.ItemPopFullPage.Click += new System.EventHandler(this.ItemPopFullPage_Click);
			// 
			// ItemPopPageWidth
			// 
			this.ItemPopPageWidth.Image = ((System.Drawing.Image)(resources.GetObject("ItemPopPageWidth.Image")));
			this.ItemPopPageWidth.Name = "ItemPopPageWidth";
			this.ItemPopPageWidth.Size = new System.Drawing.Size(180, 22);
			this.ItemPopPageWidth.Text = "Page Width";
			this.ItemPopPageWidth.Click += new System.EventHandler(this.ItemPopPageWidth_Click);
			// 
			// ItemPopTwoPages
			// 
			this.ItemPopTwoPages.Image = ((System.Drawing.Image)(resources.GetObject("ItemPopTwoPages.Image")));
			this.ItemPopTwoPages.Name = "ItemPopTwoPages";
			this.ItemPopTwoPages.Size = new System.Drawing.Size(180, 22);
			this.ItemPopTwoPages.Text = "Two Pages";
			this.ItemPopTwoPages.Click += new System.EventHandler(this.ItemPopTwoPages_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			this.toolStripSeparator2.Size = new System.Drawing.Size(177, 6);
			// 
			// ItemPopCropImage
			// 
			this.ItemPopCropImage.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
			this.ItemPopCopy,
			this.ItemPopCopyBitmap,
			this.ItemPopCropMetafile,
			this.ItemPopCropBitmap});
			this.ItemPopCropImage.Image = global::DEXiWin.Properties.Resources.PrevCopy;
			this.ItemPopCropImage.Name = "ItemPopCropImage";
			this.ItemPopCropImage.Size = new System.Drawing.Size(180, 22);
			this.ItemPopCropImage.Text = "Copy report page...";
			this.ItemPopCropImage.ToolTipText = "Copy current report page to an image";
			// 
			// ItemPopCopy
			// 
			this.ItemPopCopy.Image = global::DEXiWin.Properties.Resources.PrevCopyMetafile;
			this.ItemPopCopy.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ItemPopCopy.Name = "ItemPopCopy";
			this.ItemPopCopy.Size = new System.Drawing.Size(162, 22);
			this.ItemPopCopy.Text = "&Copy as metafile";
			this.ItemPopCopy.ToolTipText = "Copy report page as a metafile";
			this.ItemPopCopy.Click += new System.EventHandler(this.ItemToolCopy_Click);
			// 
			// ItemPopCopyBitmap
			// 
			this.ItemPopCopyBitmap.Image = global::DEXiWin.Properties.Resources.PrevCopyBitmap;
			this.ItemPopCopyBitmap.ImageTransparentColor = System.Drawing.Color.Magenta;
			this.ItemPopCopyBitmap.Name = "ItemPopCopyBitmap";
			this.ItemPopCopyBitmap.Size = new System.Drawing.Size(162, 22);
			this.ItemPopCopyBitmap.Text = "Copy as &bitmap";
			this.ItemPopCopyBitmap.ToolTipText = "Copy report page as a bitmap";
			this.ItemPopCopyBitmap.Click += new System.EventHandler(this.ItemMenuCopyBitmap_Click);
			// 
			// ItemPopCropMetafile
			// 
			this.ItemPopCropMetafile.Name = "ItemPopCropMetafile";
			this.ItemPopCropMetafile.Size = new System.Drawing.Size(162, 22);
			this.ItemPopCropMetafile.Text = "Cro&p to metafile";
			this.ItemPopCropMetafile.ToolTipText = "Copy report page as a metafile and crop it to useful contents";
			this.ItemPopCropMetafile.Click += new System.EventHandler(this.ItemMenuCropMetafile_Click);
			// 
			// ItemPopCropBitmap
			// 
			this.ItemPopCropBitmap.Name = "ItemPopCropBitmap";
			this.ItemPopCropBitmap.Size = new System.Drawing.Size(162, 22);
			this.ItemPopCropBitmap.Text = "Crop to bitmap";
			this.ItemPopCropBitmap.ToolTipText = "Copy report page as a bitmap and crop it to useful contents";
			this.ItemPopCropBitmap.Click += new System.EventHandler(this.ItemMenuCropBitmap_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			this.toolStripSeparator4.Size = new System.Drawing.Size(177, 6);
			// 
			// ItemPopSettings
			// 
			this.ItemPopSettings.Image = ((System.Drawing.Image)(resources.GetObject("ItemPopSettings.Image")));
			this.ItemPopSettings.Name = "ItemPopSettings";
			this.ItemPopSettings.Size = new System.Drawing.Size(180, 22);
			this.ItemPopSettings.Text = "Report parameters...";
			this.ItemPopSettings.Click += new System.EventHandler(this.ItemToolSettings_Click);
			// 
			// PanelMessage
			// 
			this.PanelMessage.Controls.Add(this.LblMessage);
			this.PanelMessage.Dock = System.Windows.Forms.DockStyle.Top;
			this.PanelMessage.Location = new System.Drawing.Point(0, 49);
			this.PanelMessage.Name = "PanelMessage";
			this.PanelMessage.Size = new System.Drawing.Size(1307, 40);
			this.PanelMessage.TabIndex = 3;
			// 
			// LblMessage
			// 
			this.LblMessage.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.LblMessage.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LblMessage.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.LblMessage.Location = new System.Drawing.Point(0, 0);
			this.LblMessage.Name = "LblMessage";
			this.LblMessage.Size = new System.Drawing.Size(1307, 40);
			this.LblMessage.TabIndex = 0;
			this.LblMessage.Text = "Making report ...";
			this.LblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// SaveReportDialog
			// 
			this.SaveReportDialog.Filter = "HTML File|*.html|Text File|*.txt|Bitmaps|*_#.png|Metafiles|*_#.emf";
			this.SaveReportDialog.Title = "Save report as";
			// 
			// PrintDlg
			// 
			this.PrintDlg.AllowCurrentPage = true;
			this.PrintDlg.AllowSelection = true;
			this.PrintDlg.AllowSomePages = true;
			this.PrintDlg.UseEXDialog = true;
			// 
			// CtrlFormReport
			// 
			this.Controls.Add(this.PanelMessage);
			this.Controls.Add(this.Viewer);
			this.Controls.Add(this.FormTool);
			this.Controls.Add(this.FormMenu);
			this.Name = "CtrlFormReport";
			this.Size = new System.Drawing.Size(1307, 766);
			this.VisibleChanged += new System.EventHandler(this.CtrlFormReport_VisibleChanged);
			this.Leave += new System.EventHandler(this.CtrlFormReport_Leave);
			this.FormMenu.ResumeLayout(false);
			this.FormMenu.PerformLayout();
			this.FormTool.ResumeLayout(false);
			this.FormTool.PerformLayout();
			this.ReportMenu.ResumeLayout(false);
			this.PanelMessage.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		/// <summary>
		/// The report being shown; null until SetReport runs and again after Dispose.
		/// </summary>
		private DexiReport fReport;
		/// <summary>
		/// Parameter dialog for a single report; together with fManagerForm it decides which dialog
		/// the settings command opens and which font the formatter gets.
		/// </summary>
		private FormReportParameters fParamForm;
		/// <summary>
		/// Dialog used for report groups; when both dialogs are set, its font wins in
		/// ReformatReport.
		/// </summary>
		private FormReportManager fManagerForm;
		/// <summary>
		/// Page layout of the current report; null means there is nothing formatted, so PageCount
		/// is 0 and the copy, save and print handlers return early.
		/// </summary>
		private RptImageFormatter fFormatter;
		/// <summary>
		/// Print document built on fFormatter; the previous one is disposed whenever ReformatReport
		/// creates a new one.
		/// </summary>
		private RptPrintDocument fDocument;
		/// <summary>
		/// Set by Init; until then CommitFormatting queues nothing.
		/// </summary>
		private bool fInitialized = false;
		/// <summary>
		/// RemakeReport does nothing while this is false; SetReport, DoEnter, DoLeave and
		/// ForceRemake set it.
		/// </summary>
		private bool fNeedRemake;
		/// <summary>
		/// Paper, orientation and margins used for layout, in hundredths of an inch; replaced by
		/// the page setup dialog.
		/// </summary>
		private PageSettings fPageSettings;
		/// <summary>
		/// Nesting counter that makes a nested UpdateForm call return at once.
		/// </summary>
		private int fUpdateLevel = 0;
		private bool fFormMode = false;
		/// <summary>
		/// Optional callback run at the end of ForceRemake.
		/// </summary>
		private Action fOnRemake;

		private void ItemMenuViewAddReport_Click(object sender, EventArgs e) {
			// Asks the model's form to open a new report, passing null as the report.
			var lModelForm = AppUtils.ModelForm(this);
			if (lModelForm != null) {
				lModelForm.NewReport(null);
			}
		}

		/// <summary>
		/// Copies the current page as a metafile trimmed to its drawn content. A metafile cannot be
		/// scanned for pixels directly, so it is first drawn onto a bitmap of the same size, the
		/// content bounds are found there, and the same rectangle is then cut from the metafile.
		/// </summary>
		private void ItemMenuCropMetafile_Click(object sender, EventArgs e) {
			// Does nothing for a hidden control or when no formatted report exists, for instance
			// after DoLeave.
			if (!this.Visible) {
				return;
			}
			if (fFormatter == null) {
				return;
			}
			if (fFormatter.HasImage(StartPage)) {
				using (var aImage = fFormatter.GetImageAsMetafile(StartPage)) {
					// The metafile may contain a lot of superfluous whitespace, so crop it.
					Rectangle aBounds = new Rectangle(0, 0, aImage.Width, aImage.Height);
					Rectangle aRect = Rectangle.Empty;
					using (var aBitmap = new Bitmap(aBounds.Width, aBounds.Height)) {
						using (var aGraph = Graphics.FromImage(aBitmap)) {
							aGraph.DrawImage(aImage, 0, 0);
						}
						// Determine the area of the metafile that contained essential content.
						aRect = GraphicsUtils.CroppedRectangle(aBitmap);
					}
					// Meanwhile, bloat that rectangle so that some margins are included.
					aRect.Inflate(2, 2);
					// Get a cropped metafile.
					using (var aMetafile = GraphicsUtils.CropMetafileToRect(aImage, aRect)) {
						// Store the metafile on the clipboard.
						ClipboardMetafileHelper.PutEnhMetafileOnClipboard(this.Handle, aMetafile);
					}
				}
			}
		}

		/// <summary>
		/// Same trimming as the metafile variant, but the content bounds are found on the page
		/// bitmap itself, so no extra drawing pass is needed.
		/// </summary>
		private void ItemMenuCropBitmap_Click(object sender, EventArgs e) {
			if (!this.Visible) {
				return;
			}
			if (fFormatter == null) {
				return;
			}
			if (fFormatter.HasImage(StartPage)) {
				using (var aBitmap = fFormatter.GetImageAsBitmap(StartPage)) {
					// The bitmap may contain a lot of superfluous whitespace, so crop it.
					// Determine the area of the bitmap that contained essential content.
					Rectangle aRect = GraphicsUtils.CroppedRectangle(aBitmap);
					// Bloat that rectangle so that some margins are included.
					aRect.Inflate(2, 2);
					// Get a cropped bitmap.
					using (var aCropped = GraphicsUtils.CropBitmapToRect(aBitmap, aRect)) {
						// Store the bitmap on the clipboard; under Mono a copy, since its clipboard
						// keeps the image itself.
						Clipboard.SetImage(AppRuntime.IsMono ? new Bitmap(aCropped) : aCropped);
					}
				}
			}
		}

		/// <summary>
		/// Appends a copy of this report as a section of the model's first report, which serves as
		/// the main report. Report groups are not added, and a model without reports is left
		/// unchanged; afterwards the model state is saved and the menus are refreshed.
		/// </summary>
		private void ItemMenuEditAddReport_Click(object sender, EventArgs e) {
			if (Report is DexiReportGroup) {
				return;
			}
			if (Model.RptCount <= 0) {
				return;
			}
			var aMainReport = Model.Reports[0];
			aMainReport.AddReport(fReport.Copy());
			SaveState();
			UpdateForm();
		}

		/// <summary>
		/// Opens whichever settings dialog is set: fParamForm edits parameters, format, title and
		/// font, while fManagerForm edits a group's format and title. If both were set, both
		/// dialogs would open one after the other. On OK the report is rebuilt, saved and the UI
		/// refreshed, in that order; ReformatReport reads the dialog's font again when it builds
		/// the new formatter.
		/// </summary>
		private void ItemToolSettings_Click(object sender, EventArgs e) {
			if (fParamForm != null) {
				fParamForm.SetForm(Report);
				if (fParamForm.ShowDialog() == DialogResult.OK) {
					Report.Parameters = fParamForm.Parameters;
					Report.Format = fParamForm.Format;
					Report.Title = fParamForm.ReportTitle;
					fFormatter.DefaultFont = fParamForm.SelectedFont;
					ForceRemake();
					SaveState();
					UpdateForm();
				}
			}
			if (fManagerForm != null) {
				fManagerForm.SetForm(Report as DexiReportGroup);
				if (fManagerForm.ShowDialog() == DialogResult.OK) {
					Report.Format = fManagerForm.Format;
					// Only a group that is not the model's primary report takes the new title, and
					// its tab caption is renamed to match.
					if (!(Model.ReportIsPrimary(Report)) && Report is DexiReportGroup) {
						Report.Title = fManagerForm.ReportTitle;
						var aTab = AppUtils.ReportTabPage(Model, Report as DexiReportGroup);
						if (aTab != null) {
							aTab.Text = Report.Title;
						}
					}
					ForceRemake();
					SaveState();
					UpdateForm();
				}
			}
		}

		private void ItemToolBrowse_Click(object sender, EventArgs e) {
			// Both dialogs are passed on, whichever of them is null.
			BrowserManager.BrowseReport(Report, fParamForm, fManagerForm);
		}

		private void ItemPopTwoPages_Click(object sender, EventArgs e) {
			Viewer.ZoomMode = PreviewZoomMode.TwoPages;
		}

		private void ItemPopPageWidth_Click(object sender, EventArgs e) {
			Viewer.ZoomMode = PreviewZoomMode.PageWidth;
		}

		private void ItemPopFullPage_Click(object sender, EventArgs e) {
			Viewer.ZoomMode = PreviewZoomMode.FullPage;
		}

		private void ItemPopActualSize_Click(object sender, EventArgs e) {
			Viewer.ZoomMode = PreviewZoomMode.ActualSize;
		}

		private void ItemMenuCopyBitmap_Click(object sender, EventArgs e) {
			if (!this.Visible) {
				return;
			}
			if (fFormatter == null) {
				return;
			}
			if (fFormatter.HasImage(StartPage)) {
				using (var aBitmap = fFormatter.GetImageAsBitmap(StartPage)) {
					// Store the bitmap on the clipboard; Mono's clipboard keeps the image itself, so
					// it gets a copy that is not disposed.
					Clipboard.SetImage(AppRuntime.IsMono ? new Bitmap(aBitmap) : aBitmap);
				}
			}
		}

		private void ItemToolSave_Click(object sender, EventArgs e) {
			if (fFormatter == null) {
				return;
			}
			if (SaveReportDialog.ShowDialog() == DialogResult.OK) {
				SaveReport(SaveReportDialog.FileName, SaveReportDialog.FilterIndex);
			}
		}

		/// <summary>
		/// aFilterIndex is one-based and follows the order of SaveReportDialog.Filter: 1 HTML, 2
		/// text, 3 bitmaps, 4 metafiles (pages recorded as metafiles only). Index 0 is handled as
		/// text as well.
		/// </summary>
		public void SaveReport(string aFileName, int aFilterIndex) {
			// Any index outside 0 to 4 saves nothing.
			switch (aFilterIndex) {
				case 1:
					fFormatter.SaveToHtml(aFileName, AppData.HtmlParams);
					break;
				case 0:
				case 2:
					fFormatter.SaveToText(aFileName, AppData.TextPageDimensions);
					break;
				case 3:
					fFormatter.SaveToBitmaps(aFileName);
					break;
				case 4:
					fFormatter.SaveToMetafiles(aFileName);
					break;
			}
		}

		private void CtrlFormReport_Leave(object sender, EventArgs e) {
			// Under Mono focus moving to the main window's tool bar (the page box) leaves the
			// control too; a tab still shown keeps its pages.
			if (AppRuntime.IsMono && Visible)
				return;
			// Drops the formatter and marks the report for remaking, so returning to the tab
			// rebuilds it.
			DoLeave();
		}

		/// <summary>
		/// Serves both the toolbar split button and View &gt; Zoom; the two menus have separate
		/// item instances, so each case matches by reference. The first four cases pick a fit mode,
		/// and the percentages set Viewer.Zoom as a fraction, e.g. 150% gives 1.5. Clicks on
		/// anything else, such as a separator, change nothing.
		/// </summary>
		private void ItemToolZoom_DropDownItemClicked(object sender, ToolStripItemClickedEventArgs e) {
			switch (true) {
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoomActualSize):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoomActualSize):
					Viewer.ZoomMode = PreviewZoomMode.ActualSize;
					break;
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoomFullPage):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoomFullPage):
					Viewer.ZoomMode = PreviewZoomMode.FullPage;
					break;
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoomPageWidth):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoomPageWidth):
					Viewer.ZoomMode = PreviewZoomMode.PageWidth;
					break;
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoomTwoPages):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoomTwoPages):
					Viewer.ZoomMode = PreviewZoomMode.TwoPages;
					break;
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoom10):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoom10):
					Viewer.Zoom = 0.1;
					break;
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoom25):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoom25):
					Viewer.Zoom = 0.25;
					break;
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoom50):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoom50):
					Viewer.Zoom = 0.50;
					break;
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoom75):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoom75):
					Viewer.Zoom = 0.75;
					break;
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoom100):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoom100):
					Viewer.Zoom = 1d;
					break;
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoom150):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoom150):
					Viewer.Zoom = 1.5;
					break;
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoom200):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoom200):
					Viewer.Zoom = 2d;
					break;
				case true when object.ReferenceEquals(e.ClickedItem, ItemToolZoom500):
				case true when object.ReferenceEquals(e.ClickedItem, ItemMenuZoom500):
					Viewer.Zoom = 5d;
					break;
			}
		}

		private void ItemToolZoom_ButtonClick(object sender, EventArgs e) {
			// Any mode other than ActualSize switches to ActualSize, and ActualSize switches to
			// FullPage.
			Viewer.ZoomMode = (Viewer.ZoomMode != PreviewZoomMode.ActualSize) ? PreviewZoomMode.ActualSize : PreviewZoomMode.FullPage;
		}

		private void ItemToolStartPageEdit_Leave(object sender, EventArgs e) {
			// Returns focus to the preview so that keys reach it rather than the page box.
			Viewer.Focus();
		}

		private void ItemToolStartPageEdit_Validated(object sender, EventArgs e) {
			Viewer.Focus();
		}

		private void ItemToolStartPageEdit_Validating(object sender, CancelEventArgs e) {
			// Validation is never cancelled; text that does not parse leaves the page unchanged.
			CommitPageNumber();
		}

		/// <summary>
		/// Enter moves focus out of the page box and commits the typed page. Printable characters
		/// that are not digits are swallowed; space and control characters such as backspace pass
		/// through.
		/// </summary>
		private void ItemToolStartPageEdit_KeyPress(object sender, KeyPressEventArgs e) {
			char aKey = e.KeyChar;
			switch (aKey) {
				case '\r':
					this.ProcessTabKey(true);
					CommitPageNumber();
					e.Handled = true;
					break;
				case var aChar when aChar > ' ' && !(char.IsDigit(aKey)):
					e.Handled = true;
					break;
			}
		}

		private void ItemToolStartPageEdit_Enter(object sender, EventArgs e) {
			ItemToolStartPageEdit.SelectAll();
		}

		private void ItemToolLast_Click(object sender, EventArgs e) {
			// PageCount is one-based while StartPage is zero-based, so 5 pages give start page 4.
			// The Next, Last, First and Prev buttons rely on UpdateForm disabling them at the ends
			// of the range.
			StartPage = PageCount - 1;
			Viewer.Home();
		}

		private void ItemToolNext_Click(object sender, EventArgs e) {
			StartPage += 1;
			Viewer.Home();
		}

		private void ItemToolPrev_Click(object sender, EventArgs e) {
			StartPage -= 1;
			Viewer.Home();
		}

		private void ItemToolFirst_Click(object sender, EventArgs e) {
			StartPage = 0;
			Viewer.Home();
		}

		/// <summary>
		/// The dialog's page fields are bounded to 1..PageCount, one-based. Printing then goes
		/// through fFormatter.Print with the current zero-based StartPage and a flag for two-page
		/// view.
		/// </summary>
		private void ItemToolPrint_Click(object sender, EventArgs e) {
			if (fDocument == null) {
				return;
			}
			PrintDlg.Document = fDocument;
			var aSettings = PrintDlg.PrinterSettings;
			aSettings.MinimumPage = 1;
			aSettings.FromPage = 1;
			aSettings.MaximumPage = fFormatter.PageCount;
			aSettings.ToPage = fFormatter.PageCount;
			if (PrintDlg.ShowDialog(this) == DialogResult.OK) {
				fFormatter.Print(fDocument, StartPage, Viewer.ZoomMode == PreviewZoomMode.TwoPages);
			}
		}

		private void Viewer_StartPageChanged(object sender, EventArgs e) {
			// Keeps the page box and the navigation buttons in step with the viewer's page.
			UpdateForm();
		}

		private void CtrlFormReport_VisibleChanged(object sender, EventArgs e) {
			// Showing an initialized control queues formatting, while hiding it drops the
			// formatter through DoLeave.
			Update();
			if (!Disposing && fInitialized && Visible) {
				CommitFormatting();
			}
			// A hidden tab is left: the report may change meanwhile (a chart added, elements
			// edited elsewhere), so it is made again when shown.
			if (!Visible) {
				DoLeave();
			}
		}

		/// <summary>
		/// Applies the edited page settings by calling ReformatReport, which redoes only the page
		/// layout and does not rebuild the report content.
		/// </summary>
		private void ItemToolPageSetup_Click(object sender, EventArgs e) {
			PageSetupDlg.Document = fDocument;
			PageSetupDlg.PageSettings = fPageSettings;
			if (fDocument != null) {
				fDocument.DefaultPageSettings = fPageSettings;
			}
			if (PageSetupDlg.ShowDialog() == DialogResult.OK) {
				fPageSettings = PageSetupDlg.PageSettings;
				ReformatReport();
			}
		}

		/// <summary>
		/// Copies the current page, untrimmed, as an enhanced metafile to the clipboard.
		/// </summary>
		private void ItemToolCopy_Click(object sender, EventArgs e) {
			if (!this.Visible) {
				return;
			}
			if (fFormatter == null) {
				return;
			}
			if (fFormatter.HasImage(StartPage)) {
				using (var aMetafile = fFormatter.GetImageAsMetafile(StartPage)) {
					// Store the metafile on the clipboard.
					ClipboardMetafileHelper.PutEnhMetafileOnClipboard(this.Handle, aMetafile);
				}
			}
		}

		/// <summary>
		/// Disposes the two report dialogs once they are assigned, unless they are already
		/// disposed, and releases the report.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing) {
				if (components != null) {
					components.Dispose();
				}
				if (fParamForm != null) {
					if (! fParamForm.IsDisposed) {
						fParamForm.Dispose();
					}
					fParamForm = null;
				}
				if (fManagerForm != null) {
					if (! fManagerForm.IsDisposed) {
						fManagerForm.Dispose();
					}
					fManagerForm = null;
				}
				fReport = null;
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// The tag's sign picks the model's font style: 0 neutral, negative bad, positive good; tag
		/// -3, for example, gets BadStyle. Without a report, model or settings it falls back to
		/// DexiFormatMaker.
		/// </summary>
		protected Font FontMaker(int aTag, Font aBaseFont) {
			if (fReport == null || fReport.Model == null || fReport.Model.Settings == null) {
				return DexiFormatMaker.FontMaker(aTag, aBaseFont);
			}
			var aSettings = fReport.Model.Settings;
			var aStyle = (aTag == 0) ? aSettings.NeutralStyle : ((aTag < 0) ? aSettings.BadStyle : aSettings.GoodStyle);
			var aData = new FontData(aBaseFont) { Style = aStyle };
			var aFontStyle = aData.WinStyle();
			return new Font(aBaseFont, aFontStyle);
		}

		/// <summary>
		/// Picks neutral, bad or good colour by the tag's sign, as FontMaker picks styles, and
		/// returns a new brush on every call.
		/// </summary>
		protected Brush BrushMaker(int aTag) {
			if (fReport == null || fReport.Model == null || fReport.Model.Settings == null) {
				return DexiFormatMaker.BrushMaker(aTag);
			}
			var aSettings = fReport.Model.Settings;
			var aColorInfo = (aTag == 0) ? aSettings.NeutralColor : ((aTag < 0) ? aSettings.BadColor : aSettings.GoodColor);
			var aData = new ColorData(aColorInfo);
			var aColor = aData.NewColor();
			return new SolidBrush(aColor);
		}

		/// <summary>
		/// Assigning the same report again does nothing. Otherwise the save dialog's file name
		/// becomes the model name, or "Report" when that is empty. "Add to Report" is hidden for
		/// groups, and formatting is queued.
		/// </summary>
		protected void SetReport(DexiReport aReport) {
			if (aReport == fReport) {
				return;
			}
			fReport = aReport;
			fNeedRemake = true;
			SaveReportDialog.FileName = (RemObjects.Elements.RTL.String.IsNullOrEmpty((Model == null) ? null : Model.Name)) ? "Report" : Model.Name;
			ItemMenuEditAddReport.Visible = aReport is DexiReportGroup == false;
			CommitFormatting();
		}

		/// <summary>
		/// The model is evaluated before MakeReport so that the report content uses current values;
		/// the flag is cleared only at the end, after a successful pass.
		/// </summary>
		protected void RemakeReport() {
			if (fReport == null || !fNeedRemake) {
				return;
			}
			this.Text = fReport.Title;
			if (fReport.Model.NeedsEvaluation) fReport.Model.Evaluate(EvaluationType.Custom);
			fReport.MakeReport(true);
			ReformatReport();
			PanelMessage.Visible = false;
			Viewer.RefreshPreview();
			fNeedRemake = false;
		}

		/// <summary>
		/// fFormatter is cleared first, so with no report, or when an early step fails, the page
		/// commands stay disabled. Failures are reported, HTML reports are forced from then on, and
		/// the model form is asked to change its report tabs. UpdateForm runs in every case.
		/// </summary>
		protected void ReformatReport() {
			fFormatter = null;
			if (fReport == null) {
				return;
			}
			try {
				// PageSettings.PrintableArea and Margins are in hundredths of an inch, hence the
				// division by 100 before converting. For example, a PrintableArea width of 827
				// gives 8.27 inches.
				// A printer that reports no printable area (as CUPS printers under Mono do) gives the
				// whole paper.
				RectangleF aArea = fPageSettings.PrintableArea;
				if (aArea.Width <= 0 || aArea.Height <= 0) {
					aArea.Size = new SizeF(fPageSettings.PaperSize.Width, fPageSettings.PaperSize.Height);
				}
				RptDimension aWidth = FmtDistances.Inches(aArea.Width / 100d);
				RptDimension aHeight = FmtDistances.Inches(aArea.Height / 100d);
				// PrintableArea normally already reflects the orientation; width and height are
				// swapped here only if a landscape page still reports a tall area, so that a
				// landscape report is not laid out on a tall page.
				if (fPageSettings.Landscape && aArea.Width < aArea.Height) {
					var aDim = aWidth; aWidth = aHeight; aHeight = aDim;
				}
				fFormatter = new RptImageFormatter(
					Report.Report,
					new RptDimensions(aWidth, aHeight),
					new RptBorders(
						FmtDistances.Inches(fPageSettings.Margins.Left / 100d),
						FmtDistances.Inches(fPageSettings.Margins.Right / 100d),
						FmtDistances.Inches(fPageSettings.Margins.Top / 100d),
						FmtDistances.Inches(fPageSettings.Margins.Bottom / 100d)
					),
					null, null
				);
				// Pages are recorded as metafiles except under Mono, where bitmaps are used.
				fFormatter.UseMetafile = !AppRuntime.IsMono;
				fFormatter.FontMaker = new RptFontMaker(FontMaker);
				fFormatter.BrushMaker = new RptBrushMaker(BrushMaker);
				if (fParamForm != null) {
					fFormatter.DefaultFont = fParamForm.SelectedFont;
				}
				if (fManagerForm != null) {
					fFormatter.DefaultFont = fManagerForm.SelectedFont;
				}
				if (fDocument != null) {
					fDocument.Dispose();
				}
				// The new document goes to Viewer before Format and Render fill it with pages.
				fDocument = new RptPrintDocument(fFormatter);
				fDocument.DefaultPageSettings = fPageSettings;
				Viewer.Document = fDocument;
				fFormatter.Format();
				fFormatter.Render();
			} catch (Exception e) {
				MessageBox.Show(e.Message);
				MessageBox.Show("HTML reports will be enforced hereafter.");
				AppSettings.ForcedHtmlReports = true;
				var lModelForm = AppUtils.ModelForm(Model);
				if (lModelForm != null) {
					lModelForm.ChangeReportTabs();
				}
			}
			UpdateForm();
		}

		/// <summary>
		/// In form mode (own window) the leading File and Edit separators and the "add report tab"
		/// item are hidden. Page commands need a formatted report.
		/// </summary>
		protected void UpdateForm() {
			// Form mode hides the leading File and Edit separators and the add-report item. With
			// StartPage 2 and 5 pages, the box shows "3" and the label "/ 5", and all four
			// navigation buttons are enabled; at StartPage 4, Next and Last are disabled. The
			// model form and the main form are refreshed after the guard level drops back.
			if (fUpdateLevel > 0) {
				return;
			}
			fUpdateLevel++;
			try {
				FirstEditSeparator.Visible = !FormMode;
				FirstFileSeparator.Visible = !FormMode;
				AppUtils.Show(!FormMode, ItemMenuViewAddReport, toolStripSeparator5);
				AppUtils.Enable(fParamForm != null || fManagerForm != null, ItemToolSettings, ItemMenuSettings, ItemPopSettings);
				bool aFormatted = fFormatter != null && PageCount > 0;
				AppUtils.Enable(aFormatted, ItemToolSave, ItemMenuSave, ItemToolPrint, ItemMenuPrint,
					ItemToolCopy, ItemMenuCopyImage, ItemPopCropImage);
				AppUtils.Enable(fReport != null, ItemToolBrowse, ItemMenuBrowse);
				int aPage = StartPage;
				AppUtils.Enable(aFormatted && aPage > 0, ItemToolFirst, ItemToolPrev);
				AppUtils.Enable(aFormatted && aPage < PageCount - 1, ItemToolNext, ItemToolLast);
				ItemToolStartPageEdit.Text = aFormatted ? (aPage + 1).ToString() : "";
				ItemToolPageCountLabel.Text = "/ " + PageCount.ToString();
			} finally {
				fUpdateLevel--;
			}
			AppUtils.UpdateModelForm(this);
			AppData.AppForm?.UpdateForm();
		}

		/// <summary>
		/// Turns the one-based text into the zero-based StartPage, so "7" becomes 6; text that does
		/// not parse leaves the page as it is.
		/// </summary>
		protected void CommitPageNumber() {
			int aPageNumber;
			if (int.TryParse(ItemToolStartPageEdit.Text, out aPageNumber)) {
				StartPage = aPageNumber - 1;
			}
		}

		/// <summary>
		/// Queues this control at most once, and only while it is visible and initialized;
		/// otherwise VisibleChanged queues it later.
		/// </summary>
		protected void CommitFormatting() {
			if (Visible && fInitialized) {
				if (!(AppData.ToDoQueue.Contains(this))) {
					AppData.ToDoQueue.Enqueue(this);
				}
			}
		}

		/// <summary>
		/// Page settings start from a clone of a temporary PrintDocument's defaults. Unless report
		/// borders are in use, the margins come from AppSettings.DefaultReportBorder. The menu and
		/// toolbar are handed to the inherited CtrlMenu and CtrlTool.
		/// </summary>
		public CtrlFormReport() {
			InitializeComponent();
			using (var aDocument = new PrintDocument()) {
				fPageSettings = (PageSettings)(aDocument.DefaultPageSettings.Clone());
			}
			if (!(AppSettings.UseReportBorders)) {
				var aBorder = AppSettings.DefaultReportBorder;
				fPageSettings.Margins.Left = aBorder.Left;
				fPageSettings.Margins.Right = aBorder.Right;
				fPageSettings.Margins.Top = aBorder.Top;
				fPageSettings.Margins.Bottom = aBorder.Bottom;
			}
			CtrlMenu = FormMenu;
			CtrlTool = FormTool;
			// Keeps the page box as wide as designed where the host does not size it (Mono).
			ItemToolStartPageEdit.TextBox.MinimumSize = ItemToolStartPageEdit.Size;
			fNeedRemake = false;
			StartPage = 0;
			Viewer.Focus();
		}

		/// <summary>
		/// Clears the formatter and document references and enables queued formatting; must run
		/// before CommitFormatting has any effect.
		/// </summary>
		public void Init() {
			fFormatter = null;
			fDocument = null;
			fInitialized = true;
			UpdateForm();
		}

		/// <summary>
		/// Shows the "Making report" panel and queues a full rebuild.
		/// </summary>
		public void DoEnter() {
			fNeedRemake = true;
			PanelMessage.Visible = true;
			CommitFormatting();
		}

		/// <summary>
		/// Afterwards PageCount reads 0 and the copy handlers return early until the next format.
		/// </summary>
		public void DoLeave() {
			fNeedRemake = true;
			fFormatter = null;
		}

		/// <summary>
		/// Refresh paints the message panel before the remake blocks the UI. The panel is hidden
		/// and the preview refreshed even when no remake was needed.
		/// </summary>
		public void DoFormat() {
			if (!(Disposing) && fNeedRemake) {
				PanelMessage.Visible = true;
				this.Refresh();
				RemakeReport();
			}
			PanelMessage.Visible = false;
			Viewer.Focus();
			Viewer.RefreshPreview();
		}

		public void DoKeyDown(object sender, KeyEventArgs e) {
		}

		public void SaveState() {
			var lModelForm = AppUtils.ModelForm(this.Model);
			if (lModelForm != null) {
				lModelForm.SaveState();
			}
		}

		public void DataChanged() {
			DoEnter();
		}

		/// <summary>
		/// Setting the flag stops RemakeReport from skipping; OnRemake runs after the preview is
		/// refreshed.
		/// </summary>
		public void ForceRemake() {
			fNeedRemake = true;
			RemakeReport();
			Viewer.RefreshPreview();
			if (OnRemake != null) {
				OnRemake();
			}
		}

		public void SettingsChanged() {
			// Requires a report to be set; the settings change is passed to the report before it
			// is rebuilt.
			fReport.SettingsChanged();
			ForceRemake();
		}

		public DexiModel Model {
			// Null while no report is set.
			get { return (fReport == null) ? null : fReport.Model; }
		}

		public DexiReport Report {
			get { return fReport; }
			set {
				SetReport(value);
			}
		}

		public bool FormMode {
			get { return fFormMode; }
			set {
				fFormMode = value;
			}
		}

		public FormReportParameters ParamForm {
			get { return fParamForm; }
			set {
				fParamForm = value;
			}
		}

		public FormReportManager ManagerForm {
			get { return fManagerForm; }
			set {
				fManagerForm = value;
			}
		}

		public int PageCount {
			// Number of rendered page images, or 0 when the report is not formatted.
			get { return (fFormatter != null) ? fFormatter.ImagePageCount : 0; }
		}

		/// <summary>
		/// Zero-based page kept by Viewer; the toolbar box shows it plus one.
		/// </summary>
		public int StartPage
		{
			get { return Viewer.StartPage; }
			set { Viewer.StartPage = value; }
		}

		public Action OnRemake {
			get { return fOnRemake; }
			set {
				fOnRemake = value;
			}
		}
	}
}
