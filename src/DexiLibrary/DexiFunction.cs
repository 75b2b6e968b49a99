using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DexiUtils;

namespace DexiLibrary {

    /// <summary>
    /// Base of the functions that give an aggregate attribute its value from the values of its
    /// inputs. A function is a list of items (the rules of a table, the intervals of a
    /// discretization), each with an output value on the attribute's scale and an entered flag
    /// telling whether the user gave the value or it was derived. The statistics, the class edits
    /// and the file import/export work on the items through the GetItem... hooks.
    /// </summary>
    public abstract class DexiFunction : DexiObject {

        private readonly DexiAttribute fAttribute;

        public DexiFunction(DexiAttribute aAtt) : base("", "") {
            fAttribute = aAtt;
        }

        protected virtual int GetArgCount() => fAttribute?.InpCount ?? 0;
        protected virtual int GetItemCount() => 0;
        protected virtual DexiValue GetItemValue(int aIdx) => null;
        protected virtual bool GetItemEntered(int aIdx) => false;

        /// <summary>
        /// Number of values of the output scale, 0 without a discrete scale.
        /// </summary>
        protected int ClassCount => Math.Max(0, fAttribute?.Scale?.Count ?? 0);

        /// <summary>
        /// A defined item has a non-empty value that leaves out at least one value of the output
        /// scale: a value covering the whole scale tells nothing.
        /// </summary>
        protected bool ItemIsDefined(int aIdx) {
            var lVal = GetItemValue(aIdx);
            if (!DexiValue.ValueIsDefined(lVal) || lVal.IsEmpty)
                return false;
            return ClassCount <= 1 || !Values.IntSetEq(lVal.AsIntSet, Values.IntSet(0, ClassCount - 1));
        }

        private int CountItems(Func<int, bool> aCond) {
            var lCount = 0;
            for (var i = 0; i < GetItemCount(); i++)
                if (aCond(i))
                    lCount++;
            return lCount;
        }

        private double Fraction(Func<int, bool> aCond) => GetItemCount() == 0 ? 0 : (double)CountItems(aCond) / GetItemCount();

        public DexiAttribute Attribute => fAttribute;
        public int ArgCount => GetArgCount();

        /// <summary>Fraction (0..1) of defined items.</summary>
        public double Defined => Fraction(ItemIsDefined);

        /// <summary>Fraction (0..1) of items with a single value.</summary>
        public double Determined => Fraction(i => ItemIsDefined(i) && GetItemValue(i).IsSingle);

        /// <summary>Entered items over all items, for example "5/9".</summary>
        public string ItemRatio => $"{CountItems(GetItemEntered)}/{GetItemCount()}";

        /// <summary>Item ratio and defined percentage, for example "5/9 77.78%".</summary>
        public string FunctString => $"{ItemRatio} {Utils.FltToStr(100 * Defined, 2)}%";

        public string FunctStatus =>
            Determined >= 1 ? "Determined" : Defined >= 1 ? "Defined" : Defined > 0 ? "Partially defined" : "Undefined";

        /// <summary>
        /// For each output value, the number of defined items that may give it, for example
        /// "low:3;med:5;high:1".
        /// </summary>
        public string FunctClassDistr {
            get {
                var lCounts = new int[ClassCount];
                for (var i = 0; i < GetItemCount(); i++)
                    if (ItemIsDefined(i))
                        foreach (var lClass in GetItemValue(i).AsIntSet)
                            if (lClass >= 0 && lClass < ClassCount)
                                lCounts[lClass]++;
                return string.Join(";", Enumerable.Range(0, ClassCount).Select(c => IntToText(c, fAttribute.Scale, ValueStringType.Text) + ":" + lCounts[c]));
            }
        }

        /// <summary>
        /// Recomputes the values that were not entered. aMonotone keeps them within the bounds
        /// that the entered values set on ordered scales.
        /// </summary>
        public virtual void ReviseFunction(bool aMonotone) { }

        // Output scale edits: the item values follow a value inserted, deleted, duplicated, moved
        // or the order reversed on the attribute's own scale (the scale editor adapts a copy).
        private void EditClasses(Action<DexiIntValue> aEdit) {
            for (var i = 0; i < GetItemCount(); i++)
                if (GetItemValue(i) is DexiIntValue lVal)
                    aEdit(lVal);
        }

        public virtual void ReverseClass() {
            var lHigh = ClassCount - 1;
            EditClasses(v => v.Reverse(0, lHigh));
        }

        public void InsertClass(int aVal) => EditClasses(v => v.Insert(aVal));
        public void DeleteClass(int aVal) => EditClasses(v => v.Delete(aVal));
        public void DuplicateClass(int aVal) => EditClasses(v => v.Duplicate(aVal));
        public void MoveClass(int aFrom, int aTo) => EditClasses(v => v.Move(aFrom, aTo));

        public abstract object CopyFunction();

