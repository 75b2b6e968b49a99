/*
 * Writes tree-shaped qualitative-quantitative evaluation tables. MakeReport splits the prepared
 * columns into groups of at most MaxColumns. For each group it evaluates those alternatives with
 * offsets into fAlternatives, then writes a section and table and walks every root through TabAtt.
 * fAlternatives is shared state: TabAtt reads the entries of the group currently being written, so
 * it must run only after the evaluation for that group.
 */
namespace DexiLibrary;

using DexiUtils;
using System.Collections.Generic;

public class DexiTreeQQEvaluationReport : DexiTreeReport
{
    /// <summary>
    /// Holds the evaluation of the current column group; after MakeReport it holds the last group's
    /// results.
    /// </summary>
    private List<DexiOffAlternative> fAlternatives;

    protected override string GetReportType() => "TREEEVALQQ";

    protected override bool AttributeRestricted(DexiAttribute aAtt)
    {
        // Besides the base restriction, this excludes attributes that have no scale or whose scale
        // is not a DexiDiscreteScale.
        return base.AttributeRestricted(aAtt) || aAtt?.Scale == null || aAtt.Scale as DexiDiscreteScale == null;
    }

    /// <summary>
    /// The title is fixed and does not depend on the columns, so every group section gets the same
    /// heading.
    /// </summary>
    protected override string MakeTitle(int[] aColumns)
    {
        return Parameters.MakeTitle ? "Qualitative-Quantitative evaluation results" : null;
    }

    protected override void TabAtt(RptTable aTable, int[] aColumns, DexiAttribute aAtt)
    {
        RptRow row;
        RptCell rptCell;
        int num;
        if (Parameters.IsSelected(aAtt) && !AttributeRestricted(aAtt))
        {
            row = aTable.NewRow();
            rptCell = row.NewCell();
            WrTreeAttribute(rptCell, aAtt, fIncludeTreeIndent, true);
            // Assumes fAlternatives has one entry per element of aColumns, in the same order. Cell
            // i pairs evaluation i with column aColumns[i].
            num = fAlternatives.Count - 1;
            for (int i = 0; i <= num; i++)
            {
                rptCell = row.NewCell();

                int lAlt = aColumns[i];
                // A negative column index prints "Undefined" instead of a value; any non-negative
                // index shows the offset value on the attribute's scale.
                if (lAlt >= 0)
                    rptCell.Wr(fScaleStrings.ValueOnScaleComposite(fAlternatives[i].AsIntOffsets(aAtt), aAtt?.Scale));
                else
                    rptCell.Wr("Undefined");
            }
        }

        // Inputs are visited even when aAtt was skipped as unselected or restricted, so qualifying
        // descendants still get rows.
        num = aAtt.InpCount - 1;
        for (int j = 0; j <= num; j++)
        {
            TabAtt(aTable, aColumns, aAtt[j]);
        }
    }

    public override void MakeReport(bool aClear = true)
    {
        BeginReport(aClear);
        Columns = Parameters.SelectedColumns;
        int[] lColumns = PrepareColumns(Columns);
        var columnGroups = DexiReport.BreakColumns(lColumns, Parameters.MaxColumns);

        // With no column groups nothing is written after BeginReport.
        if (columnGroups == null || columnGroups.Count == 0)
            return;

        if (columnGroups != null)
        {
            using List<int[]>.Enumerator enumerator = columnGroups.GetEnumerator();
            while (enumerator.MoveNext())
            {
                int[] lGroup = enumerator.Current;
                // Evaluation is repeated per group, replacing fAlternatives before any TabAtt call
                // for that group.
                fAlternatives = Model.EvaluateWithOffsets(lGroup, true);
                string text = MakeTitle(lGroup);
                RptSection sect = Report.NewSection(text, Report.SectionBreak);
                sect.NewLine().Wr(text, FormatSection);
                sect.NewLine();
                RptTable table = sect.NewTable(text);
                TabColumns(table, lGroup);
                TabHead(table, lGroup);
                List<DexiAttribute> lRoots = Rooted(Root);
                if (lRoots != null)
                {
                    using List<DexiAttribute>.Enumerator enumerator2 = lRoots.GetEnumerator();
                    while (enumerator2.MoveNext())
                    {
                        DexiAttribute lAtt = enumerator2.Current;
                        TabAtt(table, lGroup, lAtt);
                    }
                }

                sect.NewLine();
            }
        }
    }

    public List<DexiOffAlternative> Alternatives => fAlternatives;

    public DexiTreeQQEvaluationReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat)
    {
    }

    public DexiTreeQQEvaluationReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat)
    {
    }
}
