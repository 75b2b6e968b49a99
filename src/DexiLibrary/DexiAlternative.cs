using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;

namespace DexiLibrary
{
    ///<summary>
    /// Represents an alternative.
    ///</summary>
    public class DexiAlternative : DexiObject, IDexiAlternative
    {
        /// <summary>
        /// Values are keyed by attribute object. An attribute missing from the map and one mapped
        /// to null both read back as null.
        /// </summary>
        private Dictionary<DexiAttribute, DexiValue> fValues = new Dictionary<DexiAttribute, DexiValue>();

        protected DexiValue GetValue(DexiAttribute aAtt)
        {
            DexiValue lValue;
            // A missing attribute yields null rather than throwing, so callers can read any
            // attribute without checking Attributes first.
            return fValues.TryGetValue(aAtt, out lValue) ? lValue : null;
        }

        protected void SetValue(DexiAttribute aAtt, DexiValue aValue)
        {
            fValues[aAtt] = aValue;
        }

        public DexiAlternative(string aName = "", string aDescription = "")
            : base(aName, aDescription)
        {
        }

        ///<summary>
        /// Returns a copy of this alternative, including copies of all its values.
        ///</summary>
        public DexiAlternative Copy()
        {
            var result = new DexiAlternative(Name, Description);
            // Attributes returns a fresh list, so writing into result cannot disturb the
            // enumeration; values are copied so that the two alternatives share no value object.
            var lAttrs = Attributes;
            if (lAttrs != null)
                foreach (DexiAttribute lAtt in lAttrs)
                    result[lAtt] = DexiValue.MetaClass.Instance.CopyValue(this[lAtt]);
            return result;
        }

        ///<summary>
        /// Copies all values of the given alternative into this alternative.
        ///</summary>
        public void ModifyFrom(DexiAlternative aAlt)
        {
            // Only attributes present in aAlt are written. Attributes this alternative has and
            // aAlt lacks keep their old values, so this merges rather than replaces.
            var lAttrs = aAlt.Attributes;
            if (lAttrs != null)
                foreach (DexiAttribute lAtt in lAttrs)
                    this[lAtt] = DexiValue.MetaClass.Instance.CopyValue(aAlt[lAtt]);
        }

        ///<summary>
        ///  Removes an attribute from the list of attributes of this alternative.
        ///</summary>
        public void ExcludeAttribute(DexiAttribute aAtt)
        {
            // Removing an attribute that is not present does nothing.
            fValues.Remove(aAtt);
        }

        ///<summary>
        ///  Attributes not contained in aAtts are removed from this alternative.
        ///  If aAtts is null, all attributes are removed.
        ///</summary>
        public void UseAttributes(DexiList<DexiAttribute> aAtts)
        {
            if (aAtts == null)
                fValues.Clear();
            else
            {
                // Iterating over a snapshot of the keys is what allows ExcludeAttribute to remove
                // entries from fValues inside the loop; enumerating fValues.Keys directly would
                // throw.
                var lAtts = Attributes;
                if (lAtts != null)
                    foreach (DexiAttribute lAtt in lAtts)
                        if (!aAtts.Contains(lAtt))
                            this.ExcludeAttribute(lAtt);
            }
        }

        ///<summary>
        /// The value associated to the given attribute.
        ///</summary>
        [IndexerName("Value")]
        public DexiValue this[DexiAttribute aAtt]
        {
            get { return GetValue(aAtt); }
            set { SetValue(aAtt, value); }
        }

        ///<summary>
        /// All attributes for which this alternative has a value.
        ///</summary>
        public List<DexiAttribute> Attributes
        {
            // Each read builds a new list, so callers may modify it or keep it across changes to
            // this alternative. The order follows the dictionary and is not guaranteed.
            get { return new List<DexiAttribute>(fValues.Keys); }
        }

        public override DexiObject.MetaClass GetMetaClass()
        {
            return MetaClass.Instance;
        }

        ///<summary>
        /// Converts an IDexiAlternative to a DexiAlternative.
        ///</summary>
        public static DexiAlternative ToDexiAlternative(IDexiAlternative aAlt)
        {
            return MetaClass.Instance.ToDexiAlternative(aAlt);
        }

        public class MetaClass : DexiObject.MetaClass
        {
            public static readonly MetaClass Instance;

            protected MetaClass()
            {
            }

            static MetaClass()
            {
                Instance = new MetaClass();
            }

            public override Type ActualType()
            {
                return typeof(DexiAlternative);
            }

            public virtual DexiAlternative ToDexiAlternative(IDexiAlternative aAlt)
            {
                // A DexiAlternative is returned as the same instance, not copied. Any other
                // implementation is converted through its own Copy, and null becomes an empty
                // unnamed alternative, so the lists never hold null.
                return aAlt != null
                    ? (aAlt is DexiAlternative ? (DexiAlternative)aAlt : aAlt.Copy())
                    : new DexiAlternative("", "");
            }

            public object @new(string aName, string aDescription)
            {
                return new DexiAlternative(aName, aDescription);
            }
        }
    }
}
