/*
 * Serializes a report tree as nested JSON objects, one per element, with each group's children
 * under "Elements". Every field and every object is written with a trailing comma, so no method
 * needs to know whether a sibling follows. Finish then strips each comma that sits directly before
 * a closing brace or bracket. Given a report, the base constructor writes and finishes it at once.
 */
namespace DexiUtils
{
  public partial class RptJsonWriter : RptWriter
  {
    public RptJsonWriter(RptReport aReport = null)
      : base(aReport)
    {
    }

    /// <summary>
    /// One object per element: its type, text, non-default alignment, the data of its kind and its
    /// children under "Elements".
    /// </summary>
    public override void WrRptElement(RptElement aRpt)
    {
      Wr("{");
      // The runtime class name, such as "RptTable", tells a reader which kind of element it is.
      WrJson("Type", aRpt.GetType().Name);
      if (aRpt is RptGroup && (aRpt as RptGroup).Title != null)
        WrJson("Title", (aRpt as RptGroup).Title);
      // A macro keeps its key under "Macro" and its mapped value under "Text".
      if (aRpt is RptMacro)
      {
        WrJson("Macro", aRpt.Text);
        WrJson("Text", DoMapMacro(aRpt.Text));
      }
      else if (aRpt.Text != null)
        WrJson("Text", aRpt.Text);
      // Alignments equal to First are omitted.
      WrAlignment(aRpt);
      // At most one of these kinds writes its data, so an element matching an earlier case skips
      // the later ones. A tree without a parent adds nothing here.
      if (aRpt is RptFormattedText)
        WrFormat((aRpt as RptFormattedText).Format);
      else if (aRpt is RptBeginFormat)
        WrFormat((aRpt as RptBeginFormat).Format);
      else if (aRpt is RptComposite)
        WrComposite((aRpt as RptComposite).Composite);
      else if (aRpt is RptBeginLiner)
        WrJson("Lines", (aRpt as RptBeginLiner).Lines);
      else if (aRpt is RptTreeParent)
        WrJson("Id", AddParent(aRpt as RptTreeParent));
      else if (aRpt is RptTree && (aRpt as RptTree).TreeParent != null)
        WrJson("Parent", AddParent((aRpt as RptTree).TreeParent));
      else if (aRpt is RptCell)
      {
        WrJson("FromColumn", (aRpt as RptCell).FromColumn);
        WrJson("ToColumn", (aRpt as RptCell).ToColumn);
      }
      else if (aRpt is RptImage && (aRpt as RptImage).Image != null)
      {
        var lImage = (aRpt as RptImage).Image;
        WrJson("ImageType", lImage.ImageType);
        WrJson("Width", lImage.Width);
        WrJson("Height", lImage.Height);
        WrJson("AutoScale", (aRpt as RptImage).AutoScale);
        WrJson("Image", lImage.ImageString);
      }
      // These tests sit outside the chain because a table is also a section and writes both Number
      // and Columns.
      if (aRpt is RptSection)
        WrJson("Number", (aRpt as RptSection).Number);
      if (aRpt is RptTable)
        WrList((aRpt as RptTable).Columns);
      // Only groups have children. A null list writes no key, while an empty list writes
      // "Elements":[].
      var lElements = aRpt is RptGroup ? (aRpt as RptGroup).Elements : null;
      if (lElements != null)
      {
        Wr("\"Elements\":[");
        foreach (var lRpt in lElements)
        {
          WrRptElement(lRpt);
          Wr(",");
        }
        Wr("],");
      }
      Wr("}");
    }

