using System;
using System.Linq;

namespace DexiLibrary {

    /// <summary>
    /// Dense strictly convex quadratic programming by the dual active-set method of Goldfarb and
    /// Idnani: start from the unconstrained minimum and add violated constraints one at a time,
    /// dropping active ones whose multipliers would turn negative, keeping the factors
    /// J = L^-T Q (H = L L') and R (J'N = [R; 0] for the active normals N) up to date with
    /// Givens rotations.
    /// </summary>
    public static class DualQP {
        private const double Eps = 1e-12;

        private static double Dot(double[] a1, double[] a2) {
            double lSum = 0;
            for (var i = 0; i < a1.Length; i++)
                lSum += a1[i] * a2[i];
            return lSum;
        }

        private static double[] Column(double[][] aMatrix, int aCol, int aRows) =>
            Enumerable.Range(0, aRows).Select(i => aMatrix[i][aCol]).ToArray();

        /// <summary>Rotates columns j1 and j2 of aMatrix by (c, s): j1 gets c*j1 + s*j2, j2 gets -s*j1 + c*j2.</summary>
        private static void RotateColumns(double[][] aMatrix, int j1, int j2, double c, double s) {
            foreach (var lRow in aMatrix) {
                var a = lRow[j1];
                lRow[j1] = c * a + s * lRow[j2];
                lRow[j2] = -s * a + c * lRow[j2];
            }
        }

