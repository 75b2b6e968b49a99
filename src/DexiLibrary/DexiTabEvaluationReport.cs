/*
 * Builds an evaluation table with one row per chosen alternative. The columns are the alternative
 * name, an optional description and one column per selected attribute. TabColumns, TabHead and
 * TabAlt each test the same AltDescription flag and walk the same SelectedAttributes list, so
 * column definitions, header cells and value cells stay in step. Changing the layout in one of
 * them needs the same change in the other two. MakeReport copies Parameters.SelectedColumns into
 * Alternatives and produces no section when that set is empty.
 */
namespace DexiLibrary;

using System.Collections.Generic;
using DexiUtils;

public class DexiTabEvaluationReport : DexiReport
{
    protected override string GetReportType() => "TABEVAL";

    protected void TabColumns(RptTable aTable)
    {
        aTable.AddColumn("Alternative");
        if (Parameters.AltDescription)
        {
            aTable.AddColumn("Description");
        }

        // A null attribute list leaves the table with only the alternative columns.
        List<DexiAttribute> selectedAttributes = Parameters.SelectedAttributes;
        if (selectedAttributes == null)
        {
            return;
        }

        using List<DexiAttribute>.Enumerator enumerator = selectedAttributes.GetEnumerator();
        while (enumerator.MoveNext())
        {
            DexiAttribute current = enumerator.Current;
            aTable.AddColumn(current.Name);
        }
    }

    protected void TabHead(RptTable aTable)
    {
        RptRow row = aTable.NewRow();
        // Liner and EndLiner bracket the header cells; each header cell uses FormatTableHead or
        // the attribute's own format.
        row.Liner();
        row.NewCell().Wr("Alternative", FormatTableHead);
        if (Parameters.AltDescription)
        {
            row.NewCell().Wr("Description", FormatTableHead);
        }

        List<DexiAttribute> selectedAttributes = Parameters.SelectedAttributes;
        if (selectedAttributes != null)
        {
            using List<DexiAttribute>.Enumerator enumerator = selectedAttributes.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DexiAttribute current = enumerator.Current;
                row.NewCell().Wr(current.Name, AttFormat(current));
            }
        }

        row.EndLiner();
    }

    protected void TabAlt(RptTable aTable, int aAlt)
    {
        // aAlt is a model alternative index taken from the Alternatives array, not a table row
        // number.
        IDexiAlternative dexiAlternative = Model.get_Alternative(aAlt);
        RptRow row = aTable.NewRow();
        RptCell rptCell = row.NewCell();
        rptCell.Wr(dexiAlternative.Name);
        if (Parameters.AltDescription)
        {
            rptCell = row.NewCell();
            rptCell.Wr(dexiAlternative.Description);
        }

        List<DexiAttribute> selectedAttributes = Parameters.SelectedAttributes;
        if (selectedAttributes == null)
        {
            return;
        }

        using List<DexiAttribute>.Enumerator enumerator = selectedAttributes.GetEnumerator();
        while (enumerator.MoveNext())
        {
            DexiAttribute current = enumerator.Current;
            rptCell = row.NewCell();
            // Model[aAlt, current] is rendered against the attribute's scale. The null-conditional
            // passes a null scale when the attribute entry is null.
            rptCell.Wr(fScaleStrings.ValueOnScaleComposite(Model[aAlt, current], current?.Scale));
        }
    }

    public override void MakeReport(bool aClear = true)
    {
        BeginReport(aClear);
        // Stores the selected columns into Parameters.Columns through the Alternatives setter, so
        // the parameters keep the set that was reported.
        Alternatives = Parameters.SelectedColumns;
        int[] alternatives = Alternatives;
        int num;
        if (alternatives != null)
        {
            num = alternatives.Length;
        }
        else
        {
            num = 0;
        }

        // A null or empty selection ends the report right after BeginReport, with no section or
        // table.
        if (num == 0)
        {
            return;
        }

        string text = "Evaluation table";
        RptSection sect = Report.NewSection(text, Report.SectionBreak);
        sect.NewLine().Wr(text, FormatSection);
        sect.NewLine();
        RptTable table = sect.NewTable(text);
        TabColumns(table);
        TabHead(table);
        int[] lAlts = Alternatives;
        if (lAlts != null)
        {
            for (int k = 0; k < lAlts.Length; k++)
            {
                int lAlt = lAlts[k];
                TabAlt(table, lAlt);
            }
        }

        sect.NewLine();
    }

    /// <summary>
    /// Reads and writes Parameters.Columns, giving null when there are no parameters.
    /// </summary>
    public int[] Alternatives
    {
        get
        {
            DexiReportParameters parameters = Parameters;
            int[] result;
            if (parameters == null)
            {
                result = null;
            }
            else
            {
                int[] columns = parameters.Columns;
                result = columns;
            }

            return result;
        }
        set
        {
            DexiReportParameters parameters = Parameters;
            parameters.Columns = value;
        }
    }

    /// <summary>
    /// Reads and writes Parameters.Root, giving null when there are no parameters.
    /// </summary>
    public DexiAttribute Root
    {
        get
        {
            DexiReportParameters parameters = Parameters;
            DexiAttribute result;
            if (parameters == null)
            {
                result = null;
            }
            else
            {
                DexiAttribute root = parameters.Root;
                result = root;
            }

            return result;
        }
        set
        {
            DexiReportParameters parameters = Parameters;
            parameters.Root = value;
        }
    }

    public DexiTabEvaluationReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat)
    {
    }

    public DexiTabEvaluationReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat)
    {
    }
}
