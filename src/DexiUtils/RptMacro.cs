namespace DexiUtils
{
  /// <summary>
  /// Text filled in when the report is written: Text holds the key, which formatters and writers
  /// map through MapMacro or a MacroMapper.
  /// </summary>
  public class RptMacro : RptText
  {
    // Keys understood by the formatters' and writers' MapMacro.
    public const string PageKey = "Page";
    public const string PagesKey = "Pages";
    public const string DateKey = "Date";
    public const string TimeKey = "Time";
    public const string SectionKey = "Section";
    public const string TitleKey = "Title";

    public RptMacro(string aKey)
      : base(aKey)
    {
    }
  }
}
