using System;
using System.Linq;

namespace DexiLibrary {

    /// <summary>
    /// The part of a PathGraph over some of its rules (those of one class), between two extra
    /// end nodes: node 0 below every rule and node Count-1 above every rule, rule aRules[i] being
    /// node i+1. An end node stands one step beyond the rules on every ordered input, at distance
    /// aOrderedCount, or farther when an edge of the reduced graph between the rules is longer,
    /// so that no rule lands on the edge of its class.
    /// </summary>
    public class ExtendedPathGraph : PathGraph {
        public ExtendedPathGraph(PathGraph aGraph, int aOrderedCount, int[] aRules) {
            fDist = aRules.Select(i => aRules.Select(j => aGraph.Distance(i, j)).ToArray()).ToArray();
            var lEnd = Math.Max(Math.Max(1, aOrderedCount), TransitiveReduction(true).SelectMany(d => d).DefaultIfEmpty(0).Max());
            var n = aRules.Length + 2;
            var lInner = fDist;
            fDist = Enumerable.Range(0, n).Select(i => new int[n]).ToArray();
            for (var i = 1; i < n - 1; i++) {
                fDist[0][i] = lEnd;
                fDist[i][n - 1] = lEnd;
                for (var j = 1; j < n - 1; j++)
                    fDist[i][j] = lInner[i - 1][j - 1];
            }
        }
    }
}
