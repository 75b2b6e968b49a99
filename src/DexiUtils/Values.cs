/*
 * Holds helpers for five value shapes: integer intervals, float intervals, integer-plus-offset
 * pairs, integer sets kept as int arrays, and distributions, which are double arrays read from a
 * base index. Sets count as normalized when strictly increasing. IntSetFind's binary search and
 * the Low/Medium/High accessors rely on that order, and NormIntSet restores it. A distribution
 * maps index i to Distr[i - Base]; reads outside that window give 0, and writes outside it are
 * dropped unless expansion is asked for. The Insert/Delete/Duplicate/Move helpers shift indices in
 * every shape alike, and the Compare methods fold results into PrefCompare values.
 */
using System;
using RtlMath = RemObjects.Elements.RTL.Math;

namespace DexiUtils
{
    public static class Values
    {
        /// <summary>
        /// Message for EConvertError when the low, medium or high member of an empty set is
        /// requested; {0} receives the calling method's name.
        /// </summary>
        private const string SCvtEmptySet = "Illegal operation \"{0}\" on an empty set";

        /// <summary>
        /// Treats a null array as length 0, and every loop in this class bounds itself with Len, so
        /// null arrays behave exactly like empty ones.
        /// </summary>
        private static int Len(int[] aArr)
        {
            return aArr == null ? 0 : aArr.Length;
        }

        private static int Len(double[] aArr)
        {
            return aArr == null ? 0 : aArr.Length;
        }

        /// <summary>
        /// Inclusive at both ends; if aLow is greater than aHigh no value can pass, so the result
        /// is false for every aInt.
        /// </summary>
        public static bool WithinBounds(int aInt, int aLow, int aHigh)
        {
            return aLow <= aInt && aInt <= aHigh;
        }

        /// <summary>
        /// Maps the sign of a comparer-style int to PrefCompare, e.g. -7 gives Lower, 0 gives Equal
        /// and 3 gives Greater.
        /// </summary>
        public static PrefCompare IntToPrefCompare(int aCompare)
        {
            return aCompare < 0 ? PrefCompare.Lower : aCompare > 0 ? PrefCompare.Greater : PrefCompare.Equal;
        }

        /// <summary>
        /// Swaps Lower and Greater; Equal and No come back unchanged.
        /// </summary>
        public static PrefCompare ReversePrefCompare(PrefCompare aCompare)
        {
            return aCompare == PrefCompare.Lower ? PrefCompare.Greater : aCompare == PrefCompare.Greater ? PrefCompare.Lower : aCompare;
        }

        /// <summary>
        /// Folds one more comparison step into a running result. A new No, or a step in the
        /// opposite direction, yields No. Equal takes on the new step, and a matching or Equal step
        /// keeps the old value. Once the running value is No it stays No, because No falls through
        /// the switch to return aOldCompare. Trace: Equal then Lower gives Lower, then Equal keeps
        /// Lower, then Greater gives No.
        /// </summary>
        public static PrefCompare PrefCompareUpdate(PrefCompare aOldCompare, PrefCompare aNewCompare)
        {
            if (aNewCompare == PrefCompare.No)
                return PrefCompare.No;
            switch (aOldCompare)
            {
                case PrefCompare.Equal:
                    return aNewCompare;
                case PrefCompare.Lower:
                    if (aNewCompare == PrefCompare.Greater)
                        return PrefCompare.No;
                    break;
                case PrefCompare.Greater:
                    if (aNewCompare == PrefCompare.Lower)
                        return PrefCompare.No;
                    break;
            }
            return aOldCompare;
        }

        public static PrefCompare PrefCompareUpdate(PrefCompare aOldCompare, int aNewCompare)
        {
            return PrefCompareUpdate(aOldCompare, IntToPrefCompare(aNewCompare));
        }

        /// <summary>
        /// A null or empty array sums to 0; the int additions run without any overflow check here.
        /// </summary>
        public static int Sum(int[] aArr)
        {
            int sum = 0;
            for (int i = 0; i < Len(aArr); i++)
                sum = sum + aArr[i];
            return sum;
        }

        public static double Sum(double[] aArr)
        {
            double sum = 0;
            for (int i = 0; i < Len(aArr); i++)
                sum = sum + aArr[i];
            return sum;
        }

        /// <summary>
        /// Seeded with positive infinity, so a null or empty array returns double.PositiveInfinity
        /// rather than throwing.
        /// </summary>
        public static double MinValue(double[] aArr)
        {
            double minValue = double.PositiveInfinity;
            for (int i = 0; i < Len(aArr); i++)
                minValue = Math.Min(minValue, aArr[i]);
            return minValue;
        }

        /// <summary>
        /// A null or empty array returns int.MaxValue; IntInt(int[]) passes this value straight
        /// into an interval.
        /// </summary>
        public static int MinValue(int[] aArr)
        {
            int minValue = int.MaxValue;
            for (int i = 0; i < Len(aArr); i++)
                minValue = Math.Min(minValue, aArr[i]);
            return minValue;
        }

        /// <summary>
        /// A null or empty array returns double.NegativeInfinity.
        /// </summary>
        public static double MaxValue(double[] aArr)
        {
            double maxValue = double.NegativeInfinity;
            for (int i = 0; i < Len(aArr); i++)
                maxValue = Math.Max(maxValue, aArr[i]);
            return maxValue;
        }

        /// <summary>
        /// A null or empty array returns int.MinValue.
        /// </summary>
        public static int MaxValue(int[] aArr)
        {
            int maxValue = int.MinValue;
            for (int i = 0; i < Len(aArr); i++)
                maxValue = Math.Max(maxValue, aArr[i]);
            return maxValue;
        }

        /// <summary>
        /// Scales the array in place so its elements sum to aNorm, e.g. {1, 3} with aNorm 100
        /// becomes {25, 75}. When Utils.FloatEq judges the sum equal to 0, the array is left as it
        /// is, avoiding a division by zero.
        /// </summary>
        public static void NormSum(ref double[] aArr, double aNorm = 100)
        {
            double s = Sum(aArr);
            if (!Utils.FloatEq(s, 0))
                for (int i = 0; i < Len(aArr); i++)
                    aArr[i] = aArr[i] * aNorm / s;
        }

        /// <summary>
        /// Runs the in-place version on the array returned by Utils.CopyFltArray and returns that
        /// array, rather than scaling aArr itself.
        /// </summary>
        public static double[] NormSum(double[] aArr, double aNorm = 100)
        {
            double[] result = Utils.CopyFltArray(aArr, 0, -1);
            NormSum(ref result, aNorm);
            return result;
        }

        /// <summary>
        /// Scales in place so the largest element becomes aNorm, e.g. {2, 5} with 100 becomes {40,
        /// 100}; skipped when the maximum compares equal to 0.
        /// </summary>
        public static void NormMax(ref double[] aArr, double aNorm = 100)
        {
            double maxv = MaxValue(aArr);
            if (!Utils.FloatEq(maxv, 0))
                for (int i = 0; i < Len(aArr); i++)
                    aArr[i] = aArr[i] * aNorm / maxv;
        }

        public static double[] NormMax(double[] aArr, double aNorm = 100)
        {
            double[] result = Utils.CopyFltArray(aArr, 0, -1);
            NormMax(ref result, aNorm);
            return result;
        }

        public static int IntSingle(double aFlt)
        {
            return (int)RtlMath.Round(aFlt);
        }

