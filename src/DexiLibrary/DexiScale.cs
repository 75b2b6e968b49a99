/*
 * Defines the abstract scale that values are measured on: a preference order, a unit, bad/good
 * thresholds and float formatting. It also defines a continuous specialization and a typed list of
 * scale values. Subclasses supply cardinality and bounds through five abstract getters. Bounds
 * checks, clamping, better/worse comparisons and bad/neutral/good categorization are all built on
 * those getters and on the order field. A negative Count marks a scale as continuous. The two
 * threshold fields are read as "bad" or "good" depending on order, and the Bad/Good setters keep
 * them apart. The static helpers accept null scales and are mirrored by a MetaClass singleton, and
 * undo works by copying the scale with CopyScale and restoring it with AssignScale.
 */
#pragma warning disable 108, 109, 114

namespace DexiLibrary {
    using System;
    using RemObjects.Elements.RTL;
    using Math = System.Math;
    using DexiUtils;
    using System.Collections.Generic;

    #region Abstract class DexiScale
    /// <summary>
    /// <para>DexiScale is the abstract base class for all scales as defined by DEXi.</para>
    /// <para>Its continuous (DexiContinuousScale) and discrete (DexiDiscreteScale)
    /// specializations exist.</para>
    /// </summary>
    public abstract partial class DexiScale : DexiObject {
        /// <summary>
        /// Ascending by default; with DexiOrder.None, IsOrdered is false, so Compare returns
        /// PrefCompare.No and the better/worse predicates return false.
        /// </summary>
        private DexiOrder fOrder;                   // ordering
        private string fScaleUnit;                  // units on scale - an empty strings means dimensionless
        /// <summary>
        /// Set to true by the constructor; within this file it is only copied by AssignScale and
        /// compared by EqualTo.
        /// </summary>
        private bool fInterval;                     // true by default
        /// <summary>
        /// Stored regardless of order: on an ascending scale BGLow is the Bad threshold, on a
        /// descending scale it is the Good one (see GetBad/GetGood).
        /// </summary>
        private double fBGLow;                      // bad/good threshold, low  (unlimited if infinity)
        /// <summary>
        /// Mirror of fBGLow: Good threshold when ascending, Bad threshold when descending; the
        /// constructor's positive infinity means no zone on that side.
        /// </summary>
        private double fBGHigh;                     // bad/good threshold, high (unlimited if infinity)
        /// <summary>
        /// Starts at -1 in the base constructor, which the FltDecimals doc treats as not explicitly
        /// set; DexiContinuousScale sets it to 2.
        /// </summary>
        private int fFltDecimals;                   // number of decimals in float representation
        /// <summary>
        /// Inclusive upper limit used by GetIsDistributable, so a discrete scale of exactly 100
        /// values still qualifies.
        /// </summary>
        private const int DistributableLimit = 100; // maximum size of distributable discrete scale
        /// <summary>
        /// Offset applied by SetBad/SetGood when the two thresholds end up equal under
        /// Utils.FloatEq, so the thresholds never coincide.
        /// </summary>
        private const double BGDiff = 5e-12;        // minimal difference between bad and good thresholds
        public const int BadInfo = -2;              // info on bad scale
        /// <summary>
        /// The Bad, Neutral and Good values -1, 0 and 1 are what Category returns and what the int
        /// overloads of SetCategory and IndicateCategory accept; those overloads ignore any other
        /// number.
        /// </summary>
        public const int BadCategory = -1;          // bad category
        public const int NeutralCategory = 0;       // neutral category
        public const int GoodCategory = 1;          // good category
        public const int GoodInfo = 2;              // info on good scale

        // cardinality and bounds, defined by specializations
        protected abstract int GetCount();
        /// <summary>
        /// Integer bounds; the continuous scale returns int.MinValue and int.MaxValue here.
        /// </summary>
        protected abstract int GetLow();
        protected abstract int GetHigh();
        /// <summary>
        /// Float bounds used by CompatibleWith, GetHasBad/GetHasGood and the double overloads of
        /// InBounds/IntoBounds.
        /// </summary>
        protected abstract double GetLowFloat();
        protected abstract double GetHighFloat();
        /// <summary>
        /// Returns object; GetUndoState casts the result to DexiScale.
        /// </summary>
        public abstract object CopyScale();

        // ordering predicates
        protected bool GetIsOrdered() {
            // Both Ascending and Descending count as ordered.
            var result = !(fOrder == DexiOrder.None);
            return result;
        }

        protected bool GetIsContinuous() {
            var me = this;
            // Relies on the convention that continuous scales report Count = -1; any Count of 0 or
            // more makes the scale discrete.
            var result = me.Count < 0;
            return result;
        }

        protected bool GetIsDistributable() {
            // Example: a discrete scale with LowInt 0 and Count 5 is distributable; with Count
            // 101, or with a LowInt other than 0, it is not.
            var me = this;
            var result =
              me.IsDiscrete &&
              (me.LowInt == 0) &&
              ((0 <= me.Count) && (me.Count <= DistributableLimit));
            return result;
        }

