using System;
using System.Runtime.CompilerServices;

namespace DexiUtils {

    /// <summary>
    /// Vectors is the product of integer intervals [fLow[i], fHigh[i]], walked in mixed-radix order
    /// where the last dimension changes fastest. A dimension with low greater than high is skipped
    /// by every walk, index and comparison that checks ValidBound.
    /// </summary>
    public class Vectors {

        // Vectors contains the data structures, procedures and functions defining fundamental vector operations of a product of integer intervals 

        int[] fLow = null;                   // lower bounds
        int[] fHigh = null;                  // upper bounds
        int[] fBase = null;                  // base vector
        int[] fVector = null;                // current state in the ordering

        /// <summary>
        /// Builds place values from the last dimension backwards. Example: bounds 0..2 and 1..4
        /// give sizes 3 and 4, so the base is [4, 1]. A skipped dimension keeps base 0 and does not
        /// grow the running product.
        /// </summary>
        protected void DefineBase() {
            int i;
            fBase = Utils.NewIntArray(GetDim(), 0);
            int vRuningBase = 1;
            for (i = Utils.UpperBound(fBase); i >= 0; --i)
                if (ValidBound(i)) {
                    fBase[i] = vRuningBase;
                    // The product is not checked for overflow, so the total number of vectors must
                    // fit in an int.
                    vRuningBase *= GetDimSize(i);  
                }
        } // DefineBase

        //  Special functions

        protected int GetDim() {
            int vResult = Utils.UpperBound(fLow) + 1;
            return vResult;
        } // GetDim

        protected int[] GetLowVector() {
            int[] vResult = Utils.CopyIntArray(fLow);
            return vResult;
        } // GetLowVector 

        protected int[] GetHighVector() {
            int[] vResult = Utils.CopyIntArray(fHigh);
            return vResult;
        } // GetHighVector

        protected int GetLowBound(int dIdx) {
            int vResult = fLow[dIdx];
            return vResult;
        } // GetLowBound

        protected int GetHighBound(int dIdx) {
            int vResult = fHigh[dIdx];
            return vResult;
        } // GetHighBound

        protected int GetDimSize(int dIdx) {
            int vResult = fHigh[dIdx] - fLow[dIdx] + 1;
            return vResult;
        } // GetDimSize

        protected int[] GetDimSizeVector() {
            int i;
            int[] vResult = Utils.NewIntArray(Dim, 0);
            for (i = 0; i < Dim; ++i)
                vResult[i] = get_DimSize(i);
            return vResult;
        } // GetDimSizeVector

        protected int[] GetBaseVector() {
            int[] vResult = Utils.CopyIntArray(fBase);
            return vResult;
        } // GetBaseVector

        protected int GetBase(int dIdx) {
            int vResult = fBase[dIdx];
            return vResult;
        } // GetBase

        /// <summary>
        /// Returns the internal array, so changes by the caller alter the state without validation;
        /// use VectorCopy for a snapshot.
        /// </summary>
        protected int[] GetVector() {
            int[] vResult = fVector;
            return vResult;
        } // GetVector

        protected int[] GetVectorCopy() {
            int[] vResult = Utils.CopyIntArray(fVector);
            return vResult;
        } // GetVectorCopy

        protected void SetVector(int[] aVec) {
            if (!ValidVector(aVec)) 
                throw new ArgumentException(String.Format("Vectors.SetVector: Inappropriate vector {0}", Utils.IntArrayToStr(aVec)));
            // Stores a copy so the caller cannot later change the state past the validation above.
            fVector = Utils.CopyIntArray(aVec);
        } // SetVector

        protected int GetVecIndex(int dIdx) {
            int vResult = fVector[dIdx];
            return vResult;
        } // GetVecIndex

        protected int GetIndex() {
            int vResult = IndexOf(fVector);
            return vResult;
        } // GetIndex

        protected void SetIndex(int aIdx) {
            fVector = VectorOf(aIdx);
        } // SetIndex

        protected int GetCount() {
            int i;
            int vResult = 0;
            // The first valid dimension has the largest base, so its base times its size is the
            // total count. With no valid dimension the count is 0.
            for(i = 0; i <= Utils.UpperBound(fBase); ++i) {
                if (ValidBound(i)) return fBase[i] * GetDimSize(i);
            }
            return vResult;                
        } // GetCount


        //  Operations on sets of vectors

        protected bool ComparableVectors(int[] aVec1, int[] aVec2, out int aCompare) {
            int i;
            aCompare = 0;
            // The same reference, including both null, counts as comparable and equal.
            bool equals = aVec1 == aVec2;
            if (equals) return true;
            bool vResult = (aVec1 != null && aVec2 != null
                && Utils.UpperBound(aVec1) == Utils.UpperBound(aVec2));
            for( i = 0; vResult && i <= Utils.UpperBound(aVec1); ++i) { 
                if (ValidBound(i))  
                    if (aVec1[i] < aVec2[i]) { 
                        vResult = vResult && aCompare <= 0;
                        aCompare = -1;
                    } 
                    else if (aVec1[i] > aVec2[i]) { 
                        vResult = vResult && aCompare >= 0;
                        aCompare = 1;
                    };
            };

            return vResult;
        } // ComparableVectors

