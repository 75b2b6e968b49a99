using Drawing = System.Drawing;

namespace DexiUtils
{

#region FontData

/// <summary>
/// Font data for Windows fonts
/// </summary>
public class FontData : FontInfo
{

/// <summary>
/// Returns a new Font so the caller owns a handle separate from aFont; disposing one leaves the
/// other usable.
/// </summary>
public static Drawing.Font CopyFont(Drawing.Font aFont)
{ // Copy to prevent disposed handles when replaced in StyleSheet
return new Drawing.Font(aFont, aFont.Style);
}

/// <summary>
/// Only Bold, Italic and Underline are carried over; Strikeout in aFont.Style is dropped.
/// </summary>
public FontData(Drawing.Font aFont) : base(aFont.Name, aFont.Size, "")
{
Bold = (aFont.Style & Drawing.FontStyle.Bold) != 0;
Italic = (aFont.Style & Drawing.FontStyle.Italic) != 0;
Underline = (aFont.Style & Drawing.FontStyle.Underline) != 0;
}

public FontData(FontInfo aFont) : base(aFont) {}

/// <summary>
/// Builds a GDI+ style from the three flags; with none set the result is Regular.
/// </summary>
public Drawing.FontStyle WinStyle()
{
Drawing.FontStyle lResult = Drawing.FontStyle.Regular;
if (Bold) lResult |= Drawing.FontStyle.Bold;
if (Italic) lResult |= Drawing.FontStyle.Italic;
if (Underline) lResult |= Drawing.FontStyle.Underline;
return lResult;
}

/// <summary>
/// Each call allocates a new Font that the caller must dispose.
/// </summary>
public virtual Drawing.Font NewFont()
{
Drawing.Font lFont = new Drawing.Font(Name, (float)Size, WinStyle());
return lFont;
}

} // FontData

#endregion


#region Pen & Brush

/// <summary>
/// Pen Data, wraps a <code>Pen</code> object from <code>System.Drawing</code>, so that no handle leaks take place when pens are created/deleted.
/// </summary>
public class PenData
{
/// <summary>
/// Only plain values are stored; a GDI+ Pen exists just for the lifetime of the object NewPen
/// returns.
/// </summary>
Drawing.Color fColor;
double fWidth;
Drawing.Drawing2D.DashStyle fDashStyle;

public Drawing.Color Color
{
get { return fColor; }
set { fColor = value; }
}

public double Width
{
get { return fWidth; }
set { fWidth = value; }
}

public Drawing.Drawing2D.DashStyle DashStyle
{
get { return fDashStyle; }
set { fDashStyle = value; }
}

/// <summary>
/// Default color is the empty Color with zero alpha, so a default PenData draws nothing visible.
/// </summary>
public PenData(Drawing.Color aColor = default(System.Drawing.Color), double aWidth = 0.0, Drawing.Drawing2D.DashStyle aDashStyle = Drawing.Drawing2D.DashStyle.Solid)
{
fColor = aColor;
fWidth = aWidth;
fDashStyle = aDashStyle;
}

public PenData(double aWidth, Drawing.Color aColor = default(System.Drawing.Color), Drawing.Drawing2D.DashStyle aDashStyle = Drawing.Drawing2D.DashStyle.Solid) : this(aColor, aWidth, aDashStyle) 
{}

public PenData(PenData aPenData) : this(aPenData.fColor, aPenData.fWidth, aPenData.fDashStyle) {}

/// <summary>
/// Pen.Width is a float and is widened to double here; NewPen narrows it back.
/// </summary>
public PenData(Drawing.Pen aPen) : this(aPen.Color, aPen.Width, aPen.DashStyle) {}

/// <summary>
/// Returns null for null input instead of throwing.
/// </summary>
public static PenData Copy(PenData aPenData)
{
PenData lResult = aPenData != null ? new PenData(aPenData) : null;
return lResult;
}

/// <summary>
/// Each call allocates a new Pen that the caller must dispose.
/// </summary>
public virtual Drawing.Pen NewPen()
{
Drawing.Pen lPen = new Drawing.Pen(fColor, (float)fWidth);
lPen.DashStyle = fDashStyle;
return lPen;
}

} //PenData


/// <summary>
/// Brush Data, wraps a <code>Brush</code> object from <code>System.Drawing</code>, so that no handle leaks take place when brushes are created/deleted.
/// </summary>
public class BrushData
{
Drawing.Color fColor;
Drawing.Color fHatchColor;
/// <summary>
/// A null hatch style means a solid brush; see IsSolid.
/// </summary>
System.Nullable<Drawing.Drawing2D.HatchStyle> fHatchStyle;

public Drawing.Color Color
{
get { return fColor; }
set { fColor = value; }
}

public Drawing.Color HatchColor
{
get { return fHatchColor; }
set { fHatchColor = value; }
}

public System.Nullable<Drawing.Drawing2D.HatchStyle> HatchStyle
{
get { return fHatchStyle; }
set { fHatchStyle = value; }
}

public int HatchIndex 
{
get { return GetHatchIndex(); }
}

/// <summary>
/// Hatch color defaults to White whatever aColor is.
/// </summary>
public BrushData(Drawing.Color aColor = default(System.Drawing.Color), System.Nullable <Drawing.Drawing2D.HatchStyle> aHatchStyle = null)
{
fColor = aColor;
fHatchColor = Drawing.Color.White;
fHatchStyle = aHatchStyle;
}

public BrushData(BrushData aBrushData) : this(aBrushData.fColor, aBrushData.fHatchStyle)
{
fHatchColor = aBrushData.fHatchColor;
}

/// <summary>
/// Brushes other than SolidBrush or HatchBrush fall back to solid Black.
/// </summary>
public BrushData(Drawing.Brush aBrush) : this(Drawing.Color.Black)
{
if (aBrush is Drawing.SolidBrush) fColor = ((aBrush as Drawing.SolidBrush)).Color;
else if (aBrush is Drawing.Drawing2D.HatchBrush) 
{
Drawing.Drawing2D.HatchBrush lBrush = (Drawing.Drawing2D.HatchBrush)aBrush;
// The background color maps to Color and the foreground to HatchColor, matching the argument order
// NewBrush passes to HatchBrush.
fColor = lBrush.BackgroundColor;
fHatchColor = lBrush.ForegroundColor;
fHatchStyle = lBrush.HatchStyle;
}
}

public static BrushData Copy(BrushData aBrushData)
{
BrushData lResult = aBrushData != null ? new BrushData(aBrushData) : null;
return lResult;
}

/// <summary>
/// Returns -1 for a solid brush, otherwise the numeric HatchStyle value.
/// </summary>
protected int GetHatchIndex()
{
int lResult = !fHatchStyle.HasValue ? -1 : (int)fHatchStyle.Value;
return lResult;
}

/// <summary>
/// Each call allocates a new Brush that the caller must dispose.
/// </summary>
public virtual Drawing.Brush NewBrush()
{
Drawing.Brush lResult = IsSolid ? (Drawing.Brush)(new Drawing.SolidBrush(fColor)) : new Drawing.Drawing2D.HatchBrush(fHatchStyle.GetValueOrDefault(), fHatchColor, fColor);
return lResult;
}

public bool IsSolid
{
get { return !fHatchStyle.HasValue; }
}

} // BrushData

#endregion


/// <summary>
/// Routines for using <code>System.Drawing</code> types (GDI+)
/// </summary>
public static class GraphicsUtils
{


/* ********************************** Crop bitmap **********************************/

public static Drawing.Rectangle CroppedRectangle(Drawing.Bitmap aBitmap)
{
// With no non-white pixel the full bitmap rectangle is returned.
Drawing.Rectangle lRect = new Drawing.Rectangle(0, 0, aBitmap.Width, aBitmap.Height);
// lStart stays true until the first non-white pixel, which seeds a 1x1 rectangle.
bool lStart = true;
// The scan is row-major and uses GetPixel, so cost grows with width times height.
for (int y = 0; y <= aBitmap.Height - 1; y++)
for (int x = 0; x <= aBitmap.Width - 1; x++)
{
if (lStart)
{
if (pixelIsSolid(ref aBitmap, x, y))
{
lRect = new Drawing.Rectangle(x, y, 1, 1);
lStart = false;
}
}
else if (!lRect.Contains(x,y))
{
if (pixelIsSolid(ref aBitmap, x, y))
{
if (x >= lRect.X + lRect.Width) lRect.Width = x - lRect.X + 1;
int lOldEdge;
if (x < lRect.X)
{                   lOldEdge = lRect.Left;
lRect.X = x;
lRect.Width = lRect.Width + lOldEdge - x;
}
if (y >= lRect.Y + lRect.Height) lRect.Height = y - lRect.Y + 1;
if (y < lRect.Y)
{                   lOldEdge = lRect.Top;
lRect.Y = y;
lRect.Height = lRect.Height + lOldEdge - y;
}
}
}
}
return lRect;
}

/// <summary>
/// Only exact opaque white counts as background; near-white or transparent pixels count as solid.
/// </summary>
static bool pixelIsSolid(ref Drawing.Bitmap aBitmap, int x, int y)
{ // Treat non-white pixel as solid
Drawing.Color lWhite = Drawing.Color.FromArgb(255, 255, 255, 255);
bool lResult = aBitmap.GetPixel(x, y) != lWhite;
return lResult;
} //pixelIsSolid


/// <summary>
/// Creates a rounded rectangle with specified shape
/// </summary>
/// <param name="aRect"></param>
/// <param name="aEdge"></param>
/// <returns></returns>
public static Drawing.Drawing2D.GraphicsPath RoundedRect(Drawing.Rectangle aRect, Anchor aEdge)
{
// A percentage is taken of the rectangle size: width 200 at 10 percent gives a radius of 20
// pixels.
long XX = aEdge.UnitX != AnchorUnit.Pixel ? RemObjects.Elements.RTL.Math.Round(aRect.Width * aEdge.X / 100.0) : (long)aEdge.X;
long YY = aEdge.UnitY != AnchorUnit.Pixel ? RemObjects.Elements.RTL.Math.Round(aRect.Height * aEdge.Y / 100.0) : (long)aEdge.Y;
Drawing.Drawing2D.GraphicsPath lPath = new Drawing.Drawing2D.GraphicsPath();
// A zero or negative radius on either axis gives a plain rectangle.
if (XX <= 0 || YY <= 0)
{ //Ordinary rectangle
lPath.AddRectangle(aRect);
}
else
{ //Rounded rectangle
// The arc box is twice the radius, because AddArc takes the bounding box of a full ellipse.
long x = XX*2, y = YY*2;
Drawing.Size lS = new Drawing.Size((int)x, (int)y);
Drawing.Rectangle lR = new Drawing.Rectangle(aRect.Location, lS);
lPath.AddArc(lR, 180, 90); // Upper left arc
lR.X = (int)(aRect.Right - x);
lPath.AddArc(lR, 270, 90); // Upper right arc
lR.Y = (int)(aRect.Bottom - y);
lPath.AddArc(lR, 0, 90); // Lower right arc
lR.X = aRect.Left;
lPath.AddArc(lR, 90, 90); // Lower left arc
lPath.CloseFigure();
}
return lPath;
} //RoundedRect


#region Image Processing

/// <summary>
/// Crops the bitmap to the specified size of rectangle.
/// </summary>
public static Drawing.Bitmap CropBitmapToRect(Drawing.Bitmap aBitmap, Drawing.Rectangle aRect)
{
// The caller owns the returned bitmap; aBitmap is not disposed.
Drawing.Bitmap lImage = new Drawing.Bitmap(aRect.Width, aRect.Height);
Drawing.Graphics lGraph = Drawing.Graphics.FromImage(lImage);
try
{
// Drawing at the negative offset moves aRect's top-left to the origin of the new bitmap.
lGraph.DrawImage(aBitmap, -aRect.X, -aRect.Y);
}
finally
{
if (lGraph != null) lGraph.Dispose();
}
return lImage;
} //CropBitmapToRect


/// <summary>
/// Crops the meta file to the specified size of rectangle.
/// </summary>
public static Drawing.Imaging.Metafile CropMetafileToRect(Drawing.Imaging.Metafile aMetafile, Drawing.Rectangle aRect)
{
Drawing.Imaging.Metafile lImage;
using (RemObjects.Elements.RTL.MemoryStream lStream = new RemObjects.Elements.RTL.MemoryStream())
{
// A screen DC serves as the reference device for the new metafile.
Drawing.Graphics lBaseGraph = Drawing.Graphics.FromHwndInternal(System.IntPtr.Zero);
try
{
System.IntPtr lHdc = lBaseGraph.GetHdc();
Drawing.RectangleF lRect = aRect;
lImage = new Drawing.Imaging.Metafile(lStream, lHdc, lRect, Drawing.Imaging.MetafileFrameUnit.Pixel, Drawing.Imaging.EmfType.EmfPlusOnly);
// The HDC must be released before Graphics methods are used on lBaseGraph again.
lBaseGraph.ReleaseHdc();
Drawing.Imaging.MetafileHeader lHeader = lImage.GetMetafileHeader();
lBaseGraph.ScaleTransform(lHeader.DpiX / lBaseGraph.DpiX, lHeader.DpiY / lBaseGraph.DpiY);
lBaseGraph.PageUnit = Drawing.GraphicsUnit.Pixel;
Drawing.Graphics lGraph = Drawing.Graphics.FromImage(lImage);
try
{
lGraph.DrawImage(aMetafile, 0, 0);
}
finally
{
if (lGraph != null) lGraph.Dispose();
}
}
finally
{
if (lBaseGraph != null) lBaseGraph.Dispose();
}
}
return lImage;
} //CropMetafileToRect


#endregion


#region PictureBox

/// <summary>
/// The previous image is disposed before replacement, so it must not be shared with other controls.
/// </summary>
public static void SetShapePicture(System.Windows.Forms.PictureBox aBox, Drawing.Image aImage)
{
if (aBox.Image != null) aBox.Image.Dispose();
aBox.Image = aImage;
}

#endregion


#region Color management

/// <summary>
/// Make a new color as a weighted mix of 2 or more colors
/// </summary>
/// <param name="aColors">At least two colors in an array</param>
/// <param name="aWeights">Positive weight for each of the source colors</param>
public static Drawing.Color MixColors(Drawing.Color[] aColors, double[] aWeights)
{
double lA = 0, lR = 0, lG = 0, lB = 0, lSum = 0;
if (aColors != null)
for (int i = 0; i < aColors.Length; i++)
{
Drawing.Color lC = aColors[i];
double lW = aWeights[i];
lA += lW * lC.A;
lR += lW * lC.R;
lG += lW * lC.G;
lB += lW * lC.B;
lSum += lW;
}
Drawing.Color lResult = Drawing.Color.FromArgb(NormalizedComponent(lA, lSum), NormalizedComponent(lR, lSum), NormalizedComponent(lG, lSum), NormalizedComponent(lB, lSum));
return lResult;
}

/// <summary>
/// A zero weight sum gives 0; averages above 255 are clamped, e.g. 300 becomes 255.
/// </summary>
static int NormalizedComponent(double aValue, double aSum)
{ //Keep the normalized value 0 .. 255
int lResult = (int)(aSum == 0 ? 0 : System.Math.Min(RemObjects.Elements.RTL.Math.Round(aValue/aSum), 255));
return lResult;
} //NormalizedComponent

#endregion

} // GraphicsUtils
} // DexiUtils