        protected bool GetIsDescending() {
            var result = fOrder == DexiOrder.Descending;
            return result;
        }

        // bad-good/threshholds
        protected bool GetHasBad() {
            var me = this;
            // A bad zone exists only when the threshold lies at or above the scale's lower bound.
            // With the default BGLow of negative infinity there is none.
            var result = (me.BGLow >= me.LowFloat) && !Consts.IsInfinity(me.BGLow);
            return result;
        }

        protected bool GetHasGood() {
            var me = this;
            // A good zone exists only when BGHigh lies at or below the scale's upper bound.
            var result = (me.BGHigh <= me.HighFloat) && !Consts.IsInfinity(me.BGHigh);
            return result;
        }

        /// <summary>
        /// Ascending: the bad threshold is BGLow. Descending: it is BGHigh. Unordered: negative
        /// infinity is returned, though IsBad is false there anyway because IsWorseEq rejects
        /// unordered scales.
        /// </summary>
        protected virtual double GetBad() {
            var me = this;
            var result = me.Order switch {
                DexiOrder.Ascending => me.BGLow,
                DexiOrder.Descending => me.BGHigh,
                _ => Consts.NegativeInfinity,
            };
            return result;
        }

        /// <summary>
        /// <para>Set bad threshold (BGLow/BGHigh), ensure that basic ordering constraints are satisfied</para>
        /// </summary>
        /// <param name="aBad"></param>
        protected virtual void SetBad(double aBad) {
            // Does nothing on an unordered scale. The good threshold is pushed along when the new
            // bad threshold passes it. Ascending example: BGLow = -inf, BGHigh = 3, Bad = 5 gives
            // BGLow = 5; 5 > 3 so BGHigh = 5; they are now equal, so BGHigh = 5 + 5e-12.
            var me = this;
            if (me.IsOrdered) {
                if (me.IsDescending) {
                    // Descending: the bad threshold is the upper one, so the lower (good)
                    // threshold is pulled down to it and then nudged below it.
                    fBGHigh = aBad;
                    if (me.BGLow > me.BGHigh) {
                        fBGLow = aBad;
                    }
                    if (Utils.FloatEq(me.BGLow, me.BGHigh)) {
                        fBGLow -= BGDiff;
                    }
                }
                else {
                    fBGLow = aBad;
                    if (fBGLow > fBGHigh) {
                        fBGHigh = aBad;
                    }
                    if (Utils.FloatEq(me.BGLow, me.BGHigh)) {
                        fBGHigh += BGDiff;
                    }
                }
            }
        }

        /// <summary>
        /// Ascending: the good threshold is BGHigh. Descending: it is BGLow. Unordered: positive
        /// infinity.
        /// </summary>
        protected virtual double GetGood() {
            var me = this;
            var result = me.Order switch {
                DexiOrder.Ascending => me.BGHigh,
                DexiOrder.Descending => me.BGLow,
                _ => Consts.PositiveInfinity,
            };
            return result;
        }

        /// <summary>
        /// <para>Set good threshold (BGLow/BGHigh), ensure that basic ordering constraints are satisfied</para>
        /// </summary>
        /// <param name="aGood"></param>
        protected virtual void SetGood(double aGood) {
            // Mirror of SetBad: the bad threshold is moved to make room. Ascending example: BGLow
            // = 2, Good = 1 gives BGHigh = 1; 2 > 1 so BGLow = 1; they are equal, so BGLow = 1 -
            // 5e-12.
            var me = this;
            if (me.IsOrdered) {
                if (me.IsDescending) {
                    fBGLow = aGood;
                    if (fBGLow > fBGHigh) {
                        fBGHigh = aGood;
                    }
                    if (Utils.FloatEq(me.BGLow, me.BGHigh)) {
                        fBGHigh += BGDiff;
                    }
                }
                else {
                    fBGHigh = aGood;
                    if (fBGLow > fBGHigh) {
                        fBGLow = aGood;
                    }
                    if (Utils.FloatEq(me.BGLow, me.BGHigh)) {
                        fBGLow -= BGDiff;
                    }
                }
            }
        }

        /// <summary>
        /// The base scale has no text of its own; DexiContinuousScale overrides this to show its
        /// thresholds.
        /// </summary>
        protected virtual string GetScaleText() {
            var result = "";
            return result;
        }

        /// <summary>
        /// The scale as one string, used when searching: its name (if any) followed by ScaleText.
        /// </summary>
        protected virtual string GetScaleString() {
            var me = this;
            var result = Utils.AppendStr(me.Name, me.ScaleText, ": ");
            return result;
        }

        /// <summary>
        /// The new discrete scale starts with two named values.
        /// </summary>
        public static DexiDiscreteScale NewDiscreteScale() => new DexiDiscreteScale(new []{"value1", "value2"});

        public static DexiContinuousScale NewContinuousScale() => new DexiContinuousScale();