        //   Static functions

        public static bool ValidBounds(int[] aLow, int[] aHigh) {           
            bool vResult = (aLow != null && aHigh != null
                && (Utils.UpperBound(aLow) == Utils.UpperBound(aHigh)));
            return vResult;
        } // ValidBounds


        public static bool Comparable(int[] aVec1, int[] aVec2) {
            int vCompare;
            bool vResult = Comparable(aVec1, aVec2, out vCompare);
            return vResult;
        } // Comparable

        /// <summary>
        /// Same rule as ComparableVectors but over every position, including ones an instance would
        /// skip.
        /// </summary>
        public static bool Comparable(int[] aVec1, int[] aVec2, out int aCompare) {
            int i;
            aCompare = 0;
            bool equals = aVec1 == aVec2;
            if (equals) return true;
            bool vResult = (aVec1 != null && aVec2 != null
                && Utils.UpperBound(aVec1) == Utils.UpperBound(aVec2));
            for( i = 0; vResult && i <= Utils.UpperBound(aVec1); ++i) { 
                if (aVec1[i] < aVec2[i]) { 
                    vResult = vResult && aCompare <= 0;
                    aCompare = -1;
                } 
                else if (aVec1[i] > aVec2[i]) { 
                    vResult = vResult && aCompare >= 0;
                    aCompare = 1;
                };

            };
            return vResult;
        } // Comparable


        public static PrefCompare Compare(int[] aVec1, int[] aVec2) {
            int vCompare;
            PrefCompare vResult;
    
            if (!Comparable(aVec1, aVec2, out vCompare)) 
                vResult = PrefCompare.No;
                else 
                    vResult = Values.IntToPrefCompare(vCompare);
            return vResult;
        } // Compare 



        /// <summary>
        /// Throws ArgumentException when either bound is null or the lengths differ.
        /// </summary>
        public Vectors(int[] aLow, int[] aHigh) {
            SetBounds(aLow, aHigh);
        } // Vectors.Create
      
        //   These predicates are class Vectors-specific, i.e. they are not necessarily applicable to some subclasses

        public bool ValidBound(int dIdx) {
            bool vResult = (ValidDimIndex(dIdx)) && !(fLow[dIdx] > fHigh[dIdx]);
            return vResult;
        } // ValidBound

        public bool ValidDimIndex(int dIdx) {
            bool vResult = Values.WithinBounds(dIdx, 0, GetDim()-1);
            return vResult;
        } // ValidDimIndex
      
        public bool ValidIndex(int aIdx) {
            bool vResult = Values.WithinBounds(aIdx, 0, GetCount()-1);
            return vResult;
        } // ValidIndex
      
        public bool ValidVector(int[] aVec) {
            int vComp1; int vComp2;
            bool vResult = aVec != null && Utils.UpperBound(aVec) == GetDim() -1;
            // The vector must lie between the bounds: fLow <= aVec and fHigh >= aVec
            // componentwise.
            if (vResult) vResult = (ComparableVectors(fLow, aVec, out vComp1) &&
                ComparableVectors(fHigh, aVec, out vComp2)) && (vComp1 <= 0 && !(vComp2 < 0));
            return vResult;
        } // ValidVector


        //  Procedures

        public void SetBounds(int[] aLow, int[] aHigh) {
            // Defines new bound vectors and modifies the current state vector to be equal to the lower bound vector  
            if (!ValidBounds(aLow, aHigh)) 
                throw new ArgumentException(String.Format("Vectors.SetBounds: Inappropriate bounds: {0}:{1}", aLow, aHigh));
            fLow = Utils.CopyIntArray(aLow);
            fHigh = Utils.CopyIntArray(aHigh);
            DefineBase();
            // New bounds make the old state meaningless, so the state restarts at the lowest
            // vector.
            First();
        } // SetBounds

        public void AssignBounds(ref int[] aLow, ref int[] aHigh) {
            // Identical to SetBounds, but avoids copying with Assign and, by this, corrupts the values of original parameter variables.
            // The corrupted variables are set to NIL: AssignBounds is only designed for use when input parameter values are irrelevant afterwards
            if (!ValidBounds(aLow, aHigh)) 
                throw new ArgumentException(String.Format("Vectors.AssignBounds: Inappropriate bounds: {0}:{1}", aLow, aHigh));
            fLow = aLow;
            fHigh = aHigh;
            aLow = null; aHigh = null;
            DefineBase();
            First();
        } // AssignBounds

