/*
 * A tree report limited to basic, non-linked attributes, written without tree indentation. When
 * the model defines an input attribute order, AttributeList gathers the allowed attributes under
 * the base roots. It then returns them in the model's order instead of tree order.
 */
namespace DexiLibrary;

using System.Collections.Generic;

public class DexiTreeAlternativesReport : DexiTreeReport
{
    protected override string GetReportType() => "ALTERNATIVES";

    protected override bool AttributeRestricted(DexiAttribute aAtt)
    {
        return !DexiAttribute.MetaClass.Instance.AttributeIsBasicNonLinked(aAtt);
    }

    /// <summary>
    /// Without InputAttributeOrder the base list is returned as is. Otherwise each root, and each
    /// of its inputs that passes the same restriction test, is collected into lIncluded. The
    /// model's ordered input list then filters that collection. For example, with ordered [C, A, B]
    /// and collected {A, C}, the result is [C, A]. Attributes collected but absent from the ordered
    /// list are dropped.
    /// </summary>
    protected override List<DexiAttribute> AttributeList(DexiAttribute aRoot)
    {
        List<DexiAttribute> lRoots = base.AttributeList(aRoot);
        if (Model.InputAttributeOrder == null)
        {
            return lRoots;
        }

        DexiList<DexiAttribute> lIncluded = new DexiList<DexiAttribute>();
        if (lRoots != null)
        {
            using List<DexiAttribute>.Enumerator enumerator = lRoots.GetEnumerator();
            while (enumerator.MoveNext())
            {
                DexiAttribute current = enumerator.Current;
                if (!AttributeRestricted(current))
                {
                    lIncluded.Add(current);
                }

                current.CollectInputs(lIncluded, (DexiAttribute att) => !AttributeRestricted(att));
            }
        }

        List<DexiAttribute> lOrdered = Model.OrderedInputAttributes();
        List<DexiAttribute> result = new List<DexiAttribute>();
        if (lOrdered != null)
        {
            IEnumerator<DexiAttribute> enumerator2 = lOrdered.GetEnumerator();
            if (enumerator2 != null)
            {
                try
                {
                    while (enumerator2.MoveNext())
                    {
                        DexiAttribute current2 = enumerator2.Current;
                        if (lIncluded.Contains(current2))
                        {
                            result.Add(current2);
                        }
                    }
                }
                finally
                {
                    enumerator2.Dispose();
                }
            }
        }

        return result;
    }

    public override void MakeReport(bool aClear = true)
    {
        // Set before calling the base so that tree indentation is already off when the rows are
        // written.
        fIncludeTreeIndent = false;
        base.MakeReport(aClear);
    }

    public DexiTreeAlternativesReport(DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aParameters, aFormat)
    {
    }

    public DexiTreeAlternativesReport(string aTitle, DexiReportParameters aParameters, DexiReportFormat aFormat = null) : base(aTitle, aParameters, aFormat)
    {
    }
}
