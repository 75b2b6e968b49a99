using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DexiUtils;

namespace DexiWin
{
  public class CtrlPreview : UserControl
  {
    public CtrlPreview()
    {
      // This call is required by the Windows.Forms Designer.
      InitializeComponent();

      // This goes through SetBackColor, which creates fBackBrush. OnPaint needs that brush before
      // the first paint.
      BackColor = SystemColors.AppWorkspace;
      ZoomMode = PreviewZoomMode.PageWidth;
      StartPage = 0;

      // Double buffering works with OnPaintBackground being empty and OnPaint filling the whole
      // client area.
      SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
    }

    #region Component Designer generated code
    /// <summary> 
    /// Required method for Designer support - do not modify 
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      // 
      // CtrlPreview
      // 
      this.Name = "CtrlPreview";
    }
    #endregion

    #region Fields

    private RptPrintDocument fDocument = null;
    private RptImageFormatter fFormatter = null;
    private PreviewZoomMode fZoomMode;
    private double fZoom;
    private int fStartPage;
    private Brush fBackBrush;
    private Point fPtLast;
    private int fPageBottom;

    private const int MARGIN = 4;

    /// <summary>
    /// A negative value means the metafile-to-pixel factors have not been computed yet.
    /// </summary>
    PointF fHimm2pix = new PointF(-1.0f, -1.0f);

    private System.ComponentModel.Container components = null;
    #endregion

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
    protected override void Dispose(bool aDisposing)
    {
      if (aDisposing && (components != null))
      {
        components.Dispose();
      }
      base.Dispose(aDisposing);
    }

    #region Properties

    /// <summary>
    /// Sets the containing document for the preview.
    /// </summary>
    /// <param name="aDocument">New document</param>
    protected void SetDocument(RptPrintDocument aDocument)
    {
      fDocument = aDocument;
      fFormatter = (fDocument == null) ? null : fDocument.Formatter;
      RefreshPreview();
    }

    /// <summary>
    /// Sets the zoom mode to use.
    /// </summary>
    /// <param name="aZoomMode">New zoom mode</param>
    protected void SetZoomMode(PreviewZoomMode aZoomMode)
    {
      if (aZoomMode != fZoomMode)
      {
        fZoomMode = aZoomMode;
        UpdateScrollBars();
        OnZoomModeChanged(EventArgs.Empty);
      }
    }

    /// <summary>
    /// Sets the current zoom factor to use if the ZoomMode is Custom.
    /// </summary>
    /// <param name="aZoom">Zoom factor (1.0 = 100%)</param>
    protected void SetZoom(double aZoom)
    {
      // Setting the same value still switches a non-custom mode to Custom.
      if ((aZoom != fZoom) || (ZoomMode != PreviewZoomMode.Custom))
      {
        // The mode is switched first, so the update it triggers still uses the old zoom. Both are
        // then refreshed with the new factor.
        ZoomMode = PreviewZoomMode.Custom;
        fZoom = aZoom;
        UpdateScrollBars();
        OnZoomModeChanged(EventArgs.Empty);
      }
    }

    /// <summary>
    /// Sets the index of the page to be displayed.
    /// </summary>
    /// <param name="aStartPage">New start page index</param>
    protected void SetStartPage(int aStartPage)
    {
      // The upper clamp runs first. With no pages it gives -1, and the lower clamp then raises
      // that to 0.
      if (aStartPage > (PageCount - 1))
      {
        aStartPage = PageCount - 1;
      }
      if (aStartPage < 0)
      {
        aStartPage = 0;
      }
      if (aStartPage != fStartPage)
      {
        fStartPage = aStartPage;
        UpdateScrollBars();
        OnStartPageChanged(EventArgs.Empty);
      }
    }

    /// <summary>
    /// Sets the background colour
    /// </summary>
    /// <param name="aColor">Colour</param>
    protected void SetBackColor(Color aColor)
    {
      base.BackColor = aColor;
      fBackBrush = new SolidBrush(aColor);
    }