        /// <summary>
        /// A null scale yields false in this helper and in the two helpers below it.
        /// </summary>
        public static bool ScaleIsContinuous(DexiScale aScale) {
            var result = aScale is not null && aScale.IsContinuous;
            return result;
        }

        public static bool ScaleIsDiscrete(DexiScale aScale) {
            var result = aScale is not null && aScale.IsDiscrete;
            return result;
        }

        public static bool ScaleIsDistributable(DexiScale aScale) {
            var result = aScale is not null && aScale.IsDistributable;
            return result;
        }

        /// <summary>
        /// <para>Static method used to check compatibility of two scales to allow assignment
        /// of values from one to another. They are considered compatible
        /// if they have the same cardinalities, orders and range
        /// bounds. A missing target scale is compatible with anything.</para>
        /// </summary>
        /// <param name="aTo"></param>
        /// <param name="aFrom"></param>
        public static bool AssignmentCompatibleScales(DexiScale aTo, DexiScale aFrom) {
            // A non-null target goes to CompatibleWith, which returns false when aFrom is null.
            var result = aTo is null ? true : aTo.CompatibleWith(aFrom);
            return result;
        }

        /// <summary>
        /// Check whether value is within bounds of the given scale.
        /// True when there is no scale or the value is empty; false for a missing value.
        /// </summary>
        public static bool ValueInScaleBounds(DexiValue aValue, DexiScale aScale) {
            // Discrete scales are checked against their integer bounds, continuous scales against
            // their float bounds.
            var result =
              (aScale is null) ||
              ((aValue is not null) &&
               (aValue.IsEmpty ||
                (!aScale.IsContinuous ? aValue.InBounds(aScale.LowInt, aScale.HighInt)
                                      : aValue.InBounds(aScale.LowFloat, aScale.HighFloat))));
            return result;
        }

        /// <summary>
        /// <para>Returns the value itself if it is within the scale's bounds,
        /// otherwise a copy of the value forced into these bounds.</para>
        /// </summary>
        public static DexiValue ValueIntoScaleBounds(DexiValue aValue, DexiScale aScale) {
            // When no clamping is needed, the very same instance is returned, so callers must not
            // assume they receive a separate object.
            DexiValue result = aValue;
            if (aValue is null || aScale is null || ValueInScaleBounds(aValue, aScale)) {
                return result;
            }
            // IntoBounds is applied to the object returned by CopyValue rather than to aValue
            // itself.
            result = DexiValue.MetaClass.Instance.CopyValue(aValue);
            if (aScale.IsContinuous) {
                result.IntoBounds(aScale.LowFloat, aScale.HighFloat);
            }
            else {
                result.IntoBounds(aScale.LowInt, aScale.HighInt);
            }
            return result;
        }

        /// <summary>
        /// A null or unordered scale gives PrefCompare.No without calling the value comparison; on
        /// a descending scale the value comparison is reversed so the result reflects preference
        /// rather than numeric order.
        /// </summary>
        public static PrefCompare CompareValues(
            DexiValue aValue1,
            DexiValue aValue2,
            DexiScale aScale,
            DexiValueMethod aMethod) {
            var result = PrefCompare.No;
            if (aScale is not null && aScale.IsOrdered) {
                result = DexiValue.MetaClass.Instance.CompareValues(aValue1, aValue2, aMethod);
                if (aScale.IsDescending) {
                    result = Values.ReversePrefCompare(result);
                }
            }
            return result;
        }

        /// <summary>
        /// Defaults: ascending order, empty unit, thresholds at negative and positive infinity (no
        /// bad or good zone), interval true, decimals -1.
        /// </summary>
        public DexiScale() : base("", "") {
            fOrder = DexiOrder.Ascending;
            fScaleUnit = "";
            fBGLow = Consts.NegativeInfinity;
            fBGHigh = Consts.PositiveInfinity;
            fInterval = true;
            fFltDecimals = -1;
        }

        /// <summary>
        /// Scales are compatible when their order, count and bounds are equal.
        /// </summary>
        public virtual bool CompatibleWith(DexiScale aScl) {
            // Name, unit and thresholds are ignored. Two ascending discrete scales of three values
            // each with the same bounds are compatible, whatever their value names. Continuous
            // scales all report infinite float bounds and Count -1, so they differ only by order.
            var me = this;
            var result = (aScl is not null) &&
              (me.Order == aScl.Order) &&
              (me.Count == aScl.Count) &&
              (me.LowFloat == aScl.LowFloat) &&
              (me.HighFloat == aScl.HighFloat);
            return result;
        }

        /// <summary>
        /// Structural equality: same class, order, unit, interval flag, thresholds and decimals
        /// (discrete scales add their values). Name and description are not compared: EqualStateAs
        /// checks them, and FormScaleSelect treats equally built scales as one.
        /// </summary>
        public virtual bool EqualTo(DexiScale aScl) {
            var me = this;
            // The GetType check keeps a continuous scale from ever equalling a discrete one.
            // Thresholds are compared with exact ==, so thresholds that differ only by the BGDiff
            // nudge count as different.
            var result = (aScl is not null) &&
              (me.GetType() == aScl.GetType()) &&
              (me.Order == aScl.Order) &&
              (me.ScaleUnit == aScl.ScaleUnit) &&
              (me.IsInterval == aScl.IsInterval) &&
              (me.BGLow == aScl.BGLow) &&
              (me.BGHigh == aScl.BGHigh) &&
              (me.FltDecimals == aScl.FltDecimals);
            return result;
        }

