using System;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {

    /// <summary>
    /// QQ1: a linear regression f(x) = c0 + c.x of the defined rules' values (the middle of each)
    /// on their input values, all as value indices. Within class c, f is mapped linearly from the
    /// range it takes over the cells (x-0.5..x+0.5 on every input) of the rules holding c onto
    /// c-0.5..c+0.5; when f is constant there, the rules sit at c.
    /// </summary>
    public class DexiQQ1Model : DexiQModel {
        private double[] fCoef;
        private double fIntercept;
        private double[] fLow;
        private double[] fHigh;

        public DexiQQ1Model(DexiTabularFunction aFunct) : base(aFunct) {
            var lRules = Enumerable.Range(0, aFunct.Count).Where(aFunct.get_RuleDefined).ToList();
            var lX = lRules.Select(r => Utils.IntToFltArray(aFunct.ArgValues[r])).ToList();
            var lY = lRules.Select(r => (aFunct.GetRuleValLow(r) + aFunct.GetRuleValHigh(r)) / 2.0).ToList();
            fCoef = DexiTabularFunction.Regression(lX, lY, ArgCount);
            fIntercept = lRules.Count == 0 ? 0 : lY.Average() - Enumerable.Range(0, ArgCount).Sum(k => fCoef[k] * lX.Average(x => x[k]));
            var lHalf = fCoef.Sum(Math.Abs) / 2;
            fLow = Utils.NewFltArray(ClassCount, double.PositiveInfinity);
            fHigh = Utils.NewFltArray(ClassCount, double.NegativeInfinity);
            foreach (var r in lRules) {
                var lReg = Regression(aFunct.ArgValues[r]);
                for (var c = Math.Max(0, aFunct.GetRuleValLow(r)); c <= Math.Min(ClassCount - 1, aFunct.GetRuleValHigh(r)); c++) {
                    fLow[c] = Math.Min(fLow[c], lReg - lHalf);
                    fHigh[c] = Math.Max(fHigh[c], lReg + lHalf);
                }
            }
        }

        public double Regression(int[] aArgs) => Regression(Utils.IntToFltArray(aArgs));

        public double Regression(double[] aArgs) => fIntercept + Enumerable.Range(0, ArgCount).Sum(k => fCoef[k] * aArgs[k]);

        public override double Evaluate(int[] aArgs, int aClass) => Evaluate(Utils.IntToFltArray(aArgs), aClass);

        /// <summary>The rule is found by rounding the arguments (halves down).</summary>
        public override double Evaluate(double[] aArgs, int aClass) {
            var lRule = Funct.IndexOfRule(aArgs.Select(a => Values.IntOff(a, OffsetRounding.Down).Int).ToArray());
            if (lRule < 0 || !Funct.get_RuleDefined(lRule) || aClass < Funct.GetRuleValLow(lRule) || aClass > Funct.GetRuleValHigh(lRule))
                return double.NaN;
            var lRange = fHigh[aClass] - fLow[aClass];
            return Utils.FloatZero(lRange) ? aClass : aClass - 0.5 + (Regression(aArgs) - fLow[aClass]) / lRange;
        }

        public override double[] Evaluate(int[] aArgs) => Evaluate(Utils.IntToFltArray(aArgs));

        public override double[] Evaluate(double[] aArgs) => Enumerable.Range(0, ClassCount).Select(c => Evaluate(aArgs, c)).ToArray();
    }
}
