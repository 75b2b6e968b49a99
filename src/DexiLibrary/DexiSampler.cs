/*
 * Produces input vectors over the space of all combinations of the input attributes' scale values,
 * one value index per attribute. The base sampler steps through every combination in order with a
 * DexiUtils.Vectors enumerator. The random sampler draws positions of that same enumerator,
 * possibly repeating them. The distinct sampler picks a fixed set of non-repeating positions once,
 * in its constructor. In both random samplers, Sample moves the counter that Next tests.
 */
using DexiUtils;
using RemObjects.Elements.RTL;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DexiLibrary
{
    public class DexiSampler
    {
        protected DexiList<DexiAttribute> fInputs;
        protected int[] fScaleSizes;
        protected DexiUtils.Vectors fVectors;
        /// <summary>
        /// Largest accepted space size, so that every position can be reached through the int Index
        /// of the enumerator.
        /// </summary>
        public const int MaxSpaceSize = 2147483646;

        protected virtual int GetSampleSize()
        {
            int result;
            result = fVectors.Count;
            return result;
        }

        public DexiSampler(DexiList<DexiAttribute> aInputs)
        {
            fInputs = aInputs;
            var space = DexiAttribute.MetaClass.Instance.SpaceSizeOf(fInputs);
            // A non-positive space size is rejected here, before any scale is examined.
            if (space <= 0) throw new EDexiSamplerError("Input attributes\' scales are inappropriate for sampling");
            else if (space > MaxSpaceSize) throw new EDexiSamplerError(string.Format("Too large space size {0}; exceeds the maximum of 2147483646", space));
            var Start = DexiUtils.Utils.NewIntArray(fInputs.Count, 0);
            var Finish = DexiUtils.Utils.NewIntArray(fInputs.Count, 0);
            fScaleSizes = DexiUtils.Utils.NewIntArray(fInputs.Count, -1);
            for (int i = 0; i < fInputs.Count; i++)
            {
                var scale = fInputs[i]?.Scale;
                if (DexiScale.MetaClass.Instance.ScaleIsDistributable(scale))
                {
                    fScaleSizes[i] = scale.Count;
                    // Each input ranges over value indices 0..Count-1; for example, scales of 3
                    // and 2 values give the bounds 0..2 and 0..1.
                    Finish[i] = scale.Count - 1;
                }
                else throw new EDexiSamplerError(string.Format("Scale of input {0} is not distributable", i));
            }
            fVectors = new DexiUtils.Vectors(Start, Finish);
            // Positions the enumerator on the first vector, so Sample returns a valid vector
            // before any Next call.
            fVectors.First();
        }

        public virtual void Restart()
        {
            fVectors.First();
        }

        public virtual int[] Sample()
        {
            int[] result;
            result = fVectors.Vector;
            return result;
        }

        public virtual bool Next()
        {
            bool result;
            result = fVectors.Next();
            return result;
        }

        public int SampleSize { get { return GetSampleSize(); } }

        public int SpaceSize { get { return fVectors.Count; } }

    }

    public class DexiRandomSampler : DexiSampler
    {
        protected int fSampleSize;
        protected int fSampleIndex;

        protected override int GetSampleSize()
        {
            int result;
            result = fSampleSize;
            return result;
        }

        public DexiRandomSampler(DexiList<DexiAttribute> aInputs, int aSampleSize)
            : base(aInputs)
        {
            fSampleSize = aSampleSize;
            fSampleIndex = 0;
        }

        public override void Restart()
        {
            fSampleIndex = 0;
        }

        public override int[] Sample()
        {
            // Draws with replacement, so the same vector can be returned more than once in a run.
            var index = DexiUtils.Utils.NextIntRandom(0, fVectors.Count - 1);
            fVectors.Index = index;
            var vector = fVectors.Vector;
            // Counts draws; Next only compares this count with fSampleSize and changes nothing
            // itself.
            fSampleIndex = (fSampleIndex + 1);
            return vector;
        }

        public override bool Next()
        {
            bool result;
            result = (fSampleIndex < fSampleSize);
            return result;
        }

    }
    public class DexiRandomDistinctSampler : DexiRandomSampler
    {
        protected int[] fSampledIndices;

        /// <summary>
        /// Partial Fisher–Yates shuffle of 0..aSpace-1 that uses the dictionary as a sparse array,
        /// so only swapped positions take memory; the first aSample slots hold distinct indices.
        /// Example with aSpace=5 and aSample=2: i=0, j=3 gives map {0:3, 3:0}; then i=1, j=3 swaps
        /// 1 with map[3]=0, giving {0:3, 3:1, 1:0}; the result is [3,0].
        /// </summary>
        public static int[] SampleIndices(int aSpace, int aSample)
        {
            Dictionary<int, int> map;
            int[] result;
            int i1;
            int i2;
            result = DexiUtils.Utils.NewIntArray(aSample, -1);
            map = new Dictionary<int, int>();
            for (int i = 0; i < aSample; i++)
            {
                // j comes only from the not-yet-fixed tail, which keeps earlier picks unchanged
                // and distinct.
                var j = DexiUtils.Utils.NextIntRandom(i, aSpace - 1);
                i1 = map.ContainsKey(i) ? map[i] : i;
                i2 = map.ContainsKey(j) ? map[j] : j;
                map[i] = i2;
                map[j] = i1;
            }
            for (int i = 0; i < aSample; i++)
                result[i] = map.ContainsKey(i) ? map[i] : i;
            return result;
        }

        public DexiRandomDistinctSampler(DexiList<DexiAttribute> aInputs, int aSampleSize)
            : base(aInputs, aSampleSize)
        {
            var that = this;
            // Distinct draws cannot exceed the space; a sample equal to the space size passes this
            // check and yields a permutation of all positions.
            if (fSampleSize > fVectors.Count)
                throw new EDexiSamplerError(string.Format("Sample size {0} must be smaller than space size {1}", fSampleSize, fVectors.Count));
            // Indices are chosen once, so Restart replays the same sequence rather than drawing a
            // new one.
            fSampledIndices = SampleIndices(that.SpaceSize, that.SampleSize);
            fSampleIndex = 0;
        }

        public override void Restart()
        {
            fSampleIndex = 0;
        }

        public override int[] Sample()
        {
            int[] result;
            // Reads the next precomputed index; callers stop once the inherited Next reports that
            // fSampleSize samples have been taken.
            fVectors.Index = fSampledIndices[fSampleIndex];
            result = fVectors.Vector;
            fSampleIndex = (fSampleIndex + 1);
            return result;
        }

    }
    public class DexiScaleList : DexiList<DexiScale>
    {
        public DexiScaleList() : base() { }

        public DexiScaleList(IEnumerable<DexiScale> aList)
            : base(aList) { }
    }

}
