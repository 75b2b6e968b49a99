/*
 * Splits all (Arg1 value, Arg2 value) cells of a DecompositionMatrix into classes of cells whose
 * value arrays are equal according to DecompositionMatrix.CompareValues. The constructor builds
 * the matrix and partitions it at once. Decompose repeatedly takes the first unassigned pair,
 * gathers every remaining pair equal to it, and stores them as one class. ClassOf then looks a
 * pair up by a linear search through the classes.
 */
using System;
using System.Collections.Generic;
using DexiUtils;

namespace DexiLibrary
{
    public class DexMatrixDecomposer
    {
        private DecompositionMatrix fMatrix;
        private List<List<int[]>> fDecomposition;

        public DexMatrixDecomposer(DexiTabularFunction aFunct, int aArg1, int aArg2)
        {
            fMatrix = new DecompositionMatrix(aFunct, aArg1, aArg2);
            Decompose();
        }

        public void Decompose()
        {
            fDecomposition = new List<List<int[]>>();
            // Pairs are listed row by row; for Len1=2 and Len2=2 the order is
            // {0,0},{0,1},{1,0},{1,1}. Because class order follows the first remaining pair, class
            // 0 always contains {0,0} when the matrix is non-empty.
            var restPairs = new List<int[]>(fMatrix.Len1 * fMatrix.Len2);
            for (int i = 0; i < fMatrix.Len1; i++)
            {
                for (int j = 0; j < fMatrix.Len2; j++)
                {
                    int[] pair = new int[] { i, j };
                    restPairs.Add(pair);
                }
            }
            while (restPairs.Count > 0)
            {
                var iSameIdx = new List<int>(restPairs.Count);
                var sameClass = new List<int[]>();
                var pair = restPairs[0];
                sameClass.Add(pair);
                iSameIdx.Add(0);
                for (int i = 1; i < restPairs.Count; i++)
                {
                    // Every candidate is compared with the class's first pair, restPairs[0], not
                    // with the pair added most recently.
                    if (DecompositionMatrix.CompareValues(fMatrix[restPairs[0]], fMatrix[restPairs[i]]))
                    {
                        pair = restPairs[i];
                        sameClass.Add(pair);
                        iSameIdx.Add(i);
                    }
                }
                fDecomposition.Add(sameClass);
                // Indices are removed from highest to lowest so that earlier removals do not shift
                // the ones still to go. For example, indices 0, 2 and 3 are removed as 3, 2, 0.
                for (int i = iSameIdx.Count - 1; i >= 0; i--)
                {
                    var idx = iSameIdx[i];
                    restPairs.RemoveAt(idx);
                }
            }
        }

        /// <summary>
        /// Returns the index of the first class containing a pair equal to aPair according to
        /// Utils.IntArrayEq, or -1 if no class contains it.
        /// </summary>
        public int ClassOf(int[] aPair)
        {
            for (int iCls = 0; iCls < Count; iCls++)
            {
                var cls = Decomposition[iCls];
                for (int iPair = 0; iPair < cls.Count; iPair++)
                {
                    var pair = cls[iPair];
                    if (Utils.IntArrayEq(aPair, pair))
                        return iCls;
                }
            }
            return -1;
        }

        public DecompositionMatrix Matrix { get { return fMatrix; } }
        public List<List<int[]>> Decomposition { get { return fDecomposition; } }
        public int Count { get { return fDecomposition.Count; } }
    }
}