        /// <summary>
        /// Minimizes 1/2 x'Hx + c'x, H symmetric positive definite, subject to A'x + b &gt;= 0 and
        /// Aeq'x + beq = 0, where A (n x m) and Aeq (n x p) hold one constraint per column.
        /// Constraints are numbered equalities first: aMult gives the Lagrange multiplier of each
        /// (0 when inactive), aActive the constraints active at the solution, aIters the number
        /// of constraints taken into the active set. Throws EDexiEvaluationError when H is not
        /// positive definite, equalities are dependent or the constraints are infeasible.
        /// </summary>
        public static void DualOpt(double[][] H, double[][] A, double[][] Aeq, double[] c, double[] b, double[] beq,
            out double aCost, out double[] x, out double[] aMult, out int[] aActive, out int aIters) {
            var n = c.Length;
            var p = beq?.Length ?? 0;
            var m = b?.Length ?? 0;

            // Cholesky H = L L', then J = L^-T, so that J J' = H^-1.
            var L = Enumerable.Range(0, n).Select(i => new double[n]).ToArray();
            for (var j = 0; j < n; j++)
                for (var i = j; i < n; i++) {
                    var lSum = H[i][j];
                    for (var k = 0; k < j; k++)
                        lSum -= L[i][k] * L[j][k];
                    if (i == j) {
                        if (lSum <= Eps)
                            throw new EDexiEvaluationError("Quadratic program: matrix is not positive definite");
                        L[j][j] = Math.Sqrt(lSum);
                    }
                    else
                        L[i][j] = lSum / L[j][j];
                }
            var J = Enumerable.Range(0, n).Select(i => new double[n]).ToArray();
            for (var col = 0; col < n; col++)
                for (var i = col; i < n; i++) {
                    // Row i of L^-1 at column col, stored transposed in J.
                    var lSum = i == col ? 1.0 : 0.0;
                    for (var k = col; k < i; k++)
                        lSum -= L[i][k] * J[col][k];
                    J[col][i] = lSum / L[i][i];
                }
            var lJc = Enumerable.Range(0, n).Select(k => Enumerable.Range(0, n).Sum(l => J[l][k] * c[l])).ToArray();
            var lX = Enumerable.Range(0, n).Select(i => -Enumerable.Range(0, n).Sum(k => J[i][k] * lJc[k])).ToArray();

            var R = Enumerable.Range(0, n).Select(i => new double[n]).ToArray();
            var q = 0;
            var lActive = new int[n];
            var u = new double[n];
            var lD = new double[n];
            var lZ = new double[n];
            var lR = new double[n];

            // d = J'np, z = J2 d2 (the step in x), r = R^-1 d1 (the change of active multipliers).
            void Directions(double[] np) {
                Array.Clear(lD, 0, n);
                for (var k = 0; k < n; k++)
                    if (np[k] != 0)
                        for (var i = 0; i < n; i++)
                            lD[i] += J[k][i] * np[k];
                for (var i = 0; i < n; i++) {
                    double lSum = 0;
                    for (var k = q; k < n; k++)
                        lSum += J[i][k] * lD[k];
                    lZ[i] = lSum;
                }
                for (var i = q - 1; i >= 0; i--) {
                    var lSum = lD[i];
                    for (var k = i + 1; k < q; k++)
                        lSum -= R[i][k] * lR[k];
                    lR[i] = lSum / R[i][i];
                }
            }

            void Add(int aConstraint, double aMult) {
                for (var j = n - 1; j > q; j--) {
                    var h = Math.Sqrt(lD[j - 1] * lD[j - 1] + lD[j] * lD[j]);
                    if (h <= Eps)
                        continue;
                    RotateColumns(J, j - 1, j, lD[j - 1] / h, lD[j] / h);
                    lD[j - 1] = h;
                    lD[j] = 0;
                }
                if (Math.Abs(lD[q]) <= Eps)
                    throw new EDexiEvaluationError("Quadratic program: dependent constraints");
                for (var i = 0; i <= q; i++)
                    R[i][q] = lD[i];
                lActive[q] = aConstraint;
                u[q] = aMult;
                q++;
            }

            void Drop(int aPos) {
                q--;
                for (var k = aPos; k < q; k++) {
                    lActive[k] = lActive[k + 1];
                    u[k] = u[k + 1];
                    for (var i = 0; i <= k + 1; i++)
                        R[i][k] = R[i][k + 1];
                }
                for (var i = 0; i < n; i++)
                    R[i][q] = 0;
                for (var k = aPos; k < q; k++) {
                    var h = Math.Sqrt(R[k][k] * R[k][k] + R[k + 1][k] * R[k + 1][k]);
                    var cc = R[k][k] / h;
                    var ss = R[k + 1][k] / h;
                    for (var col = k; col < q; col++) {
                        var a = R[k][col];
                        R[k][col] = cc * a + ss * R[k + 1][col];
                        R[k + 1][col] = -ss * a + cc * R[k + 1][col];
                    }
                    RotateColumns(J, k, k + 1, cc, ss);
                }
            }

            void Step(double t) {
                for (var i = 0; i < n; i++)
                    lX[i] += t * lZ[i];
                for (var k = 0; k < q; k++)
                    u[k] -= t * lR[k];
            }

            aIters = 0;
            for (var e = 0; e < p; e++) {
                var np = Column(Aeq, e, n);
                Directions(np);
                var zn = Dot(lZ, np);
                var t = Math.Abs(zn) <= Eps ? 0 : -(Dot(np, lX) + beq[e]) / zn;
                Step(t);
                Add(e, t);
                aIters++;
            }

            var lNormals = Enumerable.Range(0, m).Select(i => Column(A, i, n)).ToArray();
            var lIsActive = new bool[m];
            while (true) {
                var lViolated = -1;
                var lMinS = -1e-10;
                for (var i = 0; i < m; i++)
                    if (!lIsActive[i]) {
                        var s = Dot(lNormals[i], lX) + b[i];
                        if (s < lMinS) {
                            lMinS = s;
                            lViolated = i;
                        }
                    }
                if (lViolated < 0)
                    break;
                var np = lNormals[lViolated];
                var lPlus = 0.0;
                while (true) {
                    Directions(np);
                    // Partial step: the largest dual step before an active inequality's multiplier reaches 0.
                    var t1 = double.PositiveInfinity;
                    var lDrop = -1;
                    for (var k = 0; k < q; k++)
                        if (lActive[k] >= p && lR[k] > Eps && u[k] / lR[k] < t1) {
                            t1 = u[k] / lR[k];
                            lDrop = k;
                        }
                    // Full step: the primal step that satisfies the violated constraint.
                    var t2 = Dot(lZ, lZ) <= Eps ? double.PositiveInfinity : -(Dot(np, lX) + b[lViolated]) / Dot(lZ, np);
                    if (double.IsInfinity(t1) && double.IsInfinity(t2))
                        throw new EDexiEvaluationError("Quadratic program: infeasible constraints");
                    if (double.IsInfinity(t2)) {
                        for (var k = 0; k < q; k++)
                            u[k] -= t1 * lR[k];
                        lPlus += t1;
                        lIsActive[lActive[lDrop] - p] = false;
                        Drop(lDrop);
                        continue;
                    }
                    var t = Math.Min(t1, t2);
                    Step(t);
                    lPlus += t;
                    if (t2 <= t1) {
                        Add(p + lViolated, lPlus);
                        lIsActive[lViolated] = true;
                        aIters++;
                        break;
                    }
                    lIsActive[lActive[lDrop] - p] = false;
                    Drop(lDrop);
                }
            }

            x = lX;
            aCost = Enumerable.Range(0, n).Sum(i => lX[i] * (c[i] + Enumerable.Range(0, n).Sum(k => H[i][k] * lX[k]) / 2));
            aMult = new double[p + m];
            for (var k = 0; k < q; k++)
                aMult[lActive[k]] = u[k];
            aActive = lActive.Take(q).ToArray();
        }
    }
}