    /// <summary>
    /// Updates scroll bars to the current setup.
    /// </summary>
    protected void UpdateScrollBars()
    {
      Rectangle imgRc = Rectangle.Empty;
      if ((fFormatter != null) && (fFormatter.HasImage(StartPage)))
      {
        using (Image img = fFormatter.GetImage(StartPage))
        {
          imgRc = GetImageRectangle(img);
        }
      }
      Size xSize = new Size(0, 0);

      // PageWidth scrolls only vertically. FullPage and TwoPages keep a zero size, so they have no
      // scroll range.
      switch (fZoomMode)
      {
        case PreviewZoomMode.PageWidth:
          xSize = new Size(0, imgRc.Height + (2 * MARGIN));
          break;
        case PreviewZoomMode.ActualSize:
        case PreviewZoomMode.Custom:
          xSize = new Size(imgRc.Width + (2 * MARGIN), imgRc.Height + (2 * MARGIN));
          break;
      }
      if (xSize != AutoScrollMinSize)
      {
        AutoScrollMinSize = xSize;
      }

      UpdatePreview();
    }

    /// <summary>
    /// Updates the preview to be within the page count range
    /// </summary>
    protected void UpdatePreview()
    {
      // The same clamping as SetStartPage, for when the page count shrinks beneath the current
      // page.
      if (fStartPage > (PageCount - 1))
      {
        fStartPage = PageCount - 1;
      }
      if (fStartPage < 0)
      {
        fStartPage = 0;
      }
      Invalidate();
    }
    #endregion

    #region Events
    /// <summary>
    /// Raises the StartPageChanged event.
    /// </summary>
    /// <param name="e">Event parameter (not used)</param>
    protected void OnStartPageChanged(EventArgs e)
    {
      StartPageChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the PageCountChanged event.
    /// </summary>
    /// <param name="e">Event parameter (not used)</param>
    protected void OnPageCountChanged(EventArgs e)
    {
      PageCountChanged?.Invoke(this, e);
    }

    /// <summary>
    /// Raises the ZoomModeChanged event.
    /// </summary>
    /// <param name="e">Event parameter (not used)</param>
    protected void OnZoomModeChanged(EventArgs e)
    {
      ZoomModeChanged?.Invoke(this, e);
    }
    #endregion

    #region Properties

    /// <summary>
    /// Document to preview.
    /// </summary>
    public RptPrintDocument Document
    {
      get { return fDocument; }
      set { SetDocument(value); }
    }

    /// <summary>
    /// Should the image be fitted to the window,
    /// or viewed at actual size.
    /// </summary>
    [DefaultValue(PreviewZoomMode.PageWidth)]
    public PreviewZoomMode ZoomMode
    {
      get { return fZoomMode; }
      set { SetZoomMode(value); }
    }

    /// <summary>
    /// Custom zoom factor
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public double Zoom
    {
      get { return fZoom; }
      set { SetZoom(value); }
    }

    /// <summary>
    /// Start page index
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int StartPage
    {
      get { return fStartPage; }
      set { SetStartPage(value); }
    }

    /// <summary>
    /// Returns page count
    /// </summary>
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
    public int PageCount
    {
      get { return (fFormatter != null) ? fFormatter.PageCount : 0; }
    }

    /// <summary>
    /// Sets rendering background colour
    /// </summary>
    [DefaultValue(typeof(Color), "AppWorkspace")]
    public override Color BackColor
    {
      get { return base.BackColor; }
      set { SetBackColor(value); }
    }

    /// <summary>
    /// Get image page by index
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("Page")]
    [Browsable(false)]
    public RptImagePage this[int aIdx]
    {
      get { return fFormatter[aIdx]; }
    }
    #endregion

    #region Events

    /// <summary>
    /// StartPageChanged event indicates that the starting page (top left
    /// of the display) has been changed.
    /// </summary>
    public event EventHandler StartPageChanged;

    /// <summary>
    /// PageCountChanged event indicates that the page count
    /// has been changed.
    /// </summary>
    public event EventHandler PageCountChanged;

    /// <summary>
    /// ZoomModeChanged event indicates that the ZoomMode
    /// has been changed.
    /// </summary>
    public event EventHandler ZoomModeChanged;
    #endregion

    #region Methods
    /// <summary>
    /// Repaints the display and updates the scroll bars after changes
    /// to the page count, etc.
    /// </summary>
    public void RefreshPreview()
    {
      UpdatePreview();
      UpdateScrollBars();
    }

    /// <summary>
    /// Sets scroll bar values to the top left of the page.
    /// </summary>
    public void Home()
    {
      AutoScrollPosition = Point.Empty;
    }
    #endregion