        /// <summary>
        /// Check whether the given value is in bounds.
        /// </summary>
        public bool InBounds(double aFlt) {
            var me = this;
            // Inclusive at both ends.
            var result = (me.LowFloat <= aFlt) && (aFlt <= me.HighFloat);
            return result;
        }

        /// <summary>
        /// Check whether the given value is in bounds.
        /// </summary>
        public bool InBounds(int aInt) {
            var me = this;
            var result = (me.LowInt <= aInt) && (aInt <= me.HighInt);
            return result;
        }

        /// <summary>
        /// Force a value into a scale's boundaries.
        /// </summary>
        public double IntoBounds(double aFlt) {
            var me = this;
            // Clamps to the float bounds; with bounds 0..4, -1 becomes 0, 7 becomes 4, 2.5 is
            // unchanged.
            var result = aFlt < me.LowFloat ? me.LowFloat :
                         aFlt > me.HighFloat ? me.HighFloat : aFlt;
            return result;
        }

        /// <summary>
        /// Force a value into a scale's boundaries.
        /// </summary>
        public int IntoBounds(int aInt) {
            var me = this;
            // Integer counterpart of the clamp above, using LowInt/HighInt.
            var result = aInt < me.LowInt ? me.LowInt :
                         aInt > me.HighInt ? me.HighInt : aInt;
            return result;
        }

        /// <summary>
        /// <para>Comparing two indicies on an ordered scale.</para>
        /// <para>Return PrefCompare.No if the scale is not ordered.
        /// Depends whether scale is ascending or descending.</para>
        /// </summary>
        public PrefCompare Compare(int aInt1, int aInt2) {
            var me = this;
            if (!me.IsOrdered) {
                return PrefCompare.No;
            }
            // On a descending scale the sign is flipped, so Compare(1, 3) there gives what an
            // ascending scale gives for Compare(3, 1).
            var i = Utils.Compare(aInt1, aInt2);
            if (me.IsDescending) {
                i = -i;
            }
            var result = Values.IntToPrefCompare(i);
            return result;
        }

        /// <summary>
        /// <para>Comparing two values on an ordered scale.</para>
        /// <para>Return PrefCompare.No if the scale is not ordered.
        /// Depends whether scale is ascending or descending.</para>
        /// </summary>
        public PrefCompare Compare(double aFlt1, double aFlt2) {
            var me = this;
            if (!me.IsOrdered) {
                return PrefCompare.No;
            }
            var i = Utils.Compare(aFlt1, aFlt2);
            if (me.IsDescending) {
                i = -i;
            }
            var result = Values.IntToPrefCompare(i);
            return result;
        }

        /// <summary>
        /// <para>Primitive methods that find out whether given numbers are better/worse than the other.
        /// It is obvious that the actual result depends on scale.</para>
        /// <para>Depends whether scale is descending or not.</para>
        /// <para>Return false always for unordered scales.</para>
        /// </summary>
        public bool IsBetter(double aFlt1, double aFlt2) {
            var me = this;
            // Strict comparison. On a descending scale the smaller number is better, e.g.
            // IsBetter(1, 3) is true.
            var result = me.Order switch {
                DexiOrder.Ascending => aFlt1 > aFlt2,
                DexiOrder.Descending => aFlt1 < aFlt2,
                _ => false,
            };
            return result;
        }

        public bool IsBetter(int aInt1, int aInt2) {
            var me = this;
            var result = me.Order switch {
                DexiOrder.Ascending => aInt1 > aInt2,
                DexiOrder.Descending => aInt1 < aInt2,
                _ => false,
            };
            return result;
        }

        /// <summary>
        /// True if equal or better; false for unordered scales.
        /// </summary>
        public bool IsBetterEq(double aFlt1, double aFlt2) {
            var me = this;
            // The explicit order check is needed because the FloatEq branch alone would otherwise
            // report "better or equal" on an unordered scale. FloatEq also lets nearly equal
            // floats count as equal.
            var result = (me.Order != DexiOrder.None) &&
              (Utils.FloatEq(aFlt1, aFlt2) || me.IsBetter(aFlt1, aFlt2));
            return result;
        }

        /// <summary>
        /// True if equal or better; false for unordered scales.
        /// </summary>
        public bool IsBetterEq(int aInt1, int aInt2) {
            var me = this;
            // Integer version of the check above, using exact equality.
            var result = (me.Order != DexiOrder.None) &&
              ((aInt1 == aInt2) || me.IsBetter(aInt1, aInt2));
            return result;
        }

