/*
 * Wraps a TabControl that draws its own tabs, with hover highlighting, per-tab icons, close
 * buttons and drag-to-reorder. The DrawItem handler lays out each tab and records where the close
 * button is on the ClosableTabPage. The mouse handlers use that rectangle and the page's hover
 * flags to repaint single tabs and to close a page on release. Dragging runs in order: MouseDown
 * remembers a candidate tab and point, MouseMove starts DoDragDrop once the pointer passes the
 * drag thresholds, and DragOver swaps tabs as the pointer crosses them. QueryContinueDrag then
 * either keeps the new order or restores the snapshot taken when the drag began.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DexiWin
{
  public class CtrlTabs : UserControl
  {
    public CtrlTabs()
    {
      InitializeComponent();

      // These styles make this control paint through double buffering in WM_PAINT and redraw on
      // resize, which reduces flicker.
      SetStyle( ControlStyles.DoubleBuffer, true );
      SetStyle( ControlStyles.AllPaintingInWmPaint, true );
      SetStyle( ControlStyles.UserPaint, true );
      SetStyle( ControlStyles.SupportsTransparentBackColor, false );
      SetStyle( ControlStyles.Opaque, false );
      SetStyle( ControlStyles.OptimizedDoubleBuffer, true );
      SetStyle( ControlStyles.ResizeRedraw, true );
    }

    /// Required designer variable.
    private System.ComponentModel.Container components = null;
    private System.Windows.Forms.TabControl TabCtrl;
    /// <summary>
    /// The pointer position at the left press. MouseMove measures the drag distance from this
    /// point.
    /// </summary>
    private Point fDragStartPoint;
    /// <summary>
    /// A snapshot of the page order taken when a drag starts. It is non-null exactly while a move
    /// is in progress and is used to undo the move on cancel.
    /// </summary>
    private TabPage[] fTabPageState = null;
    /// <summary>
    /// The movable tab under the left press. Only this tab can start a drag.
    /// </summary>
    ClosableTabPage fPreDraggedTab = null;

    /// <summary>
    /// A movement larger than this many pixels on either axis counts as a drag.
    /// </summary>
    private System.Int32 fMinimumHorizontalDragDistance = 5;
    private System.Int32 fMinimumVerticalDragDistance = 5;

    private void InitializeComponent()
    {
      this.TabCtrl = new System.Windows.Forms.TabControl();
      this.SuspendLayout();
      //
      // TabCtrl
      //
      this.TabCtrl.AllowDrop = true;
      this.TabCtrl.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TabCtrl.DrawMode = System.Windows.Forms.TabDrawMode.OwnerDrawFixed;
      this.TabCtrl.ItemSize = new System.Drawing.Size(120, 24);
      this.TabCtrl.Location = new System.Drawing.Point(0, 0);
      this.TabCtrl.Name = "TabCtrl";
      this.TabCtrl.SelectedIndex = 0;
      this.TabCtrl.Size = new System.Drawing.Size(668, 388);
      this.TabCtrl.SizeMode = System.Windows.Forms.TabSizeMode.Fixed;
      this.TabCtrl.TabIndex = 0;
      this.TabCtrl.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.TabCtrl_DrawItem);
      this.TabCtrl.SelectedIndexChanged += new System.EventHandler(this.TabCtrl_SelectedIndexChanged);
      this.TabCtrl.DragOver += new System.Windows.Forms.DragEventHandler(this.TabCtrl_DragOver);
      this.TabCtrl.QueryContinueDrag += new System.Windows.Forms.QueryContinueDragEventHandler(this.TabCtrl_QueryContinueDrag);
      this.TabCtrl.MouseDown += new System.Windows.Forms.MouseEventHandler(this.TabCtrl_MouseDown);
      this.TabCtrl.MouseLeave += new System.EventHandler(this.TabCtrl_MouseLeave);
      this.TabCtrl.MouseMove += new System.Windows.Forms.MouseEventHandler(this.TabCtrl_MouseMove);
      this.TabCtrl.MouseUp += new System.Windows.Forms.MouseEventHandler(this.TabCtrl_MouseUp);
      //
      // CtrlTabs
      //
      this.Controls.Add(this.TabCtrl);
      this.Name = "CtrlTabs";
      this.Size = new System.Drawing.Size(668, 388);
      this.ResumeLayout(false);

    }
    #region Event Handlers
    private void TabCtrl_QueryContinueDrag(
      object sender, 
      QueryContinueDragEventArgs e )
    {
      // Drop keeps the order produced during dragging, while cancel restores the snapshot and
      // reselects the dragged tab.
      if ( e.Action == DragAction.Cancel )
        CancelMove();
      else if ( e.Action == DragAction.Drop )
        EndMove();
    }

    private void TabCtrl_DragOver(
      object sender, 
      DragEventArgs e )
    {
      // Ignores drags that this control did not start through BeginMove.
      if ( !IsMoving )
        return;

      Point loc = new Point( e.X, e.Y );
      // Screen coordinates are mapped to this control's client area. The tab control fills the
      // control from its origin, so the point also matches GetTabRect.
      loc = PointToClient( loc );

      if ( TabCtrl.TabPages != null )
      {
        foreach ( object obj in TabCtrl.TabPages )
        {
          if ( obj is ClosableTabPage )
          {
            ClosableTabPage target = (ClosableTabPage)obj;
            // Only the first tab under the pointer is handled, and only when the drag data holds a
            // ClosableTabPage.
            if ( TabCtrl.GetTabRect( target.Index ).Contains( loc ) &&
              e.Data.GetDataPresent( typeof( ClosableTabPage ) ) )
            {
              e.Effect = DragDropEffects.Move;
              ClosableTabPage source = (ClosableTabPage)
              e.Data.GetData( typeof( ClosableTabPage ) );

              // The dragged page swaps places with the tab under the pointer and becomes selected.
              // Sliding over several tabs walks it step by step across them.
              SwapTabPages( source.Index, target.Index );
              return;
            }
          }
        }
      }
    }

    private void TabCtrl_SelectedIndexChanged( object sender, EventArgs e )
    {
      // Repaints every tab so the bold text and white fill move to the new selection.
      TabCtrl.Invalidate();
    }

    private void TabCtrl_MouseLeave( object sender, EventArgs e )
    {
      // Disable all tab page highlighting on mouse exit
      if ( TabCtrl.TabPages != null )
      {
        foreach ( object obj in TabCtrl.TabPages )
        {
          if ( obj is ClosableTabPage )
          {
            ClosableTabPage page = obj as ClosableTabPage;
            Rectangle r = TabCtrl.GetTabRect( page.Index );

            // All three flags are cleared, so no highlight or pressed close image remains after
            // the pointer leaves.
            page.IsHovering = false;
            page.IsHoveringClose = false;
            page.IsHoveringPress = false;

            TabCtrl.Invalidate( r );
          }
        }
      }
    }

    /// <summary>
    /// Updates each page's hover flags and repaints only the tabs whose state changed. A drag
    /// starts only for the tab recorded at MouseDown, with the left button held and the pointer
    /// still over that tab, once IsDragGesture reports enough movement.
    /// </summary>
    private void TabCtrl_MouseMove( object sender, MouseEventArgs e )
    {
      if ( TabCtrl.TabPages != null )
      {
        foreach ( object obj in TabCtrl.TabPages )
        {
          if ( obj is ClosableTabPage )
          {
            ClosableTabPage page = obj as ClosableTabPage;
            Rectangle r = TabCtrl.GetTabRect( page.Index );

            // Test if the pointer is hovering over the 'Close' button
            if ( page.CloseButtonRectangle != null )
            {
              // A state change happens only on the transition into or out of the close rectangle,
              // so ordinary moves cause no repaint. Leaving the rectangle also drops the pressed
              // look.
              if ( page.CloseButtonRectangle.Value.Contains( e.Location ) &&
                !page.IsHoveringClose )
              {
                page.IsHoveringClose = true;
                page.IsHoveringPress = false;
                TabCtrl.Invalidate( r );
              }
              else if ( !page.CloseButtonRectangle.Value.Contains( e.Location ) &&
                page.IsHoveringClose )
              {
                page.IsHoveringClose = false;
                page.IsHoveringPress = false;
                TabCtrl.Invalidate( r );
              }
            }

            // Test if the pointer is on an inactive tab
            if ( TabCtrl.GetTabRect( page.Index ).Contains( e.Location )
              && !page.IsHovering )
            {
              page.IsHovering = true;
              TabCtrl.Invalidate( r );
            }
            else if ( !TabCtrl.GetTabRect( page.Index ).Contains( e.Location ) &&
              page.IsHovering )
            {
              page.IsHovering = false;
              TabCtrl.Invalidate( r );
            }

            // Start dragging if need
            if ( TabCtrl.AllowDrop &&
              page.AllowMove &&
              page.IsHovering &&
              page == fPreDraggedTab &&
              e.Button == MouseButtons.Left &&
              IsDragGesture( fDragStartPoint, e.Location ) )
              BeginMove();
          }
        }
      }
    }

    /// <summary>
    /// Closes the first page whose last drawn close rectangle contains the release point and stops
    /// there, because closing changes the page collection.
    /// </summary>
    private void TabCtrl_MouseUp( object sender, MouseEventArgs e )
    {
      if ( e.Button == MouseButtons.Left )
      {
        if ( TabCtrl.TabPages != null )
        {
          foreach ( object obj in TabCtrl.TabPages )
          {
            if ( obj is ClosableTabPage )
            {
              ClosableTabPage page = obj as ClosableTabPage;

              if ( page.CloseButtonRectangle != null && page.CloseButtonRectangle.Value.Contains( e.Location ) )
              {
                page.Close();
                return;
              }
            }
          }
        }
      }
    }

    private void TabCtrl_MouseDown( object sender, MouseEventArgs e )
    {
      if ( e.Button == MouseButtons.Left )
      {
        if ( TabCtrl.TabPages != null )
        {
          foreach ( object obj in TabCtrl.TabPages )
          {
            if ( obj is ClosableTabPage )
            {
              ClosableTabPage page = obj as ClosableTabPage;
              Rectangle r = TabCtrl.GetTabRect( page.Index );

              // A press on a hovered close button only switches to the pressed image and returns
              // early, so it cannot also start a drag.
              if ( page.IsHoveringClose )
              {
                page.IsHoveringPress = true;
                TabCtrl.Invalidate( r );
                return;
              }

              // A press elsewhere on a movable tab records it as the drag candidate. A tab later
              // in the collection whose rectangle also contains the point would replace it.
              if ( TabCtrl.AllowDrop && page.AllowMove && r.Contains( e.Location ) )
              {
                fPreDraggedTab = page;
                fDragStartPoint = e.Location;
              }
            }
          }
        }
      }
    }

    /// <summary>
    /// Tabs are laid out from the left as padding, icon, padding and text, with the close image
    /// right-aligned inside the padding. For example, with a 120-pixel tab at X 0, TabPadding 6 and
    /// a 16-pixel close image, the button sits at X 98. Text without an icon starts at 6 and has 98
    /// - 6 - 6 = 86 pixels before it is trimmed.
    /// </summary>
    private void TabCtrl_DrawItem( object sender, DrawItemEventArgs e )
    {
      Int32 textLeft;
      Int32 xOffset = e.Bounds.X;
      Int32 yOffset = 0;
      Int32 xCloseButtonOffset = e.Bounds.Right;
      Int32 yCloseButtonOffset = 0;

      TabPage tabPage = TabCtrl.TabPages[ e.Index ];
      ClosableTabPage closable = tabPage as ClosableTabPage;
      Rectangle bounds = TabCtrl.GetTabRect( e.Index );

      // Paint the tab page depending on the selected and hover states
      if ( e.State == DrawItemState.Selected )
      {
        using ( SolidBrush b = new SolidBrush( Color.White ) )
          e.Graphics.FillRectangle( b, bounds );
      }
      else if ( closable != null && closable.IsHovering )
      {
        using ( System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(
          bounds, Color.White, Color.LightBlue, System.Drawing.Drawing2D.LinearGradientMode.Vertical ) )
          e.Graphics.FillRectangle( b, bounds );
      }
      else
      {
        using ( System.Drawing.Drawing2D.LinearGradientBrush b = new System.Drawing.Drawing2D.LinearGradientBrush(
          bounds, Color.White, Color.LightGray, System.Drawing.Drawing2D.LinearGradientMode.Vertical ) )
          e.Graphics.FillRectangle( b, bounds );
      }

      // Draw TabPage icon next to text
      Image image;
      if ( TabCtrl.ImageList != null &&
        ( tabPage.ImageIndex >= 0 || !String.IsNullOrEmpty( tabPage.ImageKey ) ) )
      {
        // ImageIndex takes priority over ImageKey when both are set.
        image = ( tabPage.ImageIndex >= 0 ) ?
          TabCtrl.ImageList.Images[ tabPage.ImageIndex ] :
          TabCtrl.ImageList.Images[ tabPage.ImageKey ];

        if ( image != null )
        {
          xOffset = bounds.X + TabPadding;
          yOffset = ( bounds.Height - image.Height ) / 2;
          e.Graphics.DrawImageUnscaled( image, xOffset, yOffset + bounds.Y );

          xOffset += image.Width;
        }
      }

      // Draw 'Close' button on every tab page
      if ( closable != null && closable.AllowClose )
      {
        // The pressed image wins over the hover image, and each falls back to the normal image
        // when unset.
        image = closable.CloseImage;

        if ( closable.IsHoveringPress && closable.CloseImagePress != null )
          image = closable.CloseImagePress;
        else if ( closable.IsHoveringClose && closable.CloseImageHover != null )
          image = closable.CloseImageHover;

        if ( image != null )
        {
          xCloseButtonOffset = bounds.Right - TabPadding - image.Width;
          yCloseButtonOffset = ( bounds.Height - image.Height + bounds.Y ) / 2;
          // The stored rectangle is what MouseMove and MouseUp hit-test against, so it is
          // refreshed on every paint.
          closable.CloseButtonRectangle = new Rectangle(
            xCloseButtonOffset, yCloseButtonOffset, image.Width, image.Height );

          e.Graphics.DrawImageUnscaled( image, xCloseButtonOffset, yCloseButtonOffset + bounds.Y );
          e.DrawFocusRectangle();
        }
      }

      // Draw text
      String text = TabCtrl.TabPages[ e.Index ].Text;
      // The selected tab uses bold text, which is measured with the same font so trimming matches
      // what is drawn.
      Font drawingFont = ( e.State == DrawItemState.Selected ) ?
        new Font( e.Font, FontStyle.Bold ) : e.Font;
      SizeF drawingFontSize = e.Graphics.MeasureString( text, drawingFont );

      textLeft = xOffset + TabPadding;
      float yTextOffset = ( bounds.Height - drawingFontSize.Height + bounds.Y ) / 2.0f;

      // Without a close button, xCloseButtonOffset stays at the tab's right edge, so the text is
      // trimmed against that edge instead.
      if ( textLeft + drawingFontSize.Width > xCloseButtonOffset - TabPadding )
      {
        text = TrimTextToFit( e.Graphics, text, drawingFont,
          xCloseButtonOffset - TabPadding - textLeft );
      }

      e.Graphics.DrawString( text, drawingFont, Brushes.Black,
        textLeft, yTextOffset + bounds.Y );
    }

    protected void BeginMove()
    {
      if ( fPreDraggedTab == null )
        return;

      // The snapshot must be taken before DoDragDrop, because IsMoving depends on it and DragOver
      // ignores events until it is set.
      fTabPageState = this.GetTabPages();
      // DoDragDrop returns only when the drag ends. DragOver and QueryContinueDrag run during this
      // call.
      TabCtrl.DoDragDrop( fPreDraggedTab, DragDropEffects.All );
    }

    protected void EndMove()
    {
      fTabPageState = null;
      fPreDraggedTab = null;
    }

    protected void CancelMove()
    {
      if ( fTabPageState != null )
      {
        // Rebuilding the collection from the snapshot undoes every swap made during the drag.
        this.SetTabPages( fTabPageState );
        TabCtrl.SelectedTab = fPreDraggedTab;
      }
      EndMove();
    }

    protected Boolean IsDragGesture( Point aStart, Point aCurrent )
    {
      // With the default of 5, a 6-pixel move on either axis starts a drag, while 5 pixels on both
      // axes does not.
      return ( Math.Abs( aStart.X - aCurrent.X ) > this.fMinimumHorizontalDragDistance ||
        Math.Abs( aStart.Y - aCurrent.Y ) > this.fMinimumVerticalDragDistance );
    }

    protected TabPage[] GetTabPages()
    {
      TabPage[] pages = new TabPage[ TabCtrl.TabPages.Count ];
      for ( Int32 i = 0; i < pages.Length; ++i )
        pages[ i ] = TabCtrl.TabPages[ i ];
      return pages;
    }

    protected void SetTabPages( TabPage[] aPages )
    {
      // Replaces the whole collection, so a caller's array fixes both which pages exist and their
      // order.
      TabCtrl.TabPages.Clear();
      TabCtrl.TabPages.AddRange( aPages );
    }

    protected Int32 GetPageIndex()
    {
      return TabCtrl.SelectedIndex;
    }

    protected void SwapTabPages( Int32 aSrc, Int32 aDst )
    {
      if ( aSrc == aDst )
        return;

      TabPage src = TabCtrl.TabPages[ aSrc ];
      TabPage dst = TabCtrl.TabPages[ aDst ];

      TabCtrl.TabPages[ aDst ] = src;
      TabCtrl.TabPages[ aSrc ] = dst;
      // The dragged page keeps the selection at its new position.
      TabCtrl.SelectedIndex = aDst;
      TabCtrl.Invalidate();
    }

    protected Boolean IsMoving
    {
      get { return ( fTabPageState != null ); }
    }

    #endregion

    #region Properties
    public Int32 TabPadding
    {
      get { return TabCtrl.Padding.X; }
    }

    public TabControl TabsCtrl
    {
      get { return TabCtrl; }
    }

    public Int32 MinimumHorizontalDragDistance
    {
      get { return fMinimumHorizontalDragDistance; }
      set { fMinimumHorizontalDragDistance = value; }
    }

    public Int32 MinimumVerticalDragDistance
    {
      get { return fMinimumVerticalDragDistance; }
      set { fMinimumVerticalDragDistance = value; }
    }
    public TabPage[] TabPages { get { return this.GetTabPages(); } set { this.SetTabPages( value ); } }
    public Int32 PageIndex { get { return this.GetPageIndex(); } }
    /// <summary>
    /// Expects a selected tab whose first child control is a CtrlForm. Otherwise this returns null
    /// or fails on the missing tab or child.
    /// </summary>
    public CtrlForm SelectedPage { get { return TabCtrl.SelectedTab.Controls[ 0 ] as CtrlForm; } }
    #endregion

    #region Methods
    public ClosableTabPage AddPage( ClosableTabPage aPage )
    {
      // Null is ignored and returned unchanged.
      if ( aPage != null )
        TabCtrl.TabPages.Add( aPage );

      return aPage;
    }

    public ClosableTabPage AddPage(
      String aHead,
      Control aControl = null,
      Boolean aAllowClose = true,
      Boolean aAllowMove = false )
    {
      ClosableTabPage addedPage = new ClosableTabPage( aHead, aControl );
      // Set after construction, so it overrides the AllowClose = true that the constructor's
      // CloseImage assignment produced.
      addedPage.AllowClose = aAllowClose;
      addedPage.AllowMove = aAllowMove;
      this.AddPage( addedPage );

      return addedPage;
    }

    public ClosableTabPage AddPage(
      Int32 aImageIndex,
      String aHead,
      Control aControl = null,
      Boolean aAllowClose = true,
      Boolean aAllowMove = false )
    {
      ClosableTabPage addedPage = this.AddPage( aHead, aControl, aAllowClose, aAllowMove );
      addedPage.ImageIndex = aImageIndex;

      return addedPage;
    }

    public ClosableTabPage AddPage(
      String aImageKey,
      String aHead,
      Control aControl = null,
      Boolean aAllowClose = true,
      Boolean aAllowMove = false )
    {
      ClosableTabPage addedPage = this.AddPage( aHead, aControl, aAllowClose, aAllowMove );
      addedPage.ImageKey = aImageKey;

      return addedPage;
    }

    public void RemovePage( TabPage aPage )
    {
      TabCtrl.TabPages.Remove( aPage );
    }
    #endregion

    // Dispose of unmanaged resources
    protected override void Dispose( Boolean disposing )
    {
      if ( disposing )
      {
        if ( components != null )
          components.Dispose();

        // Clear TabPages ImageList
        TabCtrl.ImageList = null;
      }

      base.Dispose( disposing );
    }

    /// <summary>
    /// Removes characters from the end and appends "..." until the measured width fits. For
    /// example, "Document" would try "Document...", then "Documen...", "Docume..." and so on. Null
    /// or empty text is returned as is.
    /// </summary>
    public static String TrimTextToFit( Graphics aGraphics, String aText, Font aFont, Int32 aWidth )
    {
      if ( String.IsNullOrEmpty( aText ) )
        return aText;

      String trimmedText = aText + "...";

      // If even "..." alone is wider than aWidth, the loop stops once the text is empty and "..."
      // is returned.
      while ( aText.Length > 0 && aGraphics.MeasureString( trimmedText, aFont ).Width > aWidth )
      {
        aText = aText.Substring( 0, aText.Length - 1 );
        trimmedText = aText + "...";
      }

      return trimmedText;
    }
  }
}