        /// <summary>
        /// Evaluates the function on one value per input; null when the result is undefined.
        /// aType chooses set (AsSet) or distribution evaluation; aCoNorm and aNormalize replace
        /// the type's own union and normalization of the result.
        /// </summary>
        public virtual DexiValue Evaluate(DexiValue[] aArgs, EvaluationType aType = EvaluationType.AsSet,
            EvalCoNormMethod aCoNorm = null, EvalNormalizeMethod aNormalize = null) => null;

        /// <summary>
        /// The string path of DexiAttribute.EvalAlternative: the inputs' option texts are read as
        /// the attribute reads them, and the result is written the same way.
        /// </summary>
        [Obsolete]
        public string Evaluation(List<string> aArgs) {
            var lArgs = new DexiValue[aArgs.Count];
            for (var i = 0; i < aArgs.Count; i++) {
                var lScale = fAttribute[i].Scale;
                lArgs[i] = lScale == null ? DexiValue.MetaClass.Instance.FromString(aArgs[i], true)
                    : lScale.IsContinuous ? DexiValue.MetaClass.Instance.FromFltString(aArgs[i], true)
                    : DexiValue.MetaClass.Instance.FromIntString(aArgs[i], true);
            }
            return DexiValue.MetaClass.Instance.ToString(Evaluate(lArgs), true, -1);
        }

        // Import and export. A file has one row per item: the input values and then the output
        // value (with an optional Entered column), after a header row of attribute names. Tab
        // files always use the invariant number format, CSV files the one Settings.FncCsvInvariant
        // chooses, which also decides the separator (',' or the culture's list separator). Values
        // are written as Settings.FncDataType says: index from 0, from 1, or value name.

        protected virtual List<string[]> SaveRows(DexiSettings aSettings, bool aInvariant) => new List<string[]>();

        /// <summary>
        /// Rows that do not read as an item (the header among them) are skipped.
        /// </summary>
        protected virtual void LoadRows(List<string[]> aRows, DexiSettings aSettings, bool aInvariant, out int aCount1, out int aCount2) {
            aCount1 = 0;
            aCount2 = 0;
        }

        internal static string CsvSeparator(bool aInvariant) => aInvariant ? "," : CultureInfo.CurrentCulture.TextInfo.ListSeparator;

        public void SaveToFile(string aFileName, DexiSettings aSettings, bool aAsCsv) {
            var lInvariant = !aAsCsv || aSettings.FncCsvInvariant;
            var lSep = aAsCsv ? CsvSeparator(lInvariant) : "\t";
            File.WriteAllLines(aFileName, SaveRows(aSettings, lInvariant).Select(r =>
                string.Join(lSep, aAsCsv ? r.Select(f => Utils.QuoteStr(f, '"', lSep + "\r\n")) : r)));
        }

        /// <summary>
        /// A file whose first line has a tab is read as a tab file, any other as CSV. The counts
        /// are those of the function kind: imported rules and changed values for a table.
        /// </summary>
        public void LoadFromFile(string aFileName, DexiSettings aSettings, out int aCount1, out int aCount2) {
            var lLines = File.ReadAllLines(aFileName).Where(l => l.Trim() != "").ToList();
            var lTab = lLines.Count == 0 || lLines[0].Contains("\t");
            var lInvariant = lTab || aSettings.FncCsvInvariant;
            var lRows = lLines.Select(l => lTab ? l.Split('\t') : SplitCsv(l, CsvSeparator(lInvariant))).ToList();
            LoadRows(lRows, aSettings, lInvariant, out aCount1, out aCount2);
        }

        internal static string[] SplitCsv(string aLine, string aSep) {
            var lFields = new List<string>();
            var lField = new StringBuilder();
            var lQuoted = false;
            for (var i = 0; i < aLine.Length; i++) {
                var c = aLine[i];
                if (lQuoted) {
                    if (c != '"')
                        lField.Append(c);
                    else if (i + 1 < aLine.Length && aLine[i + 1] == '"')
                        lField.Append(aLine[++i]);
                    else
                        lQuoted = false;
                }
                else if (c == '"')
                    lQuoted = true;
                else if (string.CompareOrdinal(aLine, i, aSep, 0, aSep.Length) == 0) {
                    lFields.Add(lField.ToString());
                    lField.Clear();
                    i += aSep.Length - 1;
                }
                else
                    lField.Append(c);
            }
            lFields.Add(lField.ToString());
            return lFields.ToArray();
        }

        protected static string IntToText(int aVal, DexiScale aScale, ValueStringType aType) =>
            aType == ValueStringType.Text && aScale is DexiDiscreteScale lScale ? lScale[aVal]
            : Utils.IntToStr(aType == ValueStringType.One ? aVal + 1 : aVal);

        /// <summary>
        /// The value index that aText names on aScale, or -1 when it names none.
        /// </summary>
        protected static int TextToInt(string aText, DexiScale aScale, ValueStringType aType) {
            aText = aText.Trim();
            int lVal;
            if (aType == ValueStringType.Text)
                lVal = aScale?.IndexOfValue(aText) ?? -1;
            else if (int.TryParse(aText, NumberStyles.Integer, CultureInfo.InvariantCulture, out lVal))
                lVal = aType == ValueStringType.One ? lVal - 1 : lVal;
            else
                lVal = -1;
            return aScale != null && aScale.InBounds(lVal) ? lVal : -1;
        }

