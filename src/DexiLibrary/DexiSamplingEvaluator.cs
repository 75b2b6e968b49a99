using System.Collections.Generic;

namespace DexiLibrary {
    /// <summary>
    /// Evaluates the subtree of Root for the input combinations a sampler gives, as the export of
    /// expanded decision tables needs them. The inputs are Root's attributes for expansion
    /// (DexiAttribute.CollectBasicForExpansion), the list the sampler must be made on: the k-th
    /// number of a sample is the scale index of the k-th input. Inputs are taken as given and
    /// not computed, even when they are aggregate.
    /// </summary>
    public class DexiSamplingEvaluator : DexiEvaluator {
        private DexiSampler fSampler;
        private DexiAttribute fRoot;
        private DexiList<DexiAttribute> fInputs;

        public DexiSamplingEvaluator(DexiModel aModel, DexiSampler aSampler, DexiAttribute aRoot) : base(aModel) {
            fSampler = aSampler;
            fRoot = aRoot;
            fInputs = aRoot.CollectBasicForExpansion();
        }

        protected override bool IsInput(DexiAttribute aAtt) => fInputs.Contains(aAtt);

        public DexiSampler Sampler => fSampler;
        public DexiAttribute Root => fRoot;
        public DexiList<DexiAttribute> Inputs => fInputs;
        public int SampleSize => fSampler.SampleSize;

        /// <summary>A new alternative holding aSample's input values and the evaluation of Root's subtree.</summary>
        public DexiAlternative EvaluateSample(int[] aSample) {
            var lAlt = new DexiAlternative();
            for (var k = 0; k < fInputs.Count; k++)
                lAlt[fInputs[k]] = new DexiIntSingle(aSample[k]);
            Evaluate(lAlt, fRoot);
            return lAlt;
        }

        /// <summary>
        /// The evaluated records, SampleSize of them, from the sampler's start; the caller may stop
        /// early.
        /// </summary>
        public IEnumerable<DexiAlternative> Records() {
            fSampler.Restart();
            for (var i = 0; i < SampleSize; i++) {
                yield return EvaluateSample(fSampler.Sample());
                fSampler.Next();
            }
        }
    }
}
