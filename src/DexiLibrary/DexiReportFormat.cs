/*
 * Holds report formatting choices: a software label, the model file name, and six text style
 * settings for headings, sections, table heads and three kinds of attribute rows. It also holds an
 * optional font name and size. The first constructor sets the defaults. The second constructor
 * starts from those defaults and then takes every field from an existing format when one is given.
 */
using DexiUtils;

namespace DexiLibrary
{
  public class DexiReportFormat
  {
    private string fSoftware;
    private string fFileName;
    private RptFormatSettings fFormatHead;
    private RptFormatSettings fFormatSection;
    private RptFormatSettings fFormatTableHead;
    private RptFormatSettings fFormatAttLink;
    private RptFormatSettings fFormatAttBasic;
    private RptFormatSettings fFormatAttAggregate;
    private string fFontName;
    private double fFontSize;

    /// <summary>
    /// A null aModel gives an empty file name rather than null. Each style starts from
    /// RptFormatSettings(null, 1.0), and only the bold, italic and size-factor values set below
    /// differ.
    /// </summary>
    public DexiReportFormat(DexiModel aModel = null)
    {
      this.fSoftware = DexiString.DexSoftware;
      this.fFileName = aModel == null ? "" : aModel.FileName;
      this.fFormatHead = new RptFormatSettings(null, 1.0);
      this.fFormatHead.Bold = true;
      this.fFormatHead.SizeFactor = 1.2;
      this.fFormatSection = new RptFormatSettings(null, 1.0);
      this.fFormatSection.Bold = true;
      this.fFormatSection.SizeFactor = 1.1;
      this.fFormatTableHead = new RptFormatSettings(null, 1.0);
      this.fFormatTableHead.Bold = true;
      this.fFormatAttLink = new RptFormatSettings(null, 1.0);
      this.fFormatAttLink.Bold = true;
      this.fFormatAttLink.Italic = true;
      this.fFormatAttBasic = new RptFormatSettings(null, 1.0);
      this.fFormatAttAggregate = new RptFormatSettings(null, 1.0);
      this.fFormatAttAggregate.Bold = true;
      // Font name and size are left as null and 0, unlike the style settings, which always receive
      // objects here.
      this.fFontName = (string) null;
      this.fFontSize = 0.0;
    }

    /// <summary>
    /// With a non-null aFormat, every field comes from aFormat, FileName included, so aModel then
    /// has no effect. With a null aFormat, the result equals the first constructor's defaults for
    /// aModel.
    /// </summary>
    public DexiReportFormat(DexiReportFormat aFormat, DexiModel aModel = null)
      : this(aModel)
    {
      if (aFormat == null)
        return;
      this.fSoftware = aFormat.Software;
      this.fFileName = aFormat.FileName;
      // Styles are read through aFormat's properties, so whatever was assigned there, null
      // included, is carried over.
      this.fFormatHead = aFormat.FormatHead;
      this.fFormatSection = aFormat.FormatSection;
      this.fFormatTableHead = aFormat.FormatTableHead;
      this.fFormatAttLink = aFormat.FormatAttLink;
      this.fFormatAttBasic = aFormat.FormatAttBasic;
      this.fFormatAttAggregate = aFormat.FormatAttAggregate;
      this.fFontName = aFormat.FontName;
      this.fFontSize = aFormat.FontSize;
    }

    public string Software
    {
      get
      {
        return this.fSoftware;
      }
      set
      {
        this.fSoftware = value;
      }
    }

    public string FileName
    {
      get
      {
        return this.fFileName;
      }
      set
      {
        this.fFileName = value;
      }
    }

    public RptFormatSettings FormatHead
    {
      get
      {
        return this.fFormatHead;
      }
      set
      {
        this.fFormatHead = value;
      }
    }

    public RptFormatSettings FormatSection
    {
      get
      {
        return this.fFormatSection;
      }
      set
      {
        this.fFormatSection = value;
      }
    }

    public RptFormatSettings FormatTableHead
    {
      get
      {
        return this.fFormatTableHead;
      }
      set
      {
        this.fFormatTableHead = value;
      }
    }

    public RptFormatSettings FormatAttLink
    {
      get
      {
        return this.fFormatAttLink;
      }
      set
      {
        this.fFormatAttLink = value;
      }
    }

    public RptFormatSettings FormatAttBasic
    {
      get
      {
        return this.fFormatAttBasic;
      }
      set
      {
        this.fFormatAttBasic = value;
      }
    }

    public RptFormatSettings FormatAttAggregate
    {
      get
      {
        return this.fFormatAttAggregate;
      }
      set
      {
        this.fFormatAttAggregate = value;
      }
    }

    public string FontName
    {
      get
      {
        return this.fFontName;
      }
      set
      {
        this.fFontName = value;
      }
    }

    public double FontSize
    {
      get
      {
        return this.fFontSize;
      }
      set
      {
        this.fFontSize = value;
      }
    }
  }
}
