/*
 * Tests that lay out small reports as page images and check the result. Format builds an
 * RptImageFormatter for an A4 page with one-inch borders at 96 DPI, formats it and, unless told
 * not to, renders it. SmallReport makes one section with a paragraph and a two-column table of the
 * given number of rows. HasInk looks for a dark pixel in a page.
 */
using System.Drawing;
using System.Drawing.Printing;
using DexiUtils;
using Xunit;

namespace DexiTests
{
  public class ReportImageTests
  {
    private static RptImageFormatter Format(RptReport aReport, bool aRender = true)
    {
      // An A4 page with one-inch borders at 96 DPI, as a report tab lays it out.
      var lFormatter = new RptImageFormatter(aReport,
        new RptDimensions(FmtDistances.Inches(8.27), FmtDistances.Inches(11.69)),
        new RptBorders(FmtDistances.Inches(1), FmtDistances.Inches(1), FmtDistances.Inches(1), FmtDistances.Inches(1)),
        new FmtLengths(96, 96), null);
      lFormatter.UseMetafile = false;
      lFormatter.Format();
      // Format must run before Render; with aRender false no page image exists, which the last
      // test checks through HasImage.
      if (aRender)
        lFormatter.Render();
      return lFormatter;
    }

    private static RptReport SmallReport(int aLines)
    {
      var lReport = new RptReport();
      var lSection = lReport.NewSection("Section", 0);
      lSection.NewParagraph("A paragraph of text that says what the table holds.");
      var lTable = lSection.NewTable("Table");
      lTable.AddColumn("Name");
      lTable.AddColumn("Value");
      for (int i = 0; i < aLines; i++)
      {
        var lRow = lTable.NewRow();
        lRow.NewCell().Wr("Name " + i);
        lRow.NewCell().Wr("Value " + i);
      }
      return lReport;
    }

    private static bool HasInk(Bitmap aBitmap)
    {
      // Only every second row and column is sampled, so a mark one pixel wide can be missed;
      // brightness below 0.5 counts as ink.
      for (int y = 0; y < aBitmap.Height; y += 2)
        for (int x = 0; x < aBitmap.Width; x += 2)
          if (aBitmap.GetPixel(x, y).GetBrightness() < 0.5f)
            return true;
      return false;
    }

    [Fact]
    public void PrintingDrawsEachFormattedPage()
    {
      var lFormatter = Format(SmallReport(120));
      var lController = new PreviewPrintController();
      using (var lDocument = new RptPrintDocument(lFormatter) { PrintController = lController })
        lDocument.Print();
      var lPages = lController.GetPreviewPageInfo();
      Assert.Equal(lFormatter.PageCount, lPages.Length);
      // The preview page is an Image; copying it into a Bitmap allows GetPixel.
      using (var lPage = new Bitmap(lPages[0].Image))
        Assert.True(HasInk(lPage));
    }

    [Fact]
    public void CroppingAPageKeepsAllItsInk()
    {
      using (var lBitmap = new Bitmap(20, 20))
      {
        using (var lGraphics = Graphics.FromImage(lBitmap))
        {
          lGraphics.Clear(Color.White);
          // A 5 by 6 black block at (3, 4) on white, so the cropped bounds must be exactly that
          // rectangle.
          lGraphics.FillRectangle(Brushes.Black, 3, 4, 5, 6);
        }
        Assert.Equal(new Rectangle(3, 4, 5, 6), GraphicsUtils.CroppedRectangle(lBitmap));
      }
    }

    [Fact]
    public void LineUnitsHaveTheLineHeightFromTheFirstFormat()
    {
      var lReport = new RptReport();
      var lSection = lReport.NewSection("Section", 0);
      lSection.NewParagraph("Two lines high").VDimension = new RptDimension(2, RptUnit.Line);
      lSection.NewParagraph("One line");
      var lBoxes = Format(lReport, false).Boxes[0];
      Assert.True(lBoxes[1].Height > 0);
      // The first paragraph is given two line units, so its box is twice the height of the
      // one-line paragraph's box.
      Assert.Equal(2 * lBoxes[1].Height, lBoxes[0].Height);
    }

    [Fact]
    public void SmallReportGivesOneDrawnPageAndLongReportBreaksIntoPages()
    {
      Assert.False(Format(SmallReport(3), false).HasImage(0));
      var lSmall = Format(SmallReport(3));
      Assert.Equal(1, lSmall.PageCount);
      Assert.Equal(1, lSmall.ImagePageCount);
      using (var lPage = lSmall.GetImageAsBitmap(0))
      {
        // 8.27 inches at 96 DPI is 793.92, rounded to 794, so the image spans the full page width,
        // borders included.
        Assert.Equal(794, lPage.Width);
        Assert.True(HasInk(lPage));
      }

      var lLong = Format(SmallReport(300));
      Assert.True(lLong.PageCount > 1);
      Assert.Equal(lLong.PageCount, lLong.ImagePageCount);
      using (var lLast = lLong.GetImageAsBitmap(lLong.PageCount - 1))
        Assert.True(HasInk(lLast));
    }
  }
}
