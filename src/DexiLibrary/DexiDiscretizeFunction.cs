using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {

    /// <summary>
    /// Function of an attribute whose single input has a continuous scale: ascending bounds cut
    /// the input's range into intervals, and each interval gives a value on the attribute's
    /// discrete scale. fBounds holds IntervalCount + 1 bounds, interval i lying between
    /// fBounds[i] and fBounds[i + 1]; the first and the last are the ends of the input scale, the
    /// inner ones (1 .. IntervalCount - 1) are edited. A bound's association says which interval
    /// takes a number exactly on it.
    /// </summary>
    public class DexiDiscretizeFunction : DexiFunction {

        private DexiBound[] fBounds = new DexiBound[0];
        private DexiValue[] fValues = new DexiValue[0];
        private bool[] fEntered = new bool[0];

        public DexiDiscretizeFunction(DexiAttribute aAtt) : base(aAtt) { }

        protected override int GetItemCount() => fValues.Length;
        protected override DexiValue GetItemValue(int aIdx) => fValues[aIdx];
        protected override bool GetItemEntered(int aIdx) => fEntered[aIdx];

        public int IntervalCount => fValues.Length;
        public DexiBound[] IntervalLowBound => fBounds.Take(IntervalCount).ToArray();
        public DexiBound[] IntervalHighBound => fBounds.Skip(1).ToArray();

        /// <summary>The function's own arrays: set values through SetIntervalValue.</summary>
        public DexiValue[] IntervalValue => fValues;
        public bool[] IntervalEntered => fEntered;

        private DexiScale InputScale => Attribute != null && Attribute.InpCount > 0 ? Attribute[0].Scale : null;

        private static DexiValue Copy(DexiValue aValue) => DexiValue.MetaClass.Instance.CopyValue(aValue);

        private static T[] Insert<T>(T[] aArr, int aIdx, T aItem) => aArr.Take(aIdx).Append(aItem).Concat(aArr.Skip(aIdx)).ToArray();

        private static T[] Delete<T>(T[] aArr, int aIdx) => aArr.Where((x, i) => i != aIdx).ToArray();

        /// <summary>
        /// Fits the intervals to the range of the input scale: the outer bounds become its ends,
        /// each belonging to its own interval, and inner bounds outside the range are deleted. A
        /// function without intervals gets one undefined interval over the whole range.
        /// </summary>
        public void AdaptIntervalsToInputScale() {
            var lLow = InputScale?.LowFloat ?? double.NegativeInfinity;
            var lHigh = InputScale?.HighFloat ?? double.PositiveInfinity;
            if (IntervalCount == 0) {
                fBounds = new DexiBound[2];
                fValues = new DexiValue[1];
                fEntered = new bool[1];
            }
            // The interval kept is the one on the scale's side of the deleted bound.
            for (var i = IntervalCount - 1; i >= 1; i--)
                if (fBounds[i].Bound <= lLow)
                    RemoveBound(i, i);
                else if (fBounds[i].Bound >= lHigh)
                    RemoveBound(i, i - 1);
            fBounds[0] = new DexiBound(lLow, DexiBoundAssociation.Up);
            fBounds[IntervalCount] = new DexiBound(lHigh, DexiBoundAssociation.Down);
        }

        /// <summary>
        /// Splits the interval that has aBound strictly inside it; both parts keep its value and
        /// entered flag. Returns the new bound's index, which is also the index of the upper part,
        /// or -1 when aBound lies on an existing bound or outside the range.
        /// </summary>
        public int AddBound(double aBound, DexiBoundAssociation aAssociation) {
            var lIdx = Array.FindIndex(fBounds, b => b.Bound >= aBound);
            if (lIdx <= 0 || fBounds[lIdx].Bound == aBound)
                return -1;
            fBounds = Insert(fBounds, lIdx, new DexiBound(aBound, aAssociation));
            fValues = Insert(fValues, lIdx, Copy(fValues[lIdx - 1]));
            fEntered = Insert(fEntered, lIdx, fEntered[lIdx - 1]);
            return lIdx;
        }

        /// <summary>
        /// Moves the inner bound aIdx and sets its association. False, with nothing changed, when
        /// aIdx is an outer bound or aBound does not stay strictly between the neighbouring bounds.
        /// </summary>
        public bool EditBound(int aIdx, double aBound, DexiBoundAssociation aAssociation) {
            if (aIdx <= 0 || aIdx >= IntervalCount || aBound <= fBounds[aIdx - 1].Bound || aBound >= fBounds[aIdx + 1].Bound)
                return false;
            fBounds[aIdx] = new DexiBound(aBound, aAssociation);
            return true;
        }

        /// <summary>
        /// Deletes the inner bound aIdx (1 .. IntervalCount - 1), joining the two intervals it
        /// separates. The joined interval keeps the value of the lower one, aIdx - 1.
        /// </summary>
        public void DeleteBound(int aIdx) => RemoveBound(aIdx, aIdx - 1);

        private void RemoveBound(int aIdx, int aKeep) {
            var lDrop = aKeep == aIdx ? aIdx - 1 : aIdx;
            fBounds = Delete(fBounds, aIdx);
            fValues = Delete(fValues, lDrop);
            fEntered = Delete(fEntered, lDrop);
        }

        /// <summary>Sets a copy of aValue; the interval counts as entered when aValue is defined.</summary>
        public void SetIntervalValue(int aIdx, DexiValue aValue) {
            fValues[aIdx] = Copy(aValue);
            fEntered[aIdx] = DexiValue.ValueIsDefined(aValue);
        }

        /// <summary>
        /// The interval that holds aArg: past every inner bound below it, and past a bound equal to
        /// it when that bound is associated Up. Numbers beyond the outer bounds fall into the end
        /// intervals.
        /// </summary>
        public int IntervalIndex(double aArg) {
            var lIdx = 0;
            while (lIdx < IntervalCount - 1 && (aArg > fBounds[lIdx + 1].Bound ||
                aArg == fBounds[lIdx + 1].Bound && fBounds[lIdx + 1].Association == DexiBoundAssociation.Up))
                lIdx++;
            return lIdx;
        }

        /// <summary>A copy of the value of the interval that holds aArg; null without intervals.</summary>
        public DexiValue Evaluate(double aArg) => IntervalCount == 0 ? null : Copy(fValues[IntervalIndex(aArg)]);

        /// <summary>
        /// Evaluates the input's number, or its float interval: then the values of all the
        /// intervals it reaches are joined, as a set union (AsSet, or when none is a distribution)
        /// or per output value with aCoNorm (maximum by default) and then aNormalize. Null when the
        /// input or a reached interval value is undefined.
        /// </summary>
        public override DexiValue Evaluate(DexiValue[] aArgs, EvaluationType aType = EvaluationType.AsSet,
            EvalCoNormMethod aCoNorm = null, EvalNormalizeMethod aNormalize = null) {
            var lArg = aArgs[0];
            if (IntervalCount == 0 || DexiValue.ValueIsUndefined(lArg) || lArg.IsEmpty)
                return null;
            var lLow = IntervalIndex(lArg.LowFloat);
            var lHigh = IntervalIndex(lArg.HighFloat);
            if (lLow == lHigh)
                return Copy(fValues[lLow]);
            var lVals = fValues.Skip(lLow).Take(lHigh - lLow + 1).ToArray();
            if (lVals.Any(DexiValue.ValueIsUndefined))
                return null;
            if (aType == EvaluationType.AsSet || !lVals.Any(v => v.IsDistribution)) {
                var lSet = lVals.Aggregate(new int[0], (s, v) => Values.IntSetUnion(s, v.AsIntSet));
                return lSet.Length == 1 ? new DexiIntSingle(lSet[0]) : (DexiValue)new DexiIntSet(lSet);
            }
            var lDistrs = lVals.Select(v => v.AsDistribution).ToArray();
            var lMems = new double[lDistrs.Max(d => Values.DistrHighIndex(d)) + 1];
            for (var c = 0; c < lMems.Length; c++) {
                var lClassMems = lDistrs.Select(d => Values.GetDistribution(d, c)).ToArray();
                lMems[c] = aCoNorm != null ? aCoNorm(lClassMems) : lClassMems.Max();
            }
            return new DexiDistribution(0, aNormalize != null ? aNormalize(lMems) : lMems);
        }

        /// <summary>
        /// Gives every interval that was not entered the range of output values it may take: the
        /// whole scale, narrowed with aMonotone (on ordered input and output scales) to what the
        /// entered intervals below and above allow, so that the function keeps rising (or falling,
        /// when exactly one of the scales is descending).
        /// </summary>
        public override void ReviseFunction(bool aMonotone) {
            var lTop = ClassCount - 1;
            if (lTop < 0)
                return;
            var lScale = Attribute.Scale;
            aMonotone = aMonotone && InputScale != null && InputScale.IsOrdered && lScale.IsOrdered;
            var lRising = InputScale?.IsDescending == lScale.IsDescending;
            for (var i = 0; i < IntervalCount; i++) {
                if (fEntered[i])
                    continue;
                int lLow = 0, lHigh = lTop;
                for (var j = 0; aMonotone && j < IntervalCount; j++)
                    if (fEntered[j] && DexiValue.ValueIsDefined(fValues[j]) && !fValues[j].IsEmpty) {
                        if ((j < i) == lRising)
                            lLow = Math.Max(lLow, fValues[j].LowInt);
                        else
                            lHigh = Math.Min(lHigh, fValues[j].HighInt);
                    }
                if (lLow > lHigh)
                    (lLow, lHigh) = (lHigh, lLow);
                fValues[i] = lLow == lHigh ? new DexiIntSingle(lLow) : (DexiValue)new DexiIntInterval(lLow, lHigh);
            }
        }

        public override object CopyFunction() {
            var lFunct = new DexiDiscretizeFunction(Attribute);
            lFunct.AssignFunction(this);
            return lFunct;
        }

        private void AssignFunction(DexiDiscretizeFunction aFunct) {
            AssignObject(aFunct);
            fBounds = (DexiBound[])aFunct.fBounds.Clone();
            fValues = aFunct.fValues.Select(v => Copy(v)).ToArray();
            fEntered = (bool[])aFunct.fEntered.Clone();
        }

        public override bool EqualStateAs(IUndoable aObj) =>
            base.EqualStateAs(aObj) && aObj is DexiDiscretizeFunction lFunct && fBounds.SequenceEqual(lFunct.fBounds) &&
            fEntered.SequenceEqual(lFunct.fEntered) && fValues.Zip(lFunct.fValues, (v1, v2) => DexiValue.ValuesAreEqual(v1, v2)).All(e => e);

        public override IUndoable GetUndoState() => (IUndoable)CopyFunction();

        public override void SetUndoState(IUndoable aState) => AssignFunction((DexiDiscretizeFunction)aState);

        // File rows, one per interval, laid out as the report prints it: "[" or "(", low bound,
        // high bound, ")" or "]", value, and with Settings.FncExportEntered an Entered column
        // ("1" or "0"). Infinite bounds are written empty. On import the intervals are ordered by
        // their low bounds, each row's high bound and bracket make the next inner bound, and the
        // outer bounds are fitted to the input scale; without an Entered column, defined values
        // count as entered. The counts are the inner bounds and the intervals.

        private static string BoundToText(double aBound, bool aInvariant) =>
            double.IsInfinity(aBound) ? "" : Utils.FltToStr(aBound, aInvariant);

        private static bool TextToBound(string aText, double aEmpty, bool aInvariant, out double aBound) {
            aBound = aEmpty;
            return aText.Trim() == "" || double.TryParse(aText.Trim(), NumberStyles.Float,
                aInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture, out aBound);
        }

        protected override List<string[]> SaveRows(DexiSettings aSettings, bool aInvariant) {
            var lCols = aSettings.FncExportEntered ? 6 : 5;
            var lInp = Attribute.InpCount > 0 ? Attribute[0].Name : "";
            var lRows = new List<string[]> { new[] { "", lInp, lInp, "", Attribute.Name, "Entered" } };
            for (var i = 0; i < IntervalCount; i++)
                lRows.Add(new[] {
                    fBounds[i].Association == DexiBoundAssociation.Up ? "[" : "(",
                    BoundToText(fBounds[i].Bound, aInvariant), BoundToText(fBounds[i + 1].Bound, aInvariant),
                    fBounds[i + 1].Association == DexiBoundAssociation.Up ? ")" : "]",
                    ValueToText(fValues[i], Attribute.Scale, aSettings.FncDataType, aInvariant), fEntered[i] ? "1" : "0" });
            return lRows.Select(r => r.Take(lCols).ToArray()).ToList();
        }

        protected override void LoadRows(List<string[]> aRows, DexiSettings aSettings, bool aInvariant, out int aCount1, out int aCount2) {
            aCount1 = 0;
            aCount2 = 0;
            var lRead = new List<(double Low, DexiBound High, DexiValue Value, bool Entered)>();
            foreach (var r in aRows) {
                if (r.Length < 5 || (r[0].Trim() != "[" && r[0].Trim() != "(") || (r[3].Trim() != ")" && r[3].Trim() != "]") ||
                    !TextToBound(r[1], double.NegativeInfinity, aInvariant, out var lLow) ||
                    !TextToBound(r[2], double.PositiveInfinity, aInvariant, out var lHigh) ||
                    !TextToValue(r[4], Attribute.Scale, aSettings.FncDataType, aInvariant, out var lValue))
                    continue;
                var lAssoc = r[3].Trim() == ")" ? DexiBoundAssociation.Up : DexiBoundAssociation.Down;
                lRead.Add((lLow, new DexiBound(lHigh, lAssoc), lValue, r.Length > 5 ? r[5].Trim() == "1" : DexiValue.ValueIsDefined(lValue)));
            }
            if (lRead.Count == 0)
                return;
            lRead = lRead.OrderBy(r => r.Low).ToList();
            var lBounds = new List<DexiBound> { new DexiBound(lRead[0].Low, DexiBoundAssociation.Up) };
            var lValues = new List<DexiValue>();
            var lEntered = new List<bool>();
            // A row whose high bound does not rise above the last one taken is dropped.
            foreach (var r in lRead)
                if (r.High.Bound > lBounds[lBounds.Count - 1].Bound) {
                    lBounds.Add(r.High);
                    lValues.Add(r.Value);
                    lEntered.Add(r.Entered);
                }
            fBounds = lBounds.ToArray();
            fValues = lValues.ToArray();
            fEntered = lEntered.ToArray();
            AdaptIntervalsToInputScale();
            aCount1 = IntervalCount - 1;
            aCount2 = IntervalCount;
        }

        public override DexiObject.MetaClass GetMetaClass() {
            return MetaClass.Instance;
        }

        public new class MetaClass : DexiFunction.MetaClass {
            public static new readonly MetaClass Instance = new MetaClass();

            protected MetaClass() { }

            public override Type ActualType() => typeof(DexiDiscretizeFunction);

            /// <summary>An aggregate attribute with a discrete scale whose single input is continuous.</summary>
            public override bool CanCreateOn(DexiAttribute aAtt) =>
                base.CanCreateOn(aAtt) && DexiAttribute.MetaClass.Instance.AttributeIsDiscretization(aAtt);
        }
    }
}
