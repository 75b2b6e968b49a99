/*
 * Models one node of an attribute tree: each node holds its ordered inputs, a back reference to
 * its parent, an optional link to another node, a scale, a function and one value per alternative.
 * Structural queries such as Level, Right, TreeIndent and ParentIndices walk the Parent chain or
 * recurse down from the root. The Collect methods gather descendants through InclInputs, filtered
 * by a predicate that is often one of the MetaClass tests reached through the static wrappers.
 * Input edits keep fInputs either null or non-empty and set each new child's Parent, alternative
 * values are stored as copies, and the undo methods snapshot and restore every field.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DexiUtils;

namespace DexiLibrary {
    public partial class DexiAttribute : DexiObject {

		/// <summary>
		/// Ordered child attributes. AddInput creates the list, and the Delete/Remove methods set
		/// it back to null once it empties, so null stands for "no inputs" and InpCount and IsBasic
		/// rely on that.
		/// </summary>
		private DexiList<DexiAttribute> fInputs;
		/// <summary>
		/// Back reference set by AddInput, InsertInput and ReplaceAttribute. Removing a child from
		/// fInputs does not clear the child's reference.
		/// </summary>
		private DexiAttribute fParent;
		/// <summary>
		/// Optional reference to another attribute. When it is set, IsLinked is true, and the
		/// evaluation and collection code reads values or basic inputs from it instead of from this
		/// node.
		/// </summary>
		private DexiAttribute fLink;
        private DexiScale fScale;
		private DexiFunction fFunction;
		/// <summary>
		/// One value per alternative, indexed by alternative number. The setters and AddAltValue
		/// store copies made by CopyValue, so callers' objects are never kept.
		/// </summary>
		private System.Collections.Generic.List<DexiValue> fAltValues;
        private String fID;
        /// <summary>
        /// Tree drawing characters. TreeIndent writes these same characters as string literals
        /// rather than through the constants.
        /// </summary>
        public const char TreeLineNone = '.';
        public const char TreeLineThru = '|';
        public const char TreeLineLink = '*';
        public const char TreeLineLast = '+';
        public const char TreeLineLine = '-';
        
        protected Int32 GetInpCount() {
            // A null list counts as zero inputs, so leaf nodes need no empty list object.
            Int32 Inp_Count = (fInputs != null ? fInputs.Count : 0);
            return Inp_Count;
        }
        
        protected DexiAttribute GetInputs(Int32 aIdx) {
            DexiAttribute Inputs = fInputs[aIdx];
            return Inputs;
        }
        
        protected void SetInputs(Int32 aIdx, DexiAttribute aAtt) {
            fInputs[aIdx] = aAtt;
        }
        
        /// <summary>
        /// Counts the Parent hops up to the root, so a root is level 0 and its inputs are level 1.
        /// The walk is repeated on every call, so the cost grows with depth.
        /// </summary>
        protected Int32 GetLevel() {
            DexiAttribute VAttr;
            Int32 Level = 0;
            VAttr = this;
            while (VAttr.Parent != null) {
                Level = (Level + 1);
                VAttr = VAttr.Parent;
            }
            return Level;
        }
        
        protected Boolean GetIsBasic() {
            Boolean IsBasic = false;
            // A node is basic exactly when it has no inputs. Having a scale or a function plays no
            // part.
            IsBasic = (InpCount == 0);
            return IsBasic;
        }
        
        protected Boolean GetIsBasicNonLinked() {
            Boolean IsBasicNonLinked = false;
            IsBasicNonLinked = (IsBasic && !IsLinked);
            return IsBasicNonLinked;
        }
        
        protected Boolean GetIsAggregate() {
            Boolean IsAggregate = false;
            IsAggregate = !IsBasic;
            return IsAggregate;
        }
        
        protected Boolean GetIsLinked() {
            Boolean IsLinked = false;
            IsLinked = !(Link == null);
            return IsLinked;
        }
        
        protected Boolean GetIsRoot() {
            Boolean IsRoot = false;
            IsRoot = (Parent == null);
            return IsRoot;
        }
        
        protected Boolean GetIsContinuous() {
            Boolean IsContinuous = false;
            IsContinuous = DexiLibrary.DexiScale.MetaClass.Instance.ScaleIsContinuous(Scale);
            return IsContinuous;
        }
        
        protected Boolean GetIsDiscrete() {
            Boolean IsDiscrete = false;
            IsDiscrete = DexiLibrary.DexiScale.MetaClass.Instance.ScaleIsDiscrete(Scale);
            return IsDiscrete;
        }
        
        /// <summary>
        /// Multiplies the value counts of all input scales to get the number of input combinations.
        /// For inputs with 3, 2 and 5 values the result is 3*2*5 = 30, and a node without inputs
        /// gives 1.
        /// </summary>
        protected Int64 GetSpaceSize() {
            Int64 SpaceSize = 0;
            Int32 iI = 0;
            SpaceSize = 1;
            {
                Int32 lCount = InpCount;
                for(iI = 0; iI < lCount; iI++)
                {
                    DexiAttribute vAtt = this[iI];
                    // An input without a scale makes the size unknown, reported as -1.
                    if ((vAtt == null ? null : vAtt.Scale) == null) {
                        return -1;
                    }
                    if (vAtt.Scale.IsDistributable) {
                        // If the multiplication throws, the size is pinned to Int64.MaxValue.
                        // SpaceSizeOf returns -1 in the same situation.
                        try {
                            SpaceSize = SpaceSize * vAtt.Scale.Count;
                        }
                        catch  {
                            SpaceSize = 9223372036854775807;
                        }
                    } else {
                        return -1;
                    }
                }
            }
            return SpaceSize;
        }
        
        /// <summary>
        /// Returns the next node at the same depth in a pre-order walk from the root, which may sit
        /// under a different parent. It returns null when this node is the last one at its depth.
        /// FindRight carries the search state in a RightRecord passed by ref.
        /// </summary>
        protected DexiAttribute GetRight() {
            RightRecord gr = new RightRecord();

            DexiAttribute lRoot;
            gr.lSelf = this;
            gr.lResult = null;
            lRoot = this;
            while (lRoot.Parent != null) {
                lRoot = lRoot.Parent;
            }
            // A starting depth of -1 matches no real depth (they start at 0), so nodes met before
            // this one are never chosen.
            gr.lLev = -1;
            FindRight(ref gr, lRoot, 0);
            DexiAttribute Right = gr.lResult;
            return Right;
        }
        
        protected DexiNodeStatus GetNodeStatus() {
            DexiNodeStatus NodeStatus = new DexiNodeStatus();
            // Decision order: a linked node is Linked whatever else it has. A basic node is typed
            // by its scale (continuous or discrete), or InputType when it has no scale. An
            // aggregate with a function is PartiallyFunctional when Determined is below 1, else
            // FullyFunctional. An aggregate without a function is FunctionCreatable or
            // FunctionSelectable depending on CanCreateAnyFunctionOn, or FunctionUndefined when it
            // has no scale.
            NodeStatus = ((IsLinked == true) ? DexiNodeStatus.Linked : ((IsBasic == true) ? ((Scale != null) ? ((Scale.IsContinuous == true) ? DexiNodeStatus.ContinuousType : DexiNodeStatus.DiscreteType) : DexiNodeStatus.InputType) : ((Funct != null) ? ((Funct.Determined < 1d) ? DexiNodeStatus.PartiallyFunctional : DexiNodeStatus.FullyFunctional) : ((Scale != null) ? ((DexiLibrary.DexiFunction.MetaClass.Instance.CanCreateAnyFunctionOn(this) == true) ? DexiNodeStatus.FunctionCreatable : DexiNodeStatus.FunctionSelectable) : DexiNodeStatus.FunctionUndefined))));
            return NodeStatus;
        }
        
        /// <summary>
        /// Recursive step of the Collect methods. The condition only decides whether this node is
        /// added; its inputs are visited either way.
        /// </summary>
        protected void InclInputs(DexiList<DexiAttribute> aList, AttributeCondition aCond = null) {
            Int32 iI = 0;
            // Stops when this node is already in the list. This keeps a node from being visited
            // twice and also stops a CollectInputs(true) caller from adding itself again.
            if (aList.Contains(this)) {
                return;
            }
            if (aCond != null ? aCond(this) : true) {
                aList.Add(this);
            }
            {
                Int32 lCount = InpCount;
                for(iI = 0; iI < lCount; iI++)
                {
                    this[iI].InclInputs(aList, aCond);
                }
            }
        }
        
        protected Int32 GetOutValCount() {
            Int32 OutValCount = 0;
            OutValCount = ( (this.Scale == null) ? 0 : this.Scale.Count );
            return OutValCount;
        }
        
        protected Int32 GetAltCount() {
            Int32 AltCount = 0;
            // Reads fAltValues without a null check, so this relies on the constructor and
            // CopyAltValuesFrom always leaving a list in place.
            AltCount = this.fAltValues.Count;
            return AltCount;
        }
        
        protected DexiValue GetAltValue(Int32 aIdx) {
            DexiValue AltValue = this.fAltValues[aIdx];
            return AltValue;
        }
        
        protected void SetAltValue(Int32 aIdx, DexiValue aValue) {
            this.fAltValues[aIdx] = DexiValue.MetaClass.Instance.CopyValue(aValue);
        }
        
        protected String GetAltText(Int32 aIdx) {
            String AltText = null;
            DexiValue Vl;
            Vl = GetAltValue(aIdx);
            // Converts the stored value to text through DexiValue's ToString, passing true and -1
            // as its two options.
            AltText = DexiValue.MetaClass.Instance.ToString(Vl, true, -1);
            return AltText;
        }
        
        protected void SetAltText(Int32 aIdx, String aString) {
            // The parser is chosen by the scale: integer parsing for a discrete scale,
            // floating-point parsing for a continuous one, and generic FromString when there is no
            // scale. The parsed value is then stored as a copy through SetAltValue.
            DexiValue Vl = (fScale != null ? (!fScale.IsContinuous ? DexiValue.MetaClass.Instance.FromIntString(aString, true) : DexiValue.MetaClass.Instance.FromFltString(aString, true)) : DexiValue.MetaClass.Instance.FromString(aString, true));
            SetAltValue(aIdx, Vl);
        }

        // old "option" synonyms of GetAltText/SetAltText
        protected String GetOptText(Int32 aIdx) => GetAltText(aIdx);

        protected void SetOptText(Int32 aIdx, String aString) => SetAltText(aIdx, aString);
        
        /// <summary>
        /// Static wrappers that forward to the shared MetaClass.Instance. They have the
        /// AttributeCondition shape, so the Collect methods can pass them as predicates.
        /// </summary>
        public static bool AttributeIsBasic (DexiLibrary.DexiAttribute aAtt) {
            return DexiAttribute.MetaClass.Instance.AttributeIsBasic(aAtt);
        }
        
        public static bool AttributeIsBasicNonLinked (DexiLibrary.DexiAttribute aAtt) {
            return DexiAttribute.MetaClass.Instance.AttributeIsBasicNonLinked(aAtt);
        }
        
        public static bool AttributeIsAggregate (DexiLibrary.DexiAttribute aAtt) {
            return DexiAttribute.MetaClass.Instance.AttributeIsAggregate(aAtt);
        }
        
        public static bool AttributeIsRoot (DexiLibrary.DexiAttribute aAtt) {
            return DexiAttribute.MetaClass.Instance.AttributeIsRoot(aAtt);
        }
        
        public static bool AttributeIsDiscretization (DexiLibrary.DexiAttribute aAtt) {
            return DexiAttribute.MetaClass.Instance.AttributeIsDiscretization(aAtt);
        }
        
        public static bool AttributeAtLevel (DexiLibrary.DexiAttribute aAtt, Int32 aLevel, Boolean aIncludeLinked = false) {
            return DexiAttribute.MetaClass.Instance.AttributeAtLevel(aAtt, aLevel, aIncludeLinked);
        }
        
        public static bool AttributeAtLevelIntersection (DexiLibrary.DexiAttribute aAtt, Int32 aLevel, Boolean aIncludeLinked = false) {
            return DexiAttribute.MetaClass.Instance.AttributeAtLevelIntersection(aAtt, aLevel, aIncludeLinked);
        }
        
        public static DexiList<DexiAttribute> PruneList (DexiLibrary.DexiAttribute aAttribute, Int32 aLevel) {
            return DexiAttribute.MetaClass.Instance.PruneList(aAttribute, aLevel);
        }
        
        public static void ReplaceAttribute (DexiLibrary.DexiAttribute aOld, DexiLibrary.DexiAttribute aNew) {
            DexiAttribute.MetaClass.Instance.ReplaceAttribute(aOld, aNew);
        }
        
        public static System.Int64 SpaceSizeOf (System.Collections.Generic.IEnumerable<DexiLibrary.DexiAttribute> aAtts) {
            return DexiAttribute.MetaClass.Instance.SpaceSizeOf(aAtts);
        }

        /// <summary>
        /// The base object is built with empty name and description, and the arguments are then
        /// assigned through the properties. Inputs, parent, scale, link and function start as null,
        /// and the alternative list starts empty but not null.
        /// </summary>
        public DexiAttribute(String aName = "", String aDesc = "") : base("", "") {
            fInputs = null;
            fParent = null;
            fScale = null;
            fLink = null;
            this.Name = aName;
            this.Description = aDesc;
            this.fFunction = null;
            this.fAltValues = new System.Collections.Generic.List<DexiValue>();
        }

        /// <summary>
        /// Drops the function, the scale and the inputs, but keeps Parent, Link, ID and the
        /// alternative values. The children being dropped keep their Parent pointing here.
        /// </summary>
        public void Clear() {
            fFunction = null;
            fScale = null;
            fInputs = null;
        }

        public System.Int32 InpIndex(DexiAttribute aAtt) {
            // Returns -1 both when the node has no inputs and when aAtt is not among them.
            System.Int32 InpIndex = (this.fInputs != null ? this.fInputs.IndexOf(aAtt) : -1);
            return InpIndex;
        }

        public System.Int32 ParentIndex() {
            System.Int32 ParentIndex = -1;
            // Gives this node's position in its parent's inputs, or -1 for a root.
            ParentIndex = ( (this.Parent == null) ? -1 : this.Parent.InpIndex(this) );
            return ParentIndex;
        }

        public System.Int32 IndexOfValue(System.String aName) {
            System.Int32 IndexOfValue = -1;
            // Looks up a value by name in the scale, returning -1 when there is no scale.
            IndexOfValue = ( (this.Scale == null) ? -1 : this.Scale.IndexOfValue(aName) );
            return IndexOfValue;
        }

        /// <summary>
        /// For each input, gives the highest value index of its scale: Count-1, or 0 when the scale
        /// has one value or fewer or is missing. A 3-value scale gives 2, while Dimension reports 3
        /// for the same scale.
        /// </summary>
        public System.Int32[] Domain() {
            System.Int32 iI = 0;
            DexiScale VScale;
            System.Int32[] Domain = Utils.NewIntArray(InpCount, 0);
            {
                System.Int32 lCount = InpCount;
                for(iI = 0; iI < lCount; iI++)
                {
                    VScale = (this[iI] == null ? null : this[iI].Scale);
                    Domain[iI] = ((!(VScale == null) == true) ? ((VScale.Count > 1) == true ? VScale.Count - 1 : 0) : 0);
                }
            }
            return Domain;
        }

        public System.Int32[] Dimension() {
            System.Int32 iI = 0;
            DexiScale VScale;
            System.Int32[] Dimension = Utils.NewIntArray(InpCount, 0);
            {
                System.Int32 lCount = InpCount;
                for(iI = 0; iI < lCount; iI++)
                {
                    VScale = (this[iI] == null ? null : this[iI].Scale);
                    // A missing input or scale counts as dimension 0.
                    Dimension[iI] = ((!(VScale == null) == true) ? VScale.Count : 0);
                }
            }
            return Dimension;
        }

        /// <summary>
        /// True when aAtt is a proper ancestor of this node. The walk starts at Parent, so a node
        /// never affects itself.
        /// </summary>
        public System.Boolean Affects(DexiAttribute aAtt) {
            System.Boolean Affects = false;
            DexiAttribute P;
            Affects = false;
            P = Parent;
            while (P != null && !Affects) {
                Affects = P == aAtt;
                P = P.Parent;
            }
            return Affects;
        }

        public System.Boolean Depends(DexiAttribute aAtt) {
            System.Boolean Depends = false;
            // Reversed from Affects: true when this node is a proper ancestor of aAtt.
            Depends = aAtt.Affects(this);
            return Depends;
        }

        public System.Boolean AffectsFunction() {
            System.Boolean AffectsFunction = false;
            // True when this node has its own function, or when it has none but its parent has
            // one.
            AffectsFunction = (Funct == null ? (Parent != null && Parent.Funct != null) : true);
            return AffectsFunction;
        }

        public System.Collections.Generic.List<DexiAttribute> AllInputs() {
            // The as cast hands back the stored list object rather than a copy, so edits through
            // the result change this node's inputs without setting Parent links. When the node has
            // no inputs the result is null.
            System.Collections.Generic.List<DexiAttribute> AllInputs = this.fInputs as System.Collections.Generic.List<DexiAttribute>;
            return AllInputs;
        }

        public System.Collections.Generic.List<DexiAttribute> UnorderedInputs() {
            System.Collections.Generic.List<DexiAttribute> UnorderedInputs = new System.Collections.Generic.List<DexiAttribute>();
            System.Collections.Generic.IEnumerator<DexiAttribute> lEnum;
            DexiAttribute Att;
            if (fInputs != null) {
                lEnum = fInputs.GetEnumerator();
                if (lEnum != null) {
                    try {
                        while (lEnum.MoveNext()) {
                            Att = lEnum.Current;
                            // Keeps only the non-null inputs whose scale order is None. Inputs
                            // without a scale are skipped.
                            if (Att != null && Att.Scale != null && Att.Scale.Order == DexiOrder.None) {
                                UnorderedInputs.Add(Att);
                            }
                        }
                    }
                    finally {
                        lEnum.Dispose();
                    }
                }
            }
            return UnorderedInputs;
        }

        /// <summary>
        /// Collects all descendants (not this node) in depth-first pre-order, each appearing once,
        /// optionally filtered by aCond.
        /// </summary>
        public void CollectInputs(DexiList<DexiAttribute> aList, AttributeCondition aCond = null) {
            System.Int32 iI = 0;
            {
                System.Int32 lCount = InpCount;
                for(iI = 0; iI < lCount; iI++)
                {
                    this[iI].InclInputs(aList, aCond);
                }
            }
        }

        public DexiList<DexiAttribute> CollectInputs(AttributeCondition aCond = null) {
            DexiList<DexiAttribute> CollectInputs = new DexiList<DexiAttribute>();
            this.CollectInputs(CollectInputs, aCond);
            return CollectInputs;
        }

        public DexiList<DexiAttribute> CollectInputs(System.Boolean aIncludeSelf, AttributeCondition aCond = null) {
            DexiList<DexiAttribute> CollectInputs = new DexiList<DexiAttribute>();
            if (aIncludeSelf) {
                // Self is added before the descent, and InclInputs' duplicate check keeps it from
                // being added twice.
                CollectInputs.Add(this);
            }
            this.CollectInputs(CollectInputs, aCond);
            return CollectInputs;
        }

        public void CollectBasic(DexiList<DexiAttribute> aList) {
            CollectInputs(aList,  AttributeIsBasic);
        }

        public DexiList<DexiAttribute> CollectBasic() {
            DexiList<DexiAttribute> CollectBasic = new DexiList<DexiAttribute>();
            this.CollectBasic(CollectBasic);
            return CollectBasic;
        }

        public void CollectBasicNonLinked(DexiList<DexiAttribute> aList) {
            CollectInputs(aList,  AttributeIsBasicNonLinked);
        }

        public DexiList<DexiAttribute> CollectBasicNonLinked() {
            DexiList<DexiAttribute> CollectBasicNonLinked = new DexiList<DexiAttribute>();
            this.CollectBasicNonLinked(CollectBasicNonLinked);
            return CollectBasicNonLinked;
        }

        /// <summary>
        /// Gathers the leaves whose values feed evaluation. A non-linked leaf is taken as is. A
        /// linked leaf is replaced by its link target when that target is basic; when the target is
        /// an aggregate, that target's own evaluation leaves are collected instead, recursively.
        /// </summary>
        public void CollectBasicForEvaluation(DexiList<DexiAttribute> aList) {
            DexiList<DexiAttribute> lBasic = new DexiList<DexiAttribute>();
            System.Int32 iI = 0;
            CollectBasic(lBasic);
            {
                System.Int32 lLast = lBasic.Count - 1;
                for(iI = 0; iI <= lLast; iI++)
                {
                    if (lBasic[iI].IsLinked == false) {
                        aList.Include(lBasic[iI]);
                    } else {
                        DexiAttribute lLink = lBasic[iI].Link;
                        if (lLink.IsBasic == true) {
                            aList.Include(lLink);
                        } else {
                            lLink.CollectBasicForEvaluation(aList);
                        }
                    }
                }
            }
        }

        public DexiList<DexiAttribute> CollectBasicForEvaluation() {
            DexiList<DexiAttribute> CollectBasicForEvaluation = new DexiList<DexiAttribute>();
            this.CollectBasicForEvaluation(CollectBasicForEvaluation);
            return CollectBasicForEvaluation;
        }

        public void CollectBasicForExpansion(DexiList<DexiAttribute> aList) {
            System.Int32 iI = 0;
            // First collects the evaluation leaves into aList, then rewrites the list in place.
            // Each leaf with a continuous scale and a parent is replaced by that parent, so the
            // entries before aList's initial length are also subject to the replacement.
            CollectBasicForEvaluation(aList);
            {
                System.Int32 lLast = aList.Count - 1;
                for(iI = 0; iI <= lLast; iI++)
                {
                    DexiAttribute LAtt = aList[iI];
                    if (DexiScale.MetaClass.Instance.ScaleIsContinuous(LAtt == null ? null : LAtt.Scale) == true && (LAtt == null ? null : LAtt.Parent) != null) {
                        aList[iI] = LAtt.Parent;
                    }
                }
            }
        }

        public DexiList<DexiAttribute> CollectBasicForExpansion() {
            DexiList<DexiAttribute> CollectBasicForExpansion = new DexiList<DexiAttribute>();
            this.CollectBasicForExpansion(CollectBasicForExpansion);
            return CollectBasicForExpansion;
        }

        public void CollectAggregate(DexiList<DexiAttribute> aList) {
            CollectInputs(aList,  AttributeIsAggregate);
        }

        public DexiList<DexiAttribute> CollectAggregate() {
            DexiList<DexiAttribute> CollectAggregate = new DexiList<DexiAttribute>();
            this.CollectAggregate(CollectAggregate);
            return CollectAggregate;
        }

        /// <summary>
        /// Levels here are absolute depths from the tree root, computed by Level, not depths
        /// relative to this node. PruneList, by contrast, counts from its start node. All
        /// descendants are gathered first and then filtered.
        /// </summary>
        public void CollectLevel(DexiList<DexiAttribute> aList, System.Int32 aLevel, System.Boolean aIncludeLinked = false) {
            DexiList<DexiAttribute> NList = new DexiList<DexiAttribute>();
            System.Collections.Generic.IEnumerator<DexiAttribute> lEnum;
            DexiAttribute Att;
            CollectInputs(NList,  null);
            if (NList != null) {
                lEnum = NList.GetEnumerator();
                if (lEnum != null) {
                    try {
                        while (lEnum.MoveNext()) {
                            Att = lEnum.Current;
                            // The test goes through GetMetaClass(), so a subclass's MetaClass
                            // override applies here, whereas the static wrappers always use
                            // DexiAttribute.MetaClass.Instance.
                            if ((GetMetaClass() as DexiAttribute.MetaClass).AttributeAtLevel(Att, aLevel, aIncludeLinked)) {
                                aList.Add(Att);
                            }
                        }
                    }
                    finally {
                        lEnum.Dispose();
                    }
                }
            }
        }

        public DexiList<DexiAttribute> CollectLevel(System.Int32 aLevel, System.Boolean aIncludeLinked = false) {
            DexiList<DexiAttribute> CollectLevel = new DexiList<DexiAttribute>();
            this.CollectLevel(CollectLevel, aLevel, aIncludeLinked);
            return CollectLevel;
        }

        /// <summary>
        /// Builds a cut through the tree: descendants at depth aLevel, plus leaves that end above
        /// that depth. With aLevel 2, a leaf at depth 1 is included alongside the depth-2 nodes.
        /// </summary>
        public void CollectLevelIntersection(DexiList<DexiAttribute> aList, System.Int32 aLevel, System.Boolean aIncludeLinked = false) {
            DexiList<DexiAttribute> NList = new DexiList<DexiAttribute>();
            System.Collections.Generic.IEnumerator<DexiAttribute> lEnum;
            DexiAttribute Att;
            CollectInputs(NList,  null);
            if (NList != null) {
                lEnum = NList.GetEnumerator();
                if (lEnum != null) {
                    try {
                        while (lEnum.MoveNext()) {
                            Att = lEnum.Current;
                            if ((GetMetaClass() as DexiAttribute.MetaClass).AttributeAtLevelIntersection(Att, aLevel, aIncludeLinked)) {
                                aList.Add(Att);
                            }
                        }
                    }
                    finally {
                        lEnum.Dispose();
                    }
                }
            }
        }

        public DexiList<DexiAttribute> CollectLevelIntersection(System.Int32 aLevel, System.Boolean aIncludeLinked = false) {
            DexiList<DexiAttribute> CollectLevelIntersection = new DexiList<DexiAttribute>();
            this.CollectLevelIntersection(CollectLevelIntersection, aLevel, aIncludeLinked);
            return CollectLevelIntersection;
        }

        /// <summary>
        /// Builds the prefix that draws this node's tree line. The node itself gets "+" when it is
        /// its parent's last input and "*" otherwise. Each ancestor below the root adds "." in
        /// front if it is a last child and "|" otherwise, and the first character is then dropped.
        /// </summary>
        public System.String TreeIndent() {
            System.String TreeIndent = "";
            DexiAttribute lPar;
            TreeIndent = "";
            if (Parent == null) {
                return TreeIndent;
            }
            if (Parent.InpIndex(this) >= Parent.InpCount - 1) {
                TreeIndent = "+";
            } else {
                TreeIndent = "*";
            }
            lPar = Parent;
            while (lPar.Parent != null) {
                if (lPar.Parent.InpIndex(lPar) >= lPar.Parent.InpCount - 1) {
                    TreeIndent = "." + TreeIndent;
                } else {
                    TreeIndent = "|" + TreeIndent;
                }
                lPar = lPar.Parent;
            }
            // Dropping the first character means a direct child of the root gets "". For a root R
            // with inputs A and B, where B has inputs C and D, the node D builds ".+" and returns
            // "+".
            TreeIndent = TreeIndent.Substring(1);
            return TreeIndent;
        }

        /// <summary>
        /// Returns the path from the root as input positions, outermost first. For the second input
        /// of the root's first input the result is [0, 1], and a root gives an empty array.
        /// </summary>
        public System.Int32[] ParentIndices() {
            System.Collections.Generic.List<System.Int32> Res = new System.Collections.Generic.List<System.Int32>();
            DexiAttribute lPar;
            DexiAttribute lAtt;
            System.Int32 lInd = 0;
            lAtt = this;
            lPar = Parent;
            while (lPar != null) {
                lInd = lPar.InpIndex(lAtt);
                Res.Insert(0, lInd);
                lAtt = lPar;
                lPar = lPar.fParent;
            }
            System.Int32[] ParentIndices = Res.ToArray();
            return ParentIndices;
        }

        /// <summary>
        /// A null argument is ignored. Only the new Parent link is set; if aAtt is already an input
        /// elsewhere, that parent's list is left unchanged.
        /// </summary>
        public void AddInput(DexiAttribute aAtt) {
            if (aAtt == null) {
                return;
            }
            if (fInputs == null) {
                fInputs = new DexiList<DexiAttribute>();
            }
            fInputs.Add(aAtt);
            aAtt.fParent = this;
        }

        public void InsertInput(System.Int32 aIdx, DexiAttribute aAtt) {
            if (aAtt == null) {
                return;
            }
            // Any index at or past the end appends through AddInput. This also covers a node with
            // no list yet, because InpCount is then 0.
            if (aIdx >= InpCount) {
                AddInput(aAtt);
            } else {
                fInputs.Insert(aIdx, aAtt);
                aAtt.fParent = this;
            }
        }

        public void DeleteInputs() {
            fInputs = null;
        }

        /// <summary>
        /// Removing the last input resets fInputs to null, keeping the rule that an empty input
        /// list is stored as null.
        /// </summary>
        public void DeleteInput(System.Int32 aIdx) {
            fInputs.RemoveAt(aIdx);
            if (InpCount == 0) {
                fInputs = null;
            }
        }

        public void DeleteInput(DexiAttribute aAtt) {
            fInputs.Exclude(aAtt);
            if (InpCount == 0) {
                fInputs = null;
            }
        }

        /// <summary>
        /// Returns the removed child, whose Parent still points to this node.
        /// </summary>
        public DexiAttribute RemoveInput(System.Int32 aIdx) {
            DexiAttribute RemoveInput = null;
            RemoveInput = fInputs[aIdx];
            fInputs.RemoveAt(aIdx);
            if (InpCount == 0) {
                fInputs = null;
            }
            return RemoveInput;
        }

        public DexiAttribute RemoveInput(DexiAttribute aAtt) {
            DexiAttribute RemoveInput = null;
            System.Int32 lIdx = 0;
            lIdx = this.fInputs.IndexOf(aAtt);
            // Returns null when aAtt is not one of the inputs.
            RemoveInput = (lIdx >= 0 ? this.RemoveInput(lIdx) : null);
            return RemoveInput;
        }

        public void MoveInputPrev(System.Int32 aIdx) {
            // Swaps with the neighbour before it, so aIdx must be at least 1.
            fInputs.Exchange(aIdx - 1, aIdx);
        }

        public void MoveInputPrev(DexiAttribute aAtt) {
            MoveInputPrev(InpIndex(aAtt));
        }

        public void MoveInputNext(System.Int32 aIdx) {
            // Swaps with the neighbour after it, so aIdx must be below InpCount-1.
            fInputs.Exchange(aIdx + 1, aIdx);
        }

        public void MoveInputNext(DexiAttribute aAtt) {
            MoveInputNext(InpIndex(aAtt));
        }

        /// <summary>
        /// When neither this node nor its parent has a function, a discrete scale or null is
        /// allowed, and a continuous scale only for lSoleBasicInput. Otherwise null is refused. A
        /// discrete scale must be assignment-compatible with the current one, and a continuous
        /// scale additionally needs lSoleBasicInput.
        /// </summary>
        public System.Boolean CanSetScale(DexiScale aScale) {
            System.Boolean CanSetScale = false;
            DexiFunction lParentFunct;
            lParentFunct = (Parent == null ? null : Parent.Funct);
            System.Boolean lSoleBasicInput = false;
            // A sole basic input is a leaf without its own function that is its parent's only
            // input, where the parent's function, if any, is not a DexiTabularFunction.
            lSoleBasicInput = (IsBasic && Funct == null && Parent != null && Parent.InpCount == 1 && !(lParentFunct is DexiTabularFunction));
            CanSetScale = ((Funct == null && lParentFunct == null) ? ((aScale != null ? aScale.IsDiscrete : true) ? true : lSoleBasicInput) : ((aScale != null) ? (aScale.IsDiscrete ? DexiScale.MetaClass.Instance.AssignmentCompatibleScales(Scale, aScale) : (aScale.IsContinuous && lSoleBasicInput && DexiScale.MetaClass.Instance.AssignmentCompatibleScales(Scale, aScale))) : false));
            return CanSetScale;
        }

        /// <summary>
        /// Resizes the alternative list to aCount, padding the end with copies of null and trimming
        /// from the end. Existing entries below aCount are kept, and a count of zero or less clears
        /// the list.
        /// </summary>
        public void CleanAltValues(System.Int32 aCount) {
            if (aCount <= 0) {
                fAltValues.Clear();
                return;
            }
            while (AltCount < aCount) {
                AddAltValue(null);
            }
            while (AltCount > aCount) {
                DeleteAltValue(AltCount - 1);
            }
        }

        /// <summary>
        /// Stores a copy of aValue and returns its index, which is the new last position.
        /// </summary>
        public System.Int32 AddAltValue(DexiValue aValue) {
            DexiValue lVal = DexiValue.MetaClass.Instance.CopyValue(aValue);
            System.Int32 AddAltValue = 0;
            this.fAltValues.Add(lVal);
            AddAltValue = this.fAltValues.Count - 1;
            return AddAltValue;
        }

        public System.Int32 InsertAltValue(System.Int32 aIdx, DexiValue aValue) {
            System.Int32 InsertAltValue = 0;
            // An index at or past the end appends. Otherwise a null placeholder is inserted first,
            // so set_AltValue can store the copy at that position.
            if (aIdx >= fAltValues.Count) {
                InsertAltValue = AddAltValue(aValue);
            } else {
                InsertAltValue = aIdx;
                DexiValue lVal = null;
                this.fAltValues.Insert(aIdx, lVal);
                set_AltValue(InsertAltValue, aValue);
            }
            return InsertAltValue;
        }

        public DexiValue RemoveAltValue(System.Int32 aIdx) {
            DexiValue RemoveAltValue = null;
            // Returns the stored object itself (not a copy) before it is removed from the list.
            RemoveAltValue = this.get_AltValue(aIdx);
            DeleteAltValue(aIdx);
            return RemoveAltValue;
        }

        public void DeleteAltValue(System.Int32 aIdx) {
            this.fAltValues.RemoveAt(aIdx);
        }

        public void MoveAltValue(System.Int32 aFrom, System.Int32 aTo) {
            Utils.MoveList< DexiLibrary.DexiValue>(fAltValues, aFrom, aTo);
        }

        /// <summary>
        /// Moves one step toward the front by swapping with the neighbour, so aIdx must be at least
        /// 1.
        /// </summary>
        public void MoveAltValuePrev(System.Int32 aIdx) {
            ExchangeAltValues(aIdx - 1, aIdx);
        }

        public void MoveAltValueNext(System.Int32 aIdx) {
            ExchangeAltValues(aIdx, aIdx + 1);
        }

        public void ExchangeAltValues(System.Int32 aIdx1, System.Int32 aIdx2) {
            Utils.ExchangeList< DexiLibrary.DexiValue>(fAltValues, aIdx1, aIdx2);
        }

        /// <summary>
        /// Passes a scale-value insertion at aIdx on to every alternative value that is a
        /// DexiIntValue. Null or non-integer values are skipped, and nothing is done when there is
        /// no scale or the scale is continuous.
        /// </summary>
        public void InsertScaleValue(System.Int32 aIdx) {
            System.Int32 iI = 0;
            if (Scale != null ? Scale.IsContinuous : true) {
                return;
            }
            {
                System.Int32 lLast = AltCount - 1;
                for(iI = 0; iI <= lLast; iI++)
                {
                    if (fAltValues[iI] != null && fAltValues[iI] is DexiLibrary.DexiIntValue == true) {
                        ((fAltValues[iI] as DexiLibrary.DexiIntValue)).Insert(aIdx);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern as InsertScaleValue, applying a scale-value deletion at aIdx to each
        /// integer alternative value.
        /// </summary>
        public void DeleteScaleValue(System.Int32 aIdx) {
            System.Int32 iI = 0;
            if (Scale != null ? Scale.IsContinuous : true) {
                return;
            }
            {
                System.Int32 lLast = AltCount - 1;
                for(iI = 0; iI <= lLast; iI++)
                {
                    if (fAltValues[iI] != null && fAltValues[iI] is DexiLibrary.DexiIntValue == true) {
                        ((fAltValues[iI] as DexiLibrary.DexiIntValue)).Delete(aIdx);
                    }
                }
            }
        }

        /// <summary>
        /// Same pattern, applying a duplication of scale value aIdx to each integer alternative
        /// value.
        /// </summary>
        public void DuplicateScaleValue(System.Int32 aIdx) {
            System.Int32 iI = 0;
            if (Scale != null ? Scale.IsContinuous : true) {
                return;
            }
            {
                System.Int32 lLast = AltCount - 1;
                for(iI = 0; iI <= lLast; iI++)
                {
                    if (fAltValues[iI] != null && fAltValues[iI] is DexiLibrary.DexiIntValue == true) {
                        ((fAltValues[iI] as DexiLibrary.DexiIntValue)).Duplicate(aIdx);
                    }
                }
            }
        }

        public void MoveScaleValue(System.Int32 aFrom, System.Int32 aTo) {
            System.Int32 iI = 0;
            // Moving a value onto its own position is treated as a no-op, so the alternative
            // values are not visited.
            if ((Scale != null ? Scale.IsContinuous : true) || aFrom == aTo) {
                return;
            }
            {
                System.Int32 lLast = AltCount - 1;
                for(iI = 0; iI <= lLast; iI++)
                {
                    if (fAltValues[iI] != null && fAltValues[iI] is DexiLibrary.DexiIntValue == true) {
                        ((fAltValues[iI] as DexiLibrary.DexiIntValue)).Move(aFrom, aTo);
                    }
                }
            }
        }

        public void ReverseAltValues() {
            System.Int32 iI = 0;
            // Reversing only applies to a discrete, ordered scale with at least two values. The
            // short-circuit OR checks for a null scale first, before Order and Count are read.
            if ((Scale != null ? Scale.IsContinuous : true) || Scale.Order == DexiOrder.None || Scale.Count <= 1) {
                return;
            }
            {
                System.Int32 lLast = AltCount - 1;
                for(iI = 0; iI <= lLast; iI++)
                {
                    DexiValue lVal;
                    lVal = fAltValues[iI];
                    if (lVal is DexiLibrary.DexiIntValue) {
                        (lVal as DexiLibrary.DexiIntValue).Reverse(0, Scale.Count - 1);
                    }
                }
            }
        }

        public DexiValue FullValue() {
            DexiValue FullValue = null;
            // A continuous scale gives null. Otherwise the value is the set of every scale index,
            // or the empty set when there is no scale.
            FullValue = ( (Scale != null && Scale.IsContinuous) == true ? null : new DexiIntSet(FullSet()) );
            return FullValue;
        }

        public System.Int32[] FullSet() {
            System.Int32[] FullSet = null;
            // Discrete scales give every integer from LowInt to HighInt, continuous scales give
            // null, and a missing scale gives the empty set.
            FullSet = (Scale != null ? (Scale.IsContinuous == true ? null : Values.IntSet(Scale.LowInt, Scale.HighInt)) : Values.EmptySet());
            return FullSet;
        }

        public System.Boolean IsFullSet(System.Int32[] aSet) {
            System.Boolean IsFullSet = false;
            // A node without a scale never reports a full set, even for an empty aSet.
            IsFullSet = (Scale != null ? Values.IntSetEq(aSet, FullSet()) : false);
            return IsFullSet;
        }

        /// <summary>
        /// Copies each stored value with CopyValue into a new list, so the result shares no list
        /// with this node. Returns null only when the stored list itself is null.
        /// </summary>
        public System.Collections.Generic.List<DexiValue> CopyAltValues() {
            System.Collections.Generic.List<DexiValue> CopyAltValues = null;
            System.Collections.Generic.List<DexiValue>.Enumerator lEnum;
            DexiValue Value;
            DexiValue lVal;
            if (fAltValues == null) {
                CopyAltValues = null;
                return CopyAltValues;
            }
            CopyAltValues = new System.Collections.Generic.List<DexiValue>();
            if (fAltValues != null) {
                lEnum = fAltValues.GetEnumerator();
                try {
                    while (lEnum.MoveNext()) {
                        Value = lEnum.Current;
                        lVal = DexiValue.MetaClass.Instance.CopyValue(Value);
                        CopyAltValues.Add(lVal);
                    }
                }
                finally {
                    lEnum.Dispose();
                }
            }
            return CopyAltValues;
        }

        public void CopyAltValuesFrom(DexiAttribute aFrom) {
            // A null source leaves an empty list rather than null, which GetAltCount relies on.
            fAltValues = (aFrom != null ? aFrom.CopyAltValues() : new System.Collections.Generic.List<DexiValue>());
        }
        [Obsolete]
        public void EvalAlternative(System.Int32 aIdx) {
            System.Int32 iI = 0;
            if (IsBasic) {
                if (Link != null) {
                    set_AltValue(aIdx, Link.get_AltValue(aIdx));
                }
                return;
            }
            System.Collections.Generic.List<System.String> Alts = new System.Collections.Generic.List<System.String>();
            System.String Res = "";
            if (Scale != null && Funct != null) {
                {
                    System.Int32 lLast = InpCount - 1;
                    for(iI = 0; iI <= lLast; iI++)
                    {
                        System.String Alt;
                        Alt = this[iI].get_AltText(aIdx);
                        Alts.Add(Alt);
                    }
                }
                Res = Funct.Evaluation(Alts);
            }
            set_AltText(aIdx, Res);
        }
        [Obsolete]
        public void EvalSubtree(System.Int32 aIdx) {
            System.Int32 iI = 0;
            if (Link != null) {
                Link.EvalSubtree(aIdx);
            }
            {
                System.Int32 lLast = InpCount - 1;
                for(iI = 0; iI <= lLast; iI++)
                {
                    this[iI].EvalSubtree(aIdx);
                }
            }
            EvalAlternative(aIdx);
        }
        [Obsolete]
        public void Evaluation() {
            System.Int32 iI = 0;
            if (Link != null) {
                Link.Evaluation();
            }
            {
                System.Int32 lLast = InpCount - 1;
                for(iI = 0; iI <= lLast; iI++)
                {
                    this[iI].Evaluation();
                }
            }
            {
                System.Int32 lLast = AltCount - 1;
                for(iI = 0; iI <= lLast; iI++)
                {
                    EvalAlternative(iI);
                }
            }
        }

        public Int32 InpCount {
            get {
                return GetInpCount();
            }
        }

        /// <summary>
        /// IndexerName gives the indexer the name Inputs in compiled metadata, which other .NET
        /// languages see. The getter and setter go straight to fInputs and throw when there are no
        /// inputs.
        /// </summary>
        [IndexerName("Inputs")]
        public DexiAttribute this[System.Int32 aIdx] {
            get {
                return GetInputs(aIdx);
            }
            set {
                SetInputs(aIdx, value);
            }
        }

        public DexiAttribute Parent {
            get {
                return fParent;
            }
            // The setter only changes this reference; the parent's input list is not updated.
            set {
                fParent = value;
            }
        }

        public DexiAttribute Link {
            get {
                return fLink;
            }
            set {
                fLink = value;
            }
        }

        public String ID {
            get {
                return fID;
            }
            set {
                fID = value;
            }
        }

        public Int32 Level {
            get {
                return GetLevel();
            }
        }

        public DexiAttribute Right {
            get {
                return GetRight();
            }
        }

        public Boolean IsBasic {
            get {
                return GetIsBasic();
            }
        }

        public Boolean IsBasicNonLinked {
            get {
                return GetIsBasicNonLinked();
            }
        }

        public Boolean IsAggregate {
            get {
                return GetIsAggregate();
            }
        }

        public Boolean IsLinked {
            get {
                return GetIsLinked();
            }
        }

        public Boolean IsRoot {
            get {
                return GetIsRoot();
            }
        }

        public Boolean IsContinuous {
            get {
                return GetIsContinuous();
            }
        }

        public Boolean IsDiscrete {
            get {
                return GetIsDiscrete();
            }
        }

        public Int64 SpaceSize {
            get {
                return GetSpaceSize();
            }
        }

        public DexiFunction Funct {
            get {
                return fFunction;
            }
            set {
                fFunction = value;
            }
        }

        public DexiScale Scale {
            get {
                return fScale;
            }
            set {
                fScale = value;
            }
        }

        public Int32 OutValCount {
            get {
                return GetOutValCount();
            }
        }

        public Int32 AltCount {
            get {
                return GetAltCount();
            }
        }

        public System.Collections.Generic.List<DexiValue> AltValues {
            get {
                return fAltValues;
            }
        }

        /// <summary>
        /// SpecialName accessor pairs expose the alternative value and text as indexed members.
        /// Each one forwards to the protected getter or setter of the same name.
        /// </summary>
        [SpecialName]
        public DexiValue get_AltValue(System.Int32 aIdx) {
            return GetAltValue(aIdx);
        }

        [SpecialName]
        public void set_AltValue(System.Int32 aIdx, DexiValue value) {
            SetAltValue(aIdx, value);
        }

        [SpecialName]
        public System.String get_AltText(System.Int32 aIdx) {
            return GetAltText(aIdx);
        }

        [SpecialName]
        public void set_AltText(System.Int32 aIdx, System.String value) {
            SetAltText(aIdx, value);
        }

        [SpecialName]
        public System.String get_OptText(System.Int32 aIdx) {
            return GetOptText(aIdx);
        }

        [SpecialName]
        public void set_OptText(System.Int32 aIdx, System.String value) {
            SetOptText(aIdx, value);
        }

        public DexiNodeStatus NodeStatus {
            get {
                return GetNodeStatus();
            }
        }

		/// <summary>
		/// Inputs, scale and alternative values are gathered recursively, while parent, link and
		/// function are included only as single objects.
		/// </summary>
		public override void CollectUndoableObjects (System.Collections.Generic.List<DexiUtils.IUndoable> aList) {
			base.CollectUndoableObjects (aList);
			DexiUtils.UndoUtils.IncludeRecursive (aList, fInputs as System.Collections.Generic.IEnumerable<object>); 
			DexiUtils.UndoUtils.Include (aList, fParent);
			DexiUtils.UndoUtils.Include (aList, fLink);
			DexiUtils.UndoUtils.IncludeRecursive (aList, fScale);
			DexiUtils.UndoUtils.Include (aList, fFunction);
			DexiUtils.UndoUtils.IncludeRecursive (aList, fAltValues as System.Collections.Generic.IEnumerable<object>); 
		}
		/// <summary>
		/// The snapshot copies the input and alternative lists, so later additions or removals do
		/// not change it. It shares the elements themselves, along with the scale, function, parent
		/// and link objects.
		/// </summary>
		public override DexiUtils.IUndoable GetUndoState () {
			DexiAttribute result = new DexiAttribute ();
			result.AssignObject (this);
			result.fInputs = DexiList<DexiAttribute>.CopyList (fInputs);
			result.fParent = fParent;
			result.fLink = fLink;
			result.fScale = fScale;
			result.fFunction = fFunction;
			result.fAltValues = DexiUtils.Utils.CopyList<DexiValue> (fAltValues);
			result.fID = fID;
			return result;
		}
		/// <summary>
		/// Parent, link, scale and function are compared by reference, and the two lists by
		/// EqualLists.
		/// </summary>
		public override bool EqualStateAs (DexiUtils.IUndoable aObj) =>
			aObj is DexiAttribute a && base.EqualStateAs (a) && DexiUtils.Utils.EqualLists (fInputs, a.fInputs) && fParent == a.fParent && fLink == a.fLink
			&& fScale == a.fScale && fFunction == a.fFunction && DexiUtils.Utils.EqualLists (fAltValues, a.fAltValues) && fID == a.fID;
		public override void SetUndoState (DexiUtils.IUndoable aState) {
			base.SetUndoState (aState);
			DexiAttribute lState = aState as DexiAttribute;
			// The lists are copied again on restore, so the stored state object stays unchanged
			// and can be applied more than once.
			fInputs = DexiList<DexiAttribute>.CopyList (lState.fInputs);
			fParent = lState.fParent;
			fLink = lState.fLink;
			fScale = lState.fScale;
			fFunction = lState.fFunction;
			fAltValues = DexiUtils.Utils.CopyList<DexiValue> (lState.fAltValues);
			fID = lState.fID;
		}

		public override DexiObject.MetaClass GetMetaClass() {
			return MetaClass.Instance;
		}

        /// <summary>
        /// Singleton holder for the attribute tests and utilities, created once in the static
        /// constructor. The protected constructor allows subclasses but blocks outside
        /// instantiation.
        /// </summary>
        public class MetaClass : DexiObject.MetaClass {

            public static readonly DexiAttribute.MetaClass Instance;
            
            static MetaClass() {
                Instance = new DexiAttribute.MetaClass();
            }
            
            protected MetaClass() {
            }

            public override System.Type ActualType() {
                return typeof(DexiAttribute);
            }
            
            public virtual System.Boolean AttributeIsBasic(DexiAttribute aAtt) {
                System.Boolean AttributeIsBasic = false;
                AttributeIsBasic = (aAtt != null ? aAtt.IsBasic : false);
                return AttributeIsBasic;
            }
            
            public virtual System.Boolean AttributeIsBasicNonLinked(DexiAttribute aAtt) {
                System.Boolean AttributeIsBasicNonLinked = false;
                AttributeIsBasicNonLinked = (aAtt != null ? aAtt.IsBasicNonLinked : false);
                return AttributeIsBasicNonLinked;
            }
            
            public virtual System.Boolean AttributeIsAggregate(DexiAttribute aAtt) {
                System.Boolean AttributeIsAggregate = false;
                AttributeIsAggregate = (aAtt != null ? aAtt.IsAggregate : false);
                return AttributeIsAggregate;
            }
            
            public virtual System.Boolean AttributeIsRoot(DexiAttribute aAtt) {
                System.Boolean AttributeIsRoot = false;
                AttributeIsRoot = (aAtt != null ? aAtt.IsRoot : false);
                return AttributeIsRoot;
            }
            
            public virtual System.Boolean AttributeIsDiscretization(DexiAttribute aAtt) {
                // A discretization node has exactly one input, and that input's scale is
                // continuous.
                return (aAtt == null ? false : aAtt.InpCount == 1 ? DexiScale.MetaClass.Instance.ScaleIsContinuous(aAtt[0] == null ? null : aAtt[0].Scale) : false);
            }
            
            public virtual System.Boolean AttributeAtLevel(DexiAttribute aAtt, System.Int32 aLevel, System.Boolean aIncludeLinked = false) {
                System.Boolean AttributeAtLevel = false;
                // Linked nodes are excluded unless aIncludeLinked is true.
                AttributeAtLevel = (aAtt != null ? aAtt.Level == aLevel && (!aIncludeLinked ? !aAtt.IsLinked : true) : false);
                return AttributeAtLevel;
            }
            
            public virtual System.Boolean AttributeAtLevelIntersection(DexiAttribute aAtt, System.Int32 aLevel, System.Boolean aIncludeLinked = false) {
                System.Boolean AttributeAtLevelIntersection = false;
                // Matches a node at exactly aLevel, or a leaf above it. Linked nodes are rejected
                // unless aIncludeLinked is true.
                AttributeAtLevelIntersection = (aAtt != null && !(aAtt.IsLinked && !aIncludeLinked) && (aAtt.Level == aLevel || (aAtt.IsBasic && aAtt.Level < aLevel)));
                return AttributeAtLevelIntersection;
            }
            
            /// <summary>
            /// Returns the descendants exactly aLevel steps below aAttribute, counting aAttribute
            /// as 0, so aLevel 0 gives [aAttribute]. Branches that end earlier contribute nothing.
            /// </summary>
            public virtual DexiList<DexiAttribute> PruneList(DexiAttribute aAttribute, System.Int32 aLevel) {
                DexiList<DexiAttribute> ReturnVal = new DexiList<DexiAttribute>();
                {
                    DexiAttribute.ListRecord Loc = new ListRecord();
                    Loc.aLevel = aLevel;
                    Loc.lList = ReturnVal;
                    AddAtLevel(ref Loc, aAttribute, 0);
                }
                return ReturnVal;
            }

            /// <summary>
            /// aOld must have a parent. aNew takes aOld's position in the parent's inputs, while
            /// aOld keeps its Parent reference.
            /// </summary>
            public virtual void ReplaceAttribute(DexiAttribute aOld, DexiAttribute aNew) {
                DexiAttribute lPar;
                System.Int32 lIdx = 0;
                lPar = aOld.Parent;
                lIdx = lPar.InpIndex(aOld);
                lPar[lIdx] = aNew;
                aNew.Parent = lPar;
            }

            /// <summary>
            /// Product of the scale value counts over a collection: scales with 3 and 4 values give
            /// 12. A null or empty collection gives 0, while a missing or non-distributable scale,
            /// or a thrown multiplication, gives -1 and stops the loop.
            /// </summary>
            public virtual System.Int64 SpaceSizeOf(System.Collections.Generic.IEnumerable<DexiAttribute> aAtts) {
                Int64 Result = 0;
                Int32 VCount = 0;
                Result = 1;
                if (aAtts != null) {
                    System.Collections.Generic.IEnumerator<DexiAttribute> lEnum = aAtts.GetEnumerator();
                    if (lEnum != null) {
                        try {
                            while (lEnum.MoveNext()) {
                                DexiAttribute VAttr = lEnum.Current;
                                VCount = VCount + 1;
                                if ((VAttr == null ? null : VAttr.Scale) == null) {
                                    Result = -1;
                                    break;
                                }
                                if (!VAttr.Scale.IsDistributable) {
                                    Result = -1;
                                    break;
                                }
                                try {
                                    Result = Result * VAttr.Scale.Count;
                                }
                                catch  {
                                    Result = -1;
                                    break;
                                }
                            }
                        }
                        finally {
                            lEnum.Dispose();
                        }
                    }
                }
                if (VCount <= 0) {
                    return 0;
                }
                return Result;
            }

            /// <summary>
            /// Factory method that builds a new attribute with the given name and description.
            /// </summary>
            public object @new(System.String aName, System.String aDesc) {
                return new DexiAttribute(aName, aDesc);
            }
        }

        /// <summary>
        /// State shared through the AddAtLevel recursion by ref: the target depth and the output
        /// list.
        /// </summary>
        private struct ListRecord {
            public Int32 aLevel;
            public DexiList<DexiAttribute> lList;
        }

        /// <summary>
        /// State shared through the FindRight recursion by ref: the found node, the node being
        /// searched from and its depth (-1 until that node is reached).
        /// </summary>
        private struct RightRecord {
            public DexiAttribute lResult;
            public DexiAttribute lSelf;
            public Int32 lLev;
        }

        /// <summary>
        /// Pre-order walk from the root. On reaching the start node it records that node's depth.
        /// The next node visited at that same depth becomes the result, and every further call
        /// returns immediately.
        /// </summary>
        private static void FindRight(ref RightRecord a, DexiAttribute aAtt, Int32 aLev) {
            if (a.lResult != null) {
                return;
            }
            if (aAtt == a.lSelf) {
                a.lLev = aLev;
            } else {
                if (aLev == a.lLev) {
                    a.lResult = aAtt;
                }
            }
            if (a.lResult != null) {
                return;
            }
            {
                Int32 lCount = aAtt.InpCount;
                for(Int32 iI = 0; iI < lCount; iI++)
                {
                    FindRight(ref a, aAtt[iI], (aLev + 1));
                }
            }
        }

        /// <summary>
        /// Collects nodes when their depth equals the target, and descends only while it is still
        /// shallower. Nothing below the target depth is visited.
        /// </summary>
        private static void AddAtLevel(ref ListRecord aRec, DexiAttribute aAtt, Int32 aAttLevel) {
            if (aAttLevel == aRec.aLevel) {
                aRec.lList.Add(aAtt);
            } else if (aAttLevel < aRec.aLevel) {
                {
                    Int32 lCount = aAtt.InpCount;
                    for(Int32 iI = 0; iI < lCount; iI++)
                    {
                        AddAtLevel(ref aRec, aAtt[iI], (aAttLevel + 1));
                    }
                }
            }
        }
    }
}
