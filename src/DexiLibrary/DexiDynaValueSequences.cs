/*
 * Provides input sequences for dynamic evaluation. DexiValueSequence holds a list of values and a
 * Beyond rule that decides what an index outside the list returns. DexiValueSequences maps
 * attributes to sequences; assigning null removes an attribute's entry. The evaluator reads values
 * by iteration index and uses MaxLength as its default minimum iteration count.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DexiUtils;

namespace DexiLibrary
{
    public class DexiValueSequence
    {
        private List<DexiValue> fValues;
        private BeyondSequence fBeyond;

        public DexiValueSequence(IEnumerable<DexiValue> aValues, BeyondSequence aBeyond = BeyondSequence.Stay)
        {
            fValues = new List<DexiValue>(aValues);
            fBeyond = aBeyond;
        }

        /// <summary>
        /// A null array gives an empty sequence; each integer is wrapped in a DexiIntSingle.
        /// </summary>
        public DexiValueSequence(int[] aValues, BeyondSequence aBeyond = BeyondSequence.Stay)
        {
            fValues = new List<DexiValue>();
            if (aValues != null)
            {
                foreach (var v in aValues)
                {
                    DexiValue val = new DexiIntSingle(v);
                    fValues.Add(val);
                }
            }
            fBeyond = aBeyond;
        }

        /// <summary>
        /// An empty sequence returns null for every index. With values [a,b,c] and index 4: Stay
        /// gives c, Repeat gives 4%3=1, i.e. b, Nil gives null, and Undefined gives a new
        /// DexiUndefinedValue.
        /// </summary>
        protected DexiValue GetValue(int aIdx)
        {
            if (fValues.Count == 0)
                return null;
            if ((aIdx >= 0) && (aIdx < fValues.Count))
                return fValues[aIdx];
            switch (fBeyond)
            {
                case BeyondSequence.Stay:
                    return fValues[fValues.Count - 1];
                case BeyondSequence.Repeat:
                    return fValues[aIdx % fValues.Count];
                case BeyondSequence.Nil:
                    return null;
                case BeyondSequence.Undefined:
                    return new DexiUndefinedValue();
                default:
                    return null;
            }
        }

        public List<DexiValue> Values { get { return fValues; } set { fValues = value; } }
        public int Count { get { return fValues != null ? fValues.Count : 0; } }
        public BeyondSequence Beyond { get { return fBeyond; } set { fBeyond = value; } }

        [IndexerName("Value")]
        public DexiValue this[int aIdx]
        {
            get { return GetValue(aIdx); }
        }
    }

    public class DexiValueSequences
    {
        private Dictionary<DexiAttribute, DexiValueSequence> fSequences;

        protected int GetCount()
        {
            return fSequences == null ? 0 : fSequences.Count;
        }

        /// <summary>
        /// Returns the length of the longest sequence, or 0 if there are none.
        /// </summary>
        protected int GetMaxLength()
        {
            int result = 0;
            if (fSequences == null)
                return result;
            foreach (var att in fSequences.Keys.ToList())
            {
                var cnt = fSequences[att].Count;
                result = Math.Max(result, cnt);
            }
            return result;
        }

        /// <summary>
        /// Returns null for an attribute that has no sequence.
        /// </summary>
        protected DexiValueSequence GetValues(DexiAttribute aAtt)
        {
            DexiValueSequence result;
            fSequences.TryGetValue(aAtt, out result);
            return result;
        }

        /// <summary>
        /// A null sequence removes the attribute's entry; a non-null sequence adds or replaces it.
        /// </summary>
        protected void SetValues(DexiAttribute aAtt, DexiValueSequence aSeq)
        {
            if (fSequences.ContainsKey(aAtt))
            {
                if (aSeq == null)
                    fSequences.Remove(aAtt);
                else
                    fSequences[aAtt] = aSeq;
            }
            else if (aSeq != null)
                fSequences[aAtt] = aSeq;
        }

        /// <summary>
        /// Returns null if the attribute has no sequence; otherwise the sequence's Beyond rule
        /// handles out-of-range indices.
        /// </summary>
        protected DexiValue GetValue(DexiAttribute aAtt, int aIdx)
        {
            var seq = this[aAtt];
            return seq != null ? seq[aIdx] : null;
        }

        public DexiValueSequences()
        {
            fSequences = new Dictionary<DexiAttribute, DexiValueSequence>();
        }

        public void AddSequence(DexiAttribute aAtt, DexiValueSequence aSeq)
        {
            this[aAtt] = aSeq;
        }

        public void DeleteSequence(DexiAttribute aAtt)
        {
            this[aAtt] = null;
        }

        public int Count { get { return GetCount(); } }
        public int MaxLength { get { return GetMaxLength(); } }

        [IndexerName("Values")]
        public DexiValueSequence this[DexiAttribute aAtt]
        {
            get { return GetValues(aAtt); }
            set { SetValues(aAtt, value); }
        }

        public DexiValue get_Value(DexiAttribute aAtt, int aIdx)
        {
            return GetValue(aAtt, aIdx);
        }
    }
}