    /// <summary>
    /// Fields are written with a trailing comma; the commas before closing brackets are removed
    /// here, outside strings, so the result is strict JSON.
    /// </summary>
    public override void Finish()
    {
      base.Finish();
      var lText = Build.ToString();
      var lResult = new System.Text.StringBuilder(lText.Length);
      // Tracks whether the scan is inside a string, so commas inside values are kept. For example,
      // {"A":1,"B":[1,],} becomes {"A":1,"B":[1]}.
      bool lInString = false;
      for (int i = 0; i < lText.Length; i++)
      {
        char lChar = lText[i];
        if (lInString)
        {
          if (lChar == '\\')
            lResult.Append(lText[i++]);
          else if (lChar == '"')
            lInString = false;
        }
        else if (lChar == '"')
          lInString = true;
        else if (lChar == ',' && i + 1 < lText.Length && (lText[i + 1] == '}' || lText[i + 1] == ']'))
          continue;
        lResult.Append(lText[i]);
      }
      // Replaces the buffer's content with the cleaned text, so AsString returns strict JSON.
      Build.Clear().Append(lResult);
    }

    protected void WrJson(string aName, string aValue)
    {
      // The value is escaped with JsonString, but the name is written as given.
      Wr(string.Format("\"{0}\":\"{1}\",", aName, Utils.JsonString(aValue)));
    }

    protected void WrJson(string aName, int aValue)
    {
      Wr(string.Format("\"{0}\":{1},", aName, aValue));
    }

    protected void WrJson(string aName, double aValue)
    {
      Wr(string.Format("\"{0}\":{1},", aName, Utils.FltToStr(aValue, true)));
    }

    protected void WrJson(string aName, bool aValue)
    {
      Wr(string.Format("\"{0}\":{1},", aName, aValue ? "true" : "false"));
    }

    protected void WrAlign(string aKey, RptAlign aAlign)
    {
      // First is treated as the default and not written.
      if (aAlign != RptAlign.First)
        WrJson(aKey, aAlign.ToString());
    }

    protected void WrAlignment(RptElement aRpt)
    {
      WrAlign("HIntAlign", aRpt.HIntAlign);
      WrAlign("VIntAlign", aRpt.VIntAlign);
      WrAlign("HExtAlign", aRpt.HExtAlign);
      WrAlign("VExtAlign", aRpt.VExtAlign);
    }

    /// <summary>
    /// Writes the element as an object under the given key. A null element writes nothing.
    /// </summary>
    protected void WrElement(string aName, RptElement aRpt)
    {
      if (aRpt == null)
        return;
      Wr("\"" + aName + "\":");
      WrRptElement(aRpt);
      Wr(",");
    }

    /// <summary>
    /// Each piece becomes an object with its string and its integer tag. A null composite writes
    /// nothing.
    /// </summary>
    protected void WrComposite(CompositeString aStr)
    {
      if (aStr == null)
        return;
      Wr("\"Composite\":[");
      var lElements = aStr.Elements;
      if (lElements != null)
        foreach (var elm in lElements)
        {
          Wr("{");
          WrJson("String", elm.Str);
          WrJson("Tag", elm.Tag);
          Wr("},");
        }
      Wr("],");
    }

    /// <summary>
    /// Only settings that differ from the defaults are written: true flags, a non-empty font and a
    /// size factor other than 1.0.
    /// </summary>
    protected void WrFormat(RptFormatSettings aFmt)
    {
      if (aFmt == null)
        return;
      Wr("\"Format\":{");
      if (!string.IsNullOrEmpty(aFmt.FontName))
        WrJson("Font", aFmt.FontName);
      if (aFmt.Bold)
        WrJson("Bold", aFmt.Bold);
      if (aFmt.Italic)
        WrJson("Italic", aFmt.Italic);
      if (aFmt.Underlined)
        WrJson("Underline", aFmt.Underlined);
      if (aFmt.SizeFactor != 1.0)
        WrJson("SizeFactor", aFmt.SizeFactor);
      Wr("},");
    }

    /// <summary>
    /// Column titles are escaped and written under "Columns". A null list writes nothing.
    /// </summary>
    protected void WrList(System.Collections.Generic.List<string> aList)
    {
      if (aList == null)
        return;
      Wr("\"Columns\":[");
      if (aList != null)
        foreach (var elm in aList)
        {
          Wr("\"" + Utils.JsonString(elm) + "\"");
          Wr(",");
        }
      Wr("],");
    }
  }
}
