namespace DexiLibrary;

using System.Collections.Generic;
using DexiUtils;

/// <summary>
/// Symmetricity of a tabular function in two of its inputs: each rule is paired with its mirror,
/// the rule with the two inputs' values exchanged. Pairs with different values go to CanEnforce
/// (entered rule I1, not entered rule I2, so copying I1 onto I2 makes them equal) or, when both
/// are entered, to Conflicts.
/// </summary>
public class DexiSymmetricityStatus
{
    public DexiSymmetricityStatus(DexiTabularFunction aFunct, int aArg1, int aArg2)
    {
        Comparable = aArg1 != aArg2 && aFunct.get_ArgValCount(aArg1) == aFunct.get_ArgValCount(aArg2);
        if (!Comparable)
            return;
        for (var r = 0; r < aFunct.Count; r++)
        {
            var lArgs = Utils.CopyIntArray(aFunct.get_ArgValues(r));
            Utils.SwapInt(ref lArgs[aArg1], ref lArgs[aArg2]);
            var m = aFunct.IndexOfRule(lArgs);
            if (m <= r || DexiValue.ValuesAreEqual(aFunct.get_RuleValue(r), aFunct.get_RuleValue(m)))
                continue;
            bool lEntR = aFunct.get_RuleEntered(r), lEntM = aFunct.get_RuleEntered(m);
            if (lEntR && lEntM)
                Conflicts.Add(new IntPair(r, m));
            else if (lEntR || lEntM)
                CanEnforce.Add(lEntR ? new IntPair(r, m) : new IntPair(m, r));
            else
                Undetermined.Add(new IntPair(r, m));
        }
    }

    /// <summary>False when the inputs are the same one or have different value counts.</summary>
    public bool Comparable { get; }

    public bool Symmetric => Comparable && CanEnforce.Count + Conflicts.Count + Undetermined.Count == 0;

    public List<IntPair> CanEnforce { get; } = new List<IntPair>();

    public List<IntPair> Conflicts { get; } = new List<IntPair>();

    /// <summary>Pairs of different values where neither rule is entered.</summary>
    public List<IntPair> Undetermined { get; } = new List<IntPair>();
}
