using System.Collections.Generic;

namespace DexiLibrary {
    /// <summary>
    /// Evaluates alternatives bottom-up over the attribute tree: a linked attribute takes a copy of
    /// its link's value (the link is evaluated first, also when it lies outside the evaluated
    /// subtree), an aggregate attribute applies its function to its inputs' values, and basic
    /// attributes keep their values. Arguments are expanded to the full set of their attribute as
    /// the model's settings say: ExpandEmpty for no value (null) and empty sets, ExpandUndef for
    /// undefined values ("*"). With CheckBounds, results are forced into their scale's bounds.
    /// Values are written into the alternative as they are computed.
    /// </summary>
    public class DexiEvaluator {
        private DexiModel fModel;
        /// <summary>Attributes done in the current alternative, so shared links are evaluated once.</summary>
        private HashSet<DexiAttribute> fEvaluated;

        public DexiEvaluator(DexiModel aModel) {
            fModel = aModel;
            EvalType = aModel.Settings.EvalType;
        }

        public DexiModel Model => fModel;

        /// <summary>Passed to the functions; starts as the model's Settings.EvalType.</summary>
        public EvaluationType EvalType { get; set; }

        /// <summary>Union of the memberships reaching one output value; null: the evaluation type's own.</summary>
        public EvalCoNormMethod CoNorm { get; set; }

        /// <summary>Normalization of function results; null: the evaluation type's own.</summary>
        public EvalNormalizeMethod Normalize { get; set; }

        /// <summary>Attributes whose values are taken as given, not computed; none here.</summary>
        protected virtual bool IsInput(DexiAttribute aAtt) => false;

        /// <summary>The value as the functions get it: expanded to the full set when the settings say so.</summary>
        protected DexiValue ExpandValue(DexiAttribute aAtt, DexiValue aValue) {
            var lSettings = Model.Settings;
            var lExpand = aValue == null || aValue.IsEmpty ? lSettings.ExpandEmpty : aValue is DexiUndefinedValue && lSettings.ExpandUndef;
            return lExpand ? aAtt.FullValue() ?? aValue : aValue;
        }

        /// <summary>Evaluates aAtt (after whatever it depends on) in aAlt and gives its new value.</summary>
        protected virtual DexiValue EvaluateAttribute(IDexiAlternative aAlt, DexiAttribute aAtt) {
            if (IsInput(aAtt) || (aAtt.IsBasic && !aAtt.IsLinked) || !fEvaluated.Add(aAtt))
                return aAlt[aAtt];
            DexiValue lResult;
            if (aAtt.IsLinked)
                lResult = DexiValue.MetaClass.Instance.CopyValue(EvaluateAttribute(aAlt, aAtt.Link));
            else {
                var lArgs = new DexiValue[aAtt.InpCount];
                for (var i = 0; i < lArgs.Length; i++)
                    lArgs[i] = ExpandValue(aAtt[i], EvaluateAttribute(aAlt, aAtt[i]));
                lResult = aAtt.Funct?.Evaluate(lArgs, EvalType, CoNorm, Normalize);
                if (Model.Settings.CheckBounds)
                    lResult = DexiScale.ValueIntoScaleBounds(lResult, aAtt.Scale);
            }
            aAlt[aAtt] = lResult;
            return lResult;
        }

        /// <summary>
        /// Evaluates the subtree of aRoot (the whole model when null); the model's invisible root
        /// itself gets no value.
        /// </summary>
        public virtual void Evaluate(IDexiAlternative aAlt, DexiAttribute aRoot = null) {
            var lRoot = aRoot ?? Model.Root;
            fEvaluated = new HashSet<DexiAttribute>();
            if (lRoot != Model.Root)
                EvaluateAttribute(aAlt, lRoot);
            else
                for (var i = 0; i < lRoot.InpCount; i++)
                    EvaluateAttribute(aAlt, lRoot[i]);
        }

        public virtual void Evaluate(IDexiAlternatives aAlts, DexiAttribute aRoot = null) {
            for (var i = 0; i < aAlts.AltCount; i++)
                Evaluate(aAlts.get_Alternative(i), aRoot);
        }
    }
}
