/*
 * Writes one section headed "Model description" that holds the model's name and description. It is
 * produced by the shared WrNameAndDescription helper, with "Model name" as the label.
 */
namespace DexiLibrary;

using DexiUtils;

public class DexiModelReport : DexiReport
{
    protected override string GetReportType() => "MODEL";

    public override void MakeReport(bool aClear = true)
    {
        BeginReport(aClear);
        RptSection sect = Report.NewSection("Model description", Report.SectionBreak);
        sect.NewLine().Wr("Model description", FormatSection);
        sect.NewLine();
        WrNameAndDescription(sect, Model, "Model name", null);
    }

    public DexiModelReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat)
    {
    }

    public DexiModelReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat)
    {
    }
}