        public void First() {
            // Sets the current state to the first (lowest) vector in the ordering 
            fVector = Utils.CopyIntArray(fLow);            
        } // First

        public void Last() {
            // Sets the current state to the last (highest) vector in the ordering 
            fVector = Utils.CopyIntArray(fHigh);            
        } // Last

        /// <summary>
        /// Works like an odometer. Example with low [0,1] and high [1,2]: [0,2] becomes [1,1]. From
        /// [1,2] it wraps to [0,1] and returns true.
        /// </summary>
        public bool Next() {
            // Chain-Increments the current state vector
            // If it reaches the upper bound, sets the current value to the lower bound and increments the state with higher dimension
            // If there is an overflow because of a loop, it returns true, otherwise false            
            int i;
            bool vResult = true;
            for(i = GetDim() - 1; i >= 0 && vResult; --i) 
                if (ValidBound(i)) { 
                    ++fVector[i];
                    if (fVector[i] > fHigh[i]) fVector[i] = fLow[i]; else vResult = false;
                };
            vResult = !vResult;
            return vResult;
        } // Next

        /// <summary>
        /// Returns true when the state wrapped from the lowest vector round to the highest.
        /// </summary>
        public bool Prior() {
            // Inverse operation of the procedure Next           
            int i;
            bool vResult = true;
            for(i = GetDim() - 1; i >= 0 && vResult; --i) 
                if (ValidBound(i)) {      
                   --fVector[i];
                   if (fVector[i] < fLow[i]) fVector[i] = fHigh[i]; else vResult = false;
                };
            vResult = !vResult;
            return vResult;
        } // Prior

    
        //   Functions

        public int IndexOf(int[] aVec) {
            // Returns the index of the vector aVec in the ordering

            int i;
            int vResult = 0;
            if (!ValidVector(aVec))  
                throw new ArgumentException(String.Format("Vectors.IndexOf: Inappropriate vector {0}", Utils.IntArrayToStr(aVec)));
            // Example: base [4,1], low [0,1], vector [2,3] gives 2*4 + (3-1)*1 = 10.
            for (i = GetDim() - 1; i >= 0; --i) 
                if (ValidBound(i))     
                    vResult = vResult + fBase[i] * (aVec[i] - fLow[i]);
            return vResult;
        } // IndexOf

        public int[] VectorOf(int aIdx) {
            // Returns the vector corresponding to the input index

            int i;
            int[] vResult = Utils.NewIntArray(GetDim(), 0);
            if (!ValidIndex(aIdx))  
                throw new ArgumentException(String.Format("Vectors.VectorOf: Inappropriate index {0}", aIdx));
            // Inverse of IndexOf. Index 10 with base [4,1] and low [0,1] gives 10/4 = 2, then
            // remainder 2 gives 2/1+1 = 3, so the result is [2,3]. Skipped dimensions stay 0.
            for (i = 0; i < GetDim(); ++i) 
                if (ValidBound(i)) {
                    vResult[i] = aIdx / fBase[i] + fLow[i];
                    aIdx = aIdx % fBase[i];
                }
            return vResult;
        } // VectorOf

        //      Derived Functions

        public PrefCompare CompareVectors(int[] aVec1, int[] aVec2) {
            int vCompare;
            PrefCompare vResult;
    
            if (!ComparableVectors(aVec1, aVec2, out vCompare)) 
                vResult = PrefCompare.No;
            else 
                vResult = Values.IntToPrefCompare(vCompare);
            return vResult;
        } // CompareVectors

        //      Properties

        public int Dim {
            get { return GetDim(); }
        }

        public int[] LowVector {
            get { return GetLowVector(); }
        }

        public int[] HighVector {
            get { return GetHighVector(); }
        }

        //  read-only indexed properties

        [IndexerName("LowBound")]
        public int this[int dIdx] {
            get { return GetLowBound(dIdx); }
        }

        public int get_HighBound(int dIdx) {
            return GetHighBound(dIdx);
        }

        public int get_DimSize(int dIdx) {
            return GetDimSize(dIdx);
        }

        public int[] DimSizeVector {
            get { return GetDimSizeVector(); }
        }

        public int[] BaseVector {
            get { return GetBaseVector(); }
        }

        public int get_Base(int dIdx) {
            return GetBase(dIdx);
        }

        public int[] Vector {
            get { return GetVector(); }
            set { SetVector(value); }
        }

        public int[] VectorCopy {
            get { return GetVectorCopy(); }
        }

        public int get_VecIndex(int dIdx) {
            return GetVecIndex(dIdx);
        }

        public int Index {
            get { return GetIndex(); }
            set { SetIndex(value); }
        }

        public int Count {
            get { return GetCount(); }
        }

    } // class Vectors

} // DexiUtils
