using System;
using System.Collections.Generic;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {
    /// <summary>
    /// A node of DexiGenerator's search graph: an attribute together with the attributes linked to
    /// it, its input and output nodes, and its tabular function's rules grouped by output value.
    /// </summary>
    public class DexiGenNode {
        private List<DexiAttribute> fAttributes = new List<DexiAttribute>();
        private List<DexiGenNode> fInputs = new List<DexiGenNode>();
        private List<DexiGenNode> fOutputs = new List<DexiGenNode>();
        private List<int[]>[] fRules;

        /// <summary>
        /// With a tabular function, Rules[v] holds the input vectors of the rules whose value
        /// includes v, in the table's order; undefined rules are left out. Null otherwise.
        /// </summary>
        public DexiGenNode(DexiAttribute aAtt) {
            fAttributes.Add(aAtt);
            if (aAtt.Funct is DexiTabularFunction lFunct) {
                var lCount = aAtt.Scale?.Count ?? 0;
                fRules = Enumerable.Range(0, lCount).Select(v => new List<int[]>()).ToArray();
                for (var r = 0; r < lFunct.Count; r++)
                    if (DexiValue.ValueIsDefined(lFunct.get_RuleValue(r)))
                        foreach (var v in lFunct.get_RuleValue(r).AsIntSet)
                            if (v >= 0 && v < lCount)
                                fRules[v].Add(lFunct.get_ArgValues(r));
            }
        }

        public DexiAttribute Attribute => fAttributes[0];
        /// <summary>The attribute first, then the attributes linked to it.</summary>
        public List<DexiAttribute> Attributes => fAttributes;
        public int AttCount => fAttributes.Count;
        public List<DexiGenNode> Inputs => fInputs;
        public List<DexiGenNode> Outputs => fOutputs;
        public int InpCount => fInputs.Count;
        public bool IsRoot => fOutputs.Count == 0;
        public bool IsTerminal => fInputs.Count == 0;
        /// <summary>Values the node may take; null: any.</summary>
        public int[] Admissible { get; set; }
        public int[] CurrentValues { get; set; }
        public List<int[]>[] Rules => fRules;

        public bool IsAdmissible(int aVal) => Admissible == null || Values.IntSetMember(Admissible, aVal);

        /// <summary>Orders the rules of each value by their distance from aCentre, nearest first.</summary>
        public void SortRules(int[] aCentre) {
            if (fRules != null)
                for (var v = 0; v < fRules.Length; v++)
                    fRules[v] = fRules[v].OrderBy(r => r.Select((a, i) => Math.Abs(a - aCentre[i])).Sum()).ToList();
        }

        public void AddInput(DexiGenNode aNode) => fInputs.Add(aNode);

        public void AddOutput(DexiGenNode aNode) {
            if (aNode != null)
                fOutputs.Add(aNode);
        }

        public void AddLink(DexiAttribute aAtt) => fAttributes.Add(aAtt);
    }
}
