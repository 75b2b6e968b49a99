/*
 * A tree report that differs from DexiTreeReport only in its report type "TREEEVAL"; all rendering
 * is inherited.
 */
namespace DexiLibrary;

public class DexiTreeEvaluationReport : DexiTreeReport
{
    protected override string GetReportType() => "TREEEVAL";

    public DexiTreeEvaluationReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat)
    {
    }

    public DexiTreeEvaluationReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat)
    {
    }
}
