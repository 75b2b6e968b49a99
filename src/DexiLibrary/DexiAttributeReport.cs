/*
 * Builds a report of attribute details for the attribute tree under Root. MakeReport writes a
 * heading section, takes the starting attributes from Rooted(Root) and passes each one to TabAtt.
 * TabAtt walks the whole subtree. For each selected attribute it adds a section holding whichever
 * of name, description, scale and function the Parameters flags enable. MakeTitle picks the
 * heading text from the value TruePos returns for the description, scale and function flags.
 */
namespace DexiLibrary;

using System.Collections.Generic;
using DexiUtils;

public class DexiAttributeReport : DexiReport
{
    protected override string GetReportType()
    {
        return "ATTRIBUTE";
    }

    protected string MakeTitle()
    {
        if (!Parameters.MakeTitle)
        {
            return null;
        }

        // The switch maps results 0, 1 and 2 to specific titles. Any other result, including one
        // where several flags are set, falls back to the general "Attribute information".
        int lPos = TruePos(new bool[3]
        {
                Parameters.AttDescription,
                Parameters.AttScale,
                Parameters.AttFunction
        });
        string result;
        switch (lPos)
        {
            case 0:
                result = "Attribute descriptions";
                break;
            case 1:
                result = "Scales";
                break;
            case 2:
                result = "Function summary";
                break;
            default:
                result = "Attribute information";
                break;
        }

        return result;
    }

    /// <summary>
    /// Adds each new section to aSection itself, not to the parent attribute's section, so the
    /// sections come out as a flat sequence in depth-first order.
    /// </summary>
    protected void TabAtt(RptSection aSection, DexiAttribute aAtt)
    {
        RptSection rptSection;
        if (aAtt != null && Parameters.IsSelected(aAtt))
        {
            rptSection = aSection.NewSection(string.Format("Attribute {0}", aAtt.Name), Model.Settings.SectionBreak);
            if (Parameters.AttName)
            {
                WrName(rptSection, aAtt, "Attribute");
            }

            if (Parameters.AttDescription)
            {
                WrDescription(rptSection, aAtt);
            }

            if (Parameters.AttScale)
            {
                WrScale(rptSection, aAtt);
            }

            // Only aggregate attributes get a function block; basic attributes never do, even when
            // AttFunction is on.
            if (Parameters.AttFunction && aAtt.IsAggregate)
            {
                WrFunction(rptSection, aAtt, Parameters.Funct);
            }
        }

        // The recursion runs even when aAtt itself was not selected, so selected descendants of an
        // unselected attribute still get their sections.
        int num = aAtt.InpCount - 1;
        for (int i = 0; i <= num; i++)
        {
            TabAtt(aSection, aAtt[i]);
        }
    }

    public override void MakeReport(bool aClear = true)
    {
        BeginReport(aClear);
        string text = MakeTitle();
        // With MakeTitle off, text is null: the section is still created, but no heading line is
        // written into it.
        RptSection rptSection = Report.NewSection(text, Report.SectionBreak);
        if (Parameters.MakeTitle)
        {
            rptSection.NewLine().Wr(text, FormatSection);
            rptSection.NewLine();
        }

        List<DexiAttribute> list = Rooted(Root);
        // When Rooted gives no list, the report ends after the heading section with no attribute
        // content.
        if (list == null)
        {
            return;
        }

        using List<DexiAttribute>.Enumerator enumerator = list.GetEnumerator();
        while (enumerator.MoveNext())
        {
            DexiAttribute current = enumerator.Current;
            TabAtt(rptSection, current);
        }
    }

    /// <summary>
    /// Reads and writes Parameters.Root, so setting it here changes the parameters object the whole
    /// report uses.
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

    public DexiAttributeReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat)
    {
    }

    public DexiAttributeReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat)
    {
    }
}
