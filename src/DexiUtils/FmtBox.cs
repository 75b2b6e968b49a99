/*
 * Models a rectangular layout box for report formatting. Each box has a position (Offset), an
 * outer size (ExtLengths), an inner content size (IntLengths) and an optional list of child boxes,
 * which together form a tree. Edge coordinates are inclusive: Right and Bottom are derived from
 * position plus size minus one. The inner content is placed inside the outer size according to
 * IntAlign per direction. Ext-int members then add the box's own position to give content
 * coordinates in the parent's frame.
 */
namespace DexiUtils {
	using System.Collections.Generic;

	public class FmtBox : RptAligned
	{
		private RptElement fElement;
		/// <summary>
		/// Position of the box's top-left corner. It is the backing store for Left and Top, so each
		/// setter changes this object in place.
		/// </summary>
		private FmtLengths fOffset;
		/// <summary>
		/// Outer size, the space the box takes up. GetIntOff measures alignment slack against this.
		/// </summary>
		private FmtLengths fExtLengths;
		/// <summary>
		/// Size of the inner content. It may be smaller than ExtLengths, and the difference is what
		/// alignment distributes.
		/// </summary>
		private FmtLengths fIntLengths;
		/// <summary>
		/// Stays null until the first Add or Insert. GetCount treats null as zero children.
		/// </summary>
		private List<FmtBox> fBoxList;
		private RptDirection fPrimaryDirection;
		/// <summary>
		/// Taken from an RptSection or RptTable element in the constructor, otherwise 0.
		/// </summary>
		private int fPageBreak;

