/*
 * A tree report that differs from DexiTreeReport only in its report type "TREEATT"; all rendering
 * is inherited.
 */
namespace DexiLibrary;

public class DexiTreeAttributeReport : DexiTreeReport
{
    protected override string GetReportType() => "TREEATT";

    public DexiTreeAttributeReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat)
    {
    }

    public DexiTreeAttributeReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat)
    {
    }
}
