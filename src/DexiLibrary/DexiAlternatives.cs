using System.Runtime.CompilerServices;

namespace DexiLibrary
{
    ///<summary>
    ///  An enumerable list of alternatives that allows for add, remove, and move operations.
    ///</summary>
    public class DexiAlternatives : IDexiAlternatives, IDexiEditAlternatives
    {
        private DexiAlternativeList fAlternatives = new DexiAlternativeList();

        protected int GetAltCount()
        {
            return fAlternatives.Count;
        }

        protected DexiValue GetAltValue(int aIdx, DexiAttribute aAtt)
        {
            return fAlternatives[aIdx][aAtt];
        }

        protected virtual void SetAltValue(int aIdx, DexiAttribute aAtt, DexiValue aValue)
        {
            var lAlt = fAlternatives[aIdx];
            // The value is copied on the way in, so later changes to the caller's value object do
            // not reach the stored alternative.
            lAlt[aAtt] = DexiValue.MetaClass.Instance.CopyValue(aValue);
        }

        protected IDexiAlternative GetAlternative(int aIdx)
        {
            return fAlternatives[aIdx] as IDexiAlternative;
        }

        protected void SetAlternative(int aIdx, IDexiAlternative aAlt)
        {
            // A DexiAlternative passed here is stored by reference, so the caller and the list
            // share it; only other implementations are copied.
            fAlternatives[aIdx] = DexiAlternative.MetaClass.Instance.ToDexiAlternative(aAlt);
        }

        public DexiAlternatives()
        {
        }

        public static bool EqualAlternativesOn(DexiList<DexiAttribute> aAttributes, IDexiAlternative aAlt1, IDexiAlternative aAlt2)
        {
            // Every attribute in aAttributes must compare equal under ValuesAreEqual. An empty
            // list always gives true, and an attribute missing from both alternatives compares two
            // nulls.
            for (int i = 0; i < aAttributes.Count; i++)
            {
                var lAtt = aAttributes[i];
                if (!DexiValue.MetaClass.Instance.ValuesAreEqual(aAlt1[lAtt], aAlt2[lAtt]))
                    return false;
            }
            return true;
        }

        ///<summary>
        ///  Removes all alternatives.
        ///</summary>
        public virtual void Clear()
        {
            fAlternatives.Clear();
        }

        ///<summary>
        /// Adds an new alternative with the given name and description to this list. Returns the list index of the added item.
        ///</summary>
        public int AddAlternative(string aName = "", string aDescription = "")
        {
            return AddAlternative(new DexiAlternative(aName, aDescription) as IDexiAlternative);
        }

        ///<summary>
        /// Adds the given alternative to this list. Returns the list index of the added alternative.
        /// If aAlt is not of the type DexiAlternative, a converted copy is added.
        ///</summary>
        public int AddAlternative(IDexiAlternative aAlt)
        {
            // Null is accepted and becomes an empty alternative. A DexiAlternative is added by
            // reference, not copied.
            var lAlt = DexiAlternative.MetaClass.Instance.ToDexiAlternative(aAlt);
            fAlternatives.Add(lAlt);
            return fAlternatives.Count - 1;
        }

        ///<summary>
        /// Creates an new alternative with the given name and description and inserts it into the alternative list at the given index aIdx . 
        /// The alternative will be added at the end of the list, if aIdx is equal or greater than the alternative count.
        /// The index of the inserted alternative is returned.
        ///</summary>
        public int InsertAlternative(int aIdx, string aName = "", string aDescription = "")
        {
            return InsertAlternative(aIdx, new DexiAlternative(aName, aDescription) as IDexiAlternative);
        }

        ///<summary>
        /// Inserts the given alternative into the alternative list at the given index aIdx. 
        /// The alternative will be added at the end of the list, if aIdx is equal or greater than the alternative count.
        /// The index of the inserted alternative is returned. If aAlt is not of the type DexiAlternative,
        /// a converted copy is inserted.
        ///</summary>
        public int InsertAlternative(int aIdx, IDexiAlternative aAlt)
        {
            var lAlt = DexiAlternative.MetaClass.Instance.ToDexiAlternative(aAlt);
            int result = aIdx;
            // Indices at or past the end append instead of failing; for example, with 3
            // alternatives, aIdx 7 adds at index 3 and returns 3, not 7. A negative aIdx goes to
            // Insert and is not clamped.
            if (aIdx >= AltCount)
                result = AddAlternative(lAlt as IDexiAlternative);
            else
            {
                fAlternatives.Insert(aIdx, lAlt);
                result = aIdx;
            }
            return result;
        }

        ///<summary>
        /// Removes and returns the alternative with the given position/index in the alternative list.
        ///</summary>
        public IDexiAlternative RemoveAlternative(int aIdx)
        {
            // The alternative is read before deletion so that it can be handed back to the caller.
            // It is the stored instance itself, not a copy.
            var result = get_Alternative(aIdx);
            DeleteAlternative(aIdx);
            return result;
        }