    #region keyboard support
    /// <summary>
    /// Supports keyboard navigation through the document
    /// </summary>
    /// <param name="keyData"></param>
    /// <returns></returns>
    protected override bool IsInputKey(Keys keyData)
    {
      // Without this, arrows and paging keys move focus between controls and never reach
      // OnKeyDown.
      switch (keyData)
      {
        case Keys.Left:
        case Keys.Right:
        case Keys.Up:
        case Keys.Down:
        case Keys.PageUp:
        case Keys.PageDown:
        case Keys.Home:
        case Keys.End:
          return true;
        default:
          return base.IsInputKey(keyData);
      }
    }

    /// <summary>
    /// Override the OnKeyDown method to handle standard keys.
    /// To AutoScroll when PicturePanel has the focus, don't forget to override IsInputKey
    /// </summary>
    /// <param name="e"></param>
    protected override void OnKeyDown(KeyEventArgs e)
    {
      // Handlers of KeyDown run first. If one of them sets Handled, the default navigation is
      // skipped.
      base.OnKeyDown(e);

      if (e.Handled)
        return;

      bool bCtrl = ((ModifierKeys & Keys.Control) == Keys.Control);
      Point AutoPos;
      switch (e.KeyCode)
      {
        case Keys.Down:
        case Keys.Left:
        case Keys.Right:
        case Keys.Up:
          // In whole-page modes there is nothing to scroll, so arrows turn pages instead.
          if ((ZoomMode == PreviewZoomMode.FullPage) || (ZoomMode == PreviewZoomMode.TwoPages))
          {
            switch (e.KeyCode)
            {
              case Keys.Up:
              case Keys.Left:
                StartPage--;
                break;
              case Keys.Right:
              case Keys.Down:
                StartPage++;
                break;
            }
          }
          // Adjust the AutoScrollPosition
          AutoPos = AutoScrollPosition;
          switch (e.KeyCode)
          {
            case Keys.Left:
              AutoPos.X += 20;
              break;
            case Keys.Right:
              AutoPos.X -= 20;
              break;
            case Keys.Up:
              AutoPos.Y += 20;
              break;
            case Keys.Down:
              AutoPos.Y -= 20;
              break;
          }
          // AutoScrollPosition reads back as negative offsets but is set with positive ones, hence
          // the negation. For example, a read of (0,-100) with Down gives -120, which is set as
          // 120, so the view scrolls down 20 pixels.
          AutoScrollPosition = new Point(-AutoPos.X, -AutoPos.Y);
          break;
        case Keys.PageUp:
          if (bCtrl)
          {
            AutoScrollPosition = Point.Empty;
            StartPage = 0;
          }
          else
          {
            StartPage--;
          }
          break;
        case Keys.PageDown:
          if (bCtrl)
          {
            AutoScrollPosition = Point.Empty;
            StartPage = PageCount - 1;
          }
          else
          {
            StartPage++;
          }
          break;
        case Keys.Home:
          if (bCtrl)
          {
            StartPage = 0;
          }
          AutoScrollPosition = Point.Empty;
          break;
        case Keys.End:
          if (bCtrl)
          {
            StartPage = PageCount - 1;
            AutoScrollPosition = Point.Empty;
          }
          else
          {
            // fPageBottom is the bottom of the last painted page including its shadow. AutoScroll
            // clamps it to the scroll range.
            AutoScrollPosition = new Point(-AutoScrollPosition.X, fPageBottom - AutoScrollPosition.Y);
          }
          break;
        default:
          return;
      }
      e.Handled = true;
    }
    #endregion

    #region Mouse Events
    /// <summary>
    /// Updates the scroll bars when the control is resized.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnSizeChanged(EventArgs e)
    {
      UpdateScrollBars();

      base.OnSizeChanged(e);
    }

    /// <summary>
    /// Supports mouse dragging.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      base.OnMouseDown(e);

