using System.Collections.Generic;
using System.Linq;

namespace DexiLibrary {

    public partial class DexiModel {

        /// <summary>
        /// QQ evaluation (DexiQQ2Evaluator) of copies of the alternatives aAlts, one result per
        /// entry (an empty alternative for an entry that is no alternative). aEvaluate: the
        /// qualitative values are evaluated anew, too; otherwise the alternatives' values are
        /// kept and only the QQ values computed.
        /// </summary>
        public List<DexiOffAlternative> EvaluateWithOffsets(int[] aAlts, bool aEvaluate) {
            var lEvaluator = new DexiQQ2Evaluator(this) { KeepValues = !aEvaluate };
            return aAlts.Select(i => {
                if (i < 0 || i >= AltCount)
                    return new DexiOffAlternative();
                var lCopy = get_Alternative(i).Copy();
                var lAlt = new DexiOffAlternative(lCopy.Name, lCopy.Description);
                lAlt.ModifyFrom(lCopy);
                lEvaluator.Evaluate(lAlt);
                return lAlt;
            }).ToList();
        }
    }
}
