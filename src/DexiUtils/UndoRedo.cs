using System;
using System.Collections.Generic;
using System.Linq;

namespace DexiUtils
{
	public class UndoState
	{
		/// State of objects being undone/redone at an instance of this class
		private Dictionary<IUndoable, IUndoable> fState;

		/// Take states of aObjects, reusing states from aCompareWith where they are equal to the current object states
		public UndoState(List<IUndoable> aObjects, UndoState aCompareWith = null)
		{
			fState = new Dictionary<IUndoable, IUndoable>();
			if (aObjects != null)
			{
				foreach (IUndoable LObject in aObjects)
				{
					IUndoable LState = null;
					if (aCompareWith != null) LState = aCompareWith[LObject];
					// Reuses the earlier snapshot object when the state is unchanged, so
					// CompareWith can treat the pair as equal by reference without calling
					// EqualStateAs. A missing earlier entry, or a changed one, takes a fresh
					// snapshot.
					if ((LState == null) || !LObject.EqualStateAs(LState)) LState = LObject.GetUndoState();
					fState[LObject] = LState;
				}
			}
		}

		/// State of objects being undone/redone at an instance of this class
		public Dictionary<IUndoable, IUndoable> State => fState;

		/// Get undo state of aObject
		[System.Runtime.CompilerServices.IndexerName("StateOf")]
		public IUndoable this[IUndoable aObject]
		{
			get
			{
				IUndoable LState;
				return fState.TryGetValue(aObject, out LState) ? LState : null;
			}
		}

		/// Gives a structure with differences of this state compared to aState
		public UndoStateComparison CompareWith(UndoState aState)
		{
			UndoStateComparison result = new UndoStateComparison();
			result.Equal = new List<IUndoable>();
			result.Different = new List<IUndoable>();
			result.Added = new List<IUndoable>();
			result.Deleted = new List<IUndoable>();
			List<IUndoable> LObjectList = fState.Keys.ToList();
			if (LObjectList != null)
			{
				foreach (IUndoable LObject in LObjectList)
				{
					IUndoable LState1 = fState[LObject];
					IUndoable LState2;
					if (aState == null) LState2 = null; else LState2 = aState[LObject];
					// An object with no state in aState counts as Added; when aState is null,
					// every object of this state is Added.
					if (LState2 == null)
					{
						result.Added.Add(LObject);
					}
					else if (LState1 == LState2)
					{
						result.Equal.Add(LObject);
					}
					else if (LObject.EqualStateAs(LState2))
					{
						result.Equal.Add(LObject);
					}
					else
					{
						result.Different.Add(LObject);
					}
				}
			}
			// Deleted holds objects present only in aState; it stays empty when aState is null.
			if (aState != null)
			{
				LObjectList = aState.State.Keys.ToList();
				if (LObjectList != null)
				{
					foreach (IUndoable LObject in LObjectList)
					{
						if (!fState.ContainsKey(LObject))
						{
							result.Deleted.Add(LObject);
						}
					}
				}
			}
			return result;
		}

		/// Set objects to the states in this undo state instance
		public void Apply()
		{
			// Keys are copied to a list before SetUndoState is called on each object.
			List<IUndoable> LObjectList = fState.Keys.ToList();
			if (LObjectList != null)
			{
				foreach (IUndoable LObject in LObjectList)
				{
					IUndoable LState = fState[LObject];
					LObject.SetUndoState(LState);
				}
			}
		}
	}
}

namespace DexiUtils
{ 
	/// Utilities for collecting undoable objects and their states

	public static class UndoUtils
	{
		/// Filter only IUndoable elements from aList to a new List<IUndoable>
		public static List<IUndoable> UndoableList(List<object> aList)
		{
			List<IUndoable> results = new List<IUndoable>();
			if (aList != null)
			{
				foreach (var item in aList)
				{
					if (item is IUndoable)
					{
						results.Add(item as IUndoable);
					}
				}
			}
			return results;
		}

