using System;
using System.Collections.Generic;
using DexiUtils;

namespace DexiLibrary {

    /// <summary>
    /// An alternative evaluated by a DexiQEvaluator: besides the qualitative values it holds,
    /// per attribute, the QQ values, one per class of the value, each as the class and an offset
    /// within -0.5..0.5.
    /// </summary>
    public class DexiOffAlternative : DexiAlternative {
        private Dictionary<DexiAttribute, IntOffset[]> fOffsets = new Dictionary<DexiAttribute, IntOffset[]>();

        public DexiOffAlternative(string aName = "", string aDescription = "") : base(aName, aDescription) { }

        /// <summary>The QQ values of aAtt; null when it has none.</summary>
        public IntOffset[] AsIntOffsets(DexiAttribute aAtt) => fOffsets.TryGetValue(aAtt, out var lOffsets) ? lOffsets : null;

        public void SetIntOffsets(DexiAttribute aAtt, IntOffset[] aOffsets) {
            fOffsets[aAtt] = aOffsets;
        }

        public override DexiObject.MetaClass GetMetaClass() => MetaClass.Instance;

        public new class MetaClass : DexiAlternative.MetaClass {
            public static new readonly MetaClass Instance = new MetaClass();

            protected MetaClass() { }

            public override Type ActualType() => typeof(DexiOffAlternative);
        }
    }
}