        ///<summary>
        /// Removes the alternative with the given position/index in the alternative list.
        ///</summary>
        public void DeleteAlternative(int aIdx)
        {
            fAlternatives.RemoveAt(aIdx);
        }

        ///<summary>
        /// Makes a copy of the alternative at position aIdx and inserts it at the next position aIdx+1.
        ///</summary>
        public IDexiAlternative DuplicateAlternative(int aIdx)
        {
            // The copy is the very instance that gets inserted, because ToDexiAlternative passes a
            // DexiAlternative through unchanged, so the returned object is the live one at aIdx+1.
            var result = fAlternatives[aIdx].Copy() as IDexiAlternative;
            InsertAlternative(aIdx + 1, result);
            return result;
        }

        ///<summary>
        /// Makes a copy of the alternative at position aFrom and inserts it at position aTo.
        ///</summary>
        public void CopyAlternative(int aFrom, int aTo)
        {
            // aTo is an index in the list after the insertion, so the copy always lands at aTo. If
            // aTo is at or below aFrom, the source moves one place down.
            var lAlt = fAlternatives[aFrom].Copy();
            InsertAlternative(aTo, lAlt as IDexiAlternative);
        }

        ///<summary>
        /// Exchanges the two alternatives at the given positions.
        ///</summary>
        public void ExchangeAlternatives(int aIdx1, int aIdx2)
        {
            fAlternatives.Exchange(aIdx1, aIdx2);
        }

        ///<summary>
        /// Moves the alternative from position aFrom to postion aTo, so that other alternatives are shifted
        /// up or down accordingly.
        ///</summary>
        public void MoveAlternative(int aFrom, int aTo)
        {
            // A move onto the same position is skipped before reaching the list.
            if (aFrom != aTo)
                fAlternatives.Move(aFrom, aTo);
        }

        ///<summary>
        /// Moves the alternative at position aIdx to the previous position.
        ///</summary>
        public void MoveAlternativePrev(int aIdx)
        {
            // No bounds check is done here: at aIdx 0 this asks to exchange index -1, and for
            // MoveAlternativeNext the last index exchanges with one past the end.
            ExchangeAlternatives(aIdx - 1, aIdx);
        }

        ///<summary>
        /// Moves the alternative at position aIdx to the next position.
        ///</summary>
        public void MoveAlternativeNext(int aIdx)
        {
            ExchangeAlternatives(aIdx, aIdx + 1);
        }

        ///<summary>
        ///  Removes an attribute from the list of attributes of all alternatives.
        ///</summary>
        public void ExcludeAttribute(DexiAttribute aAtt)
        {
            for (int i = 0; i < AltCount; i++)
                fAlternatives[i].ExcludeAttribute(aAtt);
        }

        ///<summary>
        ///  Attributes not contained in this list of attributes are removed from all alternatives.
        ///</summary>
        public void UseAttributes(DexiList<DexiAttribute> aAtts)
        {
            for (int i = 0; i < AltCount; i++)
                fAlternatives[i].UseAttributes(aAtts);
        }

        ///<summary>
        /// Clears all existing alternatives in to this list and add new alternatives into it from the given list.
        /// Inserted alternatives are copies of the alternatives of the given list. If aAppend is equal to true, clearing
        /// of this list list will not be done.
        ///</summary>
        public void Assign(IDexiAlternatives aAlts, bool aAppend = false)
        {
            // Clearing happens before the null check, so Assign(null) without append still empties
            // this list.
            if (!aAppend)
                Clear();
            if (aAlts == null)
                return;
            // Each source alternative is copied, so this list never shares alternative objects
            // with aAlts. Assigning a list to itself with aAppend false clears it first and adds
            // nothing.
            for (int i = 0, lCount = aAlts.AltCount; i < lCount; i++)
                AddAlternative(aAlts.get_Alternative(i).Copy() as IDexiAlternative);
        }

        ///<summary>
        /// The number of alternatives currently in this list.
        ///</summary>
        public int AltCount
        {
            get { return GetAltCount(); }
        }

        ///<summary>
        /// The value of the given attribute in the alternative with the given index.
        ///</summary>
        [IndexerName("AltValue")]
        public DexiValue this[int aIdx, DexiAttribute aAtt]
        {
            // Both accessors index fAlternatives directly, so an out-of-range aIdx throws; a
            // missing attribute only gives null.
            get { return GetAltValue(aIdx, aAtt); }
            set { SetAltValue(aIdx, aAtt, value); }
        }

        ///<summary>
        /// The alternative at the given position/index.
        ///</summary>
        [SpecialName]
        public IDexiAlternative get_Alternative(int aIdx)
        {
            return GetAlternative(aIdx);
        }

        ///<summary>
        /// Sets the alternative at the given position/index. The given value will be normalized if it is not of type DexiAlternative.
        ///</summary>
        [SpecialName]
        public void set_Alternative(int aIdx, IDexiAlternative value)
        {
            SetAlternative(aIdx, value);
        }
    }
}