        public bool IsWorse(double aFlt1, double aFlt2) {
            var me = this;
            // Strict and the opposite of IsBetter; on an ascending scale IsWorse(1, 3) is true.
            var result = me.Order switch {
                DexiOrder.Ascending => aFlt1 < aFlt2,
                DexiOrder.Descending => aFlt1 > aFlt2,
                _ => false,
            };
            return result;
        }

        public bool IsWorse(int aInt1, int aInt2) {
            var me = this;
            var result = me.Order switch {
                DexiOrder.Ascending => aInt1 < aInt2,
                DexiOrder.Descending => aInt1 > aInt2,
                _ => false,
            };
            return result;
        }

        /// <summary>
        /// True if equal or worse; false for unordered scales.
        /// </summary>
        public bool IsWorseEq(double aFlt1, double aFlt2) {
            var me = this;
            // As with IsBetterEq, the order check keeps unordered scales at false even for equal
            // arguments.
            var result = (me.Order != DexiOrder.None) &&
              (Utils.FloatEq(aFlt1, aFlt2) || me.IsWorse(aFlt1, aFlt2));
            return result;
        }

        /// <summary>
        /// True if equal or worse; false for unordered scales.
        /// </summary>
        public bool IsWorseEq(int aInt1, int aInt2) {
            var me = this;
            var result = (me.Order != DexiOrder.None) &&
              ((aInt1 == aInt2) || me.IsWorse(aInt1, aInt2));
            return result;
        }

        /// <summary>
        /// <para>Predicates against what is bad, what is good, and what is neutral.</para>
        /// <para>Are the bad and good zones of a scale, if it is ordered.</para>
        /// </summary>
        public bool IsBad(double aFlt) {
            var me = this;
            // A number is bad when it is at or beyond the bad threshold on the worse side.
            // Ascending with Bad = 1: 1 and 0.5 are bad, 2 is not.
            var result = me.IsWorseEq(aFlt, me.Bad);
            return result;
        }

        /// <summary>
        /// Undefined values are never bad. An integer value is read as a set of indices and is bad
        /// if any member is bad, and a null set gives false. Other values are bad if either end of
        /// their float interval is bad.
        /// </summary>
        public bool IsBad(DexiValue aValue) {
            var me = this;
            var result = false;
            if (!DexiValue.MetaClass.Instance.ValueIsDefined(aValue)) {
                result = false;
            }
            else if (aValue.IsInteger) {
                result = false;
                int[] values = aValue.AsIntSet;
                if (values is not null) {
                    foreach (var idx in values) {
                        if (me.IsBad(idx)) {
                            // Returns at the first bad index; the rest of the set is not examined.
                            return true;
                        }
                    }
                }
            }
            else {
                result = me.IsBad(aValue.LowFloat) || (me.IsBad(aValue.HighFloat));
            }
            return result;
        }

        public bool IsGood(double aFlt) {
            var me = this;
            // Good means at or beyond the good threshold on the better side. Descending with Good
            // = 2: 2 and 1 are good, 3 is not.
            var result = me.IsBetterEq(aFlt, me.Good);
            return result;
        }

        /// <summary>
        /// Same structure as IsBad(DexiValue): any good member of an integer set, or either good
        /// end of a float interval, makes the value good.
        /// </summary>
        public bool IsGood(DexiValue aValue) {
            var me = this;
            var result = false;
            if (!DexiValue.MetaClass.Instance.ValueIsDefined(aValue)) {
                result = false;
            }
            else if (aValue.IsInteger) {
                result = false;
                int[] values = aValue.AsIntSet;
                if (values is not null) {
                    foreach (var idx in values) {
                        if (me.IsGood(idx)) {
                            return true;
                        }
                    }
                }
            }
            else {
                result = me.IsGood(aValue.LowFloat) || (me.IsGood(aValue.HighFloat));
            }
            return result;
        }

        /// <summary>
        /// An integer set is neutral if at least one member is neither bad nor good. A float
        /// interval is neutral only when both of its ends are, unlike IsBad and IsGood, which
        /// accept either end.
        /// </summary>
        public bool IsNeutral(DexiValue aValue) {
            var me = this;
            var result = false;
            if (!DexiValue.MetaClass.Instance.ValueIsDefined(aValue)) {
                result = false;
            }
            else if (aValue.IsInteger) {
                result = false;
                int[] values = aValue.AsIntSet;
                if (values is not null) {
                    foreach (var idx in values) {
                        if (!me.IsBad(idx) && !me.IsGood(idx)) {
                            return true;
                        }
                    }
                }
            }
            else {
                result = !me.IsBad(aValue.LowFloat) && !me.IsGood(aValue.LowFloat) &&
                         !me.IsBad(aValue.HighFloat) && !me.IsGood(aValue.HighFloat);
            }
            return result;
        }

