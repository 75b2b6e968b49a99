/*
 * Holds the ordered states produced by dynamic evaluation; state 0 is the initial alternative.
 * TraceEntry is the index of the earliest state in the detected cycle, or -1 if there is none, and
 * TraceCount is the cycle length. ProbEvaluate builds an alternative whose value for each usable
 * attribute is the average distribution over the cycle's states.
 */
using DexiUtils;

namespace DexiLibrary
{
    public class DexiDynaTrace : DexiAlternatives
    {
        private int fTraceEntry;
        private IDexiAlternative fProbEvaluation;

        public DexiDynaTrace(IDexiAlternative aAlt)
        {
            fTraceEntry = -1;
            AddAlternative(aAlt);
        }

        private int GetTraceCount()
        {
            // For example, with 7 states and TraceEntry 4 the cycle has 3 states.
            return TraceEntry < 0 ? -1 : AltCount - TraceEntry;
        }

        public void ProbEvaluate(DexiList<DexiAttribute> aAtts)
        {
            fProbEvaluation = null;
            // With no cycle detected, ProbEvaluation remains null.
            if (fTraceEntry < 0)
                return;
            var prbEvaluation = new DexiAlternative(InitialAlternative.Name, InitialAlternative.Description);
            fProbEvaluation = prbEvaluation as IDexiAlternative;
            if (aAtts != null)
            {
                foreach (var att in aAtts)
                {
                    if (!DexiDynaEvaluator.CanUseAttribute(att))
                        continue;
                    int cnt = 0;
                    var distr = new double[att.Scale.Count];
                    for (int idx = TraceEntry; idx < AltCount; idx++)
                    {
                        var dxVal = get_Alternative(idx)[att];
                        if (!DexiValue.MetaClass.Instance.ValueIsDefined(dxVal))
                            continue;
                        var distr2 = dxVal.AsDistribution;
                        // Each state's distribution is normalized as a probability before it is
                        // added, so every state in the cycle carries the same weight; undefined
                        // values are skipped.
                        DexiUtils.Values.NormDistr(ref distr2, Normalization.normProb);
                        for (int i = 0; i < att.Scale.Count; i++)
                            distr[i] = distr[i] + DexiUtils.Values.GetDistribution(distr2, i);
                        cnt++;
                    }
                    // For two states [1,0] and [0,1], the sums [1,1] are normalized to total 1.0,
                    // giving [0.5,0.5].
                    DexiUtils.Values.NormSum(ref distr, 1.0);
                    fProbEvaluation[att] = new DexiDistribution(0, distr);
                }
            }
        }

        public IDexiAlternative InitialAlternative { get { return get_Alternative(0); } }
        public int TraceEntry { get { return fTraceEntry; } set { fTraceEntry = value; } }
        public int TraceCount { get { return GetTraceCount(); } }
        public IDexiAlternative ProbEvaluation { get { return fProbEvaluation; } }
    }
}
