using System.Drawing;
using System.Drawing.Imaging;

namespace DexiUtils
{
  /// <summary>
  /// A System.Drawing image (a bitmap or a metafile) placed in a report. Text writers get it as a
  /// base64 PNG.
  /// </summary>
  public class WinImage : IRptImage
  {
    private readonly Image fImage;

    public WinImage(Image aImage)
    {
      fImage = aImage;
    }

    public Image Image => fImage;
    public int Width => fImage.Width;
    public int Height => fImage.Height;
    public string ImageType => "png";

    public string ImageString
    {
      get
      {
        using (var lBitmap = new Bitmap(Width, Height))
        using (var lStream = new System.IO.MemoryStream())
        {
          using (var lGraphics = Graphics.FromImage(lBitmap))
          {
            lGraphics.Clear(Color.White);
            lGraphics.DrawImage(fImage, 0, 0, Width, Height);
          }
          lBitmap.Save(lStream, ImageFormat.Png);
          return System.Convert.ToBase64String(lStream.ToArray());
        }
      }
    }

    /// <summary>The factor that fits the image into aWidth; images are not enlarged.</summary>
    public double AutoScaleToWidth(int aWidth)
    {
      return Width <= aWidth || Width == 0 ? 1.0 : (double)aWidth / Width;
    }
  }
}
