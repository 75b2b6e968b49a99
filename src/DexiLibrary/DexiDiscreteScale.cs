namespace DexiLibrary {
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using DexiUtils;

    /// <summary>
    /// <para>Discrete scale: an ordered list of named values (DexiScaleValue: name, description,
    /// colour), indexed 0..Count-1.</para>
    /// <para>The bad/good thresholds (BGLow/BGHigh) are value indices: values up to BGLow and from
    /// BGHigh on form the low and high zones. Value edits move them along with the values, and
    /// DexiAttribute.Insert/Delete/Duplicate/MoveScaleValue and ReverseAltValues do the same for
    /// the alternative values.</para>
    /// </summary>
    public class DexiDiscreteScale : DexiScale {
        private DexiScaleValueList fValues = new();

        protected override int GetCount() => fValues.Count;
        protected override int GetLow() => 0;
        protected override int GetHigh() => fValues.Count - 1;
        protected override double GetLowFloat() => GetLow();
        protected override double GetHighFloat() => GetHigh();

        /// <summary>
        /// Value names separated by "; ", e.g. "low; medium; high".
        /// </summary>
        protected override string GetScaleText() => string.Join("; ", NameList());

        public DexiDiscreteScale() { }

        public DexiDiscreteScale(string[] aNames) {
            foreach (var lName in aNames) {
                fValues.Add(new DexiScaleValue(lName));
            }
        }

        public override object CopyScale() {
            var result = new DexiDiscreteScale();
            result.AssignScale(this);
            return result;
        }

        /// <summary>
        /// Copies the common scale data and, from a discrete scale, copies of its values.
        /// </summary>
        public override void AssignScale(DexiScale aScl) {
            base.AssignScale(aScl);
            if (aScl is DexiDiscreteScale lScl) {
                fValues = new DexiScaleValueList(lScl.fValues.Select(CopyValue));
            }
        }

        public override bool EqualTo(DexiScale aScl) {
            var result = base.EqualTo(aScl) && aScl is DexiDiscreteScale lScl && Count == lScl.Count;
            for (var i = 0; result && i < Count; i++) {
                var v1 = fValues[i];
                var v2 = ((DexiDiscreteScale)aScl).fValues[i];
                result = v1.Name == v2.Name && v1.Description == v2.Description &&
                  (v1.Color?.ARGB == v2.Color?.ARGB);
            }
            return result;
        }

        /// <summary>
        /// Index of the value named exactly aName, -1 if none.
        /// </summary>
        public override int IndexOfValue(string aName) => fValues.FindIndex(v => v.Name == aName);

        /// <summary>
        /// Reverses the values of an ordered scale and flips its order, so every value keeps its
        /// meaning and category: on 0..4, BGLow 1 (ascending: 0,1 bad) becomes BGHigh 3
        /// (descending: 3,4 bad). Unordered scales are left as they are.
        /// </summary>
        public override void Reverse() {
            var me = this;
            if (!me.IsOrdered) {
                return;
            }
            fValues.Reverse();
            var lHigh = me.HighInt;
            var lLow = me.BGLow;
            me.BGLow = lHigh - me.BGHigh;
            me.BGHigh = lHigh - lLow;
            base.Reverse();
        }

        /// <summary>
        /// Inserts a value at aIdx (0..Count). The zones grow when the new value lies inside
        /// them; at their borders it is neutral.
        /// </summary>
        public void InsertValue(int aIdx, string aName = "", string aDescription = "") {
            fValues.Insert(aIdx, new DexiScaleValue(aName, aDescription));
            ShiftThresholds(aIdx <= BGLow, aIdx <= BGHigh, 1);
        }

        public void DeleteValue(int aIdx) {
            fValues.RemoveAt(aIdx);
            ShiftThresholds(aIdx <= BGLow, aIdx < BGHigh, -1);
        }

        /// <summary>
        /// Inserts a copy of value aIdx at aIdx+1; the copy has the category of the original.
        /// </summary>
        public void DuplicateValue(int aIdx) {
            fValues.Insert(aIdx + 1, CopyValue(fValues[aIdx]));
            ShiftThresholds(aIdx <= BGLow, aIdx < BGHigh, 1);
        }

        /// <summary>
        /// Moves value aFrom to position aTo; the thresholds stay.
        /// </summary>
        public void MoveValue(int aFrom, int aTo) {
            fValues.Move(aFrom, aTo);
        }

        private void ShiftThresholds(bool aLow, bool aHigh, int aBy) {
            if (aLow) {
                BGLow += aBy;
            }
            if (aHigh) {
                BGHigh += aBy;
            }
        }

        private static DexiScaleValue CopyValue(DexiScaleValue aValue) =>
            new DexiScaleValue(aValue) { Color = aValue.Color is null ? null : new ColorInfo(aValue.Color) };

        /// <summary>
        /// The values themselves, for editing descriptions and colours.
        /// </summary>
        public DexiScaleValueList ScaleValues => fValues;

        /// <summary>
        /// Name of value aIdx.
        /// </summary>
        public string this[int aIdx] {
            get { return fValues[aIdx].Name; }
            set { fValues[aIdx].Name = value; }
        }

        public string[] Descriptions => fValues.Select(v => v.Description).ToArray();

        public List<string> NameList() => fValues.Select(v => v.Name).ToList();

        public override DexiObject.MetaClass GetMetaClass() {
            return DexiDiscreteScale.MetaClass.Instance;
        }
        new public class MetaClass : DexiScale.MetaClass {
            new public static readonly MetaClass Instance = new();

            protected MetaClass() { }

            public override Type ActualType() {
                return typeof(DexiDiscreteScale);
            }
            new public object @new() {
                return new DexiDiscreteScale();
            }
        }
    } // class DexiDiscreteScale
}
