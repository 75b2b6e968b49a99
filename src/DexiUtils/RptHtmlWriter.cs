/*
 * Turns a report element tree into an HTML document in the writer's buffer. WrRptElement
 * dispatches each element by type to a Write method, and group writers call back into it for each
 * child, so the tree is walked depth first. Two flags carry state between these calls. fInTable
 * stops lines inside a table from getting paragraph tags. fInLiner is set and cleared by liner
 * markers and adds a bottom border to the cells written in between. The parameters object supplies
 * the head, style, script, foot, tag classes and tree indent.
 */
namespace DexiUtils
{
  public partial class RptHtmlWriter : RptWriter
  {
    private RptHtmlParameters fParameters;
    private bool fInLiner;
    private bool fInTable;

    /// <summary>
    /// The base is given no report because writing it there would call WrBegin and the dispatch
    /// before fParameters is set, and Head() would then fail on a null field.
    /// </summary>
    public RptHtmlWriter(RptReport aReport = null, RptHtmlParameters aParameters = null)
      : base(null)
    {
      if (aParameters == null)
        fParameters = new RptHtmlParameters();
      else
        fParameters = aParameters;
      if (aReport != null)
      {
        AddReport(aReport);
        Finish();
      }
      // Clears any liner left open by a report written above.
      fInLiner = false;
    }

    public override void WrBegin()
    {
      Wr(fParameters.Head());
    }

    public override void WrEnd()
    {
      // Only the Lines pattern writes the tree spans the script draws in, so other patterns get no
      // script.
      if (Report.TreePattern == RptTreePattern.Lines)
        Wr(fParameters.Script());
      Wr(fParameters.Foot());
    }

    public override void WrRptElement(RptElement aRpt)
    {
      // The order matters because subtypes must be tested before their bases. RptRow is an
      // RptLine, RptTable is an RptSection and RptCell is an RptGroup, so moving a general test
      // earlier would misroute them. An element matching no case writes nothing.
      if (aRpt is RptRow)
        WriteRow(aRpt as RptRow);
      else if (aRpt is RptCell)
        WriteCell(aRpt as RptCell);
      else if (aRpt is RptLine)
        WriteLine(aRpt as RptLine);
      else if (aRpt is RptLines)
        WriteLines(aRpt as RptLines);
      else if (aRpt is RptParagraph)
        WriteParagraph(aRpt as RptParagraph);
      else if (aRpt is RptTable)
        WriteTable(aRpt as RptTable);
      else if (aRpt is RptSection)
        WriteSection(aRpt as RptSection);
      else if (aRpt is RptGroup)
        WriteGroup(aRpt as RptGroup);
      else if (aRpt is RptComposite)
        WriteComposite(aRpt as RptComposite);
      else if (aRpt is RptFormattedText)
        WriteFormattedText(aRpt as RptFormattedText);
      else if (aRpt is RptTreeParent)
        WriteTreeParent(aRpt as RptTreeParent);
      else if (aRpt is RptTree)
        WriteTree(aRpt as RptTree);
      else if (aRpt is RptMacro)
        WriteMacro(aRpt as RptMacro);
      else if (aRpt is RptImage)
        WriteImage(aRpt as RptImage);
      else if (aRpt is RptText)
        WriteText(aRpt as RptText);
      else if (aRpt is RptBeginFormat)
        BeginFormat((aRpt as RptBeginFormat).Format);
      else if (aRpt is RptEndFormat)
        EndFormat((aRpt as RptEndFormat).BeginFormat.Format);
      else if (aRpt is RptBeginLiner)
        fInLiner = true;
      else if (aRpt is RptEndLiner)
        fInLiner = false;
      else if (aRpt is RptFill)
        WriteFill(aRpt as RptFill);
    }

    // WriteRow() --

    protected void WriteRow(RptRow aRpt)
    {
      Wr("<tr>");
      WriteGroup(aRpt);
      WrLn("</tr>");
    }

    // WriteCell() --

    protected void WriteCell(RptCell aRpt)
    {
      Wr("<td");
      // colspan is written only for cells spanning two or more columns.
      if (aRpt.ColCount > 1)
        Wr(string.Format(" colspan=\"{0}\"", aRpt.ColCount));
      // Right alignment wins over center when the cell or its contents carry both.
      if (ElementIsAligned(aRpt, RptAlign.Last))
        Wr(" align=\"right\"");
      else if (ElementIsAligned(aRpt, RptAlign.Middle))
        Wr(" align=\"center\"");
      // Cells written between a begin and end liner are underlined.
      if (fInLiner)
        Wr(" style=\"border-bottom:1px solid black\"");
      Wr(">");
      WriteGroup(aRpt);
      Wr("</td>");
    }

