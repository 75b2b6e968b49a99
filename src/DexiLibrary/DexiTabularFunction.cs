using System;
using System.Collections.Generic;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {

    /// <summary>
    /// A decision table. Its rules are all combinations of the input values in lexicographic
    /// order, the last input changing fastest: inputs with 3 and 2 values give the 6 rules (0,0),
    /// (0,1), (1,0) ... (2,1). Each rule has a value on the attribute's scale (single, interval,
    /// set or distribution; null while undefined) and an entered flag, set for the values the
    /// user gave; ReviseFunction derives the others. The table keeps its own count of values per
    /// input, so it can be adapted to a scale that is still being edited.
    /// </summary>
    public class DexiTabularFunction : DexiFunction {

        private int[] fArgValCounts;
        private int[][] fArgValues;
        private DexiValue[] fRuleValue;
        private bool[] fRuleEntered;
        private int fRounding;
        private bool fUseWeights;
        private double[] fRequiredWeights;
        private double[] fActualWeights;
        private double[] fNormActualWeights;

        /// <summary>
        /// All rules undefined; equal required weights.
        /// </summary>
        public DexiTabularFunction(DexiAttribute aAtt) : base(aAtt) {
            SetArgValCounts(aAtt.Dimension());
            fRequiredWeights = Utils.NewFltArray(ArgCount, ArgCount == 0 ? 0 : 100.0 / ArgCount);
        }

        private void SetArgValCounts(int[] aCounts) {
            fArgValCounts = aCounts;
            var lCount = aCounts.Aggregate(1, (p, c) => p * c);
            fArgValues = new int[lCount][];
            for (var r = 0; r < lCount; r++) {
                fArgValues[r] = new int[aCounts.Length];
                for (int k = aCounts.Length - 1, lRest = r; k >= 0; lRest /= aCounts[k], k--)
                    fArgValues[r][k] = lRest % aCounts[k];
            }
            fRuleValue = new DexiValue[lCount];
            fRuleEntered = new bool[lCount];
            fActualWeights = new double[aCounts.Length];
            fNormActualWeights = new double[aCounts.Length];
        }

        private static int RuleIndex(int[] aCounts, int[] aArgs) {
            if (aArgs == null || aArgs.Length != aCounts.Length)
                return -1;
            var lRule = 0;
            for (var k = 0; k < aCounts.Length; k++) {
                if (aArgs[k] < 0 || aArgs[k] >= aCounts[k])
                    return -1;
                lRule = lRule * aCounts[k] + aArgs[k];
            }
            return lRule;
        }

        /// <summary>
        /// Rebuilds the table for aCounts values per input. Each new rule takes the value and
        /// entered flag of the old rule at the arguments aOldArgs gives for it (it may change the
        /// array it gets); none when those are outside the old table.
        /// </summary>
        private void Remap(int[] aCounts, Func<int[], int[]> aOldArgs) {
            var lOldCounts = fArgValCounts;
            var lOldValue = fRuleValue;
            var lOldEntered = fRuleEntered;
            SetArgValCounts(aCounts);
            for (var r = 0; r < Count; r++) {
                var lOld = RuleIndex(lOldCounts, aOldArgs(Utils.CopyIntArray(fArgValues[r])));
                if (lOld >= 0) {
                    fRuleValue[r] = DexiValue.MetaClass.Instance.CopyValue(lOldValue[lOld]);
                    fRuleEntered[r] = lOldEntered[lOld];
                }
            }
        }

        private void RemapArg(int aArg, int aNewCount, Func<int, int> aOldVal) {
            var lCounts = Utils.CopyIntArray(fArgValCounts);
            lCounts[aArg] = aNewCount;
            Remap(lCounts, a => { a[aArg] = aOldVal(a[aArg]); return a; });
        }

        // Input scale edits, made on the parent's table when a value of input aArg's scale is
        // inserted (new rules undefined), deleted, duplicated (new rules copy the original's),
        // moved or the order reversed; ExchangeArgs follows two inputs changing places.
        public void InsertArgValue(int aArg, int aVal) =>
            RemapArg(aArg, fArgValCounts[aArg] + 1, v => v == aVal ? -1 : Utils.DeleteIndex(v, aVal));
        public void DeleteArgValue(int aArg, int aVal) =>
            RemapArg(aArg, fArgValCounts[aArg] - 1, v => Utils.InsertIndex(v, aVal));
        public void DuplicateArgValue(int aArg, int aVal) =>
            RemapArg(aArg, fArgValCounts[aArg] + 1, v => Utils.DeleteIndex(v, aVal));
        public void MoveArgValue(int aArg, int aFrom, int aTo) =>
            RemapArg(aArg, fArgValCounts[aArg], v => Utils.MoveIndex(v, aTo, aFrom));
        public void ReverseAttr(int aArg) =>
            RemapArg(aArg, fArgValCounts[aArg], v => fArgValCounts[aArg] - 1 - v);

        public void ExchangeArgs(int aArg1, int aArg2) {
            var lCounts = Utils.CopyIntArray(fArgValCounts);
            Utils.SwapInt(ref lCounts[aArg1], ref lCounts[aArg2]);
            Utils.SwapFlt(ref fRequiredWeights[aArg1], ref fRequiredWeights[aArg2]);
            Remap(lCounts, a => { Utils.SwapInt(ref a[aArg1], ref a[aArg2]); return a; });
        }

        protected override int GetArgCount() => fArgValCounts.Length;
        protected override int GetItemCount() => Count;
        protected override DexiValue GetItemValue(int aIdx) => fRuleValue[aIdx];
        protected override bool GetItemEntered(int aIdx) => fRuleEntered[aIdx];

        public int Count => fRuleValue.Length;
        public int[][] ArgValues => fArgValues;
        public int[] get_ArgValues(int aRule) => fArgValues[aRule];
        public int get_ArgValCount(int aArg) => fArgValCounts[aArg];

        /// <summary>Value of input aArg in rule aRule.</summary>
        public int this[int aArg, int aRule] => fArgValues[aRule][aArg];

        /// <summary>The rule with these input values, -1 when some value is outside the table.</summary>
        public int IndexOfRule(int[] aArgs) => RuleIndex(fArgValCounts, aArgs);

        public bool[] RuleDefined => Enumerable.Range(0, Count).Select(ItemIsDefined).ToArray();
        public bool GetRuleDefined(int aRule) => ItemIsDefined(aRule);
        public bool get_RuleDefined(int aRule) => ItemIsDefined(aRule);

        public bool[] RuleEntered => fRuleEntered;
        public bool GetRuleEntered(int aRule) => fRuleEntered[aRule];
        public bool get_RuleEntered(int aRule) => fRuleEntered[aRule];
        public void set_RuleEntered(int aRule, bool aEntered) { fRuleEntered[aRule] = aEntered; }

        public DexiValue[] RuleValue => fRuleValue;
        public DexiValue GetRuleValue(int aRule) => fRuleValue[aRule];
        public DexiValue get_RuleValue(int aRule) => fRuleValue[aRule];

        /// <summary>The rule keeps a copy of aValue.</summary>
        public void set_RuleValue(int aRule, DexiValue aValue) {
            fRuleValue[aRule] = DexiValue.MetaClass.Instance.CopyValue(aValue);
        }

        /// <summary>Lowest value of the rule, -1 while undefined.</summary>
        public int GetRuleValLow(int aRule) => DexiValue.ValueIsUndefined(fRuleValue[aRule]) ? -1 : fRuleValue[aRule].LowInt;
        public int GetRuleValHigh(int aRule) => DexiValue.ValueIsUndefined(fRuleValue[aRule]) ? -1 : fRuleValue[aRule].HighInt;
        public int get_RuleValLow(int aRule) => GetRuleValLow(aRule);
        public int get_RuleValHigh(int aRule) => GetRuleValHigh(aRule);

        /// <summary>-1, 0 or 1: how ReviseFunction rounds a weighted value halfway between two values (down, to both, up).</summary>
        public int Rounding {
            get { return fRounding; }
            set { fRounding = value; }
        }

        /// <summary>ReviseFunction derives the rules that were not entered from RequiredWeights.</summary>
        public bool UseWeights {
            get { return fUseWeights; }
            set { fUseWeights = value; }
        }

        /// <summary>One weight per input, in the units of ActualWeights.</summary>
        public double[] RequiredWeights {
            get { return fRequiredWeights; }
            set { fRequiredWeights = value; }
        }

        /// <summary>Weights from the last CalcActualWeights, in percent, per value step of each input.</summary>
        public double[] ActualWeights => fActualWeights;

        /// <summary>Weights from the last CalcActualWeights, in percent, over each input's whole scale.</summary>
        public double[] NormActualWeights => fNormActualWeights;

        // Preference: each input and the output has a direction, 1 ascending, -1 descending and 0
        // unordered. A rule dominates another when it is at least as good on every ordered input
        // and equal on the unordered ones; on a monotone table its value is then at least as good.

        private static int Direction(DexiScale aScale) => aScale == null || !aScale.IsOrdered ? 0 : aScale.IsDescending ? -1 : 1;
        private int[] ArgDirections() => Enumerable.Range(0, ArgCount).Select(k => Direction(Attribute[k].Scale)).ToArray();
        private int OutDirection => Direction(Attribute.Scale);

        /// <summary>Input value as a preference rank: 0 worst; 0 on unordered inputs.</summary>
        private int Pref(int aArg, int aVal, int[] aDirs) => aDirs[aArg] == 0 ? 0 : aDirs[aArg] < 0 ? fArgValCounts[aArg] - 1 - aVal : aVal;

        private static bool Dominates(int[] aArgs1, int[] aArgs2, int[] aDirs) {
            for (var k = 0; k < aDirs.Length; k++)
                if (aDirs[k] == 0 ? aArgs1[k] != aArgs2[k] : aDirs[k] * (aArgs1[k] - aArgs2[k]) < 0)
                    return false;
            return true;
        }

        /// <summary>Lowest and highest preference rank of an output value.</summary>
        private (int, int) PrefBounds(DexiValue aVal, int aDir) =>
            aDir < 0 ? (ClassCount - 1 - aVal.HighInt, ClassCount - 1 - aVal.LowInt) : (aVal.LowInt, aVal.HighInt);

        private DexiValue ClassValue(int aLow, int aHigh, int aDir) {
            if (aDir < 0)
                (aLow, aHigh) = (ClassCount - 1 - aHigh, ClassCount - 1 - aLow);
            return aLow == aHigh ? new DexiIntSingle(aLow) : new DexiIntInterval(aLow, aHigh);
        }

        /// <summary>Defined rules, with aAll, or else the defined entered ones.</summary>
        private List<int> ConsideredRules(bool aAll) =>
            Enumerable.Range(0, Count).Where(r => ItemIsDefined(r) && (aAll || fRuleEntered[r])).ToList();

        /// <summary>
        /// Gives every rule that was not entered a value: with UseWeights (and weights usable),
        /// the weighted sum of its inputs mapped onto the output scale and rounded as Rounding
        /// says; otherwise the whole scale. aMonotone narrows this to the bounds that the entered
        /// rules it dominates, or is dominated by, set; without aMonotone and weights the rule is
        /// left undefined. Entered rules stay as they are.
        /// </summary>
        public override void ReviseFunction(bool aMonotone) {
            var lDirs = ArgDirections();
            var lOut = OutDirection;
            var lEntered = ConsideredRules(false);
            var lWeights = fUseWeights && CanUseWeights();
            for (var r = 0; r < Count; r++) {
                if (fRuleEntered[r])
                    continue;
                int lLow = 0, lHigh = ClassCount - 1;
                if (aMonotone && lOut != 0)
                    foreach (var e in lEntered) {
                        var (lEntLow, lEntHigh) = PrefBounds(fRuleValue[e], lOut);
                        if (Dominates(fArgValues[r], fArgValues[e], lDirs))
                            lLow = Math.Max(lLow, lEntLow);
                        if (Dominates(fArgValues[e], fArgValues[r], lDirs))
                            lHigh = Math.Min(lHigh, lEntHigh);
                    }
                if (lLow > lHigh)
                    (lLow, lHigh) = (lHigh, lLow);
                if (lWeights) {
                    var (lWeiLow, lWeiHigh) = WeightedClass(fArgValues[r], lDirs);
                    (lLow, lHigh) = aMonotone ? (Values.IntoBounds(lWeiLow, lLow, lHigh), Values.IntoBounds(lWeiHigh, lLow, lHigh)) : (lWeiLow, lWeiHigh);
                }
                fRuleValue[r] = aMonotone || lWeights ? ClassValue(lLow, lHigh, lOut) : null;
            }
        }

        /// <summary>
        /// (ClassCount-1) * sum(w*x) / sum(w*(count-1)) over the ordered inputs, x the preference
        /// rank: the worst inputs give the worst value, the best the best. A value halfway between
        /// two gives the lower (Rounding -1), the upper (1) or both (0); others the nearest.
        /// </summary>
        private (int, int) WeightedClass(int[] aArgs, int[] aDirs) {
            double lSum = 0, lMax = 0;
            for (var k = 0; k < ArgCount; k++)
                if (aDirs[k] != 0) {
                    lSum += fRequiredWeights[k] * Pref(k, aArgs[k], aDirs);
                    lMax += fRequiredWeights[k] * (fArgValCounts[k] - 1);
                }
            var lVal = lMax == 0 ? 0 : (ClassCount - 1) * lSum / lMax;
            var lFloor = (int)Math.Floor(lVal);
            if (!Utils.FloatEq(lVal - lFloor, 0.5)) {
                var lRound = Values.IntoBounds((int)Math.Round(lVal), 0, ClassCount - 1);
                return (lRound, lRound);
            }
            return fRounding < 0 ? (lFloor, lFloor) : fRounding > 0 ? (lFloor + 1, lFloor + 1) : (lFloor, lFloor + 1);
        }

        /// <summary>
        /// Weights need ordered scales on the output and on all inputs.
        /// </summary>
        public bool CanUseWeights() => ArgCount > 0 && OutDirection != 0 && ArgDirections().All(d => d != 0);

        /// <summary>
        /// Multilinear interpolation also needs every rule defined.
        /// </summary>
        public bool CanUseMultilinear() => CanUseWeights() && Enumerable.Range(0, Count).All(ItemIsDefined);

        /// <summary>
        /// Linear regression of the rules' values (the middle of each, as a preference rank) on
        /// the inputs' preference ranks, over the defined rules with aAll, else the entered ones.
        /// ActualWeights are the coefficients, NormActualWeights the coefficients times the
        /// inputs' value ranges; both in percent of their absolute sum.
        /// </summary>
        public void CalcActualWeights(bool aAll) {
            var lDirs = ArgDirections();
            var lOut = OutDirection;
            var lRules = ConsideredRules(aAll);
            var lCoef = Regression(
                lRules.Select(r => Enumerable.Range(0, ArgCount).Select(k => (double)Pref(k, fArgValues[r][k], lDirs)).ToArray()).ToList(),
                lRules.Select(r => { var (l, h) = PrefBounds(fRuleValue[r], lOut); return (l + h) / 2.0; }).ToList(),
                ArgCount);
            fActualWeights = Percent(lCoef);
            fNormActualWeights = Percent(lCoef.Select((c, k) => c * (fArgValCounts[k] - 1)).ToArray());
        }

        private static double[] Percent(double[] aVals) {
            var lSum = aVals.Sum(Math.Abs);
            return aVals.Select(v => lSum == 0 ? 0 : 100 * v / lSum).ToArray();
        }

        /// <summary>
        /// Least squares y = c0 + c.x through the normal equations, solved by Gauss-Jordan
        /// elimination; a coefficient the data cannot determine (a constant input) is 0. Returns
        /// c without the intercept.
        /// </summary>
        internal static double[] Regression(List<double[]> aX, List<double> aY, int aCount) {
            var n = aCount + 1;
            var lEq = Enumerable.Range(0, n).Select(i => new double[n + 1]).ToArray();
            for (var s = 0; s < aX.Count; s++) {
                var lRow = aX[s].Concat(new[] { 1.0 }).ToArray();
                for (var i = 0; i < n; i++) {
                    for (var j = 0; j < n; j++)
                        lEq[i][j] += lRow[i] * lRow[j];
                    lEq[i][n] += lRow[i] * aY[s];
                }
            }
            var lPivotRow = Utils.NewIntArray(n, -1);
            for (int c = 0, lRow = 0; c < n && lRow < n; c++) {
                var p = Enumerable.Range(lRow, n - lRow).OrderByDescending(i => Math.Abs(lEq[i][c])).First();
                if (Math.Abs(lEq[p][c]) < 1e-9)
                    continue;
                (lEq[p], lEq[lRow]) = (lEq[lRow], lEq[p]);
                var lPivot = lEq[lRow][c];
                for (var j = 0; j <= n; j++)
                    lEq[lRow][j] /= lPivot;
                for (var i = 0; i < n; i++)
                    if (i != lRow) {
                        var f = lEq[i][c];
                        for (var j = 0; j <= n; j++)
                            lEq[i][j] -= f * lEq[lRow][j];
                    }
                lPivotRow[c] = lRow++;
            }
            return Enumerable.Range(0, aCount).Select(c => lPivotRow[c] < 0 ? 0 : lEq[lPivotRow[c]][n]).ToArray();
        }

        // Information measures of each input for the output: rules are the samples, each rule's
        // value spread evenly (or by its memberships) over the output values it holds.

        private double[][] ClassTable(int aArg, List<int> aRules) {
            var lTable = Enumerable.Range(0, fArgValCounts[aArg]).Select(v => new double[ClassCount]).ToArray();
            foreach (var r in aRules) {
                var lDistr = Values.Normed(fRuleValue[r].AsDistribution, Normalization.normProb);
                for (var c = 0; c < ClassCount; c++)
                    lTable[fArgValues[r][aArg]][c] += Values.GetDistribution(lDistr, c);
            }
            return lTable;
        }

        private double[] PerArg(bool aAll, Func<double[][], double> aMeasure) {
            var lRules = ConsideredRules(aAll);
            return Enumerable.Range(0, ArgCount).Select(k => aMeasure(ClassTable(k, lRules))).ToArray();
        }

        private static double[] Totals(double[][] aTable) =>
            Enumerable.Range(0, aTable.Length == 0 ? 0 : aTable[0].Length).Select(c => aTable.Sum(g => g[c])).ToArray();
        private static double[] Probs(double[] aCounts) => aCounts.Select(c => aCounts.Sum() == 0 ? 0 : c / aCounts.Sum()).ToArray();
        private static double Entropy(double[] aProb) => -aProb.Where(p => p > 0).Sum(p => p * Math.Log(p, 2));
        private static double Gini(double[] aProb) => 1 - aProb.Sum(p => p * p);

        /// <summary>Impurity of the output minus its mean impurity within the groups of one input value.</summary>
        private static double Gain(double[][] aTable, ImpurityFunction aImpurity) {
            var lTotal = Totals(aTable).Sum();
            return lTotal == 0 ? 0 : aImpurity(Probs(Totals(aTable))) - aTable.Sum(g => g.Sum() / lTotal * aImpurity(Probs(g)));
        }

        public double[] InformationGain(bool aAll) => PerArg(aAll, t => Gain(t, Entropy));
        public double[] GiniGain(bool aAll) => PerArg(aAll, t => Gain(t, Gini));

        /// <summary>Information gain over the entropy of the input's own value groups.</summary>
        public double[] GainRatio(bool aAll) => PerArg(aAll, t => {
            var lSplit = Entropy(Probs(t.Select(g => g.Sum()).ToArray()));
            return lSplit == 0 ? 0 : Gain(t, Entropy) / lSplit;
        });

        public double[] ChiSquare(bool aAll) => PerArg(aAll, t => {
            var lTotals = Totals(t);
            var lTotal = lTotals.Sum();
            double lChi = 0;
            foreach (var g in t)
                for (var c = 0; c < lTotals.Length; c++) {
                    var lExpected = g.Sum() * lTotals[c] / lTotal;
                    if (lExpected > 0)
                        lChi += (g[c] - lExpected) * (g[c] - lExpected) / lExpected;
                }
            return lChi;
        });

        /// <summary>
        /// For each input and each of its values, the mean value (middle of the value) of the
        /// defined rules with it; aNormalize divides by the top of the output scale. NaN where no
        /// rule is defined.
        /// </summary>
        public double[][] Marginals(bool aNormalize) {
            var lRules = ConsideredRules(true);
            var lDiv = aNormalize && ClassCount > 1 ? ClassCount - 1 : 1;
            return Enumerable.Range(0, ArgCount).Select(k => Enumerable.Range(0, fArgValCounts[k]).Select(v => {
                var lVals = lRules.Where(r => fArgValues[r][k] == v).Select(r => (fRuleValue[r].LowInt + fRuleValue[r].HighInt) / 2.0).ToList();
                return lVals.Count == 0 ? double.NaN : lVals.Average() / lDiv;
            }).ToArray()).ToArray();
        }

        /// <summary>
        /// True when exchanging the values of the two inputs never changes the rule value; inputs
        /// of different value counts are not symmetric.
        /// </summary>
        public bool ArgIsSymmetricWith(int aArg1, int aArg2) {
            if (fArgValCounts[aArg1] != fArgValCounts[aArg2])
                return false;
            for (var r = 0; r < Count; r++) {
                var lArgs = Utils.CopyIntArray(fArgValues[r]);
                Utils.SwapInt(ref lArgs[aArg1], ref lArgs[aArg2]);
                if (!DexiValue.ValuesAreEqual(fRuleValue[r], fRuleValue[IndexOfRule(lArgs)]))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// The considered rules (see ConsideredRules) whose inputs aArgs have the values aArgVals
        /// and whose value reaches over aClass.
        /// </summary>
        public int[] SelectRules(bool aAll, int[] aArgs, int[] aArgVals, int aClass) =>
            ConsideredRules(aAll).Where(r => Enumerable.Range(0, aArgs.Length).All(i => fArgValues[r][aArgs[i]] == aArgVals[i])
                && fRuleValue[r].LowInt <= aClass && aClass <= fRuleValue[r].HighInt).ToArray();

        /// <summary>
        /// Lines on what is wrong with the table: undefined rules, values outside the output
        /// scale, and pairs of entered rules against the preference order (a rule that dominates
        /// another but has a worse value). Empty when there is nothing to say.
        /// </summary>
        public List<string> FunctionStatusReport() {
            var lResult = new List<string>();
            var lUndefined = Enumerable.Range(0, Count).Count(r => !ItemIsDefined(r));
            if (lUndefined > 0)
                lResult.Add($"Undefined rules: {lUndefined} of {Count}");
            for (var r = 0; r < Count; r++)
                if (DexiValue.ValueIsDefined(fRuleValue[r]) && !fRuleValue[r].IsEmpty && !fRuleValue[r].InBounds(0, ClassCount - 1))
                    lResult.Add($"Rule {r + 1}: value outside the scale");
            var lDirs = ArgDirections();
            var lOut = OutDirection;
            var lEntered = ConsideredRules(false);
            if (lOut != 0)
                foreach (var r in lEntered)
                    foreach (var s in lEntered)
                        if (r != s && Dominates(fArgValues[r], fArgValues[s], lDirs) && PrefBounds(fRuleValue[r], lOut).Item2 < PrefBounds(fRuleValue[s], lOut).Item1)
                            lResult.Add($"Rules {s + 1} and {r + 1} are not monotone: rule {r + 1} has better inputs and a worse value");
            return lResult;
        }

        /// <summary>All rules of the box aLow..aHigh.</summary>
        private IEnumerable<int> BoxRules(int[] aLow, int[] aHigh) {
            var lArgs = Utils.CopyIntArray(aLow);
            while (true) {
                yield return IndexOfRule(lArgs);
                var k = ArgCount - 1;
                for (; k >= 0 && lArgs[k] == aHigh[k]; k--)
                    lArgs[k] = aLow[k];
                if (k < 0)
                    yield break;
                lArgs[k]++;
            }
        }

        /// <summary>
        /// Covers the rules whose value holds aClass (with aAll the defined rules, else the
        /// entered ones) with boxes of input values: from each rule not yet covered, a box grows
        /// one input at a time, down and then up, while every rule in it holds aClass. Without
        /// aAll the boxes may also take in rules that were not entered and are undefined or hold
        /// aClass.
        /// </summary>
        public List<DexiComplexRule> ComplexRules(int aClass, bool aAll) {
            bool Holds(int r) => ItemIsDefined(r) && Array.IndexOf(fRuleValue[r].AsIntSet, aClass) >= 0;
            var lTarget = Enumerable.Range(0, Count).Select(r => Holds(r) && (aAll || fRuleEntered[r])).ToArray();
            var lAllowed = Enumerable.Range(0, Count).Select(r => aAll || fRuleEntered[r] ? lTarget[r] : Holds(r) || !ItemIsDefined(r)).ToArray();
            bool SlabAllowed(int[] aLow, int[] aHigh, int aArg, int aVal) {
                var lLow = Utils.CopyIntArray(aLow);
                var lHigh = Utils.CopyIntArray(aHigh);
                lLow[aArg] = lHigh[aArg] = aVal;
                return BoxRules(lLow, lHigh).All(r => lAllowed[r]);
            }
            var lCovered = new bool[Count];
            var lResult = new List<DexiComplexRule>();
            for (var r = 0; r < Count; r++) {
                if (!lTarget[r] || lCovered[r])
                    continue;
                var lLow = Utils.CopyIntArray(fArgValues[r]);
                var lHigh = Utils.CopyIntArray(fArgValues[r]);
                for (var k = 0; k < ArgCount; k++) {
                    while (lLow[k] > 0 && SlabAllowed(lLow, lHigh, k, lLow[k] - 1))
                        lLow[k]--;
                    while (lHigh[k] < fArgValCounts[k] - 1 && SlabAllowed(lLow, lHigh, k, lHigh[k] + 1))
                        lHigh[k]++;
                }
                foreach (var i in BoxRules(lLow, lHigh))
                    lCovered[i] = true;
                lResult.Add(new DexiComplexRule(lLow, lHigh));
            }
            return lResult;
        }

        /// <summary>
        /// Per output value c, the least rules (by preference of the inputs) whose value is at
        /// least as good as c: any rule dominating one of them is worth c or better. Considered
        /// rules as in ConsideredRules; none for the worst value.
        /// </summary>
        public int[][] LowerBoundRules(bool aAll) => BoundRules(aAll, true);

        /// <summary>
        /// Per output value c, the greatest rules whose value is at most as good as c; none for
        /// the best value.
        /// </summary>
        public int[][] UpperBoundRules(bool aAll) => BoundRules(aAll, false);

        private int[][] BoundRules(bool aAll, bool aLower) {
            var lDirs = ArgDirections();
            var lOut = OutDirection;
            var lRules = ConsideredRules(aAll);
            var lResult = new int[ClassCount][];
            for (var c = 0; c < ClassCount; c++) {
                var lRank = lOut < 0 ? ClassCount - 1 - c : c;
                var lIn = lRules.Where(r => aLower ? PrefBounds(fRuleValue[r], lOut).Item1 >= lRank : PrefBounds(fRuleValue[r], lOut).Item2 <= lRank).ToList();
                lResult[c] = (aLower ? lRank == 0 : lRank == ClassCount - 1) ? new int[0]
                    : lIn.Where(r => !lIn.Any(s => s != r && (aLower ? Dominates(fArgValues[r], fArgValues[s], lDirs) : Dominates(fArgValues[s], fArgValues[r], lDirs)))).ToArray();
            }
            return lResult;
        }

        /// <summary>
        /// Calls aAction with the rule and the joint membership (product, or minimum with aMin) of
        /// every combination of the input values; combinations outside the table are skipped.
        /// </summary>
        private void Combine(int[][] aVals, double[][] aMems, bool aMin, Action<int, double> aAction) {
            var lArgs = new int[ArgCount];
            void Walk(int aArg, double aMem) {
                if (aArg == ArgCount) {
                    var lRule = IndexOfRule(lArgs);
                    if (lRule >= 0)
                        aAction(lRule, aMem);
                    return;
                }
                for (var i = 0; i < aVals[aArg].Length; i++) {
                    lArgs[aArg] = aVals[aArg][i];
                    var lMem = aMems == null ? 1 : aMems[aArg][i];
                    Walk(aArg + 1, aMin ? Math.Min(aMem, lMem) : aMem * lMem);
                }
            }
            Walk(0, 1);
        }

        /// <summary>
        /// Undefined inputs (the evaluator expands them beforehand if it wants) give null. Single
        /// inputs give a copy of their rule's value, null outside the table. Otherwise AsSet gives
        /// the union of the values of all rules the input sets reach; the other types give a
        /// distribution: inputs and rule values normalized as probabilities (AsProb, Custom) or
        /// possibilities (AsFuzzy, AsFuzzyNorm), a combination weighing the product (or minimum)
        /// of its inputs' memberships times (or at most) its rule's membership, and the
        /// combinations reaching one output value joined by aCoNorm, by default the sum (or
        /// maximum). aNormalize is applied to the result; AsFuzzyNorm's default brings the maximum
        /// to 1. Undefined rules add nothing.
        /// </summary>
        public override DexiValue Evaluate(DexiValue[] aArgs, EvaluationType aType = EvaluationType.AsSet,
            EvalCoNormMethod aCoNorm = null, EvalNormalizeMethod aNormalize = null) {
            if (aArgs == null || aArgs.Length != ArgCount || aArgs.Any(DexiValue.ValueIsUndefined))
                return null;
            if (aArgs.All(a => a.IsSingle)) {
                var lRule = IndexOfRule(aArgs.Select(a => a.AsInteger).ToArray());
                return lRule < 0 ? null : DexiValue.MetaClass.Instance.CopyValue(fRuleValue[lRule]);
            }
            if (aType == EvaluationType.AsSet) {
                var lSet = Values.EmptySet();
                Combine(aArgs.Select(a => a.AsIntSet).ToArray(), null, false, (r, m) => {
                    if (DexiValue.ValueIsDefined(fRuleValue[r]))
                        Values.IntSetInclude(ref lSet, fRuleValue[r].AsIntSet);
                });
                return new DexiIntSet(lSet);
            }
            var lFuzzy = aType == EvaluationType.AsFuzzy || aType == EvaluationType.AsFuzzyNorm;
            var lNorm = lFuzzy ? Normalization.normFuzzy : Normalization.normProb;
            var lDistrs = aArgs.Select(a => Values.Normed(a.AsDistribution, lNorm)).ToArray();
            var lVals = lDistrs.Select(d => Values.IntSet(d)).ToArray();
            var lMems = lDistrs.Select((d, k) => lVals[k].Select(v => Values.GetDistribution(d, v)).ToArray()).ToArray();
            var lParts = Enumerable.Range(0, ClassCount).Select(c => new List<double>()).ToArray();
            Combine(lVals, lMems, lFuzzy, (r, m) => {
                if (!DexiValue.ValueIsDefined(fRuleValue[r]))
                    return;
                var lRuleDistr = Values.Normed(fRuleValue[r].AsDistribution, lNorm);
                for (var c = 0; c < ClassCount; c++) {
                    var lMem = Values.GetDistribution(lRuleDistr, c);
                    if (lMem > 0)
                        lParts[c].Add(lFuzzy ? Math.Min(m, lMem) : m * lMem);
                }
            });
            var lCoNorm = aCoNorm ?? (lFuzzy ? (EvalCoNormMethod)(a => a.Length == 0 ? 0 : a.Max()) : a => a.Sum());
            var lResult = lParts.Select(p => lCoNorm(p.ToArray())).ToArray();
            if (aNormalize != null)
                lResult = aNormalize(lResult);
            else if (aType == EvaluationType.AsFuzzyNorm)
                Values.NormMax(ref lResult, 1);
            return new DexiDistribution(0, lResult);
        }

        // Import and export: one row per rule (all, or the entered ones, as Settings.FncDataAll
        // says), input values and then the rule value, and with Settings.FncExportEntered an
        // Entered column of 1 and 0. On import, the rows fill the rules they name; a rule is
        // entered when the Entered column says 1, or, without the column, when it has a value.
        // Counts: imported rules, and rules whose value changed.

        protected override List<string[]> SaveRows(DexiSettings aSettings, bool aInvariant) {
            var lType = aSettings.FncDataType;
            var lRows = new List<string[]>();
            var lHead = Enumerable.Range(0, ArgCount).Select(k => Attribute[k].Name).Append(Attribute.Name);
            lRows.Add((aSettings.FncExportEntered ? lHead.Append("Entered") : lHead).ToArray());
            for (var r = 0; r < Count; r++)
                if (aSettings.FncDataAll || fRuleEntered[r]) {
                    var lRow = Enumerable.Range(0, ArgCount).Select(k => IntToText(fArgValues[r][k], Attribute[k].Scale, lType))
                        .Append(ValueToText(fRuleValue[r], Attribute.Scale, lType, aInvariant));
                    lRows.Add((aSettings.FncExportEntered ? lRow.Append(fRuleEntered[r] ? "1" : "0") : lRow).ToArray());
                }
            return lRows;
        }

        protected override void LoadRows(List<string[]> aRows, DexiSettings aSettings, bool aInvariant, out int aCount1, out int aCount2) {
            var lType = aSettings.FncDataType;
            aCount1 = 0;
            aCount2 = 0;
            foreach (var lRow in aRows) {
                if (lRow.Length < ArgCount + 1)
                    continue;
                var lArgs = Enumerable.Range(0, ArgCount).Select(k => TextToInt(lRow[k], Attribute[k].Scale, lType)).ToArray();
                var lRule = IndexOfRule(lArgs);
                if (lRule < 0 || !TextToValue(lRow[ArgCount], Attribute.Scale, lType, aInvariant, out var lValue))
                    continue;
                if (!DexiValue.ValuesAreEqual(fRuleValue[lRule], lValue))
                    aCount2++;
                fRuleValue[lRule] = lValue;
                fRuleEntered[lRule] = lRow.Length > ArgCount + 1 ? lRow[ArgCount + 1].Trim() == "1" : lValue != null;
                aCount1++;
            }
        }

        public override object CopyFunction() {
            var lCopy = new DexiTabularFunction(Attribute);
            lCopy.AssignFunction(this);
            return lCopy;
        }

        private void AssignFunction(DexiTabularFunction aFunct) {
            AssignObject(aFunct);
            SetArgValCounts(Utils.CopyIntArray(aFunct.fArgValCounts));
            fRuleValue = aFunct.fRuleValue.Select(DexiValue.MetaClass.Instance.CopyValue).ToArray();
            fRuleEntered = (bool[])aFunct.fRuleEntered.Clone();
            fRounding = aFunct.fRounding;
            fUseWeights = aFunct.fUseWeights;
            fRequiredWeights = Utils.CopyFltArray(aFunct.fRequiredWeights);
            fActualWeights = Utils.CopyFltArray(aFunct.fActualWeights);
            fNormActualWeights = Utils.CopyFltArray(aFunct.fNormActualWeights);
        }

        public override IUndoable GetUndoState() => (IUndoable)CopyFunction();

        public override void SetUndoState(IUndoable aState) {
            AssignFunction((DexiTabularFunction)aState);
        }

        public override bool EqualStateAs(IUndoable aObj) =>
            aObj is DexiTabularFunction lFunct && base.EqualStateAs(lFunct) && Utils.IntArrayEq(fArgValCounts, lFunct.fArgValCounts)
            && fRuleEntered.SequenceEqual(lFunct.fRuleEntered) && fRounding == lFunct.fRounding && fUseWeights == lFunct.fUseWeights
            && fRequiredWeights.SequenceEqual(lFunct.fRequiredWeights)
            && Enumerable.Range(0, Count).All(r => DexiValue.ValuesAreEqual(fRuleValue[r], lFunct.fRuleValue[r]));

        public override DexiObject.MetaClass GetMetaClass() {
            return MetaClass.Instance;
        }

        public new class MetaClass : DexiFunction.MetaClass {
            public static new readonly MetaClass Instance = new MetaClass();

            protected MetaClass() { }

            public override Type ActualType() => typeof(DexiTabularFunction);

            /// <summary>
            /// Every input also needs a discrete scale of at most DexiScale.DistributableLimit
            /// values (SpaceSize is -1 otherwise).
            /// </summary>
            public override bool CanCreateOn(DexiAttribute aAtt) => base.CanCreateOn(aAtt) && aAtt.SpaceSize > 0;
        }
    }
}
