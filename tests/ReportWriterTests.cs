/*
 * Builds one small RptReport (a section with a bold title line, a paragraph containing an
 * ampersand, and a table) and checks the three writers: HTML through RptHtmlWriter, fixed-width
 * text through RptTextFormatter's format, render and write steps, and JSON through RptJsonWriter
 * parsed back with JsonNode.
 */
using System.IO;
using DexiUtils;
using RemObjects.Elements.RTL;
using Xunit;

namespace DexiTests
{
  public class ReportWriterTests
  {
    // A section with its title line, a paragraph and a two-column table, the way the model reports
    // build them.
    private static RptReport SmallReport()
    {
      var lReport = new RptReport();
      lReport.Title = "Report";
      var lSection = lReport.NewSection("Cars", 0);
      lSection.NewLine().Wr("Cars", RptFormatSettings.BoldFormat);
      lSection.NewParagraph("Two cars & their prices.");
      var lTable = lSection.NewTable("Prices");
      var lRow = lTable.NewRow();
      // The header cells are written between Liner(1) and EndLiner. That gives them the bottom
      // border in HTML and the dashed rule in text.
      lRow.Liner(1);
      lRow.NewCell().Wr("Car", RptFormatSettings.BoldFormat);
      // Right alignment is set on the cell returned by Wr.
      lRow.NewCell().Wr("Price", RptFormatSettings.BoldFormat).HIntAlign = RptAlign.Last;
      lRow.EndLiner();
      lRow = lTable.NewRow();
      lRow.NewCell().Wr("Sedan");
      var lCell = lRow.NewCell();
      lCell.Wr("high");
      lCell.HIntAlign = RptAlign.Last;
      // A cell over both columns, as the function summary writes "Undefined function".
      lCell = lTable.NewRow().NewMultiCell(2);
      lCell.Wr("both");
      lCell.HIntAlign = RptAlign.Last;
      return lReport;
    }

    [Fact]
    public void HtmlHasSectionParagraphAndTable()
    {
      string lHtml = new RptHtmlWriter(SmallReport()).AsString;
      Assert.Contains("<div class=\"section\">", lHtml);
      Assert.Contains("<b>Cars</b>", lHtml);
      // The ampersand must be escaped in HTML but stay plain in text and JSON.
      Assert.Contains("Two cars &amp; their prices.", lHtml);
      Assert.Contains("<table", lHtml);
      Assert.Contains("<td style=\"border-bottom:1px solid black\"><span><b>Car</b></span></td>", lHtml);
      Assert.Contains("<td align=\"right\">high</td>", lHtml);
    }

    [Fact]
    public void TextHasSectionParagraphAndTable()
    {
      // The path of RptImageFormatter.SaveToText: format, render, write to a file.
      string lFile = Path.GetTempFileName();
      try
      {
        using (var lFormatter = new RptTextFormatter(SmallReport(), null, new FmtLengths(80, 60)))
        {
          lFormatter.Format();
          lFormatter.Render();
          lFormatter.WriteToFile(lFile);
        }
        var lLines = System.IO.File.ReadAllLines(lFile);
        Assert.Equal("Cars", lLines[0]);
        Assert.Equal("Two cars & their prices.", lLines[1]);
        // The table: header, its rule, and a row with the price right-aligned under "Price".
        Assert.Equal("Car   Price", lLines[2]);
        // The rule runs across both columns and the gap: 11 dashes.
        Assert.Equal("-----------", lLines[3]);
        Assert.Equal("Sedan  high", lLines[4]);
        // The spanning cell is 11 wide and right-aligned, so "both" gets 7 leading spaces.
        Assert.Equal("       both", lLines[5]);
      }
      finally
      {
        System.IO.File.Delete(lFile);
      }
    }

    [Fact]
    public void JsonParsesAndHasTheContent()
    {
      var lJson = JsonNode.FromString(new RptJsonWriter(SmallReport()).AsString);
      Assert.Equal("RptReport", lJson["Type"].StringValue);
      var lSection = lJson["Elements"][0];
      Assert.Equal("Cars", lSection["Title"].StringValue);
      Assert.Equal("Cars", lSection["Elements"][0]["Elements"][0]["Text"].StringValue);
      Assert.True(lSection["Elements"][0]["Elements"][0]["Format"]["Bold"] is JsonBooleanValue);
      Assert.Equal("Two cars & their prices.", lSection["Elements"][1]["Text"].StringValue);
      var lTable = lSection["Elements"][2];
      Assert.Equal("RptTable", lTable["Type"].StringValue);
      // The second row: cell, the gap text, cell.
      var lCell = lTable["Elements"][1]["Elements"][2];
      Assert.Equal("Last", lCell["HIntAlign"].StringValue);
      Assert.Equal("high", lCell["Elements"][0]["Text"].StringValue);
    }
  }
}
