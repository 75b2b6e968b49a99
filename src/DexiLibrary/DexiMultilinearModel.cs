using System;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {

    /// <summary>
    /// Multilinear interpolation of a fully defined tabular function: each rule's value (the
    /// middle of it, as a value index) sits at its input value indices, and between them the
    /// function is linear in every input, on the cell of the surrounding rules. Beyond the table
    /// the outer cells extend linearly.
    /// </summary>
    public class DexiMultilinearModel {
        private DexiTabularFunction fFunct;
        private double[] fValues;

        public DexiMultilinearModel(DexiTabularFunction aFunct) {
            fFunct = aFunct;
            fValues = Enumerable.Range(0, aFunct.Count).Select(r => (aFunct.GetRuleValLow(r) + aFunct.GetRuleValHigh(r)) / 2.0).ToArray();
        }

        private int ArgCount => fFunct.ArgCount;

        /// <summary>Lower corner of the cell that holds aArg on input k.</summary>
        private int Cell(int k, double aArg) => Values.IntoBounds((int)Math.Floor(aArg), 0, Math.Max(0, fFunct.get_ArgValCount(k) - 2));

        /// <summary>Interpolation on the cell with the lower corner aCell.</summary>
        private double Interpolate(double[] aArgs, int[] aCell) {
            double lResult = 0;
            var lCorner = new int[ArgCount];
            for (var lMask = 0; lMask < 1 << ArgCount; lMask++) {
                double lWeight = 1;
                for (var k = 0; k < ArgCount && lWeight != 0; k++) {
                    var lUp = (lMask >> k & 1) == 1;
                    lCorner[k] = aCell[k] + (lUp ? 1 : 0);
                    var t = fFunct.get_ArgValCount(k) < 2 ? 0 : aArgs[k] - aCell[k];
                    lWeight *= lUp ? t : 1 - t;
                }
                if (lWeight != 0)
                    lResult += lWeight * fValues[fFunct.IndexOfRule(lCorner)];
            }
            return lResult;
        }

        public double Evaluate(double[] aArgs) => Interpolate(aArgs, Enumerable.Range(0, ArgCount).Select(k => Cell(k, aArgs[k])).ToArray());

        /// <summary>
        /// Partial derivatives by each input. At a value index inside an input's range, where the
        /// function bends, the mean of the derivatives on the cells below and above it.
        /// </summary>
        public double[] Derivatives(double[] aArgs) {
            var lCell = Enumerable.Range(0, ArgCount).Select(k => Cell(k, aArgs[k])).ToArray();
            return Enumerable.Range(0, ArgCount).Select(k => {
                if (fFunct.get_ArgValCount(k) < 2)
                    return 0.0;
                double Slope(int aLow) {
                    var lCellK = Utils.CopyIntArray(lCell);
                    lCellK[k] = aLow;
                    var lArgs = Utils.CopyFltArray(aArgs);
                    lArgs[k] = aLow + 1;
                    var lHigh = Interpolate(lArgs, lCellK);
                    lArgs[k] = aLow;
                    return lHigh - Interpolate(lArgs, lCellK);
                }
                var lIdx = (int)Math.Round(aArgs[k]);
                return Utils.FloatEq(aArgs[k], lIdx) && lIdx > 0 && lIdx < fFunct.get_ArgValCount(k) - 1
                    ? (Slope(lIdx - 1) + Slope(lIdx)) / 2 : Slope(lCell[k]);
            }).ToArray();
        }
    }
}