        /// <summary>
        /// "" for an undefined value; "a" single, "a:b" interval, "a;c" set, "a/0.3;b/0.7"
        /// distribution, where a, b, c are values written by IntToText.
        /// </summary>
        protected static string ValueToText(DexiValue aVal, DexiScale aScale, ValueStringType aType, bool aInvariant) {
            if (DexiValue.ValueIsUndefined(aVal))
                return "";
            if (aVal is DexiDistribution && !Values.IsIntSet(aVal.AsDistribution)) {
                var lDistr = aVal.AsDistribution;
                return string.Join(";", Enumerable.Range(Values.DistrLowIndex(lDistr), Values.DistrLength(lDistr))
                    .Where(i => Values.GetDistribution(lDistr, i) > 0)
                    .Select(i => IntToText(i, aScale, aType) + "/" + Utils.FltToStr(Values.GetDistribution(lDistr, i), aInvariant)));
            }
            var lSet = Values.IntSet(aVal.AsIntSet);
            if (lSet.Length > 1 && Values.IsIntInt(lSet))
                return IntToText(lSet[0], aScale, aType) + ":" + IntToText(lSet[lSet.Length - 1], aScale, aType);
            return string.Join(";", lSet.Select(v => IntToText(v, aScale, aType)));
        }

        /// <summary>
        /// Reads what ValueToText writes ("" and "*" read as undefined, a null aValue). False when
        /// some part names no value of aScale.
        /// </summary>
        protected static bool TextToValue(string aText, DexiScale aScale, ValueStringType aType, bool aInvariant, out DexiValue aValue) {
            aValue = null;
            aText = aText.Trim();
            if (aText == "" || aText == "*")
                return true;
            var lSingle = TextToInt(aText, aScale, aType);
            if (lSingle >= 0) {
                aValue = new DexiIntSingle(lSingle);
                return true;
            }
            if (aText.Contains(":")) {
                var lLow = TextToInt(Utils.LeftOf(aText, ":"), aScale, aType);
                var lHigh = TextToInt(Utils.RightOf(aText, ":"), aScale, aType);
                if (lLow < 0 || lHigh < lLow)
                    return false;
                aValue = new DexiIntInterval(lLow, lHigh);
                return true;
            }
            var lParts = aText.Split(';');
            var lVals = new int[lParts.Length];
            var lMems = new double[lParts.Length];
            var lCulture = aInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture;
            for (var i = 0; i < lParts.Length; i++) {
                lVals[i] = TextToInt(Utils.LeftOf(lParts[i], "/"), aScale, aType);
                lMems[i] = 1;
                if (lVals[i] < 0 || (lParts[i].Contains("/") &&
                    !double.TryParse(Utils.RightOf(lParts[i], "/").Trim(), NumberStyles.Float, lCulture, out lMems[i])))
                    return false;
            }
            if (lMems.All(m => m == 1)) {
                aValue = new DexiIntSet(Values.IntSet(lVals));
                return true;
            }
            var lDistr = new double[lVals.Max() + 1];
            for (var i = 0; i < lVals.Length; i++)
                lDistr[lVals[i]] = lMems[i];
            aValue = new DexiDistribution(0, lDistr);
            return true;
        }

        public override DexiObject.MetaClass GetMetaClass() {
            return MetaClass.Instance;
        }

        public new class MetaClass : DexiObject.MetaClass {
            public static new readonly MetaClass Instance = new MetaClass();

            protected MetaClass() { }

            public override Type ActualType() => typeof(DexiFunction);

            /// <summary>
            /// What every function needs: an aggregate attribute with a discrete scale. The
            /// function classes add their own conditions on the inputs.
            /// </summary>
            public virtual bool CanCreateOn(DexiAttribute aAtt) =>
                aAtt != null && aAtt.IsAggregate && DexiScale.ScaleIsDiscrete(aAtt.Scale);

            public virtual bool CanCreateAnyFunctionOn(DexiAttribute aAtt) =>
                DexiTabularFunction.MetaClass.Instance.CanCreateOn(aAtt) || DexiDiscretizeFunction.MetaClass.Instance.CanCreateOn(aAtt);

            /// <summary>
            /// A decision table where one can be made, else a discretization fitted to the input
            /// scale, else null.
            /// </summary>
            public virtual DexiFunction CreateOn(DexiAttribute aAtt) {
                if (DexiTabularFunction.MetaClass.Instance.CanCreateOn(aAtt))
                    return new DexiTabularFunction(aAtt) { Rounding = -1 };
                if (!DexiDiscretizeFunction.MetaClass.Instance.CanCreateOn(aAtt))
                    return null;
                var lFunct = new DexiDiscretizeFunction(aAtt);
                lFunct.AdaptIntervalsToInputScale();
                return lFunct;
            }
        }
    }
}