		protected		int 				GetLeft() { var lResult = fOffset.Horizontal; return lResult; }
		protected		void 				SetLeft(int aValue) { fOffset.Horizontal = aValue; }
		protected		int 				GetTop() { var lResult = fOffset.Vertical; return lResult; }
		protected		void 				SetTop(int aValue) { fOffset.Vertical = aValue; }
		protected		int 				GetWidth() { var lResult = fExtLengths.Horizontal; return lResult; }
		protected		void 				SetWidth(int aValue) { fExtLengths.Horizontal = aValue; }
		protected		int 				GetHeight() { var lResult = fExtLengths.Vertical; return lResult; }
		protected		void 				SetHeight(int aValue) { fExtLengths.Vertical = aValue; }
		/// <summary>
		/// Inclusive edge, so Left 10 and Width 5 give Right 14. A zero width gives Right = Left -
		/// 1.
		/// </summary>
		protected		int 				GetRight() { var self = this; var lResult = self.Left + self.Width - 1; return lResult; }
		/// <summary>
		/// Keeps Left and changes Width. With Left 10, setting Right to 14 gives Width 5.
		/// </summary>
		protected		void 				SetRightFixLeft(int aValue) { var self = this; self.Width = aValue - self.Left + 1; }
		/// <summary>
		/// Keeps Width and moves Left. With Width 5, setting Right to 14 gives Left 10.
		/// </summary>
		protected		void 				SetRightFixWidth(int aValue) { var self = this; self.Left = aValue - self.Width + 1; }
		protected		int 				GetBottom() { var self = this; var lResult = self.Top + self.Height - 1; return lResult; }
		protected		void 				SetBottomFixTop(int aValue) { var self = this; self.Height = aValue - self.Top + 1; }
		protected		void 				SetBottomFixHeight(int aValue) { var self = this; self.Top = aValue - self.Height + 1; }
		/// <summary>
		/// Despite the name, returns the bottom-right corner coordinates (Right, Bottom), not the
		/// size.
		/// </summary>
		protected		FmtLengths 			GetExtent() { var self = this; var lResult = new FmtLengths(self.Right, self.Bottom); return lResult; }
		/// <summary>
		/// Sets Right and then Bottom through the fix-left and fix-top setters. Left and Top stay
		/// put and Width and Height absorb the change.
		/// </summary>
		protected		void 				SetExtent(FmtLengths aExtent) { var self = this; self.Right = aExtent.Horizontal; self.Bottom = aExtent.Vertical; }
		protected		FmtRectangle 		GetRectangle() { var self = this; var lResult = new FmtRectangle(self.Left, self.Top, self.Width, self.Height); return lResult; }
		protected		void 				SetRectangle(FmtRectangle aRectangle) { var self = this; self.Top = aRectangle.Top; self.Left = aRectangle.Left; self.Width = aRectangle.Width; self.Height = aRectangle.Height; }
		/// <summary>
		/// Offset of the content inside the box along one axis. Middle splits the slack with
		/// integer division, so Ext 10 and Int 3 give 3. Last gives the whole slack, 7. Any other
		/// alignment gives 0. The result is negative when the content is larger than the box.
		/// </summary>
		protected		int 				GetIntOff(RptDirection aDirection) { var self = this; var lResult = 0; switch (self.IntAlign[aDirection]) 
		{case RptAlign.Middle: { lResult = (self.ExtLengths[aDirection] - self.IntLengths[aDirection]) / 2; } break; case RptAlign.Last: { lResult = (self.ExtLengths[aDirection] - self.IntLengths[aDirection]); } break; default: break;} return lResult; }
		protected		FmtLengths 			GetIntOffset() { var self = this; var lResult = new FmtLengths(self.IntLeft, self.IntTop); return lResult; }
		protected		int 				GetIntLeft() { var self = this; var lResult = self.GetIntOff(RptDirection.Horizontal); return lResult; }
		protected		int 				GetIntTop() { var self = this; var lResult = self.GetIntOff(RptDirection.Vertical); return lResult; }
		protected		int 				GetIntWidth() { var self = this; var lResult = self.IntLengths.Horizontal; return lResult; }
		protected		void 				SetIntWidth(int aValue) { var self = this; self.IntLengths.Horizontal = aValue; }
		protected		int 				GetIntHeight() { var self = this; var lResult = self.IntLengths.Vertical; return lResult; }
		protected		void 				SetIntHeight(int aValue) { var self = this; self.IntLengths.Vertical = aValue; }
		protected		int 				GetIntRight() { var self = this; var lResult = self.IntLeft + self.IntWidth - 1; return lResult; }
		protected		int 				GetIntBottom() { var self = this; var lResult = self.IntTop + self.IntHeight - 1; return lResult; }
		protected		FmtRectangle 		GetIntRectangle() { var self = this; var lResult = new FmtRectangle(self.IntLeft, self.IntTop, self.IntWidth, self.IntHeight); return lResult; }
		/// <summary>
		/// Content position in the parent's frame: the box offset plus the alignment offset from
		/// GetIntOff.
		/// </summary>
		protected		FmtLengths 			GetExtIntOffset() { var self = this; var lResult = FmtLengths.AddLengths(self.Offset, self.IntOffset); return lResult; }
		protected		int 				GetExtIntLeft() { var self = this; var lResult = self.Left + self.IntLeft; return lResult; }
		protected		int 				GetExtIntTop() { var self = this; var lResult = self.Top + self.IntTop; return lResult; }
		/// <summary>
		/// IntRight is already relative to the box, so only Left is added. ExtIntWidth below
		/// therefore equals IntWidth.
		/// </summary>
		protected		int 				GetExtIntRight() { var self = this; var lResult = self.Left + self.IntRight; return lResult; }
		protected		int 				GetExtIntBottom() { var self = this; var lResult = self.Top + self.IntBottom; return lResult; }
		protected		int 				GetExtIntWidth() { var self = this; var lResult = self.ExtIntRight - self.ExtIntLeft + 1; return lResult; }
		protected		int 				GetExtIntHeight() { var self = this; var lResult = self.ExtIntBottom - self.ExtIntTop + 1; return lResult; }
		protected		FmtRectangle 		GetExtIntRectangle() { var self = this; var lResult = new FmtRectangle(self.ExtIntLeft, self.ExtIntTop, self.ExtIntWidth, self.ExtIntHeight); return lResult; }
		/// <summary>
		/// Makes the outer size equal the content size. After this, GetIntOff is 0 for every
		/// alignment because there is no slack.
		/// </summary>
		protected		void 				IntToExt() { var self = this; self.ExtLengths = self.IntLengths.Copy(); }
		/// <summary>
		/// Any value other than Horizontal maps to Horizontal, and only Horizontal maps to
		/// Vertical.
		/// </summary>
		protected		RptDirection 		OtherDirection(RptDirection aDirection) { var lResult = aDirection != RptDirection.Horizontal ? RptDirection.Horizontal : RptDirection.Vertical; return lResult; }
		/// <summary>
		/// Virtual so subclasses can supply children differently. GetBoxCount and the indexer go
		/// through this and GetBox.
		/// </summary>
		protected virtual int 				GetCount() { var lResult = fBoxList != null ? fBoxList.Count : 0; return lResult; }
		/// <summary>
		/// A box counts as a group only when it has at least one child. An empty list that has been
		/// created still yields false.
		/// </summary>
		protected		bool 				GetIsGroup() { var self = this; var lResult = self.Count > 0; return lResult; }
		protected virtual FmtBox 			GetBox(int aIdx) { var lResult = fBoxList[aIdx]; return lResult; }
		protected virtual void 				SetBox(int aIdx, FmtBox aBox) { fBoxList[aIdx] = aBox; }
		/// <summary>
		/// Counts this box plus all descendants recursively. A leaf gives 1, and a box with two
		/// leaf children gives 3.
		/// </summary>
		protected virtual int 				GetBoxCount() { var self = this; 
			var lTotal = 1;
			for (var lCtr = 0; lCtr < self.Count; lCtr++) { lTotal += self[lCtr].BoxCount; }
			var lResult = lTotal;return lResult; }

