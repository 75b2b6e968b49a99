/*
 * Builds a two-column Indicator/Value table of model statistics. MakeReport creates the section
 * and table and computes Model.Statistics() once. It then passes a StatisticsContext by reference
 * through static helpers that add the rows. Rows form an outline by indent level: level 0 rows are
 * bold group headings and deeper rows are indented. Most sub-counts are omitted when they are
 * zero. AddColumns must run before AddIndicators so that the two value cells each row gets line up
 * with defined columns.
 */
namespace DexiLibrary;

using DexiUtils;

public partial class DexiStatisticsReport : DexiReport
{
    /// <summary>
    /// Carries the table, indent string, report and statistics snapshot through the static helpers.
    /// Owner is needed because the static float overload still has to read Parameters.FltDecimals.
    /// </summary>
    private struct StatisticsContext
    {
        public RptTable Table;

        public string Indent;

        public DexiStatisticsReport Owner;

        public DexiModelStatistics Statistics;
    }

    protected override string GetReportType() => "STATISTICS";

    public override void MakeReport(bool aClear = true)
    {
        StatisticsContext context = default(StatisticsContext);
        context.Owner = this;
        // One indent unit is three non-breaking spaces. Per the nb comment, a level 2 row is
        // preceded by two such units, six characters in all.
        context.Indent = Utils.ChStr(3, '\u00A0');
        BeginReport(aClear);
        RptSection sect = Report.NewSection("Model statistics", Report.SectionBreak);
        sect.NewLine().Wr("Model statistics", FormatSection);
        sect.NewLine();
        context.Table = sect.NewTable("Statistics");
        // All indicator rows read this single snapshot, so the table reflects the model at the
        // moment the report was made.
        context.Statistics = Model.Statistics();
        AddColumns(ref context);
        AddIndicators(ref context);
        sect.NewLine();
    }

    public DexiStatisticsReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat)
    {
    }

    public DexiStatisticsReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat)
    {
    }

    /// <summary>
    /// A new row whose first cell is aText after aLev indents; level 0 rows are bold.
    /// </summary>
    private static RptRow nb(ref StatisticsContext aContext, string aText, int aLev)
    {
        RptRow row = aContext.Table.NewRow();
        row.NewCell().Wr(Utils.ChString(aLev, aContext.Indent) + aText, aLev == 0 ? RptFormatSettings.BoldFormat : null);
        return row;
    }

    private static void AddColumns(ref StatisticsContext aContext)
    {
        aContext.Table.AddColumn("Indicator");
        aContext.Table.AddColumn("Value");
    }

    private static void AddValue(ref StatisticsContext aContext, string aText, int aValue, int aLev)
    {
        RptRow row = nb(ref aContext, aText, aLev);
        RptCell cell = row.NewCell();
        cell.Wr(Utils.IntToStr(aValue));
        // Value cells use RptAlign.Last horizontal alignment. The float overload below does the
        // same, so numbers of both kinds line up in the Value column.
        cell.HIntAlign = RptAlign.Last;
    }

    private static void AddValue(ref StatisticsContext aContext, string aText, double aValue, int aLev)
    {
        RptRow row = nb(ref aContext, aText, aLev);
        RptCell cell = row.NewCell();
        // The number of decimals comes from the report parameters, reached through Owner, because
        // this method is static.
        cell.Wr(Utils.FltToStr(aValue, aContext.Owner.Parameters.FltDecimals, false));
        cell.HIntAlign = RptAlign.Last;
    }

    private static void AddIndicators(ref StatisticsContext aContext)
    {
        // This heading row has only the indicator cell; Depth and the width rows below are its
        // level 1 and 2 children.
        nb(ref aContext, "Model dimensions", 0);
        AddValue(ref aContext, "Depth", aContext.Statistics.Depth, 1);
        // Width rows appear only when the model has at least one aggregate attribute. A model made
        // only of basic attributes shows depth alone.
        if (aContext.Statistics.AggregateAttributes > 0)
        {
            AddValue(ref aContext, "Average width", aContext.Statistics.Width, 1);
            AddValue(ref aContext, "Min", aContext.Statistics.MinWidth, 2);
            AddValue(ref aContext, "Max", aContext.Statistics.MaxWidth, 2);
        }

        // The group totals for Attributes, Scales and Functions are always written, even when
        // zero. Their breakdown rows are written only for non-zero counts.
        AddValue(ref aContext, "Attributes", aContext.Statistics.Attributes, 0);
        if (aContext.Statistics.BasicAttributes > 0)
        {
            AddValue(ref aContext, "Basic", aContext.Statistics.BasicAttributes, 1);
        }

        if (aContext.Statistics.AggregateAttributes > 0)
        {
            AddValue(ref aContext, "Aggregate", aContext.Statistics.AggregateAttributes, 1);
        }

        if (aContext.Statistics.LinkedAttributes > 0)
        {
            AddValue(ref aContext, "Linked", aContext.Statistics.LinkedAttributes, 1);
        }

        AddValue(ref aContext, "Scales", aContext.Statistics.Scales, 0);
        if (aContext.Statistics.DiscrScales > 0)
        {
            AddValue(ref aContext, "Discrete", aContext.Statistics.DiscrScales, 1);
        }

        if (aContext.Statistics.ContScales > 0)
        {
            AddValue(ref aContext, "Continuous", aContext.Statistics.ContScales, 1);
        }

        if (aContext.Statistics.UndefScales > 0)
        {
            AddValue(ref aContext, "Undefined", aContext.Statistics.UndefScales, 1);
        }

        AddValue(ref aContext, "Functions", aContext.Statistics.Functions, 0);
        if (aContext.Statistics.TabularFunctions > 0)
        {
            AddValue(ref aContext, "Tabular", aContext.Statistics.TabularFunctions, 1);
            // The rule-count rows nest under Tabular: average size at level 2, min and max at
            // level 3. They appear only when tabular functions exist.
            AddValue(ref aContext, "Average size", aContext.Statistics.Rules, 2);
            AddValue(ref aContext, "Min", aContext.Statistics.MinRules, 3);
            AddValue(ref aContext, "Max", aContext.Statistics.MaxRules, 3);
        }

        if (aContext.Statistics.DiscretizeFunctions > 0)
        {
            AddValue(ref aContext, "Discretize", aContext.Statistics.DiscretizeFunctions, 1);
        }

        if (aContext.Statistics.UndefFunctions > 0)
        {
            AddValue(ref aContext, "Undefined", aContext.Statistics.UndefFunctions, 1);
        }

        AddValue(ref aContext, "Alternatives", aContext.Statistics.Alternatives, 0);
    }
}