		// Add aObject to aList, like in CollectUndoableObjects.
		public static void Include(List<IUndoable> aList, object aObject)
		{
			if ((aObject != null) && aObject is IUndoable)
			{
				IUndoable aObjectX = aObject as IUndoable;
				// IndexOf keeps the list free of duplicates, at a linear cost per insert.
				if (aList.IndexOf(aObjectX) < 0)
				{
					aList.Add(aObjectX);
				}
			}
		}

		// Add items of aObjects to aList, like in CollectUndoableObjects.
		public static void Include(List<IUndoable> aList, IEnumerable<object> aObjects)
		{
			if (aObjects != null)
			{
				IEnumerator<object> LEnumerator = aObjects.GetEnumerator();
				if (LEnumerator != null)
				{
					try
					{
						while (LEnumerator.MoveNext())
						{
							object aObject = LEnumerator.Current;
							Include(aList, aObject);
						}
					}
					finally
					{
						LEnumerator.Dispose();
					}
				}
			}
		}

		// Add aObject plus objects referenced recursively from it to aList, like in CollectUndoableObjects.
		public static void IncludeRecursive(List<IUndoable> aList, object aObject)
		{
			if ((aObject != null) && aObject is IUndoable) 
			{
				IUndoable aObjectX = aObject as IUndoable;
				// The object is added before CollectUndoableObjects runs, so a cycle of references
				// that comes back to it stops here instead of recursing forever.
				if (aList.IndexOf(aObjectX) < 0)
				{
					aList.Add(aObjectX);
					aObjectX.CollectUndoableObjects(aList);
				}
			}
		}

		// Add elements of aObjects plus objects referenced recursively from them to aList, like in CollectUndoableObjects.
		public static void IncludeRecursive(List<IUndoable> aList, IEnumerable<object> aObjects)
		{
			if (aObjects != null)
			{
				IEnumerator<object> LEnumerator = aObjects.GetEnumerator();
				if (LEnumerator != null)
				{
					try
					{
						while (LEnumerator.MoveNext())
						{
							object aObject = LEnumerator.Current;
							IncludeRecursive(aList, aObject);
						}
					}
					finally
					{
						LEnumerator.Dispose();
					}
				}
			}
		}

		/// Create a list of undo states from a list of undoable objects (list of IUndoable)
		public static List<IUndoable> UndoStates(List<IUndoable> aList)
		{
			List<IUndoable> result = new List<IUndoable>();
			if (aList != null)
			{
				foreach (IUndoable item in aList)
				{
					// Assumes no null items: a null in aList throws here.
					result.Add(item.GetUndoState());
				}
			}
			return result;
		}
	}
}

namespace DexiUtils
{ 
	/// generic undo / redo handling
	/// call Clear at beginning and AddState at subsequent steps
	/// set Active to false to suspend this functionality

	public abstract class UndoRedo<Tstate> : IUndoRedo<Tstate> where Tstate : class
	{
		private Tstate fState;     // current state

		/// Useful overrides

		/// Get state of the relevant object into a new instance of Tstate.
		public abstract Tstate GetObjectState();

		/// Apply aState(or all the current default state if applicable) to the relevant objects.
		public abstract void SetObjectState(Tstate aState = null);

		// methods to override and call:

		protected virtual bool GetActive()
		{
			var result = fActive;
			return result;
		}

		protected virtual void SetActive(bool aActive)
		{
			// Any real change of Active drops all undo and redo history; setting the same value
			// keeps it.
			if (aActive == fActive) return;
			fActive = aActive;
			Clear();

		}

		// internal values

		private bool fActive;       // false: do not add states, check CanRedo, CanUndo

		protected bool GetCanUndo()
		{
			var result = fActive && (UndoCount > 0);
			return result;
		}

		protected bool GetCanRedo()
		{
			var result = fActive && (RedoCount > 0);
			return result;
		}
		// undo/redo states
		private Stack<Tstate> fUndoStack = new Stack<Tstate>();   // undo stack
		private Stack<Tstate> fRedoStack = new Stack<Tstate>();   // redo stack

		public UndoRedo()
		{
			// Undo starts active; Active turned off makes AddState and SetState do nothing and
			// CanUndo and CanRedo false.
			fActive = true;
		}

