using System.Collections.Generic;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {

    /// <summary>
    /// Qualitative-quantitative evaluation: besides the qualitative evaluation of DexiEvaluator,
    /// a DexiOffAlternative gets QQ values (see DexiOffAlternative.AsIntOffsets) bottom-up. A
    /// basic attribute's are the classes of its value at offset 0. An aggregate attribute with a
    /// tabular function sends each combination of its inputs' QQ values through the function's
    /// numeric model (NewFunctModel), for every class of the rule reached; a class reached by
    /// several combinations gets their mean. Inputs without QQ values count with their expanded
    /// value at offset 0, as do attributes of other functions and those whose function the model
    /// cannot take. A linked attribute has its link's. Each attribute is done once per alternative.
    /// </summary>
    public abstract class DexiQEvaluator : DexiEvaluator {
        private Dictionary<DexiTabularFunction, DexiQModel> fModels = new Dictionary<DexiTabularFunction, DexiQModel>();

        public DexiQEvaluator(DexiModel aModel) : base(aModel) { }

        /// <summary>The alternatives keep their qualitative values; only the QQ values are computed.</summary>
        public bool KeepValues { get; set; }

        protected abstract DexiQModel NewFunctModel(DexiTabularFunction aFunct);

        protected override bool IsInput(DexiAttribute aAtt) => KeepValues;

        /// <summary>The function's model, made once; null when the model refuses the function.</summary>
        protected DexiQModel FunctModel(DexiTabularFunction aFunct) {
            if (!fModels.TryGetValue(aFunct, out var lModel)) {
                try {
                    lModel = NewFunctModel(aFunct);
                }
                catch (EDexiEvaluationError) {
                    lModel = null;
                }
                fModels[aFunct] = lModel;
            }
            return lModel;
        }

        private static IntOffset[] Crisp(DexiValue aValue) =>
            DexiValue.ValueIsDefined(aValue) ? aValue.AsIntSet.Select(v => Values.IntOff(v)).ToArray() : new IntOffset[0];

        protected override DexiValue EvaluateAttribute(IDexiAlternative aAlt, DexiAttribute aAtt) {
            var lValue = base.EvaluateAttribute(aAlt, aAtt);
            if (aAlt is DexiOffAlternative lAlt && lAlt.AsIntOffsets(aAtt) == null)
                lAlt.SetIntOffsets(aAtt, IntOffsets(lAlt, aAtt, lValue));
            return lValue;
        }

        private IntOffset[] IntOffsets(DexiOffAlternative aAlt, DexiAttribute aAtt, DexiValue aValue) {
            if (aAtt.IsLinked) {
                EvaluateAttribute(aAlt, aAtt.Link);
                return aAlt.AsIntOffsets(aAtt.Link);
            }
            var lModel = aAtt.IsAggregate && aAtt.Funct is DexiTabularFunction lFunct ? FunctModel(lFunct) : null;
            if (lModel == null)
                return Crisp(aValue);
            var lInputs = Enumerable.Range(0, aAtt.InpCount).Select(i => {
                EvaluateAttribute(aAlt, aAtt[i]);
                var lOffs = aAlt.AsIntOffsets(aAtt[i]);
                return lOffs.Length > 0 ? lOffs : Crisp(ExpandValue(aAtt[i], aAlt[aAtt[i]]));
            }).ToArray();
            var lSum = new double[lModel.ClassCount];
            var lCount = new int[lModel.ClassCount];
            var lArgs = new double[lInputs.Length];
            var lInts = new int[lInputs.Length];
            void Combine(int k) {
                if (k < lInputs.Length) {
                    foreach (var lOff in lInputs[k]) {
                        lInts[k] = lOff.Int;
                        lArgs[k] = Values.FltSingle(lOff);
                        Combine(k + 1);
                    }
                    return;
                }
                var lRule = lModel.Funct.IndexOfRule(lInts);
                if (lRule < 0 || !lModel.Funct.get_RuleDefined(lRule))
                    return;
                for (var c = lModel.Funct.GetRuleValLow(lRule); c <= lModel.Funct.GetRuleValHigh(lRule); c++) {
                    var lQ = lModel.Evaluate(lArgs, c);
                    if (!double.IsNaN(lQ)) {
                        lSum[c] += lQ;
                        lCount[c]++;
                    }
                }
            }
            Combine(0);
            return Enumerable.Range(0, lSum.Length).Where(c => lCount[c] > 0).Select(c => Values.IntOff(c, lSum[c] / lCount[c] - c)).ToArray();
        }
    }
}