		public FmtBox(RptElement aElement = null)
		{
			var self = this;
			fElement = aElement;
			// Alignment comes from the element through Copy. With no element, IntAlign and
			// ExtAlign are not set here.
			if (fElement != null) { self.IntAlign = fElement.IntAlign.Copy(); self.ExtAlign = fElement.ExtAlign.Copy(); }
			fOffset = new FmtLengths(0, 0);
			fIntLengths = new FmtLengths(0, 0);
			fExtLengths = new FmtLengths(0, 0);
			// The primary direction follows the element's direction and defaults to Horizontal.
			fPrimaryDirection = aElement != null ? aElement.Direction : RptDirection.Horizontal;
			// An RptSection is checked first. Other element types and null give 0.
			fPageBreak = (aElement is RptSection ? (aElement as RptSection).PageBreak : (aElement is RptTable ? (aElement as RptTable).PageBreak : 0));
			fBoxList = null;
		}

		/// <summary>
		/// Creates the list lazily so that leaf boxes carry no list.
		/// </summary>
		public virtual void Add(FmtBox aBox) { 
			if (fBoxList == null) { fBoxList = new List<FmtBox>(); }
			fBoxList.Add(aBox); 
		}

		public virtual void Insert(int aIdx, FmtBox aBox) { 
			if (fBoxList == null) { fBoxList = new List<FmtBox>(); }
			fBoxList.Insert(aIdx, aBox); 
		}

		/// <summary>
		/// Removes and returns the child at aIdx. This needs an existing child list and a valid
		/// index; with no list, the access on null throws.
		/// </summary>
		public FmtBox Pull(int aIdx) {var lResBox = fBoxList[aIdx]; fBoxList.RemoveAt(aIdx); return lResBox; }

		public RptElement Element { get { return fElement; } set { fElement = value; } }

		/// <summary>
		/// Null is rejected because Left, Top and every derived edge read through this object.
		/// </summary>
		public FmtLengths Offset { get { return fOffset; } set { if (value == null) { throw new System.ArgumentNullException("value"); } fOffset = value; } }

		public FmtLengths ExtLengths { get { return fExtLengths; } set { if (value == null) { throw new System.ArgumentNullException("value"); } fExtLengths = value; } }

