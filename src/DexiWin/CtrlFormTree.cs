/*
 * Shows the model's attribute tree as a bitmap in a scrollable picture box with zoom. ReDraw
 * obtains a layout (shared with the model window when it shows the same model), rebuilds the tree
 * from the model and replaces the picture; UpdateZoom then sizes the stretched picture box by the
 * zoom mode. Menu and tool-bar items only set Zoom or ZoomMode, panel resizing re-runs the zoom,
 * and becoming visible re-runs ReDraw. Setting Model drops the cached layout so the next ReDraw
 * chooses one again.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DexiLibrary;

namespace DexiWin {
  /// <summary>
  /// Tab (or FormTree window) showing the model's attribute tree drawn as a graph, with zoom.
  /// </summary>
  public class CtrlFormTree : CtrlForm {
    private MenuStrip FormMenu;
    private ToolStrip FormTool;
    private ToolStripMenuItem ItemMenuView;
    private ToolStripMenuItem ItemMenuViewZoom;
    private ToolStripSplitButton ItemToolZoom;
    private ZoomablePanel TreePanel;
    private PictureBox TreePicture;

    private DexiModel fModel;
    private DexiTreeDrawingAlgorithm fDrawing;
    private PreviewZoomMode fZoomMode = PreviewZoomMode.ActualSize;
    private double fZoom = 1d;

    public CtrlFormTree() {
      InitializeComponent();
      CtrlMenu = FormMenu;
      CtrlTool = FormTool;
    }

    /// <summary>
    /// The tool-bar button toggles between Actual Size and Full Page; Zoom In and Zoom Out multiply
    /// the factor in use by 1.25 (1 → 1.25 → 1.5625) and thereby switch to custom zoom; the picture
    /// box stretches its image, so resizing it scales the tree.
    /// </summary>
    private void InitializeComponent() {
      FormMenu = new MenuStrip();
      FormTool = new ToolStrip();
      ItemMenuView = new ToolStripMenuItem("&View") { MergeAction = MergeAction.Insert, MergeIndex = 2 };
      ItemMenuViewZoom = new ToolStripMenuItem("&Zoom", DEXiWin.Properties.Resources.PrevZoom);
      ItemToolZoom = new ToolStripSplitButton("&Zoom", DEXiWin.Properties.Resources.PrevZoom) { DisplayStyle = ToolStripItemDisplayStyle.Image, ToolTipText = "Zoom" };
      TreePanel = new ZoomablePanel();
      TreePicture = new PictureBox();
      SuspendLayout();
      // The same zoom entries are offered in the View menu and on the tool bar.
      foreach (var lItems in new[] { ItemMenuViewZoom.DropDownItems, ItemToolZoom.DropDownItems }) {
        lItems.Add("Actual Size", DEXiWin.Properties.Resources.PrevZoom100, (s, e) => ZoomMode = PreviewZoomMode.ActualSize);
        lItems.Add("Full Page", DEXiWin.Properties.Resources.PrevZoomFullPage, (s, e) => ZoomMode = PreviewZoomMode.FullPage);
        lItems.Add("Page Width", DEXiWin.Properties.Resources.PrevZoomPageWidth, (s, e) => ZoomMode = PreviewZoomMode.PageWidth);
        lItems.Add(new ToolStripSeparator());
        lItems.Add("Zoom In", null, (s, e) => Zoom = fZoom * 1.25);
        lItems.Add("Zoom Out", null, (s, e) => Zoom = fZoom / 1.25);
      }
      ItemToolZoom.ButtonClick += (s, e) => ZoomMode = (fZoomMode != PreviewZoomMode.ActualSize) ? PreviewZoomMode.ActualSize : PreviewZoomMode.FullPage;
      ItemMenuView.DropDownItems.Add(ItemMenuViewZoom);
      FormMenu.Items.Add(ItemMenuView);
      FormTool.Items.Add(ItemToolZoom);
      TreePicture.Location = new Point(0, 0);
      TreePicture.SizeMode = PictureBoxSizeMode.StretchImage;
      TreePanel.AutoScroll = true;
      TreePanel.BackColor = Color.White;
      TreePanel.Dock = DockStyle.Fill;
      TreePanel.Controls.Add(TreePicture);
      TreePanel.Resize += (s, e) => UpdateZoom();
      Controls.Add(TreePanel);
      Controls.Add(FormTool);
      Controls.Add(FormMenu);
      Name = "CtrlFormTree";
      VisibleChanged += (s, e) => { if (Visible) ReDraw(); };
      ResumeLayout(false);
      PerformLayout();
    }

    protected override void Dispose(bool aDisposing) {
      if (aDisposing) {
        TreePicture.Image?.Dispose();
        TreePicture.Image = null;
      }
      base.Dispose(aDisposing);
    }

    public DexiModel Model {
      get { return fModel; }
      // The layout belongs to the previous model, so it is dropped and ReDraw picks a new one.
      set { fModel = value; fDrawing = null; }
    }

    /// <summary>The layout of the shown tree; null until drawn.</summary>
    public DexiTreeDrawingAlgorithm Drawing { get { return fDrawing; } }

    /// <summary>Setting a zoom factor switches to custom zoom.</summary>
    public double Zoom {
      get { return fZoom; }
      // The value is clamped to 0.1..5 by UpdateZoom.
      set { fZoom = value; fZoomMode = PreviewZoomMode.Custom; UpdateZoom(); }
    }

    public PreviewZoomMode ZoomMode {
      get { return fZoomMode; }
      set { fZoomMode = value; UpdateZoom(); }
    }

    public void Init() {
      ReDraw();
    }

    /// <summary>
    /// Lays out and draws the model's current tree; in a model window its FormModel's drawing
    /// algorithm is used.
    /// </summary>
    public void ReDraw() {
      if (fModel == null)
        return;
      if (fDrawing == null) {
        // When the enclosing model window shows the same model, its layout is reused, so this tab
        // and that window share one object.
        FormModel lForm = AppUtils.ModelForm(this);
        fDrawing = (lForm != null && lForm.Model == fModel) ? lForm.DrawingAlgorithm : new DexiTreeDrawingAlgorithm(fModel);
      }
      Image lOld = TreePicture.Image;
      // Locked because the layout object may be shared with the model window; MakeTree first
      // rebuilds the nodes from the model's current attributes.
      lock (fDrawing) {
        fDrawing.MakeTree();
        TreePicture.Image = fDrawing.MakeBitmap();
      }
      // The old image is disposed only after the picture box holds the new one.
      lOld?.Dispose();
      UpdateZoom();
    }

    /// <summary>Sizes the picture by the zoom mode; fZoom then holds the factor in use.</summary>
    protected void UpdateZoom() {
      Image lImage = TreePicture.Image;
      if (lImage == null)
        return;
      Size lClient = TreePanel.ClientSize;
      // Fit factors: a 800×600 client and a 1600×400 image give 0.5 across and 1.5 down, so Page
      // Width and Full Page both use 0.5; Custom keeps fZoom.
      double lFitX = (double)lClient.Width / lImage.Width;
      double lFitY = (double)lClient.Height / lImage.Height;
      switch (fZoomMode) {
        case PreviewZoomMode.ActualSize: fZoom = 1d; break;
        case PreviewZoomMode.PageWidth: fZoom = lFitX; break;
        case PreviewZoomMode.FullPage:
        case PreviewZoomMode.TwoPages: fZoom = Math.Min(lFitX, lFitY); break;
      }
      // For instance a tiny tree whose fit would be 10 is shown at 5.
      fZoom = Math.Min(5d, Math.Max(0.1, fZoom));
      TreePicture.Size = new Size((int)(lImage.Width * fZoom), (int)(lImage.Height * fZoom));
    }
  }
}
