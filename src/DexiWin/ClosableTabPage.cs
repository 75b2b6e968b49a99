/*
 * Provides a tab page whose tab can show a close button and can be marked as movable, for use in
 * an owner-drawn tab strip. The constructors draw three 16x16 close images (normal, hover,
 * pressed). The owning control reads the hover flags and the close rectangle when it paints, and
 * writes them when the mouse moves. Close() selects a neighbouring tab, detaches the page from its
 * TabControl, raises TabClosed and then disposes the page.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

namespace DexiWin
{
  public class ClosableTabPage : TabPage
  {
    internal Image fCloseImage = null;
    private Boolean fIsHovering = false;
    private Boolean fIsHoveringClose = false;
    private Boolean fIsHoveringPress = false;
    /// <summary>
    /// Stays null until the owning control's draw handler places the close image. Mouse handlers
    /// hit-test against it, so a page that has never been drawn cannot be closed by clicking.
    /// </summary>
    private Rectangle? fCloseButtonRectangle = null;
    private Boolean fAllowClose = false;
    private Boolean fAllowMove = false;
    private Image fCloseImageHover = null;
    private Image fCloseImagePress = null;

    internal TabControl ParentTabControl
    { get { return Parent as TabControl; } }

    public ClosableTabPage()
    {
      // The images are assigned through the CloseImage setter, so every new page starts with
      // AllowClose set to true.
      CreateCloseButtons();
    }

    public ClosableTabPage( String aText, Control aControl = null )
      : base( aText )
    {
      CreateCloseButtons();
      if ( aControl != null )
        this.Controls.Add( aControl );
    }

    internal void CreateCloseButtons()
    {
      // Assigned through the property rather than the field so that SetCloseImage also turns on
      // AllowClose.
      this.CloseImage = GetCloseButton( CloseButtonState.Normal );
      fCloseImageHover = GetCloseButton( CloseButtonState.Hover );
      fCloseImagePress = GetCloseButton( CloseButtonState.Press );
    }

    internal Image GetCloseButton( CloseButtonState aType )
    {
      // The bitmap starts transparent. Only the Hover and Press states clear it to a solid
      // background, so the Normal image shows the tab's own fill behind the glyph.
      Bitmap res = new Bitmap( 16, 16 );
      res.MakeTransparent();

      using ( Graphics g = Graphics.FromImage( res ) )
      using ( System.Drawing.Drawing2D.GraphicsPath gp = new System.Drawing.Drawing2D.GraphicsPath() )
      {
        if ( aType == CloseButtonState.Hover )
          g.Clear( Color.Firebrick );
        else if ( aType == CloseButtonState.Press )
          g.Clear( Color.DarkRed );

        Point[] points = new Point[]{
        new Point(4, 4),
        new Point(6, 4),
        new Point(8, 6),
        new Point(10, 4),
        new Point(12, 4),
        new Point(9, 7),
        new Point(9, 8),
        new Point(12, 11),
        new Point(10, 11),
        new Point(8, 9),
        new Point(6, 11),
        new Point(4, 11),
        new Point(7, 8),
        new Point(7, 7),
      };

        Color c = Color.Black;
        // Normal keeps black, while Hover and Press use lighter greys so the glyph stays visible
        // on the dark backgrounds.
        switch ( aType )
        {
          case CloseButtonState.Hover: c = Color.LightGray; break;
          case CloseButtonState.Press: c = Color.Gray; break;
        }

        // The same polygon is outlined and then filled in one colour, which gives the glyph a
        // solid shape.
        gp.AddPolygon( points );
        using ( Pen p = new Pen( c ) )
        {
          g.DrawPolygon( p, gp.PathPoints );
          using ( System.Drawing.Brush br = new SolidBrush( c ) )
            g.FillPolygon( br, gp.PathPoints );
        }
      }

      return res;
    }

    internal Boolean IsHovering { get { return fIsHovering; } set { fIsHovering = value; } }
    internal Boolean IsHoveringClose { get { return fIsHoveringClose; } set { fIsHoveringClose = value; } }
    internal Boolean IsHoveringPress { get { return fIsHoveringPress; } set { fIsHoveringPress = value; } }
    internal Rectangle? CloseButtonRectangle { get { return fCloseButtonRectangle; } set { fCloseButtonRectangle = value; } }

    public Boolean AllowClose { get { return fAllowClose; } set { fAllowClose = value; } }
    public Boolean AllowMove { get { return fAllowMove; } set { fAllowMove = value; } }
    public Image CloseImage { get { return fCloseImage; } set { this.SetCloseImage( value ); } }
    public Image CloseImageHover { get { return fCloseImageHover; } set { fCloseImageHover = value; } }
    public Image CloseImagePress { get { return fCloseImagePress; } set { fCloseImagePress = value; } }
    public Int32 Index { get { return this.GetIndex(); } }

    private void SetCloseImage( Image aImage )
    {
      // Any image assignment overrides AllowClose: null turns closing off and non-null turns it
      // on. Setting AllowClose after CloseImage is what makes the two independent.
      fAllowClose = ( aImage != null );
      fCloseImage = aImage;
    }

    private Int32 GetIndex()
    {
      // Returns -1 when the page is not hosted directly in a TabControl.
      return this.ParentTabControl == null ? -1 : this.ParentTabControl.TabPages.IndexOf( this );
    }

    public void Close()
    {
      if ( this.ParentTabControl != null )
      {
        // Set the selected index to the previous tab or zero if this is the first tab
        Int32 prevIndex = Math.Max( this.Index - 1, 0 );

        // Remove the tab and dispose of all resources allocated
        this.ParentTabControl.SelectedIndex = prevIndex;
        // The selection moves before removal. Closing index 3 selects 2, while closing index 0
        // keeps 0, which after removal is the former second tab.
        this.ParentTabControl.Controls.Remove( this );
        // Handlers run after the page has left its TabControl but before Dispose, so the page and
        // its controls can still be used inside the handler.
        if ( TabClosed != null )
          TabClosed( this, EventArgs.Empty );
        this.Dispose( true );
      }
    }

    public event EventHandler TabClosed;
  }
}
