namespace DexiLibrary;

using System.Collections.Generic;
using System.Linq;
using DexiUtils;

/// <summary>
/// Weights of the attributes under a root, as fractions (0.25 is 25%). The local weight of an
/// attribute is its weight in its parent's tabular function: the regression weights (Linear,
/// LinNorm; only when the function can use weights) or the information measures, scaled to sum
/// 1 over the function's inputs. The global weight is the product of the local weights on the
/// path from the root, whose global weight is 1. -1 stands for no weight.
/// </summary>
public class DexiWeightTree
{
    private readonly DexiAttribute fRoot;
    private readonly DexiList<DexiAttribute> fAttributes;
    private readonly Dictionary<DexiTabularFunction, double[][]> fFunctWeights = new Dictionary<DexiTabularFunction, double[][]>();

    public DexiWeightTree(DexiAttribute aRoot)
    {
        fRoot = aRoot;
        fAttributes = aRoot?.CollectInputs(true) ?? new DexiList<DexiAttribute>();
    }

    /// <summary>The root and all attributes under it, in tree order.</summary>
    public DexiList<DexiAttribute> Attributes => fAttributes;

    public double Weight(DexiAttribute aAtt, DexiWeightType aType, bool aLocal)
    {
        if (aLocal)
            return LocalWeight(aAtt, aType);
        if (aAtt == fRoot)
            return 1;
        if (aAtt?.Parent == null)
            return -1;
        var lLocal = LocalWeight(aAtt, aType);
        var lParent = Weight(aAtt.Parent, aType, false);
        return lLocal < 0 || lParent < 0 ? -1 : lLocal * lParent;
    }

    private double LocalWeight(DexiAttribute aAtt, DexiWeightType aType)
    {
        if (!(aAtt?.Parent?.Funct is DexiTabularFunction lFunct))
            return -1;
        var lWeights = FunctWeights(lFunct)[(int)aType];
        return lWeights == null ? -1 : lWeights[aAtt.Parent.InpIndex(aAtt)];
    }

    /// <summary>The inputs' weights of aFunct, per DexiWeightType, computed once.</summary>
    private double[][] FunctWeights(DexiTabularFunction aFunct)
    {
        if (fFunctWeights.TryGetValue(aFunct, out var lResult))
            return lResult;
        double[] lActual = null, lNorm = null;
        if (aFunct.CanUseWeights())
        {
            aFunct.CalcActualWeights(true);
            lActual = aFunct.ActualWeights.Select(w => w / 100).ToArray();
            lNorm = aFunct.NormActualWeights.Select(w => w / 100).ToArray();
        }
        lResult = new[] { lActual, lNorm,
            Values.NormSum(aFunct.InformationGain(true), 1), Values.NormSum(aFunct.GainRatio(true), 1),
            Values.NormSum(aFunct.GiniGain(true), 1), Values.NormSum(aFunct.ChiSquare(true), 1) };
        fFunctWeights[aFunct] = lResult;
        return lResult;
    }
}