      // A drag starts only when there is a scroll range. The NoMove2D cursor itself serves as the
      // dragging flag.
      if ((e.Button == MouseButtons.Left) && (AutoScrollMinSize != Size.Empty))
      {
        Cursor = Cursors.NoMove2D;
        fPtLast = new Point(e.X, e.Y);
      }
    }

    /// <summary>
    /// Supports mouse dragging.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnMouseUp(MouseEventArgs e)
    {
      base.OnMouseUp(e);

      if ((e.Button == MouseButtons.Left) && (Cursor == Cursors.NoMove2D))
      {
        Cursor = Cursors.Default;
      }
    }

    /// <summary>
    /// Supports mouse dragging.
    /// </summary>
    /// <param name="e"></param>
    protected override void OnMouseMove(MouseEventArgs e)
    {
      base.OnMouseMove(e);

      if (Cursor == Cursors.NoMove2D)
      {
        int dx = e.X - fPtLast.X;
        int dy = e.Y - fPtLast.Y;
        if ((dx != 0) || (dy != 0))
        {
          Point tsPos = AutoScrollPosition;
          // The content follows the mouse. Dragging 10 pixels right from scroll offset 50 sets 40.
          AutoScrollPosition = new Point(-tsPos.X - dx, -tsPos.Y - dy);
          fPtLast = new Point(e.X, e.Y);
        }
      }
    }

    /// <summary>
    /// Supports mouse scroll wheel scrolling.
    /// </summary>
    /// <param name="e">Event parameters</param>
    protected override void OnMouseWheel(MouseEventArgs e)
    {
      if ((Control.ModifierKeys & Keys.Control) != 0)
      {
        // Zoom in/out
        Point ptScrollPos = AutoScrollPosition;
        Size minSize = AutoScrollMinSize;
        Point ptMouse = e.Location;

        // This is the cursor's position as a fraction of the scrollable size, in content
        // coordinates. For example, a mouse at 100 with scroll -200 over a width of 1000 gives
        // 0.3.
        var pfRelative =
          new PointF(
            (minSize.Width <= 0) ? 0 : (ptMouse.X - ptScrollPos.X) / (float)minSize.Width,
            (minSize.Height <= 0) ? 0 : (ptMouse.Y - ptScrollPos.Y) / (float)minSize.Height
          );

        // Each notch multiplies the zoom by 1.1 or 0.9. A zero delta counts as zooming out.
        var ratio = Zoom * ((e.Delta <= 0) ? 0.9 : 1.1);

        // This switches to Custom mode and recomputes AutoScrollMinSize, which is read again
        // below.
        Zoom = Math.Min(5.0, Math.Max(0.1, ratio));

        minSize = AutoScrollMinSize;
        // Rescrolls so the same content point stays under the cursor. With a new width of 1100,
        // 0.3*1100-100 gives 230.
        AutoScrollPosition =
          new Point(
            (int)(pfRelative.X * minSize.Width - ptMouse.X),
            (int)(pfRelative.Y * minSize.Height - ptMouse.Y)
          );
      }
      else
      {
        base.OnMouseWheel(e);
      }
    }

    #endregion

    #region Drawing code
    /// <summary>
    /// Prevents the display of the background.
    /// </summary>
    /// <param name="e">Event parameters</param>
    protected override void OnPaintBackground(PaintEventArgs e)
    {
    }

    /// <summary>
    /// Refreshes the display.
    /// </summary>
    /// <param name="e">Event parameters</param>
    protected override void OnPaint(PaintEventArgs e)
    {
      e.Graphics.FillRectangle(fBackBrush, ClientRectangle);

      if (fFormatter == null)
        return;

      if (fFormatter.HasImage(StartPage))
      {
        using (Image img = fFormatter.GetImage(StartPage))
        {
          Rectangle rc = GetImageRectangle(img);
          // A page that would be at most 2 pixels wide or high after margins is not drawn.
          if ((rc.Width > 2) && (rc.Height > 2))
          {
            rc.Offset(AutoScrollPosition);
            if (fZoomMode != PreviewZoomMode.TwoPages)
            {
              RenderPage(e.Graphics, img, rc);
            }
            else
            {
              // Each of the two pages gets half the width, less one margin between them.
              rc.Width = (rc.Width - MARGIN) / 2;
              RenderPage(e.Graphics, img, rc);
              if (fFormatter.HasImage(StartPage + 1))
              {
                using (Image img2 = fFormatter.GetImage(StartPage + 1))
                {
                  rc = GetImageRectangle(img2);
                  rc.Width = (rc.Width - MARGIN) / 2;
                  // The second page is moved right by its own half width plus MARGIN.
                  rc.Offset(rc.Width + MARGIN, 0);
                  RenderPage(e.Graphics, img2, rc);
                }
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Returns the size in pixels of an image.
    /// HACK: What a mess, have to set the pixel size according to the
    /// screen resolution.
    /// </summary>
    /// <param name="img">Image</param>
    /// <returns></returns>
    protected Size GetImageSizeInPixels(Image img)
    {
      // For bitmaps this is already in pixels. For metafiles it is in hundredths of a millimetre.
      SizeF sizef = img.PhysicalDimension;

      if (img is System.Drawing.Imaging.Metafile)
      {
        if (fHimm2pix.X < 0.0f)
        {
          using (Graphics g = CreateGraphics())
          {
            // There are 2540 hundredths of a millimetre to an inch. At 96 DPI a 21000-unit width
            // gives 21000*96/2540, about 793 pixels.
            fHimm2pix.X = (float)(g.DpiX / 2540.0);
            fHimm2pix.Y = (float)(g.DpiY / 2540.0);
          }
        }
        sizef.Width *= fHimm2pix.X;
        sizef.Height *= fHimm2pix.Y;
      }
      return Size.Truncate(sizef);
    }

    /// <summary>
    /// Returns the image rectangle used for rendering the image.
    /// </summary>
    /// <param name="img">Image</param>
    /// <returns>Rectangle</returns>
    protected Rectangle GetImageRectangle(Image img)
    {
      Size xSize = GetImageSizeInPixels(img);
      Rectangle rc = new Rectangle(0, 0, xSize.Width, xSize.Height);
      Rectangle rcClient = ClientRectangle;
      // In every mode except Custom, fZoom is overwritten here as a side effect, so Zoom reports
      // the factor in use. With Custom, the factor already stored is used unchanged.
      switch (fZoomMode)
      {
        case PreviewZoomMode.ActualSize:
          fZoom = 1.0;
          break;
        case PreviewZoomMode.TwoPages:
          {
            // The zoom fits two pages side by side. The doubled width is kept in rc, and OnPaint
            // halves it again for each page.
            rc.Width *= 2;
            double zoomX = (rc.Width <= 0) ? 0.0 : (double)rcClient.Width / rc.Width;
            double zoomY = (rc.Height <= 0) ? 0.0 : (double)rcClient.Height / rc.Height;
            fZoom = Math.Min(zoomX, zoomY);
          }
          break;
        case PreviewZoomMode.FullPage:
          {
            double zoomX = (rc.Width <= 0) ? 0.0 : (double)rcClient.Width / rc.Width;
            double zoomY = (rc.Height <= 0) ? 0.0 : (double)rcClient.Height / rc.Height;
            fZoom = Math.Min(zoomX, zoomY);
          }
          break;
        case PreviewZoomMode.PageWidth:
          // For example, a client 800 wide and a page 794 wide give about 1.0076, so the page
          // becomes 800 wide before the margins are applied.
          fZoom = (rc.Width <= 0) ? 0.0 : (double)rcClient.Width / rc.Width;
          break;
      }

      rc.Width = (int)(rc.Width * fZoom);
      rc.Height = (int)(rc.Height * fZoom);

      int margin = (rcClient.Width - rc.Width) / 2;
      // Pages are centred only when they are smaller than the client. Larger ones start at the
      // top-left so scrolling can reach every part.
      if (margin > 0)
      {
        rc.X += margin;
      }
      margin = (rcClient.Height - rc.Height) / 2;
      if (margin > 0)
      {
        rc.Y += margin;
      }

      // This leaves MARGIN pixels on each side. The 2*MARGIN added in UpdateScrollBars covers
      // this.
      rc.Inflate(-MARGIN, -MARGIN);

      if (fZoomMode == PreviewZoomMode.TwoPages)
      {
        // Each page loses another 2 pixels per side, which leaves room for the gap between the two
        // pages.
        rc.Inflate(-MARGIN / 2, 0);
      }

      return rc;
    }

    /// <summary>
    /// Renders a complete page.
    /// </summary>
    /// <param name="g"></param>
    /// <param name="img"></param>
    /// <param name="rc"></param>
    protected void RenderPage(Graphics g, Image img, Rectangle rc)
    {
      // A black outline one pixel down and right of the page acts as a drop shadow.
      rc.Offset(1, 1);
      g.DrawRectangle(Pens.Black, rc);
      rc.Offset(-1, -1);
      g.FillRectangle(Brushes.White, rc);
      g.DrawImage(img, rc);
      g.DrawRectangle(Pens.Black, rc);

      // The border pen reaches one pixel past Width and Height, so the clip exclusion is widened
      // to cover it.
      rc.Width += 1;
      rc.Height += 1;

      // Both the page and its shadow are excluded from the clip, so later drawing on this Graphics
      // cannot paint over them.
      g.ExcludeClip(rc);
      rc.Offset(1, 1);
      g.ExcludeClip(rc);

      fPageBottom = rc.Bottom;
    }

    #endregion
  }
}
