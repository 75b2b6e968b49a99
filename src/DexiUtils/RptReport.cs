/*
 * The root vertical group of a report. It carries optional header and footer groups, a UTC
 * creation time and settings that writers read: section and table break values and the tree
 * pattern, which defaults to Unicode.
 */
namespace DexiUtils
{
  public class RptReport : RptVerticalGroup
  {
    private RptGroup fHeader;
    private RptGroup fFooter;
    private RemObjects.Elements.RTL.DateTime fDateTime;
    private int fSectionBreak = 0;
    private int fTableBreak = 0;
    private RptTreePattern fTreePattern;

    public RptReport()
      : base(null)
    {
      fDateTime = RemObjects.Elements.RTL.DateTime.UtcNow;
      fTreePattern = RptTreePattern.Unicode;
    }

    /// <summary>
    /// Copies only the break values and the tree pattern. Content, header and footer are not
    /// copied, and DateTime is the new current time; a null source leaves the defaults.
    /// </summary>
    public RptReport(RptReport aReport)
      : this()
    {
      if (aReport != null)
      {
        fSectionBreak = aReport.SectionBreak;
        fTableBreak = aReport.TableBreak;
        fTreePattern = aReport.TreePattern;
      }
    }

    public RptGroup Header
    {
      get { return fHeader; }
      set { fHeader = value; }
    }

    public RptGroup Footer
    {
      get { return fFooter; }
      set { fFooter = value; }
    }

    /// <summary>
    /// Writers take this as the date for the date and time macros.
    /// </summary>
    public RemObjects.Elements.RTL.DateTime DateTime
    {
      get { return fDateTime; }
      set { fDateTime = value; }
    }

    public int SectionBreak
    {
      get { return fSectionBreak; }
      set { fSectionBreak = value; }
    }

    public int TableBreak
    {
      get { return fTableBreak; }
      set { fTableBreak = value; }
    }

    public RptTreePattern TreePattern
    {
      get { return fTreePattern; }
      set { fTreePattern = value; }
    }
  }
}
