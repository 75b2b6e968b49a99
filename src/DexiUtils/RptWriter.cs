/*
 * Base for report writers: it appends output to one StringBuilder, and subclasses supply
 * WrRptElement and optional begin and end hooks. The first AddReport calls WrBegin, and Finish
 * calls WrEnd once, so reports added before Finish share one document. Tree parents get stable
 * ids, and macro keys map to text through MapMacro or a custom mapper.
 */
namespace DexiUtils
{
  public abstract partial class RptWriter : System.IDisposable
  {
    private RptReport fReport;
    private System.Text.StringBuilder fBuild;
    private bool fActive = false;
    /// <summary>
    /// Ids persist across reports until ClearParents or Dispose, so a parent keeps its id within
    /// one document.
    /// </summary>
    private System.Collections.Generic.Dictionary<RptTreeParent, string> fParents = new System.Collections.Generic.Dictionary<RptTreeParent, string>();
    private int fParentIdNumber = 0;
    /// <summary>
    /// Replaced by the report's DateTime on each AddReport.
    /// </summary>
    private RemObjects.Elements.RTL.DateTime fReportDate = RemObjects.Elements.RTL.DateTime.UtcNow;
    private RptMacroMapper fMacroMapper = null;

    /// <summary>
    /// Given a report, the constructor writes and finishes it, calling virtual methods before a
    /// subclass constructor has run.
    /// </summary>
    public RptWriter(RptReport aReport = null)
    {
      fBuild = new System.Text.StringBuilder();
      if (aReport != null)
      {
        AddReport(aReport);
        Finish();
      }
    }

    public void AddReport(RptReport aReport)
    {
      if (aReport == null)
        return;
      fReport = aReport;
      fReportDate = fReport.DateTime;
      if (!fActive)
      {
        fActive = true;
        WrBegin();
      }
      WrRptElement(fReport);
    }

    public virtual void Finish()
    {
      if (fActive)
      {
        WrEnd();
        fActive = false;
      }
    }

    protected void ClearParents()
    {
      fParentIdNumber = 0;
      fParents.Clear();
    }

    /// <summary>
    /// Ids are numbered in the order parents are first seen. The first parent gets P1 and the
    /// second P2, a repeated parent gets its earlier id, and null gives null.
    /// </summary>
    protected string AddParent(RptTreeParent aParent)
    {
      string result;
      if (aParent == null)
        result = null;
      else
      {
        if (!fParents.ContainsKey(aParent))
        {
          fParentIdNumber++;
          fParents[aParent] = "P" + Utils.IntToStr(fParentIdNumber);
        }
        result = fParents[aParent];
      }
      return result;
    }

    protected string DoMapMacro(string aKey)
    {
      return fMacroMapper == null ? MapMacro(aKey) : fMacroMapper(aKey);
    }

    public virtual void WrBegin()
    {
    }

    public virtual void WrEnd()
    {
    }

    public virtual void WrRptBegin()
    {
    }

    public virtual void WrRptEnd()
    {
    }

    public void WriteToFile(string aFileName)
    {
      // Finishing first makes sure the document's end is written before the file is saved.
      Finish();
      RemObjects.Elements.RTL.File.WriteText(aFileName, AsString);
    }

    public abstract void WrRptElement(RptElement aRpt);

    /// <summary>
    /// Null appends nothing.
    /// </summary>
    protected void Wr(string aText)
    {
      fBuild.Append(aText);
    }

    /// <summary>
    /// WrLn(null) writes just the line break.
    /// </summary>
    protected void WrLn(string aText)
    {
      fBuild.Append(aText).Append(System.Environment.NewLine);
    }

    /// <summary>
    /// A written document has no pages or page context, so only the report date, time and title
    /// are known; other keys give "".
    /// </summary>
    protected virtual string MapMacro(string aKey)
    {
      // The stored time is converted to local time before formatting, so the date and time reflect
      // the machine's time zone.
      var lDate = ((System.DateTime)fReportDate).ToLocalTime();
      switch (aKey)
      {
        case RptMacro.DateKey: return lDate.ToString("yyyy-MM-dd");
        case RptMacro.TimeKey: return lDate.ToString("HH:mm");
        case RptMacro.TitleKey: return fReport?.Title ?? "";
        default: return "";
      }
    }

    /// <summary>
    /// Drops the written text and the parent ids.
    /// </summary>
    public void Dispose()
    {
      fBuild.Clear();
      ClearParents();
    }

    /// <summary>
    /// The text written so far, for writers that must adjust it.
    /// </summary>
    protected System.Text.StringBuilder Build
    {
      get { return fBuild; }
    }

    public RptReport Report
    {
      get { return fReport; }
    }

    public string AsString
    {
      get { return fBuild.ToString(); }
    }

    protected System.Collections.Generic.Dictionary<RptTreeParent, string> Parents
    {
      get { return fParents; }
    }

    public RptMacroMapper MacroMapper
    {
      get { return fMacroMapper; }
      set { fMacroMapper = value; }
    }
  }
}
