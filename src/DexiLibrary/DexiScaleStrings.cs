namespace DexiLibrary {
    using DexiUtils;

    /// <summary>
    /// <para>Makes CompositeStrings of scales and of values on scales, for reports and views.</para>
    /// <para>Each value piece is tagged with its category on the scale: DexiScale.BadCategory (-1),
    /// NeutralCategory (0) or GoodCategory (1), which selects its font and colour; separators are
    /// neutral. Without a scale everything is neutral.</para>
    /// </summary>
    public class DexiScaleStrings {
        private bool fInvariant;               // floats with a dot as decimal separator
        private ValueStringType fValueType;    // discrete values as names or indices
        private int fDecimals;                 // float decimals; -1: the scale's FltDecimals

        public DexiScaleStrings(bool aInvariant, ValueStringType aValueType, int aDecimals) {
            fInvariant = aInvariant;
            fValueType = aValueType;
            fDecimals = aDecimals;
        }

        /// <summary>
        /// Decimals of memberships in distributions and of QQ offsets.
        /// </summary>
        public int MemDecimals { get; set; } = 2;

        private static int Tag(double aFlt, DexiScale aScale) =>
            aScale is null ? DexiScale.NeutralCategory : aScale.Category(aFlt);

        private string FltStr(double aFlt, int aDecimals) =>
            aDecimals < 0 ? Utils.FltToStr(aFlt, fInvariant) : Utils.FltToStr(aFlt, aDecimals, fInvariant);

        private void AddFlt(CompositeString aStr, double aFlt, DexiScale aScale) =>
            aStr.Add(FltStr(aFlt, fDecimals >= 0 ? fDecimals : aScale?.FltDecimals ?? -1), Tag(aFlt, aScale));

        /// <summary>
        /// Value aIdx as text: its name on a discrete scale that has it, otherwise its index
        /// (counted from 1 with ValueStringType.One).
        /// </summary>
        private void AddInt(CompositeString aStr, int aIdx, DexiScale aScale) {
            var lStr = fValueType == ValueStringType.Text && aScale is DexiDiscreteScale lScale && lScale.InBounds(aIdx) ? lScale[aIdx]
              : Utils.IntToStr(fValueType == ValueStringType.One ? aIdx + 1 : aIdx);
            aStr.Add(lStr, Tag(aIdx, aScale));
        }

        private static void AddSep(CompositeString aStr, string aSep) {
            if (aStr.Count > 0) {
                aStr.Add(aSep);
            }
        }

        /// <summary>
        /// Discrete: the value names separated by "; ". Continuous: "&lt;bad:good&gt;" as in
        /// ScaleText. Unless aCompact, the scale unit follows. A null scale gives an empty string.
        /// </summary>
        public CompositeString ScaleComposite(DexiScale aScale, bool aCompact) {
            var result = new CompositeString();
            if (aScale is DexiDiscreteScale lScale) {
                for (var i = 0; i < lScale.Count; i++) {
                    AddSep(result, "; ");
                    result.Add(lScale[i], Tag(i, lScale));
                }
            }
            else if (aScale is not null) {
                var lDec = fDecimals >= 0 ? fDecimals : aScale.FltDecimals;
                result.Add("<");
                result.Add(double.IsInfinity(aScale.Bad) ? "" : FltStr(aScale.Bad, lDec), DexiScale.BadCategory);
                result.Add(":");
                result.Add(double.IsInfinity(aScale.Good) ? "" : FltStr(aScale.Good, lDec), DexiScale.GoodCategory);
                result.Add(">");
            }
            if (!aCompact && !string.IsNullOrEmpty(aScale?.ScaleUnit)) {
                result.Add(" " + aScale.ScaleUnit);
            }
            return result;
        }

        /// <summary>
        /// A value as in DexiValue's text form, with values written by AddInt: "" for null, "*"
        /// undefined, "a" single, "a:b" interval (also a set of consecutive values), "a; c" set,
        /// "a/0.30; b/0.70" distribution; floats "2.5" and "1.5:3".
        /// </summary>
        public CompositeString ValueOnScaleComposite(DexiValue aValue, DexiScale aScale) {
            var result = new CompositeString();
            if (aValue is null) {
                return result;
            }
            if (DexiValue.ValueIsUndefined(aValue)) {
                result.Add("*");
            }
            else if (aValue.IsFloat) {
                AddFlt(result, aValue.LowFloat, aScale);
                if (!aValue.IsSingle) {
                    result.Add(":");
                    AddFlt(result, aValue.HighFloat, aScale);
                }
            }
            else if (!aValue.IsSet) {
                var lDistr = aValue.AsDistribution;
                for (var i = Values.DistrLowIndex(lDistr); i <= Values.DistrHighIndex(lDistr); i++) {
                    var lMem = Values.GetDistribution(lDistr, i);
                    if (lMem > 0) {
                        AddSep(result, "; ");
                        AddInt(result, i, aScale);
                        result.Add("/" + FltStr(lMem, MemDecimals), Tag(i, aScale));
                    }
                }
            }
            else {
                var lSet = aValue.AsIntSet;
                if (lSet.Length > 1 && Values.IsIntInt(lSet)) {
                    AddInt(result, lSet[0], aScale);
                    result.Add(":");
                    AddInt(result, lSet[lSet.Length - 1], aScale);
                }
                else {
                    foreach (var lIdx in lSet) {
                        AddSep(result, "; ");
                        AddInt(result, lIdx, aScale);
                    }
                }
            }
            return result;
        }

        public CompositeString ValueOnScaleComposite(int aValue, DexiScale aScale) {
            var result = new CompositeString();
            AddInt(result, aValue, aScale);
            return result;
        }

        public CompositeString ValueOnScaleComposite(double aValue, DexiScale aScale) {
            var result = new CompositeString();
            AddFlt(result, aValue, aScale);
            return result;
        }

        /// <summary>
        /// QQ values: each value with its signed offset, e.g. "medium+0.25; high-0.10".
        /// </summary>
        public CompositeString ValueOnScaleComposite(IntOffset[] aValue, DexiScale aScale) {
            var result = new CompositeString();
            foreach (var lOff in aValue ?? new IntOffset[0]) {
                AddSep(result, "; ");
                AddInt(result, lOff.Int, aScale);
                result.Add((lOff.Off < 0 ? "" : "+") + FltStr(lOff.Off, MemDecimals), Tag(lOff.Int, aScale));
            }
            return result;
        }
    }
}