    // WriteLine() --

    protected void WriteLine(RptLine aRpt)
    {
      // Lines nested inside a table get no paragraph tags, which keeps the paragraph markup out of
      // the table cells.
      if (!fInTable)
        Wr("<p>");
      WriteGroup(aRpt);
      if (!fInTable)
        WrLn("</p>");
      // WrLn(null) adds only a line break, whether or not the paragraph was closed.
      WrLn(null);
    }

    // WriteLines() --

    protected void WriteLines(RptLines aRpt)
    {
      // A null result writes nothing. Otherwise every line is escaped and joined with <br/> inside
      // one paragraph, so three lines give a<br/>b<br/>c.
      var lLines = Utils.BreakToLines(aRpt.Text);
      if (lLines == null)
        return;
      Wr("<p>");
      for (int i = 0; i <= lLines.Count - 1; i++)
      {
        if (i > 0)
          Wr("<br/>");
        Wr(Utils.HtmlString(lLines[i]));
      }
      WrLn("</p>");
    }

    // WriteParagraph() --

    protected void WriteParagraph(RptParagraph aRpt)
    {
      // The paragraph starts on a new line and holds its own text first, then its children.
      WrLn(null);
      Wr("<p>");
      WriteText(aRpt.Text);
      WriteGroup(aRpt);
      WrLn("</p>");
    }

    // WriteTable() --

    protected void WriteTable(RptTable aRpt)
    {
      WrLn("<table border=\"0\" cellspacing=\"0\" cellpadding=\"0\">");
      fInTable = true;
      // The finally block clears fInTable and closes the table even when writing a child throws.
      try
      {
        WriteGroup(aRpt);
      }
      finally
      {
        fInTable = false;
        WrLn("</table>");
      }
    }

    // WriteSection() --

    protected void WriteSection(RptSection aRpt)
    {
      WrLn(null);
      Wr("<div class=\"section\">");
      WriteGroup(aRpt);
      WrLn("</div>");
    }

    // WriteGroup() --

    protected void WriteGroup(RptGroup aRpt)
    {
      // A group with a null element list writes nothing.
      if (aRpt.Elements != null)
        foreach (var lRpt in aRpt.Elements)
          WrRptElement(lRpt);
    }

    // WriteText() --

    protected void WriteText(string aText)
    {
      // The text is escaped, so characters such as < in report text appear literally.
      Wr(Utils.HtmlString(aText));
    }

    protected void WriteText(RptText aRpt)
    {
      WriteText(aRpt.Text);
    }

    // WriteFormattedText() --

    protected void EndFormat(RptFormatSettings aFmt)
    {
      // Closes tags in the reverse of BeginFormat's order (u, i, b, then span). A null format
      // writes nothing, matching BeginFormat.
      if (aFmt == null)
        return;
      if (aFmt.Underlined)
        Wr("</u>");
      if (aFmt.Italic)
        Wr("</i>");
      if (aFmt.Bold)
        Wr("</b>");
      Wr("</span>");
    }

    protected void WriteFormattedText(RptFormattedText aRpt)
    {
      BeginFormat(aRpt.Format);
      WriteText((RptText)aRpt);
      EndFormat(aRpt.Format);
    }

    // WriteFill --

    protected void WriteFill(RptFill aRpt)
    {
      // Any other direction writes nothing.
      if (aRpt.Direction == RptDirection.Horizontal)
        Wr("<span class=\"hfill\"/>");
      else if (aRpt.Direction == RptDirection.Vertical)
        Wr("<div class=\"vfill\"/>");
    }

    // WriteTreeParent,

    protected void WriteTreeParent(RptTreeParent aRpt)
    {
      // The anchor's id comes from AddParent, for example P1 for the first parent seen. Tree spans
      // name the same id in data-parent, so the script can find the parent.
      Wr(string.Format("<span id=\"{0}\"/>", AddParent(aRpt)));
    }

    // WriteComposite --

