using System.Drawing;
using System.Drawing.Printing;

namespace DexiUtils
{
  /// <summary>
  /// Prints the formatter's rendered pages First to Last (zero-based), each at its physical size
  /// from the corner of the printable area, where the formatter laid out the page.
  /// </summary>
  public class RptPrintDocument : PrintDocument
  {
    private readonly RptImageFormatter fFormatter;
    private int fCurrent;

    public RptPrintDocument(RptImageFormatter aFormatter)
    {
      fFormatter = aFormatter;
      Clear();
    }

    public RptImageFormatter Formatter => fFormatter;
    public int First { get; set; }
    public int Last { get; set; }

    public void Clear()
    {
      First = 0;
      Last = fFormatter == null ? -1 : fFormatter.ImagePageCount - 1;
    }

    protected override void OnBeginPrint(PrintEventArgs e)
    {
      base.OnBeginPrint(e);
      fCurrent = First;
    }

    protected override void OnPrintPage(PrintPageEventArgs e)
    {
      base.OnPrintPage(e);
      if (fFormatter != null && fFormatter.HasImage(fCurrent))
        using (var lImage = fFormatter.GetImage(fCurrent))
        {
          // Mono's bitmaps may report no resolution: they are taken at the screen's 96 DPI.
          float lDpiX = lImage.HorizontalResolution > 0 ? lImage.HorizontalResolution : 96f;
          float lDpiY = lImage.VerticalResolution > 0 ? lImage.VerticalResolution : 96f;
          e.Graphics.PageUnit = GraphicsUnit.Inch;
          e.Graphics.DrawImage(lImage, 0f, 0f, lImage.Width / lDpiX, lImage.Height / lDpiY);
        }
      fCurrent++;
      e.HasMorePages = fCurrent <= Last && fCurrent < fFormatter.ImagePageCount;
    }
  }
}
