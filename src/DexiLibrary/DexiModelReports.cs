/*
 * Builds new report elements for the model, each public method naming a report type and title.
 * NewReportElement creates fresh report parameters, lets an optional setup adjust them, and builds
 * the report with the model's chart parameters and a new format. Tree variants only choose columns
 * and unselect all alternatives, while the evaluation table selects two levels of attributes.
 */
namespace DexiLibrary;

using System;

/// <summary>
/// The report elements that FormReportManager adds, each with its title and default parameters
/// taken from the model's settings.
/// </summary>
public partial class DexiModel
{
    private DexiReport NewReportElement(string aType, string aTitle, Action<DexiReportParameters> aSetup = null)
    {
        var lParameters = new DexiReportParameters(this);
        // The setup runs before NewReport, so the report is built with parameters that already
        // hold the chosen columns or selection; with no setup the fresh parameters are passed as
        // they are.
        aSetup?.Invoke(lParameters);
        var lReport = DexiReport.NewReport(aType, lParameters, ChartParameters, new DexiReportFormat(this));
        lReport.Title = aTitle;
        return lReport;
    }

    /// <summary>An attribute tree with the given columns and no alternatives.</summary>
    private DexiReport NewTreeElement(string aTitle, params int[] aColumns) =>
        NewReportElement("TREEATT", aTitle, p => { p.Columns = aColumns; p.UnSelectAllAlternatives(); });

    public DexiReport NewModelReport() => NewReportElement("MODEL", "Model description");
    public DexiReport NewStatisticsReport() => NewReportElement("STATISTICS", "Model statistics");
    public DexiReport NewAttributeReport() => NewReportElement("ATTRIBUTE", "Attribute information");
    public DexiReport NewAttributeTreeReport() => NewTreeElement("Attribute tree", DexiReport.ColDescr, DexiReport.ColScale, DexiReport.ColFunct);
    public DexiReport NewAttributeDescriptionReport() => NewTreeElement("Attribute descriptions", DexiReport.ColDescr);
    public DexiReport NewAttributeScaleReport() => NewTreeElement("Scales", DexiReport.ColScale);
    public DexiReport NewAttributeFunctionSummaryReport() => NewTreeElement("Function summary", DexiReport.ColFunct);
    public DexiReport NewAttributeFunctionReport() => NewReportElement("FUNCTIONS", "Function information");
    public DexiReport NewWeightsReport() => NewReportElement("WEIGHTS", "Weights tree");
    public DexiReport NewAlternativesReport() => NewReportElement("ALTERNATIVES", "Alternatives");
    public DexiReport NewEvaluationReport() => NewReportElement("TREEEVAL", "Evaluation results");

    /// <summary>Columns: the model's top attributes and their inputs.</summary>
    public DexiReport NewTabEvaluationReport() => NewReportElement("TABEVAL", "Evaluation table", p =>
    {
        var lAtts = new DexiList<DexiAttribute>();
        // With no root the count is zero and the list stays empty; two top attributes with 3 and 2
        // inputs give 7 entries, each top attribute followed by its direct inputs only.
        for (var i = 0; i < (Root?.InpCount ?? 0); i++)
        {
            lAtts.Add(Root[i]);
            for (var j = 0; j < Root[i].InpCount; j++)
                lAtts.Add(Root[i][j]);
        }
        // An explicit selection limits the report to these attributes instead of all of them.
        p.SelectAllAttributesExplicitly(lAtts);
    });
}