        public ValueCategoryType ValueCategory(DexiValue aValue) {
            var me = this;
            var lIsBad = me.IsBad(aValue);
            var lIsNeutral = me.IsNeutral(aValue);
            var lIsGood = me.IsGood(aValue);
            // Counts how many of the three predicates hold. Example on an ascending scale with Bad
            // = 0, Good = 2: the set {0, 2} is bad (0) and good (2) but has no neutral member, so
            // the count is 2 and the result is Multiple. An undefined value makes all three false,
            // giving Empty.
            int lCount = (lIsBad ? 1 : 0) + (lIsNeutral ? 1 : 0) + (lIsGood ? 1 : 0);
            var result = lCount switch {
                0 => ValueCategoryType.Empty,
                1 => lIsBad ? ValueCategoryType.Bad : (lIsGood ? ValueCategoryType.Good : ValueCategoryType.Neutral),
                _ => ValueCategoryType.Multiple,
            };
            return result;
        }

        /// <summary>
        /// Returns 0 (neutral), -1 (bad) or 1 (good)
        /// </summary>
        public int Category(double aFlt) {
            var me = this;
            // Good is tested before bad.
            var result = me.IsGood(aFlt) ? GoodCategory : me.IsBad(aFlt) ? BadCategory : NeutralCategory;
            return result;
        }

        /// <summary>
        /// Bad and Good set the threshold exactly through the setters, which may move the other
        /// threshold and may shrink the zone. Neutral moves both thresholds just enough to leave
        /// aIdx between them. Ascending example: Bad = 2, Good = 4, SetCategory(2, Neutral) gives
        /// Bad = min(2, 1) = 1 and Good = max(4, 3) = 4.
        /// </summary>
        public void SetCategory(int aIdx, DexiCategoryType aCategory) {
            var me = this;
            switch (aCategory) {
                case DexiCategoryType.Bad:
                    me.Bad = aIdx;
                    break;
                case DexiCategoryType.Neutral:
                    // On an unordered scale the Neutral case changes nothing.
                    if (me.Order == DexiOrder.Ascending) {
                        me.Bad = Math.Min(me.Bad, aIdx - 1);
                        me.Good = Math.Max(me.Good, aIdx + 1);
                    }
                    else if (me.Order == DexiOrder.Descending) {
                        me.Bad = Math.Max(me.Bad, aIdx + 1);
                        me.Good = Math.Min(me.Good, aIdx - 1);
                    }
                    break;
                case DexiCategoryType.Good:
                    me.Good = aIdx;
                    break;
            }
        }

        /// <summary>
        /// Maps -1/0/1 onto the category enum; any other number is ignored.
        /// </summary>
        public void SetCategory(int aIdx, int aCtg) {
            var me = this;
            switch (aCtg) {
                case BadCategory:
                    me.SetCategory(aIdx, DexiCategoryType.Bad);
                    break;
                case NeutralCategory:
                    me.SetCategory(aIdx, DexiCategoryType.Neutral);
                    break;
                case GoodCategory:
                    me.SetCategory(aIdx, DexiCategoryType.Good);
                    break;
            }
        }

        /// <summary>
        /// Unlike SetCategory, each case only enlarges the named zone so that it covers aIdx, and
        /// moves the other threshold off aIdx. Ascending example: with Bad = 3, SetCategory(1, Bad)
        /// sets Bad = 1 and takes indices 2 and 3 out of the bad zone, while IndicateCategory(1,
        /// Bad) keeps Bad = 3.
        /// </summary>
        public void IndicateCategory(int aIdx, DexiCategoryType aCategory) {
            var me = this;
            switch (aCategory) {
                case DexiCategoryType.Bad:
                    if (me.Order == DexiOrder.Ascending) {
                        // Ascending: aIdx becomes bad, and Good is raised to at least aIdx + 1 so
                        // aIdx is not good as well.
                        me.Bad = Math.Max(me.Bad, aIdx);
                        me.Good = Math.Max(me.Good, aIdx + 1);
                    }
                    else if (me.Order == DexiOrder.Descending) {
                        me.Bad = Math.Min(me.Bad, aIdx);
                        me.Good = Math.Min(me.Good, aIdx - 1);
                    }
                    break;
                case DexiCategoryType.Neutral:
                    if (me.Order == DexiOrder.Ascending) {
                        me.Bad = Math.Min(me.Bad, aIdx - 1);
                        me.Good = Math.Max(me.Good, aIdx + 1);
                    }
                    else if (me.Order == DexiOrder.Descending) {
                        me.Bad = Math.Max(me.Bad, aIdx + 1);
                        me.Good = Math.Min(me.Good, aIdx - 1);
                    }
                    break;
                case DexiCategoryType.Good:
                    if (me.Order == DexiOrder.Ascending) {
                        // Ascending: aIdx becomes good, and Bad is lowered to at most aIdx - 1 so
                        // aIdx is not bad as well.
                        me.Good = Math.Min(me.Good, aIdx);
                        me.Bad = Math.Min(me.Bad, aIdx - 1);
                    }
                    else if (me.Order == DexiOrder.Descending) {
                        me.Good = Math.Max(me.Good, aIdx);
                        me.Bad = Math.Max(me.Bad, aIdx + 1);
                    }
                    break;
            }
        }

