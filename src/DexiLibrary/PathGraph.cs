using System;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {

    /// <summary>
    /// The dominance graph of a tabular function's rules, for placing rules along their class:
    /// an edge runs from rule i to rule j (j "above" i) when j's inputs are at least i's on every
    /// input in the direction in which it raises the output's value index, and equal on the
    /// unordered inputs. The matrix holds the edge distances, &gt;0 for an edge. The graph is
    /// transitively closed, as dominance is.
    /// </summary>
    public class PathGraph {
        protected int[][] fDist;

        protected PathGraph() { }

        /// <summary>
        /// aOrder: per input 1 when a higher value index raises the output's value index, -1 when
        /// it lowers it and 0 when unordered; by default from the scales (an unordered output
        /// counts as ascending). aDist: the distance of an edge, by default the number of value
        /// steps between the two rules (sum over inputs).
        /// </summary>
        public PathGraph(DexiTabularFunction aFunct, int[] aOrder = null, IntDistance aDist = null) {
            int Dir(DexiScale aScale) => aScale == null || !aScale.IsOrdered ? 0 : aScale.IsDescending ? -1 : 1;
            var lOut = Dir(aFunct.Attribute.Scale) == 0 ? 1 : Dir(aFunct.Attribute.Scale);
            aOrder = aOrder ?? Enumerable.Range(0, aFunct.ArgCount).Select(k => lOut * Dir(aFunct.Attribute[k].Scale)).ToArray();
            aDist = aDist ?? ((a1, a2) => a1.Select((v, k) => Math.Abs(v - a2[k])).Sum());
            var lArgs = aFunct.ArgValues;
            bool Dominates(int[] aArgs1, int[] aArgs2) {
                for (var k = 0; k < aOrder.Length; k++)
                    if (aOrder[k] == 0 ? aArgs1[k] != aArgs2[k] : aOrder[k] * (aArgs1[k] - aArgs2[k]) < 0)
                        return false;
                return true;
            }
            fDist = Enumerable.Range(0, aFunct.Count).Select(i => new int[aFunct.Count]).ToArray();
            for (var i = 0; i < Count; i++)
                for (var j = 0; j < Count; j++)
                    if (i != j && Dominates(lArgs[j], lArgs[i]))
                        fDist[i][j] = aDist(lArgs[i], lArgs[j]);
        }

        public int Count => fDist.Length;

        /// <summary>Distance of the edge from node i to node j, 0 when there is none.</summary>
        public int Distance(int i, int j) => fDist[i][j];

        /// <summary>
        /// The graph without the edges that a path through another node implies. With aDistances
        /// the remaining edges keep their distances, otherwise each is 1.
        /// </summary>
        public int[][] TransitiveReduction(bool aDistances) {
            var n = Count;
            var lWords = (n + 63) / 64;
            var lSucc = Enumerable.Range(0, n).Select(i => new ulong[lWords]).ToArray();
            var lPred = Enumerable.Range(0, n).Select(i => new ulong[lWords]).ToArray();
            for (var i = 0; i < n; i++)
                for (var j = 0; j < n; j++)
                    if (fDist[i][j] > 0) {
                        lSucc[i][j >> 6] |= 1UL << (j & 63);
                        lPred[j][i >> 6] |= 1UL << (i & 63);
                    }
            var lResult = Enumerable.Range(0, n).Select(i => new int[n]).ToArray();
            for (var i = 0; i < n; i++)
                for (var j = 0; j < n; j++)
                    if (fDist[i][j] > 0 && !Enumerable.Range(0, lWords).Any(w => (lSucc[i][w] & lPred[j][w]) != 0))
                        lResult[i][j] = aDistances ? fDist[i][j] : 1;
            return lResult;
        }

        /// <summary>True when an edge joins nodes i and j in either direction.</summary>
        public static bool Neighbor(int[][] aGraph, int i, int j) => aGraph[i][j] > 0 || aGraph[j][i] > 0;
    }
}