        /// <summary>
        /// Integer division truncates toward zero, so [1,4] gives 2 and [-4,-1] gives -5 / 2 = -2.
        /// </summary>
        public static int IntSingle(IntInterval aIntInt)
        {
            return (aIntInt.Low + aIntInt.High) / 2;
        }

        public static int IntSingle(FltInterval aFltInt)
        {
            // Takes the float midpoint first, then rounds it with the double overload.
            return IntSingle((aFltInt.Low + aFltInt.High) / 2);
        }

        public static int IntSingle(int[] aSet)
        {
            // Rounds the set's median from IntSetMedium, so an empty set throws EConvertError.
            return (int)RtlMath.Round(IntSetMedium(aSet));
        }

        public static int IntSingle(Distribution aDistr)
        {
            // Rounds DistrMedium, the index-weighted sum of the values; it is not divided by the
            // total, so it is a mean only when the values sum to 1.
            return (int)RtlMath.Round(DistrMedium(aDistr));
        }

        /// <summary>
        /// Orders the bounds first, so reversed bounds still clamp: IntoBounds(12, 10, 0) gives 10
        /// and IntoBounds(-3, 10, 0) gives 0.
        /// </summary>
        public static int IntoBounds(int aInt, int aLow, int aHigh)
        {
            IntInterval b = IntInt(aLow, aHigh);
            NormIntInt(ref b);
            return aInt < b.Low ? b.Low : aInt > b.High ? b.High : aInt;
        }

        /// <summary>
        /// Clamps each end on its own, so an interval wholly outside the range collapses onto the
        /// nearer bound, e.g. [15,20] into 0..10 gives [10,10].
        /// </summary>
        public static IntInterval IntoBounds(IntInterval aIntInt, int aLow, int aHigh)
        {
            IntInterval b = IntInt(aLow, aHigh);
            NormIntInt(ref b);
            int l = IntoBounds(aIntInt.Low, aLow, aHigh);
            int h = IntoBounds(aIntInt.High, aLow, aHigh);
            return IntInt(l, h);
        }

        public static double IntoBounds(double aFlt, double aLow, double aHigh)
        {
            FltInterval b = FltInt(aLow, aHigh);
            NormFltInt(ref b);
            return aFlt < b.Low ? b.Low : aFlt > b.High ? b.High : aFlt;
        }

        public static FltInterval IntoBounds(FltInterval aFltInt, double aLow, double aHigh)
        {
            FltInterval b = FltInt(aLow, aHigh);
            NormFltInt(ref b);
            double l = IntoBounds(aFltInt.Low, aLow, aHigh);
            double h = IntoBounds(aFltInt.High, aLow, aHigh);
            return FltInt(l, h);
        }

        /// <summary>
        /// Filters rather than clamps: members outside the range are dropped. The result is built
        /// with IntSetInclude, so it comes out sorted and free of duplicates even if aSet was not.
        /// </summary>
        public static int[] IntoBounds(int[] aSet, int aLow, int aHigh)
        {
            IntInterval b = IntInt(aLow, aHigh);
            NormIntInt(ref b);
            int[] result = new int[0];
            for (int i = 0; i < Len(aSet); i++)
                if (aSet[i] >= b.Low && aSet[i] <= b.High)
                    IntSetInclude(ref result, aSet[i]);
            return result;
        }

        /// <summary>
        /// Keeps the copy's base and length and zeroes the slots outside the bounds, so DistrLength
        /// of the result equals that of aDistr.
        /// </summary>
        public static Distribution IntoBounds(Distribution aDistr, int aLow, int aHigh)
        {
            IntInterval b = IntInt(aLow, aHigh);
            NormIntInt(ref b);
            Distribution result = Distr(aDistr);
            int max = DistrHighIndex(aDistr);
            for (int i = DistrLowIndex(aDistr); i <= max; i++)
                if (i < b.Low || i > b.High)
                    SetDistribution(ref result, i, 0.0, false);
            return result;
        }

        /// <summary>
        /// Stores the ends as given without ordering them; use Normed or NormIntInt where Low &lt;=
        /// High is required.
        /// </summary>
        public static IntInterval IntInt(int aLow, int aHigh)
        {
            IntInterval result;
            result.Low = aLow;
            result.High = aHigh;
            return result;
        }

        public static IntInterval IntInt(int aLH)
        {
            return IntInt(aLH, aLH);
        }

        public static IntInterval IntInt(int[] aSet)
        {
            // For an empty or null set this yields [int.MaxValue, int.MinValue], because of the
            // seeds in MinValue and MaxValue.
            return IntInt(MinValue(aSet), MaxValue(aSet));
        }

        public static IntInterval IntInt(Distribution aDistr)
        {
            // DistrLow and DistrHigh skip exact zeros at either end; for an all-zero distribution
            // Low ends up greater than High.
            return IntInt(DistrLow(aDistr), DistrHigh(aDistr));
        }

        public static IntInterval IntInt(FltInterval aFltInt)
        {
            IntInterval result;
            result.Low = (int)RtlMath.Round(aFltInt.Low);
            result.High = (int)RtlMath.Round(aFltInt.High);
            return result;
        }

        /// <summary>
        /// Orientation does not matter: [3,1] equals [1,3].
        /// </summary>
        public static bool IntIntEq(IntInterval aIntInt1, IntInterval aIntInt2)
        {
            return ((aIntInt1.Low == aIntInt2.Low) && (aIntInt1.High == aIntInt2.High)) || ((aIntInt1.Low == aIntInt2.High) && (aIntInt1.High == aIntInt2.Low));
        }

        /// <summary>
        /// Adjusts an interval of item indices after a new item is inserted at index aVal: every
        /// end at or above aVal moves up one. For example, inserting at 3 turns [2,5] into [2,6],
        /// and inserting at 2 turns it into [3,6].
        /// </summary>
        public static IntInterval IntIntInsertValue(IntInterval aIntInt, int aVal)
        {
            int l = aIntInt.Low;
            if (l >= aVal)
                l = l + 1;
            int h = aIntInt.High;
            if (h >= aVal)
                h = h + 1;
            return IntInt(l, h);
        }

        /// <summary>
        /// Adjusts for deleting the item at aVal. Low moves down only when strictly above aVal,
        /// while High moves down when at or above it, so a deleted endpoint shrinks the interval
        /// inward. Examples: [2,5] deleting 2 or 5 gives [2,4], and [3,3] deleting 3 gives [3,2].
        /// </summary>
        public static IntInterval IntIntDeleteValue(IntInterval aIntInt, int aVal)
        {
            int l = aIntInt.Low;
            if (l > aVal)
                l = l - 1;
            int h = aIntInt.High;
            if (h >= aVal)
                h = h - 1;
            return IntInt(l, h);
        }

        /// <summary>
        /// Inserts a copy of item aVal at aVal + 1. Ends above aVal shift up through
        /// IntIntInsertValue. An interval that ended exactly at aVal is stretched to include the
        /// copy. Examples: [2,4] duplicating 4 gives [2,5], and duplicating 3 gives [2,5] through
        /// the shift.
        /// </summary>
        public static IntInterval IntIntDuplicateValue(IntInterval aIntInt, int aVal)
        {
            IntInterval result = IntIntInsertValue(aIntInt, aVal + 1);
            if (result.Low == aVal + 1)
                result.Low = aVal;
            if (result.High == aVal)
                result.High = aVal + 1;
            return result;
        }