    protected void WriteComposite(RptComposite aRpt)
    {
      // A null composite writes nothing.
      var lStr = aRpt.Composite;
      if (lStr == null)
        return;
      // Each piece goes in a span of the class its tag maps to; unmapped pieces are plain text.
      for (int i = 0; i < lStr.Count; i++)
      {
        var lClass = fParameters.TagMapper(lStr[i].Tag);
        if (lClass != null)
          Wr(string.Format("<span class=\"{0}\">", lClass));
        WriteText(lStr[i].Str);
        if (lClass != null)
          Wr("</span>");
      }
    }

    // WriteTree --

    protected void WriteTree(RptTree aRpt)
    {
      // Blanks must not collapse, so they are written as non-breaking spaces.
      if (Report.TreePattern != RptTreePattern.Lines)
        WriteText(aRpt.PatternText(Report.TreePattern, fParameters.TreeIndent).Replace(' ', '\u00A0'));
      else
      {
        // Blank space for the page script to draw lines in: data-tree holds the indent characters
        // and data-parent the id of the parent's anchor.
        Wr(string.Format("<span class=\"tree\" data-tree=\"{0}\" data-parent=\"{1}\">",
          Utils.HtmlString(aRpt.Text), AddParent(aRpt.TreeParent)));
        // Under the Lines pattern only the None pattern text is written inside the span. The
        // script draws the lines in that space.
        WriteText(aRpt.PatternText(RptTreePattern.None, fParameters.TreeIndent).Replace(' ', '\u00A0'));
        Wr("</span>");
      }
    }

    // WriteMacro --

    protected void WriteMacro(RptMacro aRpt)
    {
      // A mapper set on MacroMapper takes precedence over MapMacro.
      WriteText(DoMapMacro(aRpt.Text));
    }

    // WriteImage --

    protected void WriteImage(RptImage aRpt)
    {
      var lImage = aRpt.Image;
      if (lImage == null)
        return;
      // The image is embedded as a base64 data URI, so the page needs no separate file. A null
      // image writes nothing, and the alt text is escaped.
      Wr(string.Format("<img src=\"data:image/{0};base64,{1}\" alt=\"{2}\"", lImage.ImageType, lImage.ImageString, Utils.HtmlString(aRpt.Text)));
      // An auto-scaled image shrinks to the page width instead of keeping its size.
      if (aRpt.AutoScale)
        Wr(string.Format(" style=\"max-width:100%;height:auto\" width=\"{0}\"/>", lImage.Width));
      else
        Wr(string.Format(" width=\"{0}\" height=\"{1}\"/>", lImage.Width, lImage.Height));
    }

    // BeginFormat --

    /// <summary>
    /// Opens the tags that EndFormat closes, in reverse order.
    /// </summary>
    protected void BeginFormat(RptFormatSettings aFmt)
    {
      if (aFmt == null)
        return;
      var lStyle = "";
      if (!string.IsNullOrEmpty(aFmt.FontName))
        lStyle += string.Format("font-family:{0};", aFmt.FontName);
      // The factor becomes a whole percentage, so 1.5 gives font-size:150%. The style is escaped
      // because it sits inside an attribute, and a span is always opened so EndFormat's </span>
      // has a match.
      if (aFmt.SizeFactor != 1.0)
        lStyle += string.Format("font-size:{0}%;", Utils.FltToStr(100.0 * aFmt.SizeFactor, 0));
      Wr(lStyle == "" ? "<span>" : string.Format("<span style=\"{0}\">", Utils.HtmlString(lStyle)));
      if (aFmt.Bold)
        Wr("<b>");
      if (aFmt.Italic)
        Wr("<i>");
      if (aFmt.Underlined)
        Wr("<u>");
    }

    // ElementIsAligned -- for horizontal align.

    protected bool ElementIsAligned(RptCell aElement, RptAlign aAlign)
    {
      // True when the element or any descendant has HIntAlign equal to aAlign. The search returns
      // at the first match, so a default-aligned cell holding right-aligned text counts as right
      // aligned.
      bool IsAligned(RptElement aRpt)
      {
        bool result = aRpt.HIntAlign == aAlign;
        if (!result && (aRpt is RptGroup))
        {
          var lGrp = aRpt as RptGroup;
          for (int i = 0; i <= lGrp.Count - 1; i++)
          {
            result = IsAligned(lGrp[i]);
            if (result)
              return result;
          }
        }
        return result;
      }

      return IsAligned(aElement);
    }

    public RptHtmlParameters Parameters
    {
      get { return fParameters; }
      set { fParameters = value; }
    }
  }
}
