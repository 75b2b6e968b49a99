using System.Drawing;
using System.Drawing.Imaging;

namespace DexiUtils
{
  /// <summary>
  /// One rendered report page: either the bytes of a recorded metafile or a bitmap. Each Get...
  /// call returns a new object that the caller disposes.
  /// </summary>
  public class RptImagePage
  {
    private byte[] fMetafileData;
    private Bitmap fBitmap;

    public void SetImage(byte[] aData, bool aIsMetafile)
    {
      Clear();
      if (aIsMetafile)
        fMetafileData = aData;
      else
        using (var lStream = new System.IO.MemoryStream(aData))
        using (var lImage = Image.FromStream(lStream))
          fBitmap = new Bitmap(lImage);
    }

    /// <summary>Keeps a copy: the formatter disposes its page bitmap once captured.</summary>
    public void SetImage(Bitmap aBitmap)
    {
      Clear();
      fBitmap = new Bitmap(aBitmap);
    }

    private void Clear()
    {
      fMetafileData = null;
      fBitmap?.Dispose();
      fBitmap = null;
    }

    public bool HasImage()
    {
      return fMetafileData != null || fBitmap != null;
    }

    public bool IsMetafile => fMetafileData != null;

    /// <summary>The recorded metafile's bytes, or null for a bitmap page.</summary>
    public byte[] MetafileData => fMetafileData;

    public Image GetImage()
    {
      return IsMetafile ? GetImageAsMetafile() : GetImageAsBitmap();
    }

    public Bitmap GetImageAsBitmap()
    {
      if (fBitmap != null)
        return new Bitmap(fBitmap);
      if (fMetafileData == null)
        return null;
      using (var lMetafile = GetImageAsMetafile())
      {
        var lBitmap = new Bitmap(lMetafile.Width, lMetafile.Height);
        using (var lGraphics = Graphics.FromImage(lBitmap))
        {
          lGraphics.Clear(Color.White);
          lGraphics.DrawImage(lMetafile, 0, 0, lMetafile.Width, lMetafile.Height);
        }
        return lBitmap;
      }
    }

    public Metafile GetImageAsMetafile()
    {
      if (fMetafileData != null)
        return new Metafile(new System.IO.MemoryStream(fMetafileData));
      if (fBitmap == null)
        return null;
      var lMetafile = NewMetafile(new Rectangle(0, 0, fBitmap.Width, fBitmap.Height), null);
      using (var lGraphics = Graphics.FromImage(lMetafile))
        lGraphics.DrawImage(fBitmap, 0, 0, fBitmap.Width, fBitmap.Height);
      return lMetafile;
    }

    /// <summary>
    /// A new metafile with a frame in pixels, recorded against the screen device context, into
    /// aStream or, where it is null, into memory.
    /// </summary>
    public static Metafile NewMetafile(Rectangle aFrame, System.IO.Stream aStream)
    {
      using (Graphics lGraphics = Graphics.FromHwndInternal(System.IntPtr.Zero))
      {
        System.IntPtr lHdc = lGraphics.GetHdc();
        try
        {
          RectangleF lFrame = aFrame;
          return aStream == null
            ? new Metafile(lHdc, lFrame, MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly)
            : new Metafile(aStream, lHdc, lFrame, MetafileFrameUnit.Pixel, EmfType.EmfPlusOnly);
        }
        finally
        {
          lGraphics.ReleaseHdc();
        }
      }
    }
  }
}
