using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.IO;
using System.Windows.Forms;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// A chart of Width x Height pixels drawn with System.Drawing. Each Make method gives the
  /// chart a new Graphics and runs AllocateResources, Measure, DrawChart and DisposeResources.
  /// </summary>
  public abstract class WinChart {
    protected WinChart(int aWidth, int aHeight) {
      Width = aWidth;
      Height = aHeight;
      Border = new ImgBorder(0, 0, 0, 0);
    }

    public Graphics Graphics { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    /// <summary>Margins around the chart, in pixels.</summary>
    public ImgBorder Border { get; set; }

    protected virtual void AllocateResources() {
    }

    protected virtual void DisposeResources() {
    }

    /// <summary>Computes the layout; text can be measured here.</summary>
    protected virtual void Measure() {
    }

    public virtual void DrawChart() {
    }

    public int MeasureWidth(string aText, Font aFont) {
      return Utils.RoundUp(Graphics.MeasureString(aText ?? "", aFont).Width);
    }

    public int MeasureHeight(string aText, Font aFont) {
      return Utils.RoundUp(Graphics.MeasureString(aText ?? "", aFont).Height);
    }

    /// <summary>
    /// Writes aText at (x, y): distX places x at the Left, Center or Right of the text, and distY
    /// (HorizontalAlignment reused as top/middle/bottom) places y at its Left=top, Center=middle
    /// or Right=bottom.
    /// </summary>
    public void DrawText(string aText, Font aFont, int x, int y,
      HorizontalAlignment distX = HorizontalAlignment.Left, HorizontalAlignment distY = HorizontalAlignment.Left) {
      DrawText(aText, 0, aFont, x, y, distX, distY);
    }

    /// <summary>
    /// As above with the text turned by aAngle degrees clockwise around (x, y) (270 reads
    /// upwards); the alignments apply along and across the turned text.
    /// </summary>
    public void DrawText(string aText, int aAngle, Font aFont, int x, int y,
      HorizontalAlignment distX = HorizontalAlignment.Left, HorizontalAlignment distY = HorizontalAlignment.Left) {
      var lSize = Graphics.MeasureString(aText ?? "", aFont);
      float Shift(HorizontalAlignment aDist, float aLength) =>
        aDist == HorizontalAlignment.Center ? aLength / 2 : aDist == HorizontalAlignment.Right ? aLength : 0;
      var lState = Graphics.Save();
      try {
        Graphics.TranslateTransform(x, y);
        if (aAngle != 0)
          Graphics.RotateTransform(aAngle);
        using (var lBrush = new SolidBrush(Color.Black))
          Graphics.DrawString(aText ?? "", aFont, lBrush, -Shift(distX, lSize.Width), -Shift(distY, lSize.Height));
      }
      finally {
        Graphics.Restore(lState);
      }
    }

    protected void Draw(Graphics aGraphics) {
      Graphics = aGraphics;
      Graphics.SmoothingMode = SmoothingMode.AntiAlias;
      AllocateResources();
      try {
        Measure();
        DrawChart();
      }
      finally {
        DisposeResources();
      }
    }

    public Bitmap MakeBitmap() {
      var lBitmap = new Bitmap(Width, Height);
      using (var lGraphics = Graphics.FromImage(lBitmap))
        Draw(lGraphics);
      return lBitmap;
    }

    public Metafile MakeMetafile() {
      var lMetafile = RptImagePage.NewMetafile(new Rectangle(0, 0, Width, Height), null);
      using (var lGraphics = Graphics.FromImage(lMetafile))
        Draw(lGraphics);
      return lMetafile;
    }

    /// <summary>The chart as EMF file contents.</summary>
    public byte[] MakeMetafileData() {
      using (var lStream = new MemoryStream()) {
        using (var lMetafile = RptImagePage.NewMetafile(new Rectangle(0, 0, Width, Height), lStream))
        using (var lGraphics = Graphics.FromImage(lMetafile))
          Draw(lGraphics);
        return lStream.ToArray();
      }
    }
  }
}
