namespace DexiUtils
{
  public partial class RptJsonWriter : RptWriter
  {
    public RptJsonWriter(RptReport aReport = null)
      : base(aReport)
    {
    }

    protected void WrJson(string aName, string aValue)
    {
      // Every field ends in a comma, so objects and arrays are written with a trailing comma
      // before the closing bracket.
      Wr(string.Format("\"{0}\":\"{1}\",", aName, Utils.JsonString(aValue)));
    }

    protected void WrJson(string aName, int aValue)
    {
      Wr(string.Format("\"{0}\":{1},", aName, aValue));
    }

    protected void WrJson(string aName, double aValue)
    {
      // Numbers go through FltToStr rather than the current culture, keeping a dot as decimal
      // separator.
      Wr(string.Format("\"{0}\":{1},", aName, Utils.FltToStr(aValue, true)));
    }

    protected void WrJson(string aName, bool aValue)
    {
      Wr(string.Format("\"{0}\":{1},", aName, aValue ? "true" : "false"));
    }

    protected void WrAlign(string aKey, RptAlign aAlign)
    {
      // The First alignment is treated as the default and omitted to keep output short.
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

    protected void WrElement(string aName, RptElement aRpt)
    {
      if (aRpt == null)
        return;
      Wr("\"" + aName + "\":");
      WrRptElement(aRpt);
      Wr(",");
    }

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
    /// Only non-default settings are written; plain text gives an empty "Format" object.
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
      // Size factor 1.0 means unchanged and is left out.
      if (aFmt.SizeFactor != 1.0)
        WrJson("SizeFactor", aFmt.SizeFactor);
      Wr("},");
    }

    /// <summary>
    /// The key is always "Columns" whatever the list holds.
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
