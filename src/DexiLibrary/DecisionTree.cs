namespace DexiLibrary;

using System.Collections.Generic;
using System.Linq;
using DexiUtils;

/// <summary>
/// A decision tree of a tabular function's defined rules, grown top-down: each node splits on the
/// not yet used input with the highest gain (information or Gini, ties to the first input), one
/// child per value that occurs, until the rules of a node all have the same value.
/// </summary>
public class DecisionTree
{
    private readonly DexiTabularFunction fFunct;
    private readonly ImpurityFunction fImpurity;

    public DecisionTree(DexiTabularFunction aFunct, SplitMeasure aMeasure)
    {
        fFunct = aFunct;
        fImpurity = aMeasure == SplitMeasure.GiniGain ? Gini : Entropy;
        var lRules = Enumerable.Range(0, aFunct.Count).Where(aFunct.GetRuleDefined).ToList();
        Root = Grow(lRules, Enumerable.Range(0, aFunct.ArgCount).ToList());
    }

    public DecisionTreeNode Root { get; }

    private static double Entropy(double[] aProb) => -aProb.Where(p => p > 0).Sum(p => p * System.Math.Log(p, 2));

    private static double Gini(double[] aProb) => 1 - aProb.Sum(p => p * p);

    private DecisionTreeNode Grow(List<int> aRules, List<int> aArgs)
    {
        var lNode = new DecisionTreeNode();
        if (aRules.Count == 0 || aArgs.Count == 0 || aRules.All(r => DexiValue.ValuesAreEqual(fFunct.RuleValue[r], fFunct.RuleValue[aRules[0]])))
        {
            lNode.Value = aRules.Count == 0 ? null : fFunct.RuleValue[aRules[0]];
            return lNode;
        }
        lNode.Arg = aArgs.OrderByDescending(a => Gain(aRules, a)).First();
        var lRest = aArgs.Where(a => a != lNode.Arg).ToList();
        foreach (var lGroup in aRules.GroupBy(r => fFunct[lNode.Arg, r]).OrderBy(g => g.Key))
        {
            var lChild = Grow(lGroup.ToList(), lRest);
            lChild.ArgValue = lGroup.Key;
            lNode.Children.Add(lChild);
        }
        return lNode;
    }

    /// <summary>
    /// Impurity of the rules' values less its mean impurity within the groups of aArg's values;
    /// each rule's value is spread over the output values it holds, as its memberships say.
    /// </summary>
    private double Gain(List<int> aRules, int aArg) =>
        Impurity(aRules) - aRules.GroupBy(r => fFunct[aArg, r]).Sum(g => (double)g.Count() / aRules.Count * Impurity(g.ToList()));

    private double Impurity(List<int> aRules)
    {
        var lCounts = new double[fFunct.Attribute.Scale?.Count ?? 0];
        foreach (var r in aRules)
        {
            var lDistr = Values.Normed(fFunct.RuleValue[r].AsDistribution, Normalization.normProb);
            for (var c = 0; c < lCounts.Length; c++)
                lCounts[c] += Values.GetDistribution(lDistr, c);
        }
        var lSum = lCounts.Sum();
        return fImpurity(lCounts.Select(c => lSum == 0 ? 0 : c / lSum).ToArray());
    }
}
