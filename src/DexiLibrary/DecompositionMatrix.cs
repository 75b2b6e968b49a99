/*
 * Builds a three-level table of a tabular function's rule values, indexed by the value of one
 * chosen argument, the value of a second chosen argument, and the position of the combination of
 * all remaining arguments. The constructor sizes the jagged array, and Decompose then fills it by
 * walking every rule. ReduceVector strips the two chosen arguments from an argument vector, and
 * that stripped vector picks the innermost slot. CompareValues tests whether two cells hold equal
 * value arrays; DexMatrixDecomposer uses it to group cells.
 */
using System;
using System.Runtime.CompilerServices;
using DexiUtils;

namespace DexiLibrary
{
    public class DecompositionMatrix
    {
        private DexiTabularFunction fFunct;
        private int fArg1;
        private int fArg2;
        private int fLen1;
        private int fLen2;
        private int fLenVal;
        /// <summary>
        /// Jagged array sized [fLen1][fLen2][fLenVal]; a slot with no rule written to it stays
        /// null.
        /// </summary>
        private DexiValue[][][] fMatrix;

        public const DexiValueMethod CompareMethod = DexiValueMethod.Set;

        protected DexiValue[] GetValues(int aArgIdx1, int aArgIdx2)
        {
            return fMatrix[aArgIdx1][aArgIdx2];
        }

        protected DexiValue[] GetValues(int[] aArgs)
        {
            return GetValues(aArgs[0], aArgs[1]);
        }

        protected DexiValue GetValue(int aArgIdx1, int aArgIdx2, int aValIdx)
        {
            return this[aArgIdx1, aArgIdx2][aValIdx];
        }

        protected void SetValue(int aArgIdx1, int aArgIdx2, int aValIdx, DexiValue aValue)
        {
            fMatrix[aArgIdx1][aArgIdx2][aValIdx] = aValue;
        }

        /// <summary>
        /// Called once from the constructor, after fMatrix has been allocated, so every SetValue
        /// target exists.
        /// </summary>
        protected void Decompose()
        {
            var resIdxLen = fFunct.ArgCount - 2;
            var resIdx = Utils.NewIntArray(resIdxLen, 0);
            var lHighIdx = Utils.NewIntArray(fFunct.ArgCount, 0);
            // Each argument's highest value index is its value count minus one; for counts 3, 2
            // and 4 this gives {2,1,3}.
            var lHighLen = lHighIdx != null ? lHighIdx.Length : 0;
            for (int i = 0; i < lHighLen; i++)
                lHighIdx[i] = fFunct.get_ArgValCount(i) - 1;
            // With Arg1=0 and Arg2=2, the example {2,1,3} reduces to {1}, and the Vectors object
            // spans from the all-zero resIdx {0} to {1}.
            var resVec = ReduceVector(lHighIdx);
            var resVecObj = new Vectors(resIdx, resVec);
            for (int j = 0; j < fFunct.Count; j++)
            {
                var vec = fFunct.get_ArgValues(j);
                var redVec = ReduceVector(vec);
                // The reduced vector's position in resVecObj becomes the innermost index, so rules
                // that share the remaining arguments' values share a column.
                var resVecIdx = resVecObj.IndexOf(redVec);
                var val1 = vec[fArg1];
                var val2 = vec[fArg2];
                SetValue(val1, val2, resVecIdx, fFunct.get_RuleValue(j));
            }
        }

        /// <summary>
        /// Null arrays count as length 0, so null and empty arrays are equal. Elements that are
        /// both null match, a single null fails, and otherwise the values must compare Equal under
        /// Set comparison.
        /// </summary>
        public static bool CompareValues(DexiValue[] aValues1, DexiValue[] aValues2)
        {
            var len1 = aValues1 != null ? aValues1.Length : 0;
            var len2 = aValues2 != null ? aValues2.Length : 0;
            if (len1 != len2)
                return false;
            for (int i = 0; i < len2; i++)
            {
                var val1 = aValues1[i];
                var val2 = aValues2[i];
                if (Utils.BothNil(val1, val2))
                    continue;
                if (!Utils.BothNonNil(val1, val2))
                    return false;
                if (val1.CompareWith(val2, CompareMethod) != PrefCompare.Equal)
                    return false;
            }
            return true;
        }

        public DecompositionMatrix(DexiTabularFunction aFunct, int aArg1, int aArg2)
        {
            fFunct = aFunct;
            fArg1 = aArg1;
            fArg2 = aArg2;
            fLen1 = fFunct.get_ArgValCount(fArg1);
            fLen2 = fFunct.get_ArgValCount(fArg2);
            // Integer division of the rule count by both value counts. For a full table with value
            // counts 3, 2 and 4 and chosen arguments 0 and 2: 24 / 3 / 4 = 2 columns, one per
            // value of the remaining argument.
            fLenVal = fFunct.Count / fLen1 / fLen2;
            fMatrix = new DexiValue[fLen1][][];
            for (int i = 0; i < fMatrix.Length; i++)
            {
                fMatrix[i] = new DexiValue[fLen2][];
                for (int j = 0; j < fMatrix[i].Length; j++)
                    fMatrix[i][j] = new DexiValue[fLenVal];
            }
            Decompose();
        }

        /// <summary>
        /// Copies, in order, the entries not at fArg1 or fArg2 into an array of length ArgCount-2.
        /// If aVec is shorter, the trailing entries stay 0; a null aVec gives all zeros.
        /// </summary>
        public int[] ReduceVector(int[] aVec)
        {
            var resCnt = 0;
            var resVec = Utils.NewIntArray(fFunct.ArgCount - 2, 0);
            var aVecLen = aVec != null ? aVec.Length : 0;
            for (int i = 0; i < aVecLen; i++)
            {
                if ((i != fArg1) && (i != fArg2))
                {
                    resVec[resCnt] = aVec[i];
                    resCnt++;
                }
            }
            return resVec;
        }

        public DexiAttribute Attribute { get { return fFunct.Attribute; } }
        public DexiTabularFunction Funct { get { return fFunct; } }
        public int Arg1 { get { return fArg1; } }
        public int Arg2 { get { return fArg2; } }
        public int Len1 { get { return fLen1; } }
        public int Len2 { get { return fLen2; } }
        public int LenVal { get { return fLenVal; } }

        /// <summary>
        /// Returns the matrix's own inner array, so writing to its elements changes the matrix.
        /// </summary>
        [IndexerName("Values")]
        public DexiValue[] this[int aArgIdx1, int aArgIdx2]
        {
            get { return GetValues(aArgIdx1, aArgIdx2); }
        }

        [IndexerName("Values")]
        public DexiValue[] this[int[] aArgs]
        {
            get { return GetValues(aArgs); }
        }

        public DexiValue get_Value(int aArgIdx1, int aArgIdx2, int aValIdx)
        {
            return GetValue(aArgIdx1, aArgIdx2, aValIdx);
        }
    }
}