        /// <summary>
        /// Same mapping as the SetCategory int overload; any other number is ignored.
        /// </summary>
        public void IndicateCategory(int aIdx, int aCtg) {
            var me = this;
            switch (aCtg) {
                case BadCategory:
                    me.IndicateCategory(aIdx, DexiCategoryType.Bad);
                    break;
                case NeutralCategory:
                    me.IndicateCategory(aIdx, DexiCategoryType.Neutral);
                    break;
                case GoodCategory:
                    me.IndicateCategory(aIdx, DexiCategoryType.Good);
                    break;
            }
        }

        /// <summary>
        /// override in discrete scales, return -1 by default (detect errors)
        /// </summary>
        public virtual int IndexOfValue(string aName) {
            // -1 is the not-found result.
            var result = -1;
            return result;
        }

        /// <summary>
        /// Copies order, name, description, unit, thresholds, interval flag and decimals, but not
        /// cardinality or bounds. The thresholds are written straight to the fields, so the
        /// adjustments made by SetBad/SetGood are skipped. A null aScl throws
        /// NullReferenceException on the first access.
        /// </summary>
        public virtual void AssignScale(DexiScale aScl) {
            var me = this;
            me.Order = aScl.Order;
            me.Name = aScl.Name;
            me.Description = aScl.Description;
            me.ScaleUnit = aScl.ScaleUnit;
            fBGLow = aScl.BGLow;
            fBGHigh = aScl.BGHigh;
            fInterval = aScl.fInterval;
            fFltDecimals = aScl.FltDecimals;
        }

        /// <summary>
        /// Only the order flips; the thresholds stay put, so their roles swap. Ascending with BGLow
        /// = 1, BGHigh = 3 has Bad = 1, Good = 3; after Reverse, Bad = 3 and Good = 1. An unordered
        /// scale is left unchanged.
        /// </summary>
        public virtual void Reverse() {
            if (fOrder == DexiOrder.Ascending) {
                fOrder = DexiOrder.Descending;
            }
            else if (fOrder == DexiOrder.Descending) {
                fOrder = DexiOrder.Ascending;
            }
        }

        public DexiOrder Order {
            get { return fOrder; }
            // Writes the field directly; the thresholds are not adjusted to the new order.
            set { fOrder = value; }
        }
        public bool IsInterval {
            get { return fInterval; }
            set { fInterval = value; }
        }
        public bool IsOrdered => this.GetIsOrdered();
        public bool IsDescending => this.GetIsDescending();
        public bool IsContinuous => this.GetIsContinuous();
        public bool IsDiscrete {
            get {
                var me = this;
                var result = !me.IsContinuous;
                return result;
            }
        }
        public bool IsDistributable => this.GetIsDistributable();

        public string ScaleUnit {
            get { return fScaleUnit; }
            set { fScaleUnit = value; }
        }

        // cardinality and bounds
        public int Count {
            // Dispatches to the subclass; a negative count is what makes IsContinuous true.
            get { return GetCount(); }
        }
        public int LowInt {
            get { return GetLow(); }
        }
        public int HighInt {
            get { return GetHigh(); }
        }
        public double LowFloat {
            get { return GetLowFloat(); }
        }
        public double HighFloat {
            get { return GetHighFloat(); }
        }

        public double BGLow {
            get { return fBGLow; }
            // Raw setter: unlike Bad/Good it does not keep BGLow below BGHigh.
            set { fBGLow = value; }
        }
        public double BGHigh {
            get { return fBGHigh; }
            set { fBGHigh = value; }
        }

        /// <summary>
        /// Decimal places in string representation of float. Only if explicitly set (>=0).
        /// </summary>
        public int FltDecimals {
            get { return fFltDecimals; }
            set { fFltDecimals = value; }
        }
        public bool HasBad => this.GetHasBad();
        public bool HasGood => this.GetHasGood();

        public double Bad {
            get { return GetBad();  }
            // Goes through the virtual SetBad, so subclasses may change how the thresholds are
            // kept apart.
            set { SetBad(value);  }
        }

        public double Good {
            get { return GetGood(); }
            // Goes through the virtual SetGood, the counterpart of the Bad setter.
            set { SetGood(value); }
        }

        public string ScaleString => this.GetScaleString();
        public string ScaleText => this.GetScaleText();

        public override bool EqualStateAs(IUndoable aObj) {
            // Non-scales are never equal, and the same reference short-circuits to true before the
            // base and structural checks.
            if (!(aObj is DexiScale)) {
                return false;
            }
            if (aObj == this as IUndoable) {
                return true;
            }
            var cObj = aObj as DexiScale;
            if (!base.EqualStateAs(cObj as IUndoable)) {
                return false;
            }
            var result = EqualTo(cObj);
            return result;
        }

        public override IUndoable GetUndoState() {
            // The undo snapshot is a full scale produced by the subclass's CopyScale.
            var s = (DexiScale)CopyScale();
            IUndoable result = s as IUndoable;
            return result;
        }

