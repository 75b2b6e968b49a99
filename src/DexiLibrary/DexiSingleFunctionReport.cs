/*
 * An attribute report whose only difference from DexiAttributeReport is the report type
 * "FUNCTION". Titles, traversal and section contents all come from the base class.
 */
namespace DexiLibrary;

public class DexiSingleFunctionReport : DexiAttributeReport
{
    protected override string GetReportType()
    {
        return "FUNCTION";
    }

    public DexiSingleFunctionReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat)
    {
    }

    public DexiSingleFunctionReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat)
    {
    }
}