		/// Clear undo/redo buffers
		public virtual void Clear()
		{
			fUndoStack.Clear();
			fRedoStack.Clear();
		}

		/// Undo action:
		///  - add state to the redo stack
		///  - take the last state from the undo stack
		///  - if not found, do nothing
		///  - if found, apply this state
		public virtual void Undo()
		{
			if (!CanUndo) return;
			// A null current state (before any AddState or SetState) is not saved, so undoing from
			// it cannot be redone.
			if (fState != null) fRedoStack.Push(fState);
			Tstate LState = fUndoStack.Pop();
			fState = LState;
			SetObjectState(LState);
		}

		/// Redo action:
		///  - add state to the undo stack
		///  - take the last state from the redo stack
		///  - if not found, do nothing
		///  - if found, apply this state
		public virtual void Redo()
		{
			if (!CanRedo) return;
			if (fState != null) fUndoStack.Push(fState);
			Tstate LState = fRedoStack.Pop();
			fState = LState;
			SetObjectState(LState);
		}

		/// A new state: push the current state to the undo stack and make aState the current state
		/// Call when the user makes a change
		public virtual void AddState(Tstate aState = null)
		{
			if (!fActive) return;
			// The first AddState after Clear only sets the current state; nothing is pushed since
			// fState is still null. Clear does not reset fState, so a later AddState pushes the
			// old state.
			if (fState != null) fUndoStack.Push(fState);   // save previous state for undo, clear redo
			SetState(aState);
		}

		/// Overwrite the current state
		public virtual void SetState(Tstate aState = null)
		{
			if (!fActive) return;
			// With no argument the live objects are captured through GetObjectState.
			if (aState == null) aState = GetObjectState(); // aState = Current state of the relevant object(s) default
			fState = aState;
			// Any new or overwritten state drops redo history, since it forks from the undone
			// path.
			fRedoStack.Clear();
		}

		/// Return state object that would be undone next, null if undo not possible.
		public virtual Tstate PeekUndoState()
		{
			Tstate result;
			// Peeking ignores Active and returns the top even while CanUndo is false.
			result = UndoCount != 0 ? fUndoStack.Peek() : null;
			return result;
		}

		/// Return state object that would be redone next, null if redo not possible.
		public virtual Tstate PeekRedoState()
		{
			Tstate result;
			result = RedoCount != 0 ? fRedoStack.Peek() : null;
			return result;
		}

		/// The current undo/redo state
		public Tstate State
		{
			get => fState;
			set => SetState(value);
		}
		public int UndoCount
		{
			get => fUndoStack.Count;
		}


		public int RedoCount
		{
			get => fRedoStack.Count;
		}


		public bool CanUndo
		{
			get => GetCanUndo();
		}

		public bool CanRedo
		{
			get => GetCanRedo();
		}

		public bool Active
		{
			get => GetActive();
			set => SetActive(value);
		}
	}
}

namespace DexiUtils
{ 
	public partial class SetOfChar {
		public static bool EqualSets(SetOfChar aSet1, SetOfChar aSet2) {
			// Two nulls are equal through ReferenceEquals; exactly one null is unequal.
			bool result = ReferenceEquals(aSet1,aSet2)
				? true : (Utils.BothNonNil(aSet1,aSet2) && aSet1.fChars.All(aSet2.Contains) && aSet2.fChars.All(aSet1.Contains));
			return result;
		}

		public static SetOfChar CopySet(SetOfChar aSet) {
			SetOfChar result = aSet != null ? new SetOfChar(aSet) : null;
			return result;
		}

		public SetOfChar() {
			this.fChars = "";
		}
		// copy constructor
		public SetOfChar(SetOfChar aSet) {
			this.fChars = aSet.fChars;
		}
		// will include all the elements of aChars
		public SetOfChar(IEnumerable<char> aChars) : this() { // this(): set the character string to an empty string
			if (aChars != null) {
				var chs = aChars.GetEnumerator();
				if (chs != null)
					try { while (chs.MoveNext()) { var ch = chs.Current; this.Include(ch); } }
					finally { chs.Dispose(); }
			}
		}
		// will not check for duplicates
		public SetOfChar(string aString) {
			// The string is stored as given; repeated characters stay.
			this.fChars = aString;
		}