        /// <summary>
        /// Parses text of the form "low:high", splitting at ':' with Utils.LeftOf and Utils.RightOf
        /// and converting each side with Utils.StrToInt.
        /// </summary>
        public static IntInterval StrToIntInt(string s)
        {
            IntInterval result;
            result.Low = Utils.StrToInt(Utils.LeftOf(s, ":"));
            result.High = Utils.StrToInt(Utils.RightOf(s, ":"));
            return result;
        }

        /// <summary>
        /// Pairs an integer with a floating offset; FltSingle reads the value back as Int + Off.
        /// </summary>
        public static IntOffset IntOff(int aInt, double aOff)
        {
            IntOffset result;
            result.Int = aInt;
            result.Off = aOff;
            return result;
        }

        public static IntOffset IntOff(int aInt)
        {
            return IntOff(aInt, 0d);
        }

        public static IntOffset IntOff(double aFlt)
        {
            // Puts the whole value into Off and lets NormIntOff move the integer part over, e.g.
            // 2.7 becomes Int 3 with Off -0.3.
            IntOffset result = IntOff(0, aFlt);
            NormIntOff(ref result);
            return result;
        }

        /// <summary>
        /// Rounds aFlt normally, but first probes values 1e-12 below and above it. If those round
        /// to different integers, aFlt sits on a rounding boundary and aRound decides. For 2.5,
        /// Down gives Int 2 with Off 0.5, and any other aRound value gives Int 3 with Off -0.5.
        /// </summary>
        public static IntOffset IntOff(double aFlt, OffsetRounding aRound)
        {
            long i0 = RtlMath.Round(aFlt);
            long i1 = RtlMath.Round(aFlt - 1e-12);
            long i2 = RtlMath.Round(aFlt + 1e-12);
            if (i1 != i2)
            {
                if (aRound == OffsetRounding.Down)
                    i0 = i1;
                else
                    i0 = i2;
            }
            return IntOff((int)i0, aFlt - i0);
        }

        public static bool IntOffEq(IntOffset aOff1, IntOffset aOff2)
        {
            // IntOffset is a struct passed by value, so normalizing the parameters here does not
            // touch the caller's values; (2, 0.7) and (3, -0.3) compare equal.
            NormIntOff(ref aOff1);
            NormIntOff(ref aOff2);
            return (aOff1.Int == aOff2.Int) && Utils.FloatEq(aOff1.Off, aOff2.Off);
        }

        public static double FltSingle(FltInterval aFltInt)
        {
            return (aFltInt.Low + aFltInt.High) / 2;
        }

        public static double FltSingle(IntOffset aOff)
        {
            return aOff.Int + aOff.Off;
        }

        public static FltInterval FltInt(double aLow, double aHigh)
        {
            FltInterval result;
            result.Low = aLow;
            result.High = aHigh;
            return result;
        }

        public static FltInterval FltInt(double aLH)
        {
            return FltInt(aLH, aLH);
        }

        public static FltInterval FltInt(IntInterval aIntInt)
        {
            FltInterval result;
            result.Low = aIntInt.Low;
            result.High = aIntInt.High;
            return result;
        }

        /// <summary>
        /// Orientation-insensitive like IntIntEq, with each end compared through Utils.FloatEq.
        /// </summary>
        public static bool FltIntEq(FltInterval aFltInt1, FltInterval aFltInt2)
        {
            return (Utils.FloatEq(aFltInt1.Low, aFltInt2.Low) && Utils.FloatEq(aFltInt1.High, aFltInt2.High)) || (Utils.FloatEq(aFltInt1.Low, aFltInt2.High) && Utils.FloatEq(aFltInt1.High, aFltInt2.Low));
        }

        public static FltInterval StrToFltInt(string s, bool aInvariant = true)
        {
            FltInterval result;
            // aInvariant is passed to Utils.StrToFlt for both sides of the ':' separator.
            result.Low = Utils.StrToFlt(Utils.LeftOf(s, ":"), aInvariant);
            result.High = Utils.StrToFlt(Utils.RightOf(s, ":"), aInvariant);
            return result;
        }

        public static int[] EmptySet()
        {
            return new int[0];
        }

        public static int[] IntSet(int aInt)
        {
            return Utils.NewIntArray(1, aInt);
        }

        /// <summary>
        /// Lists the consecutive integers from aFrom to aTo, e.g. (3, 5) gives {3, 4, 5}; when aTo
        /// &lt; aFrom the length is clamped to 0 and the loop does not run.
        /// </summary>
        public static int[] IntSet(int aFrom, int aTo)
        {
            int len = aTo - aFrom + 1;
            int[] result = Utils.NewIntArray(Math.Max(0, len), 0);
            for (int i = aFrom; i <= aTo; i++)
                result[i - aFrom] = i;
            return result;
        }

        public static int[] IntSet(IntInterval aIntInt)
        {
            return IntSet(aIntInt.Low, aIntInt.High);
        }

        public static int[] IntSet(int[] aSet)
        {
            // Normalizes the array returned by Utils.CopyIntArray: sorted ascending, duplicates
            // removed.
            int[] result = Utils.CopyIntArray(aSet, 0, -1);
            NormIntSet(ref result);
            return result;
        }

        /// <summary>
        /// Members are the indices whose value is strictly positive; zero and negative entries are
        /// left out.
        /// </summary>
        public static int[] IntSet(Distribution aDistr)
        {
            int[] result = Utils.NewIntArray(0, 0);
            int h = DistrHighIndex(aDistr);
            for (int i = DistrLowIndex(aDistr); i <= h; i++)
                if (GetDistribution(aDistr, i) > 0)
                    IntSetInclude(ref result, i);
            return result;
        }

        public static int[] IntSetArray(int[] aArray)
        {
            return Normed(aArray);
        }

        /// <summary>
        /// Returns the positive values themselves, in index order, so element k belongs to the k-th
        /// member of IntSet(aDistr). The first pass counts them to size the result, and the second
        /// fills it.
        /// </summary>
        public static double[] IntSetMembers(Distribution aDistr)
        {
            int len = 0;
            double d;
            int h = DistrHighIndex(aDistr);
            for (int i = DistrLowIndex(aDistr); i <= h; i++)
            {
                d = GetDistribution(aDistr, i);
                if (d > 0)
                    len++;
            }
            double[] result = Utils.NewFltArray(len, 0d);
            int j = 0;
            h = DistrHighIndex(aDistr);
            for (int i = DistrLowIndex(aDistr); i <= h; i++)
            {
                d = GetDistribution(aDistr, i);
                if (d > 0)
                {
                    result[j] = d;
                    j++;
                }
            }
            return result;
        }

        public static bool IntSetEmpty(int[] aSet)
        {
            return Len(aSet) == 0;
        }

