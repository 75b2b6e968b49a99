/*
 * Builds a tree of FmtBox layout boxes from an RptReport, lays it out in character cells and
 * splits it into pages. The public steps run in order. MakeBoxes builds one box per element,
 * expanding lines and paragraphs into line and word boxes. FormatBoxes works bottom-up: it
 * measures each subtree, gives spare space to Fill-aligned children, aligns them across the main
 * axis and places them. PaginateBoxes moves the formatted boxes onto page boxes with header and
 * footer, splitting vertical groups that do not fit. A stack of open boxes tracks the current
 * report, section and table for macro values, and every BeginBox reports progress through
 * OnNotify.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace DexiUtils;


public partial class RptFormatter {

  private RptReport fReport = null;
  private FmtBox fBoxes = null;
  /// <summary>
  /// Offset given to every page when PlaceTo turns relative offsets into absolute ones.
  /// </summary>
  private FmtLengths fPageOffset = null;
  /// <summary>
  /// Page size in cells. A negative width means no wrapping width, and a height of zero or less
  /// means IsFree never forces a new page.
  /// </summary>
  private FmtLengths fPageLengths = null;
  /// <summary>
  /// Characters per tree level when a tree pattern is drawn.
  /// </summary>
  private int fTreeIndent = 0;
  private RptMacroMapper fMacroMapper = null;
  /// <summary>
  /// Number of boxes in the tree, used as the progress total in notifications.
  /// </summary>
  private int fBoxCount = 0;
  /// <summary>
  /// Offset that SetPageNumber adds to a page index.
  /// </summary>
  private int fFirstPageNumber = 0;
  private FmtNotify fOnNotify = null;
  private List<FmtBox> fPages = null;
  /// <summary>
  /// Checked only by PaginateBox, which stops descending once it is set.
  /// </summary>
  private bool fAborted = false;
  private FmtState fState = FmtState.Idle;
  private FmtFillStyle fFillStyle = FmtFillStyle.Alternate;
  private int ffPageNumber = 0;
  private FmtBox ffCurrentPage = null;
  private RptGroup ffCurrentHeader = null;
  private RptGroup ffCurrentFooter = null;
  private FmtBox ffCurrentHeaderBox = null;
  private FmtBox ffCurrentFooterBox = null;
  private RptSection ffCurrentSection = null;
  private RptSection ffCurrentTable = null;
  private Stack<FmtBox> ffBoxStack = null;
  /// <summary>
  /// Height still available on the current page after the header, the footer and the boxes placed
  /// so far.
  /// </summary>
  private int ffPageFreeHeight = 0;
  private int ffProcessedBoxes = 0;
  /// <summary>
  /// Boxes put on the current page. NewPage does nothing while it is zero, so no empty page is
  /// emitted.
  /// </summary>
  private int ffPageBoxesCount = 0;
  /// <summary>
  /// Direction of the next fill distribution. Under the Alternate style it flips after each
  /// distribution, so remainder cells go alternately to the first and the last Fill children.
  /// </summary>
  private bool ffFillingLeftToRight = false;
  private string? fLogFileNamePrefix = null;

  protected virtual int GetPageCount (){
    int res = (fPages != null) ? 
              fPages.Count : 0;

    return res;
  }

  /// <summary>
  /// Returns -1 for a missing dimension or the Measure unit, which tells MeasureIntToExt to derive
  /// the size from content. Other units are converted at 10 cells per inch across and 6 down, so 1
  /// inch horizontally gives 10 and 72.27 pt vertically gives 6. The result is passed through
  /// Utils.RoundUp and clamped at zero.
  /// </summary>
  protected virtual int DimensionToLength (RptDimension aDimension, RptDirection aDir){
    int cpi = ((aDir == RptDirection.Horizontal) ? 
               10 : 6);
    int res = 0;

    if (aDimension == null || aDimension.Unit == RptUnit.Measure){
      res = -1;
    } else {
      double l = 0.0;

      switch (aDimension.Unit){
        case  RptUnit.MM: {
          l = cpi / 25.4 * aDimension.Distance;
          break;
        }
        case  RptUnit.Inch: {
          l = cpi * aDimension.Distance;
          break;
        }
        case  RptUnit.Pt: {
          l = cpi / 72.27 * aDimension.Distance;
          break;
        }
        case  RptUnit.Native: {
          l = aDimension.Distance;
          break;
        }
        default: {
          l = aDimension.Distance;
          break;
        }
      }
      res = Utils.RoundUp(l);
      res = Math.Max(0, res);
    }
    return res;
  }

  protected FmtLengths DimensionsToLengths (RptDimensions aDimensions){
    var res = new FmtLengths(DimensionToLength(aDimensions.Horizontal, RptDirection.Horizontal), DimensionToLength(aDimensions.Vertical, RptDirection.Vertical));

    return res;
  }

  /// <summary>
  /// A custom MacroMapper replaces MapMacro entirely rather than falling back to it.
  /// </summary>
  protected string DoMapMacro (string aKey){
    string res = (fMacroMapper == null) ? 
                 MapMacro(aKey) : fMacroMapper(aKey);

    return res;
  }

  /// <summary>
  /// Maps a position in the fill order to a list index. LeftToRight keeps the order, Alternate
  /// reverses it while ffFillingLeftToRight is false, and any other style always reverses. Example:
  /// reversed with aCount 3, index 0 gives 2.
  /// </summary>
  protected int FillIndex (int aIdx, int aCount){
    var self = this;
    bool reversed = ((self.FillStyle != FmtFillStyle.LeftToRight) && ((self.FillStyle != FmtFillStyle.Alternate) || !ffFillingLeftToRight));
    int res = (reversed) ? 
              aCount - aIdx - 1 : aIdx;

    return res;
  }

  protected void SetPageNumber (int aNumber){
    ffPageNumber = aNumber + fFirstPageNumber;
  }

  /// <summary>
  /// Called by the constructor, BeginFormat and BeginPaginate. The fresh stack discards any boxes
  /// still open from an earlier run.
  /// </summary>
  protected virtual void ClearContext (){
    fAborted = false;

    ffPageNumber = 0;
    ffCurrentPage = null;
    ffCurrentHeader = null;
    ffCurrentFooter = null;
    ffCurrentHeaderBox = null;
    ffCurrentFooterBox = null;
    ffCurrentSection = null;
    ffCurrentTable = null;
    ffBoxStack = new Stack<FmtBox>();
    ffPageFreeHeight = 0;
    ffProcessedBoxes = 0;
    ffFillingLeftToRight = true;
  }

  /// <summary>
  /// Stack.ToArray lists the top first, so the array is reversed to walk from the root outward.
  /// Later matches overwrite earlier ones, so the innermost section and table win. Header and
  /// footer come from the nearest RptReport and become null when none is open.
  /// </summary>
  protected virtual void UpdateContext (){
    ffCurrentHeader = null;
    ffCurrentFooter = null;
    ffCurrentSection = null;
    ffCurrentTable = null;
    FmtBox[] stack = ffBoxStack.ToArray();
    Array.Reverse(stack);

    foreach (FmtBox fmtBox in stack){
      RptElement? elem = fmtBox.Element;

      if (elem is RptReport){
        ffCurrentHeader = (elem as RptReport).Header;
        ffCurrentFooter = (elem as RptReport).Footer;
      } else if (elem is RptSection){
        ffCurrentSection = elem as RptSection;
      } else if (elem is RptTable){
        ffCurrentTable = elem as RptTable;
      }
    }
  }

  /// <summary>
  /// The box is pushed before UpdateContext so that its own section or table already counts for
  /// macros measured inside it.
  /// </summary>
  protected virtual void BeginBox (FmtBox aBox){
    ffBoxStack.Push(aBox);
    UpdateContext();
    ffProcessedBoxes = ffProcessedBoxes + 1;

    if (fOnNotify != null){
      fOnNotify(fState, aBox, ffProcessedBoxes, fBoxCount, ffPageNumber);
    }
  }

  protected virtual void EndBox (FmtBox aBox){
    ffBoxStack.Pop();
    UpdateContext();
  }

  /// <summary>
  /// The stack array lists the top first, so walking it from the end yields sections outermost
  /// first; SectionNumber relies on this order.
  /// </summary>
  protected List<RptSection> SectionContext (){
    List<RptSection> res = new List<RptSection>();

    FmtBox[] stack = ffBoxStack.ToArray();

    for (int i = stack.Length - 1; i >= 0; i--){
      if (stack[i].Element is RptSection){
        RptSection sect = stack[i].Element as RptSection;
        res.Add(sect);
      }
    }
    return res;
  }

  protected virtual string SectionNumber (string aDelimiter = "."){
    var self = this;
    string res = "";
    var lst = self.SectionContext();

    if (lst != null){
      foreach (RptSection sect in lst){
        res = Utils.AppendStr(res, Utils.IntToStr(sect.Number), aDelimiter);
      }
    }
    return res;
  }

  /// <summary>
  /// Lengths in character cells: one line as wide as the text. Null or empty text takes no space.
  /// </summary>
  protected virtual FmtLengths MeasureText (string aText){
    // Returning (0, 0) for empty text lets a group count such a box as no size.
    return string.IsNullOrEmpty(aText) ? new FmtLengths(0, 0) : new FmtLengths(aText.Length, 1);
  }

  /// <summary>
  /// The text a box shows: macros are mapped, tree indents drawn in the report's tree pattern,
  /// TreeIndent characters per level, and a composite string is shown as plain text.
  /// </summary>
  protected string DisplayedText (FmtBox aBox){
    RptElement? elem = aBox?.Element;

    if (elem is RptMacro){
      return DoMapMacro(elem.Text);
    }
    if (elem is RptTree){
      return (elem as RptTree).PatternText(fReport.TreePattern, fTreeIndent);
    }
    return elem?.Text;
  }

  /// <summary>
  /// Values for the RptMacro keys at the current point of formatting: page number, page count,
  /// report date and time (local), number of the current section ("1.2") and report title.
  /// Unknown keys give "".
  /// </summary>
  protected virtual string MapMacro (string aKey){
    var date = ((System.DateTime)ReportDate).ToLocalTime();

    switch (aKey){
      case RptMacro.PageKey: return Utils.IntToStr(ffPageNumber);
      case RptMacro.PagesKey: return Utils.IntToStr(PageCount);
      case RptMacro.DateKey: return date.ToString("yyyy-MM-dd");
      case RptMacro.TimeKey: return date.ToString("HH:mm");
      case RptMacro.SectionKey: return SectionNumber();
      case RptMacro.TitleKey: return fReport.Title ?? "";
      default: return "";
    }
  }

  /// <summary>
  /// Overload taking a box: its displayed text, after macro mapping, is what gets measured.
  /// </summary>
  protected virtual FmtLengths MeasureText (FmtBox aBox){
    FmtLengths res = MeasureText(DisplayedText(aBox));

    return res;
  }

  /// <summary>
  /// An RptLine with no text still gets one row, so a blank line takes vertical space.
  /// </summary>
  protected virtual void MeasureBox (FmtBox aBox){
    aBox.IntLengths = MeasureText(aBox);

    if (((aBox != null) ? 
             aBox.Element : null) is RptLine && aBox.IntLengths.Vertical == 0){
      aBox.IntLengths.Vertical = 1;
    }
  }

  /// <summary>
  /// A leaf is measured from its text. A group sums its children's outer lengths along the primary
  /// direction and takes their maximum across it. Example: a vertical group with children of 5x1
  /// and 8x2 gets 8 wide and 3 high.
  /// </summary>
  protected virtual void MeasureInt (FmtBox aBox){
    if (!aBox.IsGroup){
      MeasureBox(aBox);
    } else {
      aBox.IntLengths.Clear();

      for (int i = 0; i <= (aBox.Count - 1); i++){
        aBox.IntLengths[aBox.PrimaryDirection] = aBox.IntLengths[aBox.PrimaryDirection] + aBox[i].ExtLengths[aBox.PrimaryDirection];
        aBox.IntLengths[aBox.SecondaryDirection] = Math.Max(aBox.IntLengths[aBox.SecondaryDirection], aBox[i].ExtLengths[aBox.SecondaryDirection]);
      }
    }
  }

  /// <summary>
  /// Sets fixed outer sizes from the element's dimensions, or -1 where the size must come from
  /// content.
  /// </summary>
  protected virtual void MeasureExt (FmtBox aBox){
    RptElement? elem = ((aBox != null) ? 
                        aBox.Element : null);

    aBox.Width = ((elem != null) && elem.HDimension != null) ? 
                 DimensionToLength(elem.HDimension, RptDirection.Horizontal) : -1;
    aBox.Height = ((elem != null) && elem.VDimension != null) ? 
                  DimensionToLength(elem.VDimension, RptDirection.Vertical) : -1;
  }

  /// <summary>
  /// Fills only sizes still negative. With the Measure unit, Distance scales the internal size;
  /// with no dimension, the factor is 1.0. Example: Measure with Distance 0.5 and IntWidth 20 gives
  /// Width 10. The result is never below zero.
  /// </summary>
  protected virtual void MeasureIntToExt (FmtBox aBox){
    RptElement? elem = ((aBox != null) ? 
                        aBox.Element : null);

    if (aBox.Width < 0){
      double dimDist = ((elem != null) && elem.HDimension != null) ? 
                       elem.HDimension.Distance : 1.0;

      if ((elem == null) || elem.HDimension == null || elem.HDimension.Unit == RptUnit.Measure){
        aBox.Width = (int)Math.Max(0L, RemObjects.Elements.RTL.Math.Round(dimDist * aBox.IntWidth));
      }
    }
    if (aBox.Height < 0){
      double dimDist = ((elem != null) && elem.VDimension != null) ? 
                       elem.VDimension.Distance : 1.0;

      if ((elem == null) || elem.VDimension == null || elem.VDimension.Unit == RptUnit.Measure){
        aBox.Height = (int)Math.Max(0L, RemObjects.Elements.RTL.Math.Round(dimDist * aBox.IntHeight));
      }
    }
  }

  /// <summary>
  /// Unlike MeasureInt, a group here is measured from its children's placed rectangles, so offsets
  /// set by JustifyBox and PlaceBox count. It reads aBox[0] first.
  /// </summary>
  protected void MeasureIntPlaced (FmtBox aBox){
    aBox.IntLengths.Clear();

    if (!aBox.IsGroup){
      MeasureInt(aBox);
    } else {
      FmtBox cBox = aBox[0];
      int lft = cBox.Left;
      int top = cBox.Top;
      int rit = cBox.Right;
      int bot = cBox.Bottom;

      for (int i = 1; i <= (aBox.Count - 1); i++){
        cBox = aBox[i];
        lft = Math.Min(lft, cBox.Left);
        top = Math.Min(top, cBox.Top);
        rit = Math.Max(rit, cBox.Right);
        bot = Math.Max(bot, cBox.Bottom);
      }
      aBox.IntLengths.Horizontal = rit - lft + 1;
      aBox.IntLengths.Vertical = bot - top + 1;
    }
  }

  /// <summary>
  /// Each text line becomes an RptLine child. Element is then cleared so the box shows no text of
  /// its own and measures as (0, 0). If BreakToLines gives null, the box keeps its element and gets
  /// no children.
  /// </summary>
  protected virtual void MakeLinesBox (RptLines aRpt, FmtBox aBox){
    List<string>? lst = Utils.BreakToLines(aRpt.Text);

    if (lst == null){
      return ;
    }
    if (lst != null){
      foreach (string text in lst){
        RptLine line = new RptLine(1.0);

        line.Wr(text);
        FmtBox box = MakeBox(line);

        aBox.Add(box);
      }
    }
    aBox.Element = null;
  }

  /// <summary>
  /// Paragraph text and plain text children become word boxes with word breaks between them.
  /// Formatted text is wrapped in begin and end format markers. Macros and other children stay
  /// whole as single boxes, so macros are still mapped at measure time.
  /// </summary>
  protected void MakeParagraphBox (RptParagraph aRpt, FmtBox aBox){
    ParagraphContext ctx = new ParagraphContext();

    ctx.Formatter = this;
    ctx.aBox = aBox;
    ctx.aRpt = aRpt;
    AddWords(ref ctx, ctx.aRpt.Text);

    for (int i = 0; i <= (ctx.aRpt.Count - 1); i++){
      if (ctx.aRpt[i] is RptFormattedText){
        RptBeginFormat beg = new RptBeginFormat((ctx.aRpt[i] as RptFormattedText).Format);

        AddBox(ref ctx, beg);
        AddWords(ref ctx, ctx.aRpt[i].Text);

        var end = new RptEndFormat(beg);

        AddBox(ref ctx, end);
      } else if (ctx.aRpt[i] is RptText && (ctx.aRpt[i] as RptMacro) == null){
        AddWords(ref ctx, ctx.aRpt[i].Text);
      } else {
        AddBox(ref ctx, ctx.aRpt[i]);
      }
    }
  }

  /// <summary>
  /// Builds the box tree recursively, one box per element, except where lines and paragraphs add
  /// generated children.
  /// </summary>
  protected virtual FmtBox MakeBox (RptElement aRpt){
    var self = this;
    FmtBox res = new FmtBox(aRpt);

    if (aRpt is RptLines){
      MakeLinesBox(aRpt as RptLines, res);
    } else if (aRpt is RptParagraph){
      self.MakeParagraphBox(aRpt as RptParagraph, res);
    } else if (aRpt is RptGroup){
      RptGroup grp = aRpt as RptGroup;

      for (int i = 0; i <= (grp.Count - 1); i++){
        FmtBox box = MakeBox(grp[i]);

        res.Add(box);
      }
    }
    return res;
  }

  /// <summary>
  /// Clears only direct children's offsets. This is needed because PlaceBox adds to the secondary
  /// offset, so a box formatted twice would otherwise drift.
  /// </summary>
  protected virtual void UnplaceBox (FmtBox aBox){
    for (int i = 0; i <= (aBox.Count - 1); i++){
      aBox[i].Offset.Clear();
    }
  }

  protected void PreFormatBox (FmtBox aBox, int aWidth = -1){
  }

  /// <summary>
  /// Flattens line boxes from an earlier wrap back into one word list, appending a word break after
  /// each line. Children that are not lines pass through unchanged, which covers the first
  /// formatting, when the children are still words.
  /// </summary>
  protected List<FmtBox> UnFormatParagraph (FmtBox aBox, int aWidth = -1){
    List<FmtBox> res = new List<FmtBox>();

    for (int i = 0; i <= (aBox.Count - 1); i++){
      FmtBox box;

      if (aBox[i]?.Element is RptParagraphLine){
        var elems = aBox[i].Boxes;

        if (elems != null) {
          res.AddRange(elems);
        }

        RptWordBreak wbrk = new RptWordBreak(aBox.IntAlign.Horizontal == RptAlign.Fill);

        box = MakeBox(wbrk);
        res.Add(box);
      } else {
        box = aBox[i];
        res.Add(box);
      }
    }
    return res;
  }

  /// <summary>
  /// Greedy line wrap. Boxes are appended to the current line until the next one would pass aWidth.
  /// Example: width 10 and widths 4,1,4,1,3 give 4+1+4+1 = 10 on the first line, and the 3 starts a
  /// new line. EndLine strips breaks at line ends.
  /// </summary>
  protected void PostFormatParagraph (FmtBox aBox, int aWidth = -1){
    var self = this;
    LineContext ctx = new LineContext();

    ctx.aBox = aBox;
    ctx.aWidth = aWidth;
    // Reset so that justification in every paragraph starts filling the same way.
    ffFillingLeftToRight = true;

    var lst = self.UnFormatParagraph(ctx.aBox, ctx.aWidth);

    if (lst == null || lst.Count == 0){
      return ;
    }

    var bLst = ctx.aBox.Boxes;

    bLst.Clear();
    BeginLine(ref ctx);

    for (int i = 0; i <= (lst.Count - 1); i++){
      // LineFull is never true on an empty line, so a word wider than aWidth still gets a line of
      // its own.
      if (LineFull(ref ctx, lst[i].Width)){
        EndLine(ref ctx);
        BeginLine(ref ctx);
      }
      ctx.HBox.Add(lst[i]);
      ctx.HBoxWidth = ctx.HBoxWidth + lst[i].Width;
      ctx.HBoxCount = ctx.HBoxCount + 1;
    }
    // The last line is not stretched: it and its Fill word breaks are set to First.
    ctx.HBox.ExtAlign.Horizontal = RptAlign.First;

    bLst = ctx.HBox.Boxes;

    if (bLst != null) {
      foreach (FmtBox fmtBox in bLst){
        if (fmtBox.ExtAlign.Horizontal == RptAlign.Fill){
          fmtBox.ExtAlign.Horizontal = RptAlign.First;
        }
      }
    }
    EndLine(ref ctx);

    // Each line is formatted at the paragraph width, which also spreads spare space over its Fill
    // word breaks.
    for (int i = 0; i <= (ctx.aBox.Count - 1); i++){
      self.FormatBox(ctx.aBox[i], ctx.aWidth);
    }
  }

  /// <summary>
  /// Column widths are the widest single-column cell in each column. A spanning cell widens only
  /// its last column, and only by what the columns before it lack. The gap is the width of the last
  /// RptText box met among row children. Each cell is then reset to its span width, and all row
  /// children are laid side by side.
  /// </summary>
  protected void PostFormatTable(FmtBox aBox, int aWidth = -1){
    RptTable tab = (RptTable)aBox.Element;
    int[] newWidths = Utils.NewIntArray(tab.ColCount, 0);
    int gap = 0;
    bool bCombCell = false;
    System.Collections.Generic.List<FmtBox> bLst = aBox.Boxes;

    if (bLst != null) {
      foreach (FmtBox cBox in bLst){
        if (cBox.Element is RptRow){
          System.Collections.Generic.List<FmtBox> cLst = cBox.Boxes;

          if (cLst != null) {
            foreach (FmtBox dBox in cLst){
              if (dBox.Element is RptCell){
                RptCell cell = dBox.Element as RptCell;

                if (cell.FromColumn == cell.ToColumn){
                  int a = newWidths[cell.FromColumn];
                  int b = dBox.Width;

                  newWidths[cell.FromColumn] = Math.Max(a, b);
                } else {
                  bCombCell = true;
                }
              } else if (dBox.Element is RptText){
                gap = dBox.Width;
              }
            }
          }
        }
      }
    }
    if (bCombCell){
      bLst = aBox.Boxes;

      if (bLst != null) {
        foreach (FmtBox cBox in bLst){
          if (cBox.Element is RptRow){
            System.Collections.Generic.List<FmtBox> cLst = cBox.Boxes;

            if (cLst != null) {
              foreach (FmtBox dBox in cLst){
                if (dBox.Element is RptCell){
                  RptCell cell = dBox.Element as RptCell;

                  if (cell.FromColumn < cell.ToColumn){
                    int sum = 0;

                    // Example: a cell 12 wide spanning columns 0..1, with column 0 at 4 and column
                    // 1 at 5, sets column 1 to max(5, 12-4) = 8.
                    for (int i = cell.FromColumn; i <= (cell.ToColumn - 1); i++){
                      sum = sum + newWidths[i];
                    }
                    int b = newWidths[cell.ToColumn];
                    int a = dBox.Width - sum;

                    newWidths[cell.ToColumn] = Math.Max(b, a);
                  }
                }
              }
            }
          }
        }
      }
    }

    int twd = 0;

    for (int i = 0; i <= (newWidths.Length - 1); i++){
      twd = twd + newWidths[i];
    }
    bLst = aBox.Boxes;

    if (bLst != null) {
      foreach (FmtBox cBox in bLst){
        if (cBox.Element is RptRow){
          int left = 0;
          System.Collections.Generic.List<FmtBox> cLst = cBox.Boxes;

          if (cLst != null) {
            foreach (FmtBox dBox in cLst){
              if (dBox.Element is RptCell){
                RptCell cell = dBox.Element as RptCell;

                // Every cell in a row is reset to the summed width of the columns it spans, with
                // the cell gaps between them, and packed left to right.
                int w = (cell.ToColumn - cell.FromColumn)*gap;

                for (int c = cell.FromColumn; c <= cell.ToColumn; c++){
                  w = w + newWidths[c];
                }
                dBox.Width = w;
              }
              // Non-cell children such as gap boxes are positioned too, so each row is packed in
              // child order.
              dBox.Left = left;
              left = left + dBox.Width;
            }
          }
        }
      }
    }
    aBox.Width = twd;
  }

  protected void PostFormatBox (FmtBox aBox, int aWidth = -1){
    var self = this;

    if (((aBox != null) ? 
             aBox.Element : null) is RptParagraph){
      self.PostFormatParagraph(aBox, aWidth);
    } else if (((aBox != null) ? 
                    aBox.Element : null) is RptTable){
      self.PostFormatTable(aBox, aWidth);
    }
  }

  /// <summary>
  /// Spare space q along the primary direction is split evenly among Fill children, and the
  /// remainder goes one cell each in fill order. Example: q = 7 over 3 fills gives 2 each plus 1 to
  /// the first in order, which is the last child when reversed. Fill then becomes First so the box
  /// is not stretched twice. A negative q changes nothing. Children are then re-laid-out
  /// recursively.
  /// </summary>
  protected void FillBox (FmtBox aBox){
    var self = this;
    List<FmtBox> fills = new List<FmtBox>();
    RptDirection dir = aBox.PrimaryDirection;

    for (int i = 0; i <= (aBox.Count - 1); i++){
      if (aBox[i].ExtAlign[dir] == RptAlign.Fill){
        FmtBox fBox = aBox[i];

        fills.Add(fBox);
      }
    }
    if (fills.Count > 0){
      int q = aBox.ExtLengths[dir] - aBox.IntLengths[dir];
      int iq = q / fills.Count;
      int irem = q % fills.Count;

      if (iq > 0 || irem > 0){
        for (int i = 0; i <= (fills.Count - 1); i++){
          int idx = self.FillIndex(i, fills.Count);
          FmtBox fBox = fills[idx];

          fBox.ExtLengths[dir] = fBox.ExtLengths[dir] + iq;
          if (irem > 0){
            fBox.ExtLengths[dir] = fBox.ExtLengths[dir] + 1;
            irem--;
          }
          fBox.ExtAlign[dir] = RptAlign.First;
        }
      }

      ffFillingLeftToRight = !ffFillingLeftToRight;
    }

    System.Collections.Generic.List<FmtBox> lst = aBox.Boxes;

    if (lst != null) {
      foreach (FmtBox cBox in lst){
        UnplaceBox(cBox);
        self.FillBox(cBox);
        self.JustifyBox(cBox);
        self.PlaceBox(cBox);
        // The child is re-measured from its new placement before the parent's MeasureInt uses its
        // lengths.
        self.MeasureIntPlaced(cBox);
      }
    }
    MeasureInt(aBox);
  }

  /// <summary>
  /// Aligns children across the primary direction. Middle uses integer division: a parent of 10
  /// with a child of 3 gives offset 3. Fill also stretches the child to the parent's length.
  /// </summary>
  protected void JustifyBox (FmtBox aBox){
    RptDirection sec = aBox.SecondaryDirection;

    for (int i = 0; i <= (aBox.Count - 1); i++){
      switch (aBox[i].ExtAlign[sec]) {
        case RptAlign.Fill: {
          aBox[i].Offset[sec] = 0;
          aBox[i].ExtLengths[sec] = aBox.ExtLengths[sec];
          break;
        }
        case RptAlign.First: {
          aBox[i].Offset[sec] = 0;
          break;
        }
        case RptAlign.Middle: {
          aBox[i].Offset[sec] = (aBox.ExtLengths[sec] - aBox[i].ExtLengths[sec]) / 2;
          break;
        }
        case RptAlign.Last: {
          aBox[i].Offset[sec] = aBox.ExtLengths[sec] - aBox[i].ExtLengths[sec];
          break;
        }
      }
    }
    MeasureInt(aBox);
  }

  /// <summary>
  /// Stacks children from IntOffset along the primary direction. Across it, the offset is added to
  /// the one JustifyBox set, so this must follow JustifyBox and a preceding UnplaceBox.
  /// </summary>
  protected void PlaceBox (FmtBox aBox){
    FmtLengths loffs = aBox.IntOffset.Copy();
    RptDirection main = aBox.PrimaryDirection;
    RptDirection sec = aBox.SecondaryDirection;

    for (int i = 0; i <= (aBox.Count - 1); i++){
      aBox[i].Offset[main] = loffs[main];
      loffs[main] = loffs[main] + aBox[i].ExtLengths[main];

      aBox[i].Offset[sec] = aBox[i].Offset[sec] + loffs[sec];
    }
  }

  protected virtual void BeginFormat(){
    ClearContext();
  }

  protected virtual void EndFormat(){
  }

  /// <summary>
  /// Children are formatted first, then post-formatting may rewrap a paragraph or resize table
  /// cells. Only then is the box measured: fixed outer size, internal size, and outer size derived
  /// from content. Fill, justify and place come last, once sizes are final.
  /// </summary>
  protected void FormatBox (FmtBox aBox, int aWidth = -1){
    var self = this;

    if (aBox == null){
      return ;
    }

    BeginBox(aBox);
    try {
      UnplaceBox(aBox);

      self.PreFormatBox(aBox, aWidth);

      for (int i = 0; i <= (aBox.Count - 1); i++){
        self.FormatBox(aBox[i], aWidth);
      }

      self.PostFormatBox(aBox, aWidth);
      MeasureExt(aBox);
      MeasureInt(aBox);
      MeasureIntToExt(aBox);

      // A vertical box takes the full available width, so horizontal alignment of its children
      // works against that width.
      if (aWidth >= 0 && aBox.PrimaryDirection == RptDirection.Vertical){
        aBox.Width = aWidth;
      }

      self.FillBox(aBox);
      self.JustifyBox(aBox);
      self.PlaceBox(aBox);
    } finally {
      EndBox(aBox);
    }
  }

  protected virtual int GetFreeWidth (){
    int res = fPageLengths.Horizontal;

    return res;
  }

  protected virtual int GetFreeHeight (){
    int res = fPageLengths.Vertical;

    return res;
  }

  protected void PlaceTo(FmtBox aBox, FmtLengths aAbsOffset){
    var self = this;

    aBox.Offset = aAbsOffset.Copy();

    for (int i = 0; i <= (aBox.Count - 1); i++){
      self.PlaceTo(aBox[i], FmtLengths.AddLengths(aAbsOffset, aBox[i].Offset));
    }
  }

  /// <summary>
  /// Header and footer are set after ClearContext, which nulls them. The first BeginPage runs
  /// before any box is on the stack.
  /// </summary>
  protected virtual void BeginPaginate (){
    fPages.Clear();
    ClearContext();
    ffCurrentHeader = fReport.Header;
    ffCurrentFooter = fReport.Footer;
  }

  protected virtual void EndPaginate (){
  }

  /// <summary>
  /// The page number is raised before the header is formatted, so page macros in the header see the
  /// new page. The header is added now. The footer is only formatted here and is added by EndPage,
  /// so it comes after the content. Both reduce the free height.
  /// </summary>
  protected virtual void BeginPage (){
    var self = this;

    ffPageNumber = ffPageNumber + 1;

    FmtBox page = new FmtBox(null);

    page.PrimaryDirection = RptDirection.Vertical;
    page.IntAlign.Vertical = RptAlign.Fill;
    page.Offset = fPageOffset.Copy();
    page.ExtLengths = fPageLengths.Copy();
    ffCurrentPage = page;
    ffPageFreeHeight = GetFreeHeight();
    ffPageBoxesCount = 0;

    FmtBox box;
    // Kept locally because formatting the header runs UpdateContext, which recomputes
    // ffCurrentFooter from the box stack.
    RptGroup? footer = ffCurrentFooter;

    if (ffCurrentHeader != null){
      box = MakeBox(ffCurrentHeader);
      self.FormatBox(box, GetFreeWidth());
      ffCurrentPage.Add(box);
      ffCurrentHeaderBox = box;
      ffPageFreeHeight = ffPageFreeHeight - box.Height;
    }
    if (footer != null){
      box = MakeBox(footer);
      self.FormatBox(box, GetFreeWidth());
      ffCurrentFooterBox = box;
      ffPageFreeHeight = ffPageFreeHeight - box.Height;
    }
  }

  protected virtual void NewPage (){
    if (ffPageBoxesCount > 0){
      EndPage();
      BeginPage();
    }
  }

  /// <summary>
  /// Lays out a finished page like a vertical group and then converts all offsets to absolute ones
  /// starting at the page offset.
  /// </summary>
  protected virtual void FormatPage (FmtBox aPage){
    var self = this;

    MeasureInt(aPage);
    MeasureIntToExt(aPage);
    self.FillBox(aPage);
    self.PlaceBox(aPage);
    self.PlaceTo(aPage, fPageOffset);
  }

  protected virtual void EndPage (){
    if (ffCurrentFooterBox != null){
      ffCurrentPage.Add(ffCurrentFooterBox);
    }
    FormatPage(ffCurrentPage);
    fPages.Add(ffCurrentPage);

    ffCurrentPage = null;
    UpdateContext();
  }

  protected virtual bool IsFree (int aHeight){
    // Zero or negative page height means pages are unbounded and everything fits.
    return ((fPageLengths.Vertical <= 0) || (aHeight <= ffPageFreeHeight));
  }

  protected virtual bool CanBreak (FmtBox aBox){
    return aBox.IsGroup && aBox.PrimaryDirection == RptDirection.Vertical;
  }

  /// <summary>
  /// Applies the box's PageBreak setting before it is placed. -2 always starts a new page. -1, or a
  /// box that cannot be split, starts one when the whole box does not fit. A positive n starts one
  /// when the first n children do not fit together, and reads n children. Returns whether the whole
  /// box fits now.
  /// </summary>
  protected virtual bool CanPaginate (FmtBox aBox){
    if ((aBox.Element is RptReport) && (aBox.Element.VExtAlign == RptAlign.Fill)){
      return false;
    }

    int len, count;

    if (aBox.PageBreak == -2){
      NewPage();
    } else if (aBox.PageBreak == -1 || !CanBreak(aBox)){
      if (!IsFree(aBox.Height)){
        NewPage();
      }
    } else if (aBox.PageBreak != 0){
      len = 0;
      count = aBox.PageBreak;

      for (int i = 0; i <= (count - 1); i++){
        len = len + aBox[i].Height;
      }
      if (!IsFree(len)){
        NewPage();
      }
    }
    return IsFree(aBox.Height);
  }

  /// <summary>
  /// A box that fits, or that cannot be split, goes whole onto the current page, even when it is
  /// taller than a page, and the free height may then go negative. A splittable group that does not
  /// fit is paginated child by child and is counted once on the page.
  /// </summary>
  protected virtual void PaginateBox (FmtBox aBox){
    var self = this;

    if (self.Aborted){
      return ;
    }

    BeginBox(aBox);
    try {
      bool pg = CanPaginate(aBox);
      bool br = CanBreak(aBox);
      int count;

      if (pg || !br){
        ffCurrentPage.Add(aBox);
        count = aBox.BoxCount;
        // BeginBox has already counted this box once in the progress count, so only the other
        // boxes of its subtree are added there. This keeps the progress totals matching fBoxCount.
        ffPageBoxesCount = ffPageBoxesCount + count;
        ffProcessedBoxes = ffProcessedBoxes + count - 1;
        ffPageFreeHeight = ffPageFreeHeight - aBox.Height;
      } else {
        for (int i = 0; i <= (aBox.Count - 1); i++){
          PaginateBox(aBox[i]);
        }
        ffPageBoxesCount = ffPageBoxesCount + 1;
      }
    } finally {
       EndBox(aBox);
    }
  }

  /// <summary>
  /// The default page lengths of (-1, -1) mean no wrapping width and no page height limit.
  /// </summary>
  public RptFormatter(RptReport aReport, FmtLengths? aPageOffset = null, FmtLengths? aPageLengths = null){
    if (aReport == null){
      throw new ArgumentNullException(nameof(aReport));
    }

    fMacroMapper = null;
    fLogFileNamePrefix = null;
    fReport = aReport;
    fPageOffset = aPageOffset ?? new FmtLengths(0, 0);
    fPageLengths = aPageLengths ?? new FmtLengths(-1, -1);
    fTreeIndent = 2;
    fBoxCount = 0;
    fFirstPageNumber = 1;
    fPages = new List<FmtBox>();
    fState = FmtState.Idle;
    fFillStyle = FmtFillStyle.Alternate;
    fOnNotify = null;
    ClearContext();
  }

  /// <summary>
  /// Must run before FormatBoxes, which formats fBoxes.
  /// </summary>
  public virtual void MakeBoxes (){
    fState = FmtState.Making;
    fBoxes = MakeBox(fReport);
    fBoxCount = fBoxes.BoxCount;
  }

  public virtual void FormatBoxes(){
    var self = this;

    BeginFormat();

    try {
      fState = FmtState.Formatting;
      self.FormatBox(fBoxes, GetFreeWidth());
      // Recounted because paragraph wrapping and line boxes change the tree.
      fBoxCount = fBoxes.BoxCount;
    } finally {
      EndFormat();
    }
  }

  /// <summary>
  /// The finally block closes and stores the last page even when a box throws or formatting is
  /// aborted.
  /// </summary>
  public virtual void PaginateBoxes(){
    fState = FmtState.Paginating;
    BeginPaginate();
    BeginPage();

    try {
      PaginateBox(fBoxes);
    } finally {
      EndPage();
      EndPaginate();
    }
  }

  /// <summary>
  /// Only takes effect during pagination.
  /// </summary>
  public void Abort (){
    fAborted = true;
  }

  /// <summary>
  /// Produces one line per box, indented with ". " per level, with its rectangle, element type name
  /// and text. It goes through BeginBox, so it also raises notifications and advances the processed
  /// count.
  /// </summary>
  public List<String> ListBox (FmtBox aBox, int aLevel = 0){
    ListContext ctx = new ListContext();

    ctx.Formatter = this;
    ctx.lList = new List<string>();
    ListBoxLevel(ref ctx, aBox, aLevel);
    return ctx.lList;
  }

  public List<String> ListBoxes(IEnumerable<FmtBox>? aBoxes, int aLevel = 0){
    var self = this;
    List<string> res = new List<string>();

    if (aBoxes != null) {
      IEnumerator<FmtBox>? enumerator = aBoxes.GetEnumerator();

      if (enumerator != null) {
        try {
          while (enumerator.MoveNext()){
            FmtBox box = enumerator.Current;
            var lst = self.ListBox(box, aLevel);

            if (lst != null){
              res.AddRange(lst);
            }
          }
        } finally {
          enumerator.Dispose();
        }
      }
    }
    return res;
  }

  public void ListBoxes (string aFileName){
    var self = this;
    var lst = self.ListBox(fBoxes, 0);

    RemObjects.Elements.RTL.File.WriteLines(aFileName, lst, (Encoding)null, false);
  }

  public void ListBoxes(string aFileName, IEnumerable<FmtBox> aBoxes){
    var self = this;
    var lst = self.ListBoxes(aBoxes, 0);

    RemObjects.Elements.RTL.File.WriteLines(aFileName, lst, (Encoding)null, false);
  }

  public RptReport Report {
    get {
      return fReport;
    }
  }

  public RemObjects.Elements.RTL.DateTime ReportDate {
    get {
      return fReport.DateTime;
    }
  }

  public int TreeIndent {
    get {
      return fTreeIndent;
    }
    set {
      fTreeIndent = value;
    }
  }

  public RptMacroMapper? MacroMapper {
    get {
      return fMacroMapper;
    }
    set {
      fMacroMapper = value;
    }
  }

  public FmtFillStyle FillStyle {
    get {
      return fFillStyle;
    }
    set {
      fFillStyle = value;
    }
  }

  public FmtState State {
    get {
      return fState;
    }
    set {
      fState = value;
    }
  }

  public FmtLengths PageLengths {
    get {
      return fPageLengths;
    }
  }

  protected FmtLengths PageOffset {
    get {
      return fPageOffset;
    }
  }

  public bool Aborted {
    get {
      return fAborted;
    }
    set {
      fAborted = value;
    }
  }

  public FmtNotify? OnNotify {
    get {
      return fOnNotify;
    }
    set {
      fOnNotify = value;
    }
  }

  public FmtBox? Boxes {
    get {
      return fBoxes;
    }
  }

  public List<FmtBox>? Pages {
    get {
      return fPages;
    }
  }

  /// <summary>
  /// Exposes the pages under the indexer name Page.
  /// </summary>
  [System.Runtime.CompilerServices.IndexerName("Page")]
  public FmtBox this [int aIdx] {
    get {
      return fPages[aIdx];
    }
  }

  public int PageCount {
    get {
      return GetPageCount();
    }
  }

  public int FirstPageNumber {
    get {
      return fFirstPageNumber;
    }
    set {
      fFirstPageNumber = value;
    }
  }

  public string? LogFileNamePrefix {
    get {
      return fLogFileNamePrefix;
    }
    set {
      fLogFileNamePrefix = value;
    }
  }

  /// <summary>
  /// Carries the formatter, the target box and the paragraph into the static helpers by reference.
  /// </summary>
  private struct ParagraphContext {
    public RptFormatter Formatter;
    public FmtBox aBox;
    public RptParagraph aRpt;
  }

  private static void AddBox(ref ParagraphContext a, RptElement aRpt){
    FmtBox box = a.Formatter.MakeBox(aRpt);

    a.aBox.Add(box);
  }

  /// <summary>
  /// Word breaks go only between words, so three words give five boxes. The breaks can stretch when
  /// the paragraph's internal horizontal alignment is Fill.
  /// </summary>
  private static void AddWords(ref ParagraphContext a, string aText){
    List<string>? strs = Utils.BreakToWords(aText);

    if (strs == null){
      return ;
    }
    for (int i = 0; i <= (strs.Count - 1); i++){
      if (i > 0){

        RptWordBreak wBrk = new RptWordBreak(a.aRpt.IntAlign.Horizontal == RptAlign.Fill);

        AddBox(ref a, wBrk);
      }

      RptText text = new RptText(strs[i]);

      AddBox(ref a, text);
    }
  }

  /// <summary>
  /// HBox is the line being built. HBoxWidth and HBoxCount track its total width and box count for
  /// LineFull.
  /// </summary>
  private struct LineContext {
    public FmtBox aBox;
    public FmtBox? HBox;
    public int HBoxWidth;
    public int HBoxCount;
    public int aWidth;
  }

  /// <summary>
  /// Each line takes the paragraph's outer alignment and is added to the paragraph right away, so
  /// even an empty last line stays a child.
  /// </summary>
  private static void BeginLine (ref LineContext a){
    RptParagraphLine line = new RptParagraphLine(1.0);
    line.ExtAlign = a.aBox.ExtAlign;
    a.HBox = new FmtBox(line);
    a.HBox.PrimaryDirection = RptDirection.Horizontal;
    a.HBoxWidth = 0;
    a.HBoxCount = 0;
    a.aBox.Add(a.HBox);
  }

  /// <summary>
  /// Drops at most one leading and one trailing word break, so lines do not start or end with a
  /// space.
  /// </summary>
  private static void EndLine(ref LineContext a){
    List<FmtBox>? lst;

    if (a.HBox.Count > 0){
      FmtBox box = a.HBox[0];
      RptElement? elem = box != null ? 
                         box.Element : null;

      if (elem is RptWordBreak){
        lst = a.HBox.Boxes;
        lst.RemoveAt(0);
      }
    }
    if (a.HBox.Count > 0){
      FmtBox box = a.HBox[a.HBox.Count - 1];
      RptElement? elem = box != null ? 
                         box.Element : null;

      if (elem is RptWordBreak){
        lst = a.HBox.Boxes;
        lst.RemoveAt(a.HBox.Count - 1);
      }
    }
  }

  /// <summary>
  /// A negative width never wraps, and an empty line is never full.
  /// </summary>
  private static bool LineFull(ref LineContext a, int aLength){
    return a.aWidth >= 0 && a.HBoxCount > 0 && a.HBoxWidth + aLength > a.aWidth;
  }

  private struct ListContext {
    public RptFormatter Formatter;
    public List<string>? lList;
  }

  /// <summary>
  /// Recursive worker for ListBox. EndBox runs in finally, so the box stack stays balanced if
  /// listing a child throws.
  /// </summary>
  private static void ListBoxLevel (ref ListContext a, FmtBox aBox, int aLevel){
    a.Formatter.BeginBox(aBox);
    try {
      RptElement? elem = aBox.Element;
      FmtRectangle rect = aBox.Rectangle;
      string lev = Utils.ChString(aLevel, ". ");
      string kind = (elem != null) ? elem.GetType().Name : "NIL";
      string s = string.Format("{0} [{1}] {2} \"{3}\"", lev, rect.ToString(), kind, (elem != null) ? elem.Text : null);

      a.lList.Add(s);

      for (int i = 0; i <= (aBox.Count - 1); i++){
        ListBoxLevel(ref a, aBox[i], aLevel + 1);
      }
    } finally {
      a.Formatter.EndBox(aBox);
    }
  }
}