		public void Include(SetOfChar aSet) {
			this.Include(aSet.fChars as IEnumerable<char>);
		}

		// will include all the elements of aChars
		public void Include(IEnumerable<char> aChars) {
			if (aChars != null) {
				var chs = aChars.GetEnumerator();
				if (chs != null)
					try { while (chs.MoveNext()) { var ch = chs.Current; this.Include(ch); } }
					finally { chs.Dispose(); }
			}
		}

		public void Exclude(SetOfChar aSet) {
			this.Exclude(aSet.fChars as IEnumerable<char>);
		}

		// will exclude all the elements of aChars
		public void Exclude(IEnumerable<char> aChars) {
			if (aChars != null) {
				var chs = aChars.GetEnumerator();
				if (chs != null)
					try { while (chs.MoveNext()) { var ch = chs.Current; this.Exclude(ch); } }
					finally { chs.Dispose(); }
			}
		}

		public bool Contains(char aChar) {
			bool result;
			// Linear search over the stored string.
			result = fChars.IndexOf(aChar, 0) >= 0;
			return result;
		}

		public string Chars { get => fChars; }

		private string fChars;       // set of characters stored in a string
	}
  
	
}

namespace DexiUtils {
	using System;
	using System.Collections.Generic;
	using System.Linq;
	
	public class SetOfInt {
		public static bool EqualSets(SetOfInt aSet1, SetOfInt aSet2) {
			bool result = ReferenceEquals(aSet1,aSet2)
				? true : (Utils.BothNonNil(aSet1,aSet2) && aSet1.EqualsTo(aSet2));
			return result;
		}
		
		public static SetOfInt CopySet(SetOfInt aSet) {
			SetOfInt result = aSet != null ? new SetOfInt(aSet) : null;
			return result;
		}
		
		public SetOfInt() {
			this.fInts = new int[] {};
		}
		// includes all ints from aFrom to aTo
		public SetOfInt(int aFrom, int aTo) {
			// Leaves fInts built by All.
			this.All(aFrom,aTo);
		}
		public SetOfInt(int[] aArr) {
			// The trailing -1 is passed to CopyIntArray as given; a null result is replaced by an
			// empty array.
			this.fInts = Utils.CopyIntArray(aArr,0,-1);
			if (this.fInts == null) this.fInts = new int[] {};
		}

		public SetOfInt(SetOfInt aSet) {
			this.fInts = Utils.CopyIntArray(aSet != null ? aSet.fInts : null,0,-1);
		}

		public void Clear() {
			this.fInts = new int[] {};
		}

		// clears the set and includes all integers from aFrom to aTo
		public void All(int aFrom, int aTo) {
			// An empty range (aTo < aFrom) gives an empty set. For example, All(3, 5) gives {3, 4,
			// 5}.
			this.fInts = new int[Math.Max(aTo-aFrom+1,0)];
			var LLimit = (fInts != null ? fInts.Length : 0)-1;
			for (var LIndex = 0; LIndex <= LLimit; LIndex++) {
				fInts[LIndex] = aFrom;
				aFrom++;
			}
		}

		public virtual void Include(int aInt) {
			if (!this.Contains(aInt)) {
				// Grows the array by one and writes the new value to the last slot, so insertion
				// order is kept but not sorted.
				this.fInts = Utils.CopyIntArray(this.fInts,0,(this.fInts != null ? this.fInts.Length : 0)+1);
				this.fInts[(this.fInts != null ? this.fInts.Length : 0)-1] = aInt;
			}
		}

		public void Include(SetOfInt aSet) {
			this.Include(aSet.fInts as IEnumerable<int>);
		}

		public void Include(IEnumerable<int> aInts) {
			if (aInts != null) {
				var ints = aInts.GetEnumerator();
				if (ints != null)
					try { while (ints.MoveNext()) { var i = ints.Current; this.Include(i); } }
					finally { ints.Dispose(); }
			}
		}