        /// <summary>
        /// Normalized means strictly increasing, which rules out duplicates as well; empty and
        /// one-element arrays qualify.
        /// </summary>
        public static bool IntSetNormalized(int[] aSet)
        {
            for (int i = 1; i < Len(aSet); i++)
                if (aSet[i - 1] >= aSet[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Compares position by position, so it only means set equality for normalized arrays:
        /// {1,2} and {2,1} differ.
        /// </summary>
        public static bool IntSetEq(int[] aSet1, int[] aSet2)
        {
            if (Len(aSet1) != Len(aSet2))
                return false;
            for (int i = 0; i < Len(aSet1); i++)
                if (aSet1[i] != aSet2[i])
                    return false;
            return true;
        }

        /// <summary>
        /// Binary search returning the member's position or -1. It is only correct on a normalized
        /// (sorted) set; an empty or null set gives r = -1 and so -1.
        /// </summary>
        public static int IntSetFind(int[] aSet, int aMember)
        {
            int l = 0;
            int r = Len(aSet) - 1;
            while (l <= r)
            {
                int mid = (l + r) / 2;
                if (aSet[mid] < aMember)
                    l = mid + 1;
                else if (aSet[mid] > aMember)
                    r = mid - 1;
                else
                    return mid;
            }
            return -1;
        }

        public static bool IntSetMember(int[] aSet, int aMember)
        {
            return IntSetFind(aSet, aMember) >= 0;
        }

        /// <summary>
        /// Appends aInt to a one-longer array and re-sorts through Normed; aSet is replaced by a
        /// new array rather than grown in place, and a member already present leaves it unchanged.
        /// </summary>
        public static void IntSetInclude(ref int[] aSet, int aInt)
        {
            if (Len(aSet) == 0)
                aSet = IntSet(aInt);
            else if (!IntSetMember(aSet, aInt))
            {
                int[] newSet = Utils.CopyIntArray(aSet, 0, Len(aSet) + 1);
                newSet[Len(newSet) - 1] = aInt;
                aSet = Normed(newSet);
            }
        }

        /// <summary>
        /// Appends all of aIncl after aSet's members and lets Normed sort and drop duplicates, so
        /// aIncl may be unsorted or contain repeats.
        /// </summary>
        public static void IntSetInclude(ref int[] aSet, int[] aIncl)
        {
            if (Len(aSet) == 0)
                aSet = IntSet(aIncl);
            else
            {
                int[] newSet = Utils.CopyIntArray(aSet, 0, Len(aSet) + Len(aIncl));
                int j = Len(aSet) - 1;
                for (int i = 0; i < Len(aIncl); i++)
                {
                    j++;
                    newSet[j] = aIncl[i];
                }
                aSet = Normed(newSet);
            }
        }

        public static void IntSetExclude(ref int[] aSet, int aInt)
        {
            // Relies on binary search, so aSet must be normalized; a value that is absent leaves
            // aSet untouched.
            int idx = IntSetFind(aSet, aInt);
            if (idx < 0)
                return;
            // Shifts later members left inside the array passed in before aSet is replaced by a
            // shorter array.
            for (int j = idx + 1; j < Len(aSet); j++)
                aSet[j - 1] = aSet[j];
            aSet = Utils.CopyIntArray(aSet, 0, Len(aSet) - 1);
        }

        public static void IntSetExclude(ref int[] aSet, int[] aExcl)
        {
            // Removes each value in turn; values of aExcl not in aSet are ignored.
            for (int i = 0; i < Len(aExcl); i++)
                IntSetExclude(ref aSet, aExcl[i]);
        }

        /// <summary>
        /// Compares every pair of members (n*m steps) and collects matches through IntSetInclude,
        /// so the inputs need not be sorted; either set empty gives an empty result at once.
        /// </summary>
        public static int[] IntSetIntersection(int[] aSet1, int[] aSet2)
        {
            int[] result = EmptySet();
            if (IntSetEmpty(aSet1) || IntSetEmpty(aSet2))
                return result;
            for (int i = 0; i < Len(aSet1); i++)
                for (int j = 0; j < Len(aSet2); j++)
                    if (aSet1[i] == aSet2[j])
                        IntSetInclude(ref result, aSet1[i]);
            NormIntSet(ref result);
            return result;
        }

        public static int[] IntSetUnion(int[] aSet1, int[] aSet2)
        {
            // Concatenates both arrays and normalizes, so unsorted or overlapping inputs still
            // give a sorted set without duplicates.
            int[] result = Utils.ConcatenateIntArrays(aSet1, aSet2);
            NormIntSet(ref result);
            return result;
        }

        public static int IntSetLow(int[] aSet)
        {
            if (IntSetEmpty(aSet))
                throw new EConvertError(string.Format(SCvtEmptySet, "IntSetLow"));
            // On a normalized set the first element is the smallest.
            return aSet[0];
        }

        /// <summary>
        /// Median of a normalized set: the middle element for an odd count, otherwise the mean of
        /// the two middle ones, e.g. {1, 5, 9} gives 5 and {1, 2, 4, 7} gives 3.0.
        /// </summary>
        public static double IntSetMedium(int[] aSet)
        {
            if (IntSetEmpty(aSet))
                throw new EConvertError(string.Format(SCvtEmptySet, "IntSetMedium"));
            int i = Len(aSet);
            if ((i % 2) == 1)
                return aSet[i / 2];
            else
                return (aSet[i / 2 - 1] + aSet[i / 2]) / 2d;
        }

        public static int IntSetHigh(int[] aSet)
        {
            if (IntSetEmpty(aSet))
                throw new EConvertError(string.Format(SCvtEmptySet, "IntSetHigh"));
            return aSet[Len(aSet) - 1];
        }

        /// <summary>
        /// Shifts every member at or above aVal up one, matching IntIntInsertValue: {1, 3, 5}
        /// inserting at 3 gives {1, 4, 6}.
        /// </summary>
        public static int[] IntSetInsertValue(int[] aSet, int aVal)
        {
            int[] result = IntSet(aSet);
            for (int i = 0; i < Len(result); i++)
                if (result[i] >= aVal)
                    result[i] = result[i] + 1;
            return result;
        }

        /// <summary>
        /// Removes aVal if present, then moves larger members down one: {1, 3, 5} deleting 3 gives
        /// {1, 4}.
        /// </summary>
        public static int[] IntSetDeleteValue(int[] aSet, int aVal)
        {
            int[] result = IntSet(aSet);
            IntSetExclude(ref result, aVal);
            for (int i = 0; i < Len(result); i++)
                if (result[i] > aVal)
                    result[i] = result[i] - 1;
            return result;
        }

        /// <summary>
        /// Shifts members above aVal up, then adds aVal + 1 as the copy only if aVal was a member:
        /// {2, 4} duplicating 2 gives {2, 3, 5}.
        /// </summary>
        public static int[] IntSetDuplicateValue(int[] aSet, int aVal)
        {
            int[] result = IntSetInsertValue(aSet, aVal + 1);
            if (IntSetMember(aSet, aVal))
                IntSetInclude(ref result, aVal + 1);
            return result;
        }

        /// <summary>
        /// Remaps each member through Utils.MoveIndex in place, then re-normalizes because the
        /// remapping can break the order or create repeats.
        /// </summary>
        public static void IntSetMoveValue(ref int[] aSet, int aFrom, int aTo)
        {
            for (int i = 0; i < Len(aSet); i++)
                aSet[i] = Utils.MoveIndex(aSet[i], aFrom, aTo);
            NormIntSet(ref aSet);
        }

        /// <summary>
        /// Swaps membership of the two values in place and re-normalizes, since the swapped values
        /// usually land out of order.
        /// </summary>
        public static void IntSetExchangeValues(ref int[] aSet, int aIdx1, int aIdx2)
        {
            for (int i = 0; i < Len(aSet); i++)
                if (aSet[i] == aIdx1)
                    aSet[i] = aIdx2;
                else if (aSet[i] == aIdx2)
                    aSet[i] = aIdx1;
            NormIntSet(ref aSet);
        }

        public static string IntSetToStr(int[] aSet)
        {
            return Utils.IntArrayToStr(aSet);
        }

        public static int[] StrToIntSet(string s)
        {
            // Parsed text may come unsorted or with repeats, so the result is normalized.
            int[] result = Utils.StrToIntArray(s);
            NormIntSet(ref result);
            return result;
        }

        public static Distribution EmptyDistr()
        {
            // Distribution is a struct holding an array reference. With Distr null, Len reports 0
            // and DistrHighIndex gives Base - 1, so the window is empty.
            Distribution result;
            result.Base = 0;
            result.Distr = null;
            return result;
        }

        public static Distribution Distr(int aBase, double[] aDistr)
        {
            Distribution result;
            result.Base = aBase;
            // The values are placed in the array returned by Utils.CopyFltArray rather than in
            // aDistr itself.
            result.Distr = Utils.CopyFltArray(aDistr, 0, -1);
            return result;
        }

        public static Distribution Distr(int aBase, int aLen)
        {
            Distribution result;
            result.Base = aBase;
            // A negative aLen is clamped to a zero-length window.
            result.Distr = Utils.NewFltArray(Math.Max(0, aLen), 0d);
            DistrClear(ref result);
            return result;
        }

        public static Distribution Distr(int aInt)
        {
            // One slot at index aInt holding 1.
            return Distr(aInt, 1, aInt);
        }

        public static Distribution Distr(IntInterval aIntInt)
        {
            return DistrFromTo(aIntInt.Low, aIntInt.High);
        }

        public static Distribution Distr(int[] aSet)
        {
            // Builds the set's indicator over min..max: 1 at members, 0 in the gaps. For example,
            // {2, 5} gives Base 2 with values [1, 0, 0, 1].
            if (Len(aSet) == 0)
                return Distr(0, 0);
            int min = MinValue(aSet);
            int max = MaxValue(aSet);
            return Distr(min, max - min + 1, aSet);
        }

        public static Distribution Distr(Distribution aDistr)
        {
            Distribution result;
            result.Base = aDistr.Base;
            result.Distr = Utils.CopyFltArray(aDistr.Distr, 0, -1);
            return result;
        }

        /// <summary>
        /// SetDistribution is called without expansion, so an aInt outside aBase..aBase+aLen-1 is
        /// silently dropped and the result stays all zero.
        /// </summary>
        public static Distribution Distr(int aBase, int aLen, int aInt)
        {
            Distribution result = Distr(aBase, aLen);
            SetDistribution(ref result, aInt, 1);
            return result;
        }

        /// <summary>
        /// Indices in aFrom..aTo that fall outside the window are dropped, as above.
        /// </summary>
        public static Distribution Distr(int aBase, int aLen, int aFrom, int aTo)
        {
            Distribution result = Distr(aBase, aLen);
            for (int i = aFrom; i <= aTo; i++)
                SetDistribution(ref result, i, 1);
            return result;
        }

        /// <summary>
        /// Members outside the window are dropped; duplicate members simply write 1 twice.
        /// </summary>
        public static Distribution Distr(int aBase, int aLen, int[] aSet)
        {
            Distribution result = Distr(aBase, aLen);
            for (int i = 0; i < Len(aSet); i++)
                SetDistribution(ref result, aSet[i], 1);
            return result;
        }

        /// <summary>
        /// Re-windows aDistr: values outside the new window are lost and new slots are 0.
        /// </summary>
        public static Distribution Distr(int aBase, int aLen, Distribution aDistr)
        {
            Distribution result = Distr(aBase, aLen);
            int h = DistrHighIndex(aDistr);
            for (int i = DistrLowIndex(aDistr); i <= h; i++)
                SetDistribution(ref result, i, GetDistribution(aDistr, i));
            return result;
        }

        public static Distribution DistrFromTo(int aFrom, int aTo)
        {
            // Base aFrom with every slot set to 1; aTo < aFrom yields an empty window.
            return Distr(aFrom, aTo - aFrom + 1, aFrom, aTo);
        }

        public static Distribution DistrFromIntInt(int aBase, int aLen, IntInterval aIntInt)
        {
            return Distr(aBase, aLen, aIntInt.Low, aIntInt.High);
        }

        /// <summary>
        /// True when every slot passes Utils.FloatZero; null or zero-length arrays count as empty.
        /// </summary>
        public static bool DistrEmpty(Distribution aDistr)
        {
            if (Len(aDistr.Distr) != 0)
                for (int i = 0; i < Len(aDistr.Distr); i++)
                    if (!Utils.FloatZero(aDistr.Distr[i]))
                        return false;
            return true;
        }

        /// <summary>
        /// Walks the union of both windows and reads missing indices as 0, so distributions that
        /// differ only by zero padding or base compare equal, e.g. Base 0 [1, 0] and Base 0 [1].
        /// </summary>
        public static bool DistrEq(Distribution aDistr1, Distribution aDistr2)
        {
            int min = Math.Min(DistrLowIndex(aDistr1), DistrLowIndex(aDistr2));
            int max = Math.Max(DistrHighIndex(aDistr1), DistrHighIndex(aDistr2));
            for (int i = min; i <= max; i++)
                if (!Utils.FloatEq(GetDistribution(aDistr1, i), GetDistribution(aDistr2, i)))
                    return false;
            return true;
        }

        /// <summary>
        /// Same walk as above, but with the tolerance eps passed to Utils.FloatEq.
        /// </summary>
        public static bool DistrEq(Distribution aDistr1, Distribution aDistr2, double eps)
        {
            int min = Math.Min(DistrLowIndex(aDistr1), DistrLowIndex(aDistr2));
            int max = Math.Max(DistrHighIndex(aDistr1), DistrHighIndex(aDistr2));
            for (int i = min; i <= max; i++)
                if (!Utils.FloatEq(GetDistribution(aDistr1, i), GetDistribution(aDistr2, i), eps))
                    return false;
            return true;
        }

        public static Distribution DistrCopy(Distribution aDistr)
        {
            Distribution result;
            result.Base = aDistr.Base;
            result.Distr = Utils.CopyFltArray(aDistr.Distr, 0, -1);
            return result;
        }

        /// <summary>
        /// Zeroes the values in place and keeps Base and length.
        /// </summary>
        public static void DistrClear(ref Distribution aDistr)
        {
            for (int i = 0; i < Len(aDistr.Distr); i++)
                aDistr.Distr[i] = 0.0;
        }

        /// <summary>
        /// Snaps values below 1e-12, including every negative value, to exactly 0, and values that
        /// Utils.FloatEq judges equal to 1 to exactly 1.
        /// </summary>
        public static void DistrClean(ref Distribution aDistr)
        {
            for (int i = 0; i < Len(aDistr.Distr); i++)
                if (aDistr.Distr[i] < 1E-12)
                    aDistr.Distr[i] = 0;
                else if (Utils.FloatEq(aDistr.Distr[i], 1))
                    aDistr.Distr[i] = 1;
        }

        /// <summary>
        /// Trims zero slots from both ends, e.g. Base 0 [0, 2, 0, 3, 0] becomes Base 1 [2, 0, 3];
        /// an all-zero distribution becomes the zero-length Distr(0, 0).
        /// </summary>
        public static Distribution DistrCompact(Distribution aDistr)
        {
            if (Len(aDistr.Distr) == 0)
                return Distr(0, 0);
            int l = DistrLow(aDistr);
            int h = DistrHigh(aDistr);
            if (h >= l)
                return Distr(l, h - l + 1, aDistr);
            else
                return Distr(0, 0);
        }

        /// <summary>
        /// Counts stored slots, zeros included; DistrCount counts only the slots that do not
        /// compare equal to 0.
        /// </summary>
        public static int DistrLength(Distribution aDistr)
        {
            return Len(aDistr.Distr);
        }

        public static int DistrCount(Distribution aDistr)
        {
            int count = 0;
            for (int i = 0; i < Len(aDistr.Distr); i++)
                if (!Utils.FloatEq(aDistr.Distr[i], 0))
                    count++;
            return count;
        }

        public static int DistrLowIndex(Distribution aDistr)
        {
            return aDistr.Base;
        }

        /// <summary>
        /// For an empty window this is Base - 1, one below DistrLowIndex, so loops from low to high
        /// index run zero times.
        /// </summary>
        public static int DistrHighIndex(Distribution aDistr)
        {
            return aDistr.Base + Len(aDistr.Distr) - 1;
        }

        /// <summary>
        /// Grows the window just enough to include aNewIdx and keeps existing values. For example,
        /// Base 3 with length 2 (indices 3..4) expanded to 1 becomes Base 1 with length 4, and
        /// expanded to 7 becomes indices 3..7.
        /// </summary>
        public static void DistrExpand(ref Distribution aDistr, int aNewIdx)
        {
            if (aNewIdx < DistrLowIndex(aDistr))
                aDistr = Distr(aNewIdx, DistrLength(aDistr) + DistrLowIndex(aDistr) - aNewIdx, aDistr);
            else if (aNewIdx > DistrHighIndex(aDistr))
                aDistr = Distr(aDistr.Base, DistrLength(aDistr) + aNewIdx - DistrHighIndex(aDistr), aDistr);
        }

        /// <summary>
        /// Writes into the array that aDistr refers to. Since Distribution is a struct holding that
        /// reference, any other Distribution copy sharing the array sees the change. Out-of-window
        /// indices are ignored unless aExpand grows the window first.
        /// </summary>
        public static void SetDistribution(ref Distribution aDistr, int aIdx, double aValue, bool aExpand = false)
        {
            if (aExpand)
                DistrExpand(ref aDistr, aIdx);
            if ((aIdx >= DistrLowIndex(aDistr)) && (aIdx <= DistrHighIndex(aDistr)))
                aDistr.Distr[aIdx - aDistr.Base] = aValue;
        }

        public static double GetDistribution(Distribution aDistr, int aIdx)
        {
            if ((aIdx < DistrLowIndex(aDistr)) || (aIdx > DistrHighIndex(aDistr)))
                return 0;
            else
                return aDistr.Distr[aIdx - aDistr.Base];
        }

        /// <summary>
        /// Minimum over stored slots, zeros included; an empty window returns 0.
        /// </summary>
        public static double DistrMin(Distribution aDistr)
        {
            if (DistrLength(aDistr) == 0)
                return 0;
            double min = aDistr.Distr[0];
            for (int i = 1; i < Len(aDistr.Distr); i++)
                if (aDistr.Distr[i] < min)
                    min = aDistr.Distr[i];
            return min;
        }

        /// <summary>
        /// Maximum over stored slots; an empty window returns 0, which DistrDiv then treats as a
        /// no-op divisor.
        /// </summary>
        public static double DistrMax(Distribution aDistr)
        {
            if (DistrLength(aDistr) == 0)
                return 0;
            double max = aDistr.Distr[0];
            for (int i = 1; i < Len(aDistr.Distr); i++)
                if (aDistr.Distr[i] > max)
                    max = aDistr.Distr[i];
            return max;
        }

        public static double DistrSum(Distribution aDistr)
        {
            double sum = 0;
            for (int i = 0; i < Len(aDistr.Distr); i++)
                sum = sum + aDistr.Distr[i];
            return sum;
        }

        /// <summary>
        /// Skips only slots that are exactly 0, not near-zero ones; if every slot is 0 the result
        /// is the high index + 1.
        /// </summary>
        public static int DistrLow(Distribution aDistr)
        {
            int l = DistrLowIndex(aDistr);
            int h = DistrHighIndex(aDistr);
            while ((l <= h) && GetDistribution(aDistr, l) == 0)
                l++;
            return l;
        }

        /// <summary>
        /// Sums index times value without dividing by the total, e.g. Base 1 [0.5, 0.5] gives 1*0.5
        /// + 2*0.5 = 1.5.
        /// </summary>
        public static double DistrMedium(Distribution aDistr)
        {
            double medium = 0;
            int h = DistrHighIndex(aDistr);
            for (int i = DistrLowIndex(aDistr); i <= h; i++)
                medium = medium + i * GetDistribution(aDistr, i);
            return medium;
        }

        /// <summary>
        /// Mirror of DistrLow: an all-zero distribution gives Base - 1, below DistrLow's result.
        /// </summary>
        public static int DistrHigh(Distribution aDistr)
        {
            int l = DistrLowIndex(aDistr);
            int h = DistrHighIndex(aDistr);
            while ((l <= h) && GetDistribution(aDistr, h) == 0)
                h--;
            return h;
        }

        public static void DistrMul(ref Distribution aDistr, double aMul)
        {
            for (int i = 0; i < Len(aDistr.Distr); i++)
                aDistr.Distr[i] = aMul * aDistr.Distr[i];
        }

        /// <summary>
        /// Dividing by 0 or 1 is skipped, so an all-zero distribution stays untouched under
        /// probability or fuzzy normalization.
        /// </summary>
        public static void DistrDiv(ref Distribution aDistr, double aDiv)
        {
            if ((aDiv == 0) || (aDiv == 1))
                return;
            for (int i = 0; i < Len(aDistr.Distr); i++)
                aDistr.Distr[i] = aDistr.Distr[i] / aDiv;
        }

        public static Distribution DistrInsertValue(Distribution aDistr, int aVal)
        {
            // An empty distribution becomes a single zero slot at aVal.
            if (DistrLength(aDistr) == 0)
                return Distr(aVal, new double[] { 0.0 });
            Distribution result;
            if (aVal < DistrLowIndex(aDistr))
            {
                // When aVal is below the base, every existing value shifts up by one and zero
                // slots are added down to aVal.
                result = Distr(aDistr.Base + 1, aDistr.Distr);
                DistrExpand(ref result, aVal);
            }
            else
            {
                // The window must reach both the shifted last index and aVal itself, e.g. Base 0
                // [a, b, c] inserting at 1 gives [a, 0, b, c], and inserting at 5 gives [a, b, c,
                // 0, 0, 0].
                int high = Math.Max(aVal, DistrHighIndex(aDistr) + 1);
                result = Distr(aDistr.Base, high - aDistr.Base + 1);
                int h = DistrHighIndex(aDistr);
                for (int i = DistrLowIndex(aDistr); i <= h; i++)
                {
                    int j;
                    if (i < aVal)
                        j = i;
                    else
                        j = i + 1;
                    SetDistribution(ref result, j, GetDistribution(aDistr, i));
                }
            }
            return result;
        }

        /// <summary>
        /// Keeps the original window and moves values above aVal down one, so the top slot becomes
        /// 0: Base 0 [a, b, c] deleting 1 gives [a, c, 0].
        /// </summary>
        public static Distribution DistrDeleteValue(Distribution aDistr, int aVal)
        {
            Distribution result = Distr(aDistr.Base, DistrLength(aDistr));
            int h = DistrHighIndex(aDistr);
            for (int i = DistrLowIndex(aDistr); i <= h; i++)
                if (i != aVal)
                {
                    int j;
                    if (i < aVal)
                        j = i;
                    else
                        j = i - 1;
                    SetDistribution(ref result, j, GetDistribution(aDistr, i));
                }
            return result;
        }

        public static Distribution DistrDuplicateValue(Distribution aDistr, int aVal)
        {
            // Opens a zero slot at aVal + 1 and then copies aVal's value into it: Base 0 [a, b]
            // duplicating 0 gives [a, a, b].
            Distribution result = DistrInsertValue(aDistr, aVal + 1);
            SetDistribution(ref result, aVal + 1, GetDistribution(aDistr, aVal));
            return result;
        }

        public static Distribution DistrMergeValue(Distribution aDistr, int aFrom, int aTo, Normalization aNorm = Normalization.normNone)
        {
            // Returns the same struct, which shares its array with aDistr.
            if (aFrom == aTo)
                return aDistr;
            double l1 = GetDistribution(aDistr, aFrom);
            double l2 = GetDistribution(aDistr, aTo);
            // Both values are read before DeleteValue shifts indices. The merged value is written
            // at the slot that Utils.MergeIndex(aTo, aFrom, aTo) gives in the shifted result.
            int to1 = Utils.MergeIndex(aTo, aFrom, aTo);
            Distribution result = DistrDeleteValue(aDistr, aFrom);
            double n;
            switch (aNorm)
            {
                case Normalization.normSet:
                    // Set merging is 1 unless both values are exactly 0, fuzzy merging takes the
                    // larger value, and any other mode adds the two.
                    n = (l1 == 0 && l2 == 0) ? 0 : 1;
                    break;
                case Normalization.normFuzzy:
                    n = Math.Max(l1, l2);
                    break;
                default:
                    n = l1 + l2;
                    break;
            }
            SetDistribution(ref result, to1, n);
            return result;
        }

        public static Distribution DistrMoveValue(Distribution aDistr, int aFrom, int aTo)
        {
            if (aFrom == aTo)
                return aDistr;
            Distribution result = Distr(aDistr.Base, DistrLength(aDistr));
            int h = DistrHighIndex(aDistr);
            for (int i = DistrLowIndex(aDistr); i <= h; i++)
                SetDistribution(ref result, Utils.MoveIndex(i, aFrom, aTo), GetDistribution(aDistr, i), true);
            return result;
        }

        public static Distribution DistrReverse(Distribution aDistr, int aLow, int aHigh)
        {
            Distribution result = EmptyDistr();
            // A distribution with no nonzero values gives EmptyDistr rather than a zero-filled
            // mirrored window.
            if (DistrEmpty(aDistr))
                return result;
            int l = DistrLowIndex(aDistr);
            int h = DistrHighIndex(aDistr);
            int rL = Utils.ReverseIndex(l, aLow, aHigh);
            int rH = Utils.ReverseIndex(h, aLow, aHigh);
            // Reversing swaps which end is lower, so the mirrored ends are reordered before sizing
            // the window.
            NormIntInt(ref rL, ref rH);
            result = Distr(rL, rH - rL + 1);
            for (int i = l; i <= h; i++)
                SetDistribution(ref result, Utils.ReverseIndex(i, aLow, aHigh), GetDistribution(aDistr, i), true);
            return result;
        }

        public static void NormIntInt(ref int aLow, ref int aHigh)
        {
            if (aLow > aHigh)
                Utils.SwapInt(ref aLow, ref aHigh);
        }

        public static void NormIntInt(ref IntInterval aIntInt)
        {
            if (aIntInt.Low > aIntInt.High)
                Utils.SwapInt(ref aIntInt.Low, ref aIntInt.High);
        }

        /// <summary>
        /// Brings Off into -0.5..0.5 while keeping Int + Off unchanged. Truncation moves the whole
        /// part into Int, and one more step handles a remainder past one half. Trace: (1, -1.8)
        /// becomes (0, -0.8) and then (-1, 0.2). Exactly 0.5 or -0.5 is left as it is.
        /// </summary>
        public static void NormIntOff(ref IntOffset aOff)
        {
            int i = (int)Math.Truncate(aOff.Off);
            aOff.Int = aOff.Int + i;
            aOff.Off = aOff.Off - i;
            if (aOff.Off > 0.5)
            {
                aOff.Int = aOff.Int + 1;
                aOff.Off = aOff.Off - 1;
            }
            else if (aOff.Off < -0.5)
            {
                aOff.Int = aOff.Int - 1;
                aOff.Off = aOff.Off + 1;
            }
        }

        public static void NormFltInt(ref FltInterval aFltInt)
        {
            if (aFltInt.Low > aFltInt.High)
                Utils.SwapFlt(ref aFltInt.Low, ref aFltInt.High);
        }

        /// <summary>
        /// Returns early when the array is already strictly increasing. Otherwise it sorts in place
        /// with a pairwise exchange sort, writing into the caller's array. It then packs distinct
        /// values to the front, with i marking the last distinct one, and truncates only when
        /// duplicates were removed: {3, 1, 3} becomes {1, 3, 3} and then {1, 3}.
        /// </summary>
        public static void NormIntSet(ref int[] aSet)
        {
            if (IntSetNormalized(aSet))
                return;
            int i;
            for (i = 0; i <= Len(aSet) - 2; i++)
                for (int j = i + 1; j < Len(aSet); j++)
                    if (aSet[j] < aSet[i])
                        Utils.SwapInt(ref aSet[i], ref aSet[j]);
            i = 0;
            for (int j = 1; j < Len(aSet); j++)
                if (aSet[i] != aSet[j])
                {
                    i++;
                    aSet[i] = aSet[j];
                }
            if (i != Len(aSet) - 1)
                aSet = Utils.CopyIntArray(aSet, 0, i + 1);
        }

        public static void NormDistr(ref Distribution aDistr, Normalization aNorm = Normalization.normNone)
        {
            // Cleaning runs first, so near-zero noise is already 0 and near-one values are exactly
            // 1 before scaling.
            DistrClean(ref aDistr);
            switch (aNorm)
            {
                // Set mode turns every positive value into 1; normNone only cleans.
                case Normalization.normSet:
                    for (int i = 0; i < Len(aDistr.Distr); i++)
                        if (aDistr.Distr[i] > 0)
                            aDistr.Distr[i] = 1;
                    break;
                case Normalization.normProb:
                    // Probability mode divides by the sum so values total 1, and fuzzy mode
                    // divides by the maximum so the largest becomes 1.
                    DistrDiv(ref aDistr, DistrSum(aDistr));
                    break;
                case Normalization.normFuzzy:
                    DistrDiv(ref aDistr, DistrMax(aDistr));
                    break;
            }
        }

        public static IntInterval Normed(IntInterval aIntInt)
        {
            IntInterval result = aIntInt;
            NormIntInt(ref result);
            return result;
        }

        public static FltInterval Normed(FltInterval aFltInt)
        {
            FltInterval result = aFltInt;
            NormFltInt(ref result);
            return result;
        }

        public static IntOffset Normed(IntOffset aOff)
        {
            IntOffset result = aOff;
            NormIntOff(ref result);
            return result;
        }

        public static int[] Normed(int[] aSet)
        {
            // IntSet(int[]) already returns a normalized array, so the NormIntSet call that
            // follows finds it in order and returns at once.
            int[] result = IntSet(aSet);
            NormIntSet(ref result);
            return result;
        }

        public static Distribution Normed(Distribution aDistr, Normalization aNorm = Normalization.normNone)
        {
            // Normalizes a copy made by Distr(Distribution), leaving aDistr's array as it is.
            Distribution result = Distr(aDistr);
            NormDistr(ref result, aNorm);
            return result;
        }

        public static bool IsIntSingle(IntInterval aIntInt)
        {
            return aIntInt.Low == aIntInt.High;
        }

        public static bool IsIntSingle(int[] aSet)
        {
            return Len(aSet) == 1;
        }

        public static bool IsIntSingle(Distribution aDistr)
        {
            // Exactly one nonzero index; an empty window fails the length check, and an all-zero
            // one fails because DistrLow exceeds DistrHigh.
            return (DistrLength(aDistr) > 0) && (DistrLow(aDistr) == DistrHigh(aDistr));
        }

        /// <summary>
        /// Requires consecutive members, checked pairwise, so the set must be sorted; an empty set
        /// is not an interval.
        /// </summary>
        public static bool IsIntInt(int[] aSet)
        {
            if (IntSetEmpty(aSet))
                return false;
            for (int i = 1; i < Len(aSet); i++)
                if (aSet[i - 1] != aSet[i] - 1)
                    return false;
            return true;
        }

        public static bool IsIntInt(Distribution aDistr)
        {
            // The values must be an indicator (see IsIntSet) and the positive indices must form
            // one consecutive run.
            return IsIntSet(aDistr) && IsIntInt(IntSet(aDistr));
        }

        public static bool IsIntSet(Distribution aDistr)
        {
            // True when the distribution matches the indicator of its own positive indices: 1 at
            // each, 0 elsewhere. Values that are neither 0 nor 1 under FloatEq, or that are
            // negative, make it false.
            return DistrEq(aDistr, Distr(IntSet(aDistr)));
        }

        public static bool IsFltSingle(FltInterval aFltInt)
        {
            return Utils.FloatEq(aFltInt.Low, aFltInt.High);
        }

        /// <summary>
        /// Ordering by both ends. Interval 1 is Lower when it starts earlier and ends no later, or
        /// starts equal and ends earlier. Greater mirrors this, and an interval that starts earlier
        /// but ends later gives No. Examples: [1,3] vs [2,5] is Lower, [2,4] vs [2,5] is Lower, and
        /// [1,6] vs [2,5] is No.
        /// </summary>
        public static PrefCompare CompareIntInterval(int L1, int H1, int L2, int H2)
        {
            return L1 < L2 ? (H1 <= H2 ? PrefCompare.Lower : PrefCompare.No)
                : L1 > L2 ? (H1 >= H2 ? PrefCompare.Greater : PrefCompare.No)
                : H1 < H2 ? PrefCompare.Lower : H1 > H2 ? PrefCompare.Greater : PrefCompare.Equal;
        }

        public static PrefCompare CompareIntInterval(IntInterval aIntInt1, IntInterval aIntInt2)
        {
            return CompareIntInterval(aIntInt1.Low, aIntInt1.High, aIntInt2.Low, aIntInt2.High);
        }

        /// <summary>
        /// Strict: Lower only when interval 1 lies wholly below interval 2, and Greater only when
        /// wholly above. Any overlap short of equality gives No, e.g. [1,3] vs [3,5] is No because
        /// they share 3.
        /// </summary>
        public static PrefCompare CompareIntIntervalStrict(IntInterval aIntInt1, IntInterval aIntInt2)
        {
            return !IntIntEq(aIntInt1, aIntInt2)
                ? (aIntInt1.High < aIntInt2.Low ? PrefCompare.Lower : aIntInt1.Low > aIntInt2.High ? PrefCompare.Greater : PrefCompare.No)
                : PrefCompare.Equal;
        }

        /// <summary>
        /// Same rule as the integer version, using exact != and &lt; on doubles rather than
        /// Utils.FloatEq.
        /// </summary>
        public static PrefCompare CompareFltInterval(double L1, double H1, double L2, double H2)
        {
            return L1 != L2
                ? (L1 > L2 ? (H1 >= H2 ? PrefCompare.Greater : PrefCompare.No) : (H1 <= H2 ? PrefCompare.Lower : PrefCompare.No))
                : (H1 != H2 ? (H1 > H2 ? PrefCompare.Greater : PrefCompare.Lower) : PrefCompare.Equal);
        }

        public static PrefCompare CompareFltInterval(FltInterval aFltFlt1, FltInterval aFltFlt2)
        {
            return CompareFltInterval(aFltFlt1.Low, aFltFlt1.High, aFltFlt2.Low, aFltFlt2.High);
        }

        public static PrefCompare CompareFltIntervalStrict(FltInterval aFltFlt1, FltInterval aFltFlt2)
        {
            // Equality goes through FltIntEq's tolerance, but the below and above tests are exact.
            return !FltIntEq(aFltFlt1, aFltFlt2)
                ? (aFltFlt1.High < aFltFlt2.Low ? PrefCompare.Lower : aFltFlt1.Low > aFltFlt2.High ? PrefCompare.Greater : PrefCompare.No)
                : PrefCompare.Equal;
        }

        /// <summary>
        /// Drops the common members and compares what is left strictly. With leftovers on both
        /// sides they are compared with each other; with leftovers on one side they are compared
        /// with the common part. Examples: {1,2} vs {2,3} leaves {1} and {3}, giving Lower; {2,5}
        /// vs {2} compares {5} with {2}, giving Greater. Disjoint sets are compared whole.
        /// </summary>
        public static PrefCompare CompareIntSet(int[] aSet1, int[] aSet2)
        {
            int[] s = IntSetIntersection(aSet1, aSet2);
            if (IntSetEmpty(s))
                return CompareIntSetStrict(aSet1, aSet2);
            // Normalized copies are made so the exclusions below do not alter the callers' arrays.
            int[] a = IntSet(aSet1);
            int[] b = IntSet(aSet2);
            IntSetExclude(ref a, s);
            IntSetExclude(ref b, s);
            return !IntSetEmpty(a)
                ? (!IntSetEmpty(b) ? CompareIntSetStrict(a, b) : CompareIntSetStrict(a, s))
                : (!IntSetEmpty(b) ? CompareIntSetStrict(s, b) : PrefCompare.Equal);
        }

        public static PrefCompare CompareIntSetStrict(int[] aSet1, int[] aSet2)
        {
            // Compares the sets' spanning intervals strictly, so {1,5} vs {3} is No; two empty
            // sets are Equal and one empty set against a nonempty one is No.
            return !IntSetEmpty(aSet1)
                ? (!IntSetEmpty(aSet2) ? CompareIntIntervalStrict(IntInt(aSet1), IntInt(aSet2)) : PrefCompare.No)
                : (!IntSetEmpty(aSet2) ? PrefCompare.No : PrefCompare.Equal);
        }

        public static PrefCompare CompareDistr(Distribution aDistr1, Distribution aDistr2)
        {
            // Starts at Equal so the first step's result is adopted as is.
            PrefCompare result = PrefCompare.Equal;
            double s1 = 0;
            double s2 = 0;
            // Walks from the lowest to the highest nonzero index across both distributions,
            // reading 0 where one has no value.
            int max = Math.Max(DistrHigh(aDistr1), DistrHigh(aDistr2));
            for (int i = Math.Min(DistrLow(aDistr1), DistrLow(aDistr2)); i <= max; i++)
            {
                s1 = s1 + GetDistribution(aDistr1, i);
                s2 = s2 + GetDistribution(aDistr2, i);
                // Compares the running cumulative sums at each index with Utils.Compare(s2, s1),
                // with distribution 2's sum first, and folds the step into the result with
                // PrefCompareUpdate.
                result = PrefCompareUpdate(result, Utils.Compare(s2, s1));
                // Stops as soon as the cumulative sums have pointed in both directions, since No
                // can no longer change.
                if (result == PrefCompare.No)
                    return result;
            }
            return result;
        }
    }
}