		public FmtLengths IntLengths { get { return fIntLengths; } set { if (value == null) { throw new System.ArgumentNullException("value"); } fIntLengths = value; } }

		public int PageBreak { get { return fPageBreak; } set { fPageBreak = value; } }

		public int Left { get { var self = this; return self.GetLeft(); } set { var self = this; self.SetLeft(value); } }

		public int Top { get { var self = this; return self.GetTop(); } set { var self = this; self.SetTop(value); } }

		public int Width { get { var self = this; return self.GetWidth(); } set { var self = this; self.SetWidth(value); } }

		public int Height { get { var self = this; return self.GetHeight(); } set { var self = this; self.SetHeight(value); } }

		/// <summary>
		/// Setting Right keeps Left fixed and resizes Width. Use SetRightFixWidth instead to move
		/// the box.
		/// </summary>
		public int Right { get { var self = this; return self.GetRight(); } set { var self = this; self.SetRightFixLeft(value); } }

		public int Bottom { get { var self = this; return self.GetBottom(); } set { var self = this; self.SetBottomFixTop(value); } }

		/// <summary>
		/// Reads and writes the bottom-right corner. Setting it resizes the box rather than moving
		/// it.
		/// </summary>
		public FmtLengths Extent { get { var self = this; return self.GetExtent(); } set { var self = this; self.SetExtent(value); } }

		public FmtRectangle Rectangle { get { var self = this; return self.GetRectangle(); } set { var self = this; self.SetRectangle(value); } }

		public FmtLengths IntOffset { get { var self = this; return self.GetIntOffset(); } }

		public int IntLeft { get { var self = this; return self.GetIntLeft(); } }

		public int IntTop { get { var self = this; return self.GetIntTop(); } }

		public int IntWidth { get { var self = this; return self.GetIntWidth(); } set { var self = this; self.SetIntWidth(value); } }

		public int IntHeight { get { var self = this; return self.GetIntHeight(); } set { var self = this; self.SetIntHeight(value); } }

		public int IntRight { get { var self = this; return self.GetIntRight(); } }

		public int IntBottom { get { var self = this; return self.GetIntBottom(); } }

		public FmtRectangle IntRectangle { get { var self = this; return self.GetIntRectangle(); } }

		public FmtLengths ExtIntOffset { get { var self = this; return self.GetExtIntOffset(); } }

		public int ExtIntLeft { get { var self = this; return self.GetExtIntLeft(); } }

		public int ExtIntTop { get { var self = this; return self.GetExtIntTop(); } }

		public int ExtIntRight { get { var self = this; return self.GetExtIntRight(); } }

		public int ExtIntBottom { get { var self = this; return self.GetExtIntBottom(); } }

		public int ExtIntWidth { get { var self = this; return self.GetExtIntWidth(); } }

		public int ExtIntHeight { get { var self = this; return self.GetExtIntHeight(); } }

		public FmtRectangle ExtIntRectangle { get { var self = this; return self.GetExtIntRectangle(); } }

		/// <summary>
		/// Recomputed on each read by walking the whole subtree.
		/// </summary>
		public int BoxCount { get { return GetBoxCount(); } }

		public bool IsGroup { get { var self = this; return self.GetIsGroup(); } }

		public int Count { get { return GetCount(); } }

		/// <summary>
		/// Exposes the child list itself. Assigning null makes Count 0 and IsGroup false.
		/// </summary>
		public List<FmtBox> Boxes { get { return fBoxList; } set { fBoxList = value; } }

		[System.Runtime.CompilerServices.IndexerName("Box")]
		public FmtBox this[int aIdx] { get { return GetBox(aIdx); } set { SetBox(aIdx, value); } }

		public RptDirection PrimaryDirection { get { return fPrimaryDirection; } set { fPrimaryDirection = value; } }

		/// <summary>
		/// Always the axis perpendicular to PrimaryDirection, derived rather than stored.
		/// </summary>
		public RptDirection SecondaryDirection { get { var self = this; return self.OtherDirection(fPrimaryDirection); } }
	}
}
