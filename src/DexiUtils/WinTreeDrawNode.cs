using System;
using System.Collections.Generic;

namespace DexiUtils
{
  public partial class WinTreeDrawNode
  {
    public WinTreeDrawNode(string aText)
    {
      fText = aText;
      Clear();
    }

    protected override string GetText()
    {
      return fText;
    }

    /// <summary>
    /// Breaks the text into the lines drawn in the node and measures them; the result is kept
    /// until Clear. Lines are split at line breaks and, with TextWrap, wrapped at spaces to fit
    /// MaxWidth less the text border. TextClip cuts lines that still do not fit, and TextTrim,
    /// unless -1, keeps at most that many lines.
    /// </summary>
    public void TextFormat()
    {
      if (fLines != null)
        return;
      int lWidth = (int)MaxWidth - TextBorder.Left - TextBorder.Right;
      List<string> lLines = new List<string>();
      if (!string.IsNullOrEmpty(fText))
        foreach (string lLine in fText.Split(new[] { "\r\n", "\n", "\r" }, StringSplitOptions.None))
          if (TextWrap)
            WrapLine(lLine, lWidth, lLines);
          else
            lLines.Add(lLine);
      if (TextTrim >= 0 && lLines.Count > TextTrim)
        lLines.RemoveRange(TextTrim, lLines.Count - TextTrim);
      fTextWidth = 0;
      for (int i = 0; i < lLines.Count; i++)
      {
        if (TextClip)
          while (lLines[i].Length > 0 && MeasureWidth(lLines[i]) > lWidth)
            lLines[i] = lLines[i].Substring(0, lLines[i].Length - 1);
        fTextWidth = Math.Max(fTextWidth, MeasureWidth(lLines[i]));
      }
      fLines = lLines;
      fLineHeight = MeasureHeight("Wg");
      fTextHeight = (int)Math.Round(lLines.Count * fLineHeight * LineSpacing);
    }

    /// <summary>
    /// Greedy word wrap; a word wider than aWidth gets a line of its own.
    /// </summary>
    void WrapLine(string aLine, int aWidth, List<string> aLines)
    {
      string lLine = null;
      foreach (string lWord in aLine.Split(' '))
      {
        string lNext = lLine == null ? lWord : lLine + " " + lWord;
        if (lLine != null && MeasureWidth(lNext) > aWidth)
        {
          aLines.Add(lLine);
          lLine = lWord;
        }
        else
          lLine = lNext;
      }
      aLines.Add(lLine);
    }
  }
}
