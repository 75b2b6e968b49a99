using System.Collections.Generic;
using System.Text;

namespace DexiUtils
{
  /// <summary>
  /// Lays a report out in character cells and renders every page as plain text lines. Rules of
  /// liners become lines of '-'.
  /// </summary>
  public class RptTextFormatter : RptFormatter, System.IDisposable
  {
    private List<string> fTextPages;
    private List<StringBuilder> ffLines;
    private Stack<FmtBox> ffLiners;

    /// <summary>
    /// Lengths are in characters and lines; without page lengths the page is unbounded.
    /// </summary>
    public RptTextFormatter(RptReport aReport, FmtLengths aPageOffset = null, FmtLengths aPageLengths = null)
      : base(aReport, aPageOffset, aPageLengths)
    {
    }

    public void Format()
    {
      MakeBoxes();
      FormatBoxes();
      PaginateBoxes();
    }

    /// <summary>
    /// A liner takes its line plus one text line per rule, so the rules get rows of their own.
    /// </summary>
    protected override void MeasureBox(FmtBox aBox)
    {
      base.MeasureBox(aBox);
      var lLiner = aBox.Element is RptEndLiner ? (aBox.Element as RptEndLiner).BeginLiner : aBox.Element as RptBeginLiner;
      if (lLiner != null)
        aBox.IntLengths.Vertical = 1 + lLiner.Lines;
    }

    /// <summary>
    /// Writes aText into the page from column aLeft of line aTop, growing the page as needed.
    /// </summary>
    protected void Put(int aLeft, int aTop, string aText)
    {
      if (string.IsNullOrEmpty(aText) || aTop < 0)
        return;
      while (ffLines.Count <= aTop)
        ffLines.Add(new StringBuilder());
      var lLine = ffLines[aTop];
      for (int i = 0; i < aText.Length; i++)
        if (aLeft + i >= 0)
        {
          if (lLine.Length <= aLeft + i)
            lLine.Append(' ', aLeft + i - lLine.Length + 1);
          lLine[aLeft + i] = aText[i];
        }
    }

    protected virtual void RenderBox(FmtBox aBox)
    {
      BeginBox(aBox);
      try
      {
        var lElement = aBox.Element;
        if (lElement is RptBeginLiner)
          ffLiners.Push(aBox);
        else if (lElement is RptEndLiner)
        {
          if (ffLiners.Count > 0 && (lElement as RptEndLiner).BeginLiner != null)
          {
            // Rules run from the begin box to the end box, from the lower bottom upwards.
            var lBegin = ffLiners.Pop();
            int lBottom = System.Math.Max(lBegin.Bottom, aBox.Bottom);
            int lWidth = aBox.Right - lBegin.Left + 1;
            for (int k = 0; k < (lElement as RptEndLiner).BeginLiner.Lines && lWidth > 0; k++)
              Put(lBegin.Left, lBottom - k, new string('-', lWidth));
          }
        }
        else if (!aBox.IsGroup)
          Put(aBox.ExtIntLeft, aBox.ExtIntTop, DisplayedText(aBox));
        for (int i = 0; i < aBox.Count; i++)
          RenderBox(aBox[i]);
      }
      finally
      {
        EndBox(aBox);
      }
    }

    /// <summary>
    /// Call Format first. Each page becomes one text, with trailing blanks removed from its lines.
    /// </summary>
    public void Render()
    {
      ClearContext();
      State = FmtState.Rendering;
      Aborted = false;
      fTextPages = new List<string>();
      try
      {
        for (int i = 0; i < PageCount && !Aborted; i++)
        {
          SetPageNumber(i);
          ffLines = new List<StringBuilder>();
          ffLiners = new Stack<FmtBox>();
          if (this[i].Boxes != null)
            foreach (var lBox in this[i].Boxes)
              RenderBox(lBox);
          var lPage = new StringBuilder();
          foreach (var lLine in ffLines)
            lPage.Append(lLine.ToString().TrimEnd()).Append(System.Environment.NewLine);
          fTextPages.Add(lPage.ToString());
        }
      }
      finally
      {
        ffLines = null;
        State = FmtState.Idle;
      }
    }

    /// <summary>
    /// Pages are separated by form feeds.
    /// </summary>
    public void WriteToFile(string aFileName)
    {
      RemObjects.Elements.RTL.File.WriteText(aFileName, fTextPages == null ? "" : string.Join("\f", fTextPages));
    }

    public void Dispose()
    {
      fTextPages = null;
    }
  }
}
