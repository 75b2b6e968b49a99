/*
 * Evaluates a model over successive discrete states. The constructor links each basic input to an
 * aggregate of the same name and collects the remaining free inputs. DynaEvaluate seeds a trace
 * with the given alternative and evaluates it. DynamicEvaluation then repeats a cycle: copy the
 * latest state, feed in sequence values and lagged aggregate values, evaluate, and append. The
 * loop stops when a new state matches an earlier one, which marks a cycle, or when the iteration
 * cap is hit. Finally the trace averages the states of the cycle.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using DexiUtils;

namespace DexiLibrary
{
    public partial class DexiDynaEvaluator : DexiEvaluator
    {
        private List<DexiDynaLink> fDynaLinks;
        private int fMaxLag;

        private DexiAttribute fRoot;
        private DexiValueSequences fSequences;
        private DexiList<DexiAttribute> fAttributes;

        private DexiList<DexiAttribute> fFreeInputs;
        private DexiDynaTrace fTrace;

        private int fIteration;
        /// <summary>
        /// A value of zero or below disables the limit; DynamicEvaluation only checks these limits
        /// when they are positive.
        /// </summary>
        private int fMinIterations = -1;
        private int fMaxIterations = -1;
        private int fMinIterationsThisRun;

        /// <summary>
        /// Static, so this tolerance is shared by every evaluator instance.
        /// </summary>
        private static double fConverge = 0.0001;
        public static double Converge { get { return fConverge; } set { fConverge = value; } }

        public DexiDynaEvaluator(DexiModel aModel) : base(aModel)
        {
            // Must run before CollectFreeInputs, which reads fDynaLinks to remove both ends of
            // each link.
            MakeDynaLinks();
            CollectFreeInputs();
        }

        /// <summary>
        /// Free inputs are the basic non-linked attributes that are on neither side of a dyna link;
        /// only these take values from sequences.
        /// </summary>
        protected void CollectFreeInputs()
        {
            fFreeInputs = this.Model.Root.CollectBasicNonLinked();
            if (fDynaLinks != null)
            {
                foreach (var dynaLink in fDynaLinks)
                {
                    RemoveFreeInput(dynaLink.Attribute);
                    RemoveFreeInput(dynaLink.DynaLink);
                }
            }
        }

        private void RemoveFreeInput(DexiAttribute aAtt)
        {
            if (fFreeInputs.Contains(aAtt))
            {
                if (aAtt != null)
                    fFreeInputs.Remove(aAtt);
            }
        }

        /// <summary>
        /// If either value is undefined, the pair is treated as converged. Distributions are equal
        /// within the Converge tolerance, and all other values must be exactly equal.
        /// </summary>
        protected virtual bool Convergent(DexiValue aAltValue, DexiValue aPastValue)
        {
            bool result = true;
            if (!DexiValue.MetaClass.Instance.ValueIsDefined(aAltValue) ||
                !DexiValue.MetaClass.Instance.ValueIsDefined(aPastValue))
                return result;
            if (aAltValue.IsDistribution || aPastValue.IsDistribution)
                result = DexiUtils.Values.DistrEq(aAltValue.AsDistribution, aPastValue.AsDistribution, Converge);
            else
                result = DexiValue.MetaClass.Instance.ValuesAreEqual(aAltValue, aPastValue);
            return result;
        }

        /// <summary>
        /// Two states converge only if every usable input in fAttributes converges; a null or empty
        /// fAttributes gives true.
        /// </summary>
        protected virtual bool Convergent(IDexiAlternative aAlt, IDexiAlternative aPast)
        {
            bool result = true;
            if (fAttributes != null)
            {
                foreach (var att in fAttributes)
                {
                    if (!Convergent(aAlt[att], aPast[att]))
                    {
                        result = false;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Searches from the newest state to the oldest and returns the index of the most recent
        /// matching state, or -1 if none matches.
        /// </summary>
        protected virtual int FindTraceEntry(DexiAlternative aAlt)
        {
            for (int idx = fTrace.AltCount - 1; idx >= 0; idx--)
            {
                if (Convergent(aAlt as IDexiAlternative, fTrace.get_Alternative(idx)))
                    return idx;
            }
            return -1;
        }

        /// <summary>
        /// Matching ignores case and scans ';'-separated parts; the first "LAG=" part with a
        /// parsable integer wins. For example, "Speed; lag=2" gives 2, and with no such part the
        /// result is 0.
        /// </summary>
        public static int LagOf(string aStr)
        {
            int result = 0;
            foreach (var part in aStr.ToUpper().Split(';'))
            {
                var l = part.Trim();
                if (l.StartsWith("LAG=", StringComparison.Ordinal))
                {
                    int lag;
                    if (int.TryParse(l.Substring(4), NumberStyles.Integer, CultureInfo.InvariantCulture, out lag))
                    {
                        result = lag;
                        break;
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// Free inputs without a sequence keep their current value. Indices past a sequence's end
        /// follow that sequence's Beyond rule.
        /// </summary>
        protected void AssignSequenceData(IDexiAlternative aAlt)
        {
            if (fSequences == null)
                return;
            if (fFreeInputs != null)
            {
                foreach (var att in fFreeInputs)
                {
                    // fSequences[att] can be null
                    if (fSequences[att] != null)
                    {
                        aAlt[att] = fSequences[att][fIteration];
                    }
                }
            }
        }

        protected DexiAlternative NextIteration(IDexiAlternative aAlt)
        {
            // Incremented before the sequences are read, so the first new state uses index 1; the
            // initial state used index 0.
            fIteration++;
            DexiAlternative result = aAlt.Copy();
            AssignSequenceData(result as IDexiAlternative);
            // The bracketed number is the index the state will have if it is appended, e.g.
            // "Alt[3]" when the trace holds three states.
            result.Name = String.Format("{0}[{1}]", fTrace.InitialAlternative.Name, fTrace.AltCount);
            if (fDynaLinks != null)
            {
                foreach (var dynaLink in fDynaLinks)
                {
                    // With lag 0 the newest state's aggregate value is used, and with lag 1 the
                    // state before it. If the trace is still too short, the link keeps the value
                    // copied from the previous state.
                    var iAlt = fTrace.AltCount - 1 - dynaLink.Lag;
                    if (iAlt >= 0)
                    {
                        var alt = fTrace.get_Alternative(iAlt);
                        var val = alt[dynaLink.Attribute];
                        result[dynaLink.DynaLink] = DexiValue.MetaClass.Instance.CopyValue(val);
                    }
                }
            }
            return result;
        }

        /// <summary>
        /// A forced add always appends. Otherwise a match with an earlier state records that
        /// state's index as TraceEntry and returns false without appending.
        /// </summary>
        protected bool AddTrace(DexiAlternative aAlt, bool aForce = false)
        {
            if (aForce)
            {
                fTrace.AddAlternative(aAlt as IDexiAlternative);
                return true;
            }
            var iAlt = FindTraceEntry(aAlt);
            if (iAlt >= 0)
            {
                fTrace.TraceEntry = iAlt;
                return false;
            }
            fTrace.AddAlternative(aAlt as IDexiAlternative);
            return true;
        }

        protected void DynamicEvaluation()
        {
            bool fin;
            do
            {
                var alt = NextIteration(fTrace.get_Alternative(fTrace.AltCount - 1));
                Evaluate(alt as IDexiAlternative, fRoot);
                // With MaxIterations=10 this becomes true at iteration 10, so that state is
                // force-appended and the loop ends; TraceEntry then stays at -1 unless a cycle was
                // found earlier.
                var maxIters = (fMaxIterations > 0) && !(fIteration < fMaxIterations);
                // States up to the minimum count are appended without a cycle check, for example
                // to cover the whole length of the input sequences.
                var minIters = (fMinIterationsThisRun > 0) && !(fIteration > fMinIterationsThisRun);
                // While the trace has no more states than MaxLag, appends are forced so the lagged
                // states exist before cycle detection starts.
                var noLags = MaxLag >= fTrace.AltCount;
                var added = this.AddTrace(alt, noLags || minIters || maxIters);
                fin = !added || maxIters;
            } while (!fin);
        }

        /// <summary>
        /// Usable attributes have a scale that is discrete and has at least one value.
        /// </summary>
        public static bool CanUseAttribute(DexiAttribute aAtt)
        {
            return (aAtt?.Scale != null) && !aAtt.Scale.IsContinuous && !(aAtt.Scale.Count < 1);
        }

        public DexiDynaTrace DynaEvaluate(IDexiAlternative aAlt, DexiAttribute aRoot = null, DexiValueSequences aSeq = null)
        {
            fRoot = aRoot;
            if (fRoot == null)
                fRoot = this.Model.Root;
            fSequences = aSeq;
            fIteration = 0;
            // If fMinIterations < 0 and there are some sequences, fMinIterationsThisRun = max length of sequences
            fMinIterationsThisRun = (fMinIterations < 0) && (fSequences != null) ? fSequences.MaxLength : fMinIterations;
            fAttributes = fRoot.CollectInputs(fRoot != Model.Root, new AttributeCondition(CanUseAttribute));
            AssignSequenceData(aAlt);
            fTrace = new DexiDynaTrace(aAlt);
            // This first evaluation covers only the trace's initial alternative, to which the
            // sequence values from index 0 have already been applied.
            Evaluate(fTrace as IDexiAlternatives, aRoot);  // initial evaluation
            DynamicEvaluation();
            fTrace.ProbEvaluate(fAttributes);
            return fTrace;
        }

        /// <summary>
        /// A basic unlinked attribute named like an aggregate attribute is fed, from one state to
        /// the next, with that aggregate's value; the lag is the "LAG=n" entry of the basic
        /// attribute's description (0 without one).
        /// </summary>
        protected void MakeDynaLinks()
        {
            fDynaLinks = new List<DexiDynaLink>();
            fMaxLag = 0;
            var aggregates = Model.Root.CollectAggregate();
            foreach (var input in Model.Root.CollectBasicNonLinked())
                foreach (var att in aggregates)
                    if (att.Name == input.Name)
                    {
                        var lag = LagOf(input.Description ?? "");
                        fDynaLinks.Add(new DexiDynaLink(att, input, lag));
                        // fMaxLag is the largest lag, which DynamicEvaluation uses to force early
                        // appends.
                        fMaxLag = Math.Max(fMaxLag, lag);
                    }
        }

        public List<DexiDynaLink> DynaLinks { get { return fDynaLinks; } }
        public int DynaLinkCount { get { return fDynaLinks.Count; } }
        public int MaxLag { get { return fMaxLag; } }
        public int MinIterations { get { return fMinIterations; } set { fMinIterations = value; } }
        public int MaxIterations { get { return fMaxIterations; } set { fMaxIterations = value; } }
    }
}