        public override void SetUndoState(IUndoable aState) {
            // Restores the base state first, then the scale fields through the virtual
            // AssignScale, so subclass overrides take part in the restore.
            base.SetUndoState(aState);
            var s = (DexiScale)aState;
            AssignScale(s);
        }

        public override DexiObject.MetaClass GetMetaClass() {
            return DexiScale.MetaClass.Instance;
        }
        /// <summary>
        /// Singleton whose virtual methods forward to the static helpers above, so derived
        /// MetaClasses can override them.
        /// </summary>
        public new class MetaClass : DexiObject.MetaClass {
            public static readonly MetaClass Instance = new();

            protected MetaClass() { }

            public override Type ActualType() {
                return typeof(DexiScale);
            }

            public virtual DexiDiscreteScale NewDiscreteScale() {
                return DexiScale.NewDiscreteScale();
            }

            public virtual DexiContinuousScale NewContinuousScale() {
                return DexiScale.NewContinuousScale();
            }

            public virtual bool ScaleIsContinuous(DexiScale aScale) {
                return DexiScale.ScaleIsContinuous(aScale);
            }

            public virtual bool ScaleIsDiscrete(DexiScale aScale) {
                return DexiScale.ScaleIsDiscrete(aScale);
            }

            public virtual bool ScaleIsDistributable(DexiScale aScale) {
                return DexiScale.ScaleIsDistributable(aScale);
            }

            public virtual bool AssignmentCompatibleScales(DexiScale aTo, DexiScale aFrom) {
                return DexiScale.AssignmentCompatibleScales(aTo, aFrom);
            }

            public virtual bool ValueInScaleBounds(DexiValue aValue, DexiScale aScale) {
                return DexiScale.ValueInScaleBounds(aValue, aScale);
            }

            public virtual DexiValue ValueIntoScaleBounds(DexiValue aValue, DexiScale aScale) {
                return DexiScale.ValueIntoScaleBounds(aValue, aScale);
            }

            public virtual PrefCompare CompareValues(
                DexiValue aValue1,
                DexiValue aValue2,
                DexiScale aScale,
                DexiValueMethod aMethod) {
                return DexiScale.CompareValues(aValue1, aValue2, aScale, aMethod);
            }
            new public object @new() {
                // The base class cannot be instantiated through its MetaClass;
                // DexiContinuousScale's MetaClass returns a new instance instead.
                throw new Exception("abstract method");
            }
        }
    } // class DexiScale
    #endregion

    #region Class DexiContinuousScale
    /// <summary>
    /// Class the models continuous scales.
    /// </summary>
    public class DexiContinuousScale : DexiScale {
        /// <summary>
        /// -1 is the marker GetIsContinuous checks for.
        /// </summary>
        protected override int GetCount() {
            int result = -1;
            return result;
        }

        protected override string GetScaleText() {
            var me = this;
            // Infinite thresholds print as nothing, so a scale without thresholds, or an unordered
            // one, shows "<:>".
            var b1 = Consts.IsInfinity(me.Bad) ? "" : Utils.FloatToStr(me.Bad);
            var b2 = Consts.IsInfinity(me.Good) ? "" : Utils.FloatToStr(me.Good);
            var result = $"<{b1}:{b2}>";
            return result;
        }
        protected override int GetLow() {
            // Integer and float bounds are the widest available, so InBounds and IntoBounds impose
            // no limit beyond those extremes.
            int result = int.MinValue;
            return result;
        }
        protected override int GetHigh() {
            int result = int.MaxValue;
            return result;
        }
        protected override double GetLowFloat() {
            double result = Consts.NegativeInfinity;
            return result;
        }
        protected override double GetHighFloat() {
            double result = Consts.PositiveInfinity;
            return result;
        }
        /// <summary>
        /// The base constructor runs first and sets decimals to -1; this replaces it with 2.
        /// </summary>
        public DexiContinuousScale() {
            var me = this;
            me.FltDecimals = 2;
        }

        public override object CopyScale() {
            // Only base-class fields are copied by AssignScale, which holds all the state this
            // class has.
            object result = new DexiContinuousScale();
            ((DexiContinuousScale)result).AssignScale(this);
            return result;
        }
        public override DexiObject.MetaClass GetMetaClass() {
            return DexiContinuousScale.MetaClass.Instance;
        }
        new public class MetaClass : DexiScale.MetaClass {
            new public static readonly MetaClass Instance = new();

            protected MetaClass() { }

            public override Type ActualType() {
                return typeof(DexiContinuousScale);
            }
            new public object @new() {
                return new DexiContinuousScale();
            }
        }
    } // class DexiContinuousScale
    #endregion

    #region Class DexiScaleValueList
    /// <summary>
    /// Typed list of DexiScaleValue; the second constructor passes an existing sequence to the base
    /// list.
    /// </summary>
    public class DexiScaleValueList : DexiList<DexiScaleValue> {
        public DexiScaleValueList() : base() { }
        public DexiScaleValueList(IEnumerable<DexiScaleValue> aList) : base(aList) { }
    }
    #endregion
}
