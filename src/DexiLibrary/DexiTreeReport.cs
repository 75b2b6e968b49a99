namespace DexiLibrary;

using System.Collections.Generic;
using System.Linq;
using DexiUtils;

/// <summary>
/// Report type "TREE": the attribute tree as a table, one column per column code: an
/// alternative's value (code >= 0), the description (ColDescr), the scale (ColScale) or the
/// function summary (ColFunct). The columns are the special codes of Parameters.Columns followed
/// by the selected alternatives; they are split into tables of at most MaxColumns, and at
/// ColBreak.
/// </summary>
public class DexiTreeReport : DexiReport
{
    protected bool fIncludeTreeIndent = true;

    protected override string GetReportType() => "TREE";

    protected int[] PrepareColumns(int[] aColumns) => PrepareColumns(aColumns, false);

    protected virtual bool AttributeRestricted(DexiAttribute aAtt) => false;

    protected virtual List<DexiAttribute> AttributeList(DexiAttribute aRoot) => Rooted(aRoot);

    /// <summary>
    /// Null when titles are off; "Evaluation results" (or "Alternatives") when the columns hold
    /// alternatives; otherwise named after the single element shown, or "Attribute tree".
    /// </summary>
    protected virtual string MakeTitle(int[] aColumns)
    {
        if (!Parameters.MakeTitle)
            return null;
        if (aColumns.Any(c => c >= 0))
            return ReportType == "ALTERNATIVES" ? "Alternatives" : "Evaluation results";
        switch (TruePos(new[] { aColumns.Contains(ColDescr), aColumns.Contains(ColScale), aColumns.Contains(ColFunct) }))
        {
            case 0: return "Attribute descriptions";
            case 1: return "Scales";
            case 2: return "Function summary";
            default: return "Attribute tree";
        }
    }

    private string ColumnHead(int aColumn) =>
        aColumn == ColDescr ? "Description" : aColumn == ColScale ? "Scale" : aColumn == ColFunct ? "Function" : Model[aColumn].Name;

    protected void TabColumns(RptTable aTable, int[] aColumns)
    {
        aTable.AddColumn("Attribute");
        foreach (var c in aColumns)
            aTable.AddColumn(c >= 0 ? $"Alternative {c}" : ColumnHead(c));
    }

    protected void TabHead(RptTable aTable, int[] aColumns)
    {
        var lRow = aTable.NewRow();
        lRow.Liner(1);
        lRow.NewCell().Wr("Attribute", FormatTableHead);
        foreach (var c in aColumns)
            lRow.NewCell().Wr(ColumnHead(c), FormatTableHead);
        lRow.EndLiner();
    }

    /// <summary>
    /// A row for aAtt when it is selected and not restricted; its inputs are visited either way.
    /// </summary>
    protected virtual void TabAtt(RptTable aTable, int[] aColumns, DexiAttribute aAtt)
    {
        if (Parameters.IsSelected(aAtt) && !AttributeRestricted(aAtt))
        {
            var lRow = aTable.NewRow();
            WrTreeAttribute(lRow.NewCell(), aAtt, fIncludeTreeIndent, true);
            foreach (var c in aColumns)
            {
                var lCell = lRow.NewCell();
                if (c >= 0)
                    lCell.Wr(fScaleStrings.ValueOnScaleComposite(Model[c, aAtt], aAtt.Scale));
                else if (c == ColDescr)
                    lCell.Wr(aAtt.Description ?? "");
                else if (c == ColScale)
                    lCell.Wr(fScaleStrings.ScaleComposite(aAtt.Scale, false));
                else if (c == ColFunct)
                    lCell.Wr(aAtt.Funct?.FunctString ?? "");
            }
        }
        for (var i = 0; i < aAtt.InpCount; i++)
            TabAtt(aTable, aColumns, aAtt[i]);
    }

    public override void MakeReport(bool aClear = true)
    {
        BeginReport(aClear);
        var lCodes = (Columns ?? new int[0]).Where(c => c < 0);
        var lGroups = BreakColumns(PrepareColumns(lCodes.Concat(Parameters.SelectedColumns ?? new int[0]).ToArray()), Parameters.MaxColumns);
        // With no columns at all, the tree is still written with the attribute names.
        if (lGroups.Count == 0)
            lGroups.Add(new int[0]);
        foreach (var lColumns in lGroups)
        {
            var lTitle = MakeTitle(lColumns);
            var lSection = Report.NewSection(lTitle, Report.SectionBreak);
            if (lTitle != null)
            {
                lSection.NewLine().Wr(lTitle, FormatSection);
                lSection.NewLine();
            }
            var lTable = lSection.NewTable(lTitle);
            TabColumns(lTable, lColumns);
            TabHead(lTable, lColumns);
            var lAtts = AttributeList(Root);
            if (lAtts != null)
                foreach (var lAtt in lAtts)
                    TabAtt(lTable, lColumns, lAtt);
            lSection.NewLine();
        }
    }

    /// <summary>
    /// Column codes: alternative indices and the special codes ColDescr, ColScale, ColFunct and
    /// ColBreak; kept in Parameters.Columns.
    /// </summary>
    public int[] Columns { get => Parameters?.Columns; set => Parameters.Columns = value; }

    public DexiAttribute Root { get => Parameters?.Root; set => Parameters.Root = value; }

    public DexiTreeReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat)
    {
    }

    public DexiTreeReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat)
    {
    }
}