		public virtual void Exclude(int aInt) {
			var LIndex = Utils.IntArrayIndex(fInts,aInt);
			if (LIndex >= 0) fInts = Utils.IntArrayDelete(fInts,LIndex);
		}

		public void Exclude(SetOfInt aSet) {
			this.Exclude(aSet.fInts as IEnumerable<int>);
		}

		public void Exclude(IEnumerable<int> aInts) {
			if (aInts != null) {
				var ints = aInts.GetEnumerator();
				if (ints != null)
					try { while (ints.MoveNext()) { var i = ints.Current; this.Exclude(i); } }
					finally { ints.Dispose(); }
			}
		}

		public void IncludeIndex(int aInt) {
			var LLimit = (fInts != null ? fInts.Length : 0)-1;
			// Shifts every stored index through InsertIndex with aInt before adding aInt itself,
			// so aInt is not shifted.
			for (var LIndex = 0; LIndex <= LLimit; LIndex++) fInts[LIndex] = Utils.InsertIndex(fInts[LIndex],aInt);
			this.Include(aInt);
		}

		public void ExcludeIndex(int aInt) {
			// aInt is removed first, so only the remaining indices are shifted by DeleteIndex.
			this.Exclude(aInt);
			var LLimit = (fInts != null ? fInts.Length : 0)-1;
			for (var LIndex = 0; LIndex <= LLimit; LIndex++) fInts[LIndex] = Utils.DeleteIndex(fInts[LIndex],aInt);
		}

		// for all numbers replace the value 1 with value 2 and vice versa
		public void Exchange(int aInt1, int aInt2) {
			var LLimit = (fInts != null ? fInts.Length : 0)-1;
			for (var LIndex = 0; LIndex <= LLimit; LIndex++) {
				// The else keeps a value that was just changed from being swapped back in the same
				// step.
				if (fInts[LIndex] == aInt1) fInts[LIndex] = aInt2;
				else if (fInts[LIndex] == aInt2) fInts[LIndex] = aInt1;
			}
		}

		// for all numbers move index from aInt1 to aInt2 respecting other indices
		public void Move(int aInt1, int aInt2) {
			var LLimit = (fInts != null ? fInts.Length : 0)-1;
			for (var LIndex = 0; LIndex <= LLimit; LIndex++) fInts[LIndex] = Utils.MoveIndex(fInts[LIndex],aInt1,aInt2);
		}

		public bool Contains(int aInt) {
			bool result = (Utils.IntArrayIndex(this.fInts,aInt) >= 0);
			return result;
		}

		public bool EqualsTo(SetOfInt aSet) {
			bool result = true;
			// Set equality checks containment both ways, so duplicates or order in either array do
			// not matter. aSet must not be null.
			if (this.fInts != null)
				foreach (var LInt in this.fInts)
					if (!aSet.Contains(LInt)) return false;
			if (aSet.fInts != null)
				foreach (var LInt in aSet.fInts)
					if (!this.Contains(LInt)) return false;
			return result;
		}

		public override string ToString() {
			string result = Utils.IntArrayToStr(this.fInts);
			return result;
		}

		/// <summary>
		/// Exposes the internal array itself; changes made through it change the set.
		/// </summary>
		public int[] Ints { get => fInts; }

		// copy of members
		public int[] Members { get => Utils.CopyIntArray(fInts,0,-1); }
		
		public int Count { get => fInts != null ? fInts.Length : 0; }

		/// <summary>
		/// Subclasses that write fInts directly must keep it free of duplicates for Contains,
		/// Exclude and EqualsTo to work as sets.
		/// </summary>
		protected int[] fInts;       // items of set in an array; item order has no meaning, should not contain duplicates
	}
}

namespace DexiUtils
{ 
	public class IntPair
	{
		private int fI1;
		private int fI2;

		public int I1 { get => fI1; set => fI1 = value; }
		public int I2 { get => fI2; set => fI2 = value; }

		public IntPair(int aI1, int aI2)
		{
			fI1 = aI1;
			fI2 = aI2;
		}
	}
}
