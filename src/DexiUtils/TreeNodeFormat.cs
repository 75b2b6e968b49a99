/*
 * Keeps a tree of node formatting settings: sizes, anchors, pens, brushes, font and text layout. A
 * format attached to a parent first takes all of the parent's values through Assign. Each property
 * setter writes the value on this format and then recursively onto every descendant, so setting a
 * value on a node replaces whatever its subtree held. Font, font brush, line pen, node pen and
 * node brush may be null on a format, and their getters then fall back to the static
 * DefaultFormat, which the static constructor builds. PropagateToChildren copies a whole format
 * down the tree at once.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace DexiUtils
{
	public class TreeNodeFormat : IShape
	{
		private string fFormatClass;
		private TreeNodeFormat fParent;
		private List<TreeNodeFormat> fChildren;
		private int fMinWidth;
		private int fMaxWidth;
		private int fMinHeight;
		private int fMaxHeight;
		private Anchor fUpAnchor;
		private Anchor fDownAnchor;
		/// <summary>
		/// The font, brush and pen fields stay null unless set or copied in; while null, their
		/// getters return DefaultFormat's value instead.
		/// </summary>
		private Font fFont;
		private BrushData fFontBrush;
		private PenData fLinePen;
		private PenData fNodePen;
		private BrushData fNodeBrush;
		private HorizontalAlignment fNodeAlign;
		private ShapeType fShape;
		private Anchor fRoundEdge;
		private ImgBorder fTextBorder;
		private bool fTextWrap;
		private bool fTextClip;
		private int fTextTrim;
		private HorizontalAlignment fTextXAlign;
		private HorizontalAlignment fTextYAlign;
		private double fLineSpacing;
		/// <summary>
		/// Shared fallback for the null font, brush and pen fields of formats; it is set by the
		/// static constructor and can be replaced through DefaultFormat.
		/// </summary>
		private static TreeNodeFormat fDefaultFormat;

		/// <summary>
		/// Detaches from the old parent's child list, then overwrites every value here with the new
		/// parent's through Assign before registering with it. AddChild then sees fParent already
		/// equal to the parent and does not call back into Parent. Setting null only detaches and
		/// keeps the current values.
		/// </summary>
		protected virtual void SetParent(TreeNodeFormat aParent)
		{
			if (fParent != null)
				fParent.DeleteChild(this);
			fParent = aParent;
			if (fParent != null)
			{
				Assign(fParent);
				fParent.AddChild(this);
			}
		}

		protected virtual int GetChildCount()
		{
			return fChildren.Count;
		}

		protected virtual TreeNodeFormat GetChild(int aIdx)
		{
			return fChildren[aIdx];
		}

		/// <summary>
		/// Like every setter below, this writes the value here and then calls the same setter on
		/// each child, so the change reaches the whole subtree and replaces any value a descendant
		/// had of its own.
		/// </summary>
		protected virtual void SetMinWidth(int aMinWidth)
		{
			fMinWidth = aMinWidth;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetMinWidth(aMinWidth);
		}

		protected virtual void SetMaxWidth(int aMaxWidth)
		{
			fMaxWidth = aMaxWidth;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetMaxWidth(aMaxWidth);
		}

		protected virtual void SetMinHeight(int aMinHeight)
		{
			fMinHeight = aMinHeight;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetMinHeight(aMinHeight);
		}

		protected virtual void SetMaxHeight(int aMaxHeight)
		{
			fMaxHeight = aMaxHeight;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetMaxHeight(aMaxHeight);
		}

		protected virtual void SetUpAnchor(Anchor aUpAnchor)
		{
			// Each node keeps its own Anchor copy, so later changes to the caller's object do not
			// reach this format; children copy from the caller's object, not from this node's
			// copy.
			fUpAnchor = new Anchor(aUpAnchor);
			for (int i = 0; i < ChildCount; i++)
				this[i].SetUpAnchor(aUpAnchor);
		}

		protected virtual void SetDownAnchor(Anchor aDownAnchor)
		{
			fDownAnchor = new Anchor(aDownAnchor);
			for (int i = 0; i < ChildCount; i++)
				this[i].SetDownAnchor(aDownAnchor);
		}

		/// <summary>
		/// Returns this format's font, else DefaultFormat's font, else null when no default is set;
		/// the brush and pen getters below follow the same two-step fallback.
		/// </summary>
		protected virtual Font GetFont()
		{
			if (fFont != null)
				return fFont;
			return fDefaultFormat == null ? null : fDefaultFormat.Font;
		}

		protected virtual void SetFont(Font aFont)
		{
			fFont = aFont;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetFont(aFont);
		}

		protected virtual BrushData GetFontBrush()
		{
			if (fFontBrush != null)
				return fFontBrush;
			return fDefaultFormat == null ? null : fDefaultFormat.FontBrush;
		}

		protected virtual void SetFontBrush(BrushData aFontBrush)
		{
			fFontBrush = aFontBrush;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetFontBrush(aFontBrush);
		}

		protected virtual PenData GetLinePen()
		{
			if (fLinePen != null)
				return fLinePen;
			return fDefaultFormat == null ? null : fDefaultFormat.LinePen;
		}

		protected virtual void SetLinePen(PenData aLinePen)
		{
			fLinePen = aLinePen;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetLinePen(aLinePen);
		}

		protected virtual PenData GetNodePen()
		{
			if (fNodePen != null)
				return fNodePen;
			return fDefaultFormat == null ? null : fDefaultFormat.NodePen;
		}

		protected virtual void SetNodePen(PenData aNodePen)
		{
			fNodePen = aNodePen;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetNodePen(aNodePen);
		}

		protected virtual BrushData GetNodeBrush()
		{
			if (fNodeBrush != null)
				return fNodeBrush;
			return fDefaultFormat == null ? null : fDefaultFormat.NodeBrush;
		}

		protected virtual void SetNodeBrush(BrushData aNodeBrush)
		{
			fNodeBrush = aNodeBrush;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetNodeBrush(aNodeBrush);
		}

		protected virtual void SetNodeAlign(HorizontalAlignment aNodeAlign)
		{
			fNodeAlign = aNodeAlign;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetNodeAlign(aNodeAlign);
		}

		protected virtual void SetShape(ShapeType aShape)
		{
			fShape = aShape;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetShape(aShape);
		}

		protected virtual void SetRoundEdge(Anchor aRoundEdge)
		{
			fRoundEdge = new Anchor(aRoundEdge);
			for (int i = 0; i < ChildCount; i++)
				this[i].SetRoundEdge(aRoundEdge);
		}

		protected virtual void SetTextBorder(ImgBorder aTextBorder)
		{
			fTextBorder = new ImgBorder(aTextBorder);
			for (int i = 0; i < ChildCount; i++)
				this[i].SetTextBorder(aTextBorder);
		}

		/// <summary>
		/// Writes into the ImgBorder object this node already holds instead of replacing it; the
		/// other three sides work the same way.
		/// </summary>
		protected virtual void SetTextBorderTop(int aPix)
		{
			fTextBorder.Top = aPix;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetTextBorderTop(aPix);
		}

		protected virtual void SetTextBorderBottom(int aPix)
		{
			fTextBorder.Bottom = aPix;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetTextBorderBottom(aPix);
		}

		protected virtual void SetTextBorderLeft(int aPix)
		{
			fTextBorder.Left = aPix;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetTextBorderLeft(aPix);
		}

		protected virtual void SetTextBorderRight(int aPix)
		{
			fTextBorder.Right = aPix;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetTextBorderRight(aPix);
		}

		protected virtual void SetTextWrap(bool aTextWrap)
		{
			fTextWrap = aTextWrap;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetTextWrap(aTextWrap);
		}

		protected virtual void SetTextClip(bool aTextClip)
		{
			fTextClip = aTextClip;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetTextClip(aTextClip);
		}

		protected virtual void SetTextTrim(int aTextTrim)
		{
			fTextTrim = aTextTrim;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetTextTrim(aTextTrim);
		}

		protected virtual void SetTextXAlign(HorizontalAlignment aTextXAlign)
		{
			fTextXAlign = aTextXAlign;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetTextXAlign(aTextXAlign);
		}

		protected virtual void SetTextYAlign(HorizontalAlignment aTextYAlign)
		{
			fTextYAlign = aTextYAlign;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetTextYAlign(aTextYAlign);
		}

		protected virtual void SetLineSpacing(double aLineSpacing)
		{
			fLineSpacing = aLineSpacing;
			for (int i = 0; i < ChildCount; i++)
				this[i].SetLineSpacing(aLineSpacing);
		}

		/// <summary>
		/// fParent is cleared before SetParent so there is no old parent to detach from. With a
		/// parent, every value is copied from it by Assign; without one, the built-in values below
		/// apply and the font, brush and pen fields stay null so their getters use DefaultFormat.
		/// </summary>
		public TreeNodeFormat(string aClass = "", TreeNodeFormat aParent = null)
		{
			fChildren = new List<TreeNodeFormat>();
			fFormatClass = aClass;
			fFont = null;
			fFontBrush = null;
			fLinePen = null;
			fNodePen = null;
			fNodeBrush = null;
			fParent = null;
			if (aParent != null)
			{
				SetParent(aParent);
			}
			else
			{
				fMinWidth = 50;
				fMaxWidth = 150;
				fMinHeight = 10;
				fMaxHeight = 30;
				fUpAnchor = new Anchor(50, AnchorUnit.Percent, 0, AnchorUnit.Percent);
				fDownAnchor = new Anchor(50, AnchorUnit.Percent, 100, AnchorUnit.Percent);
				fNodeAlign = HorizontalAlignment.Center;
				fShape = ShapeType.Rectangle;
				fRoundEdge = new Anchor(10, AnchorUnit.Pixel, 10, AnchorUnit.Pixel);
				fTextBorder = new ImgBorder(5, 5, 5, 5);
				fTextWrap = true;
				fTextClip = false;
				fTextTrim = -1;
				fTextXAlign = HorizontalAlignment.Center;
				fTextYAlign = HorizontalAlignment.Center;
				fLineSpacing = 1d;
			}
		}

		/// <summary>
		/// Reads through the public getters, so a null font, brush or pen on the source arrives
		/// already resolved from DefaultFormat and is stored in this format's own field. Brushes
		/// and pens pass through their Copy helpers and the text border through a new ImgBorder,
		/// while the font and the UpAnchor, DownAnchor and RoundEdge objects are the same
		/// references the source holds. Children of this format are not touched.
		/// </summary>
		public virtual void Assign(TreeNodeFormat aNodeFormat)
		{
			fMinWidth = aNodeFormat.MinWidth;
			fMaxWidth = aNodeFormat.MaxWidth;
			fMinHeight = aNodeFormat.MinHeight;
			fMaxHeight = aNodeFormat.MaxHeight;
			fUpAnchor = aNodeFormat.UpAnchor;
			fDownAnchor = aNodeFormat.DownAnchor;
			fFont = aNodeFormat.Font;
			fFontBrush = BrushData.Copy(aNodeFormat.FontBrush);
			fLinePen = PenData.Copy(aNodeFormat.LinePen);
			fNodePen = PenData.Copy(aNodeFormat.NodePen);
			fNodeBrush = BrushData.Copy(aNodeFormat.NodeBrush);
			fNodeAlign = aNodeFormat.NodeAlign;
			fShape = aNodeFormat.Shape;
			fRoundEdge = aNodeFormat.RoundEdge;
			fTextBorder = new ImgBorder(aNodeFormat.TextBorder);
			fTextWrap = aNodeFormat.TextWrap;
			fTextClip = aNodeFormat.TextClip;
			fTextTrim = aNodeFormat.TextTrim;
			fTextXAlign = aNodeFormat.TextXAlign;
			fTextYAlign = aNodeFormat.TextYAlign;
			fLineSpacing = aNodeFormat.LineSpacing;
		}

		public void AddChild(TreeNodeFormat aNodeFormat)
		{
			if (aNodeFormat != null && !fChildren.Contains(aNodeFormat))
			{
				fChildren.Add(aNodeFormat);
				// Unless the child already points here, setting Parent calls SetParent, which calls
				// AddChild on this same object again; the Contains check above ends that recursion.
				// It also overwrites the child's values with this format's through Assign.
				if (aNodeFormat.fParent != this)
					aNodeFormat.Parent = this;
			}
		}

		/// <summary>
		/// The new child is created without a parent and then added, so the Parent assignment
		/// inside AddChild gives it this format's values rather than the constructor's built-in
		/// ones.
		/// </summary>
		public TreeNodeFormat AddChild(string aClass)
		{
			TreeNodeFormat child = new TreeNodeFormat(aClass, null);
			AddChild(child);
			return child;
		}

		/// <summary>
		/// Only removes the format from this list; its Parent still points here. SetParent calls
		/// this and then replaces fParent itself.
		/// </summary>
		public void DeleteChild(TreeNodeFormat aNodeFormat)
		{
			if (aNodeFormat != null)
				fChildren.Remove(aNodeFormat);
		}

		/// <summary>
		/// Depth-first search by reference identity; the loop stops at the first child subtree that
		/// returns a match, and the result is null when aFormat is not in this subtree.
		/// </summary>
		public TreeNodeFormat Find(TreeNodeFormat aFormat)
		{
			if (ReferenceEquals(this, aFormat))
				return this;
			TreeNodeFormat found = null;
			for (int i = 0; found == null && i < ChildCount; i++)
				found = this[i].Find(aFormat);
			return found;
		}

		/// <summary>
		/// Depth-first search by FormatClass; returns null if no format in this subtree has the class.
		/// </summary>
		public TreeNodeFormat Find(string aClass)
		{
			// Compared with string equality, so a null aClass matches only a format whose class is
			// null.
			if (fFormatClass == aClass)
				return this;
			TreeNodeFormat found = null;
			for (int i = 0; found == null && i < ChildCount; i++)
				found = this[i].Find(aClass);
			return found;
		}

		/// <summary>
		/// Builds the chain from the root down to this format by inserting each ancestor at the
		/// front. With root, A and B, where B's parent is A, B.ParentPath() returns [root, A, B]; a
		/// format without a parent gives a one-item list.
		/// </summary>
		public List<TreeNodeFormat> ParentPath()
		{
			List<TreeNodeFormat> path = new List<TreeNodeFormat>();
			path.Add(this);
			for (TreeNodeFormat ancestor = fParent; ancestor != null; ancestor = ancestor.fParent)
				path.Insert(0, ancestor);
			return path;
		}

		/// <summary>
		/// Unlike the single-value setters, this copies every value of this format into each child
		/// with Assign and then recurses. Child C is assigned first and C's own children are then
		/// assigned from C, so after the call every descendant matches this format.
		/// </summary>
		public void PropagateToChildren()
		{
			for (int i = 0; i < ChildCount; i++)
			{
				this[i].Assign(this);
				this[i].PropagateToChildren();
			}
		}

		public string FormatClass
		{
			get { return fFormatClass; }
			set { fFormatClass = value; }
		}

		public TreeNodeFormat Parent
		{
			get { return fParent; }
			set { SetParent(value); }
		}

		public int ChildCount
		{
			get { return GetChildCount(); }
		}

		/// <summary>
		/// IndexerName makes the indexer appear to other .NET languages as a property named Child;
		/// indexes run from 0 to ChildCount - 1 and go straight to the list.
		/// </summary>
		[IndexerName("Child")]
		public TreeNodeFormat this[int aIdx]
		{
			get { return GetChild(aIdx); }
		}

		public int MinWidth
		{
			get { return fMinWidth; }
			set { SetMinWidth(value); }
		}

		public int MaxWidth
		{
			get { return fMaxWidth; }
			set { SetMaxWidth(value); }
		}

		public int MinHeight
		{
			get { return fMinHeight; }
			set { SetMinHeight(value); }
		}

		public int MaxHeight
		{
			get { return fMaxHeight; }
			set { SetMaxHeight(value); }
		}

		public Anchor UpAnchor
		{
			get { return fUpAnchor; }
			set { SetUpAnchor(value); }
		}

		public Anchor DownAnchor
		{
			get { return fDownAnchor; }
			set { SetDownAnchor(value); }
		}

		public Font Font
		{
			get { return GetFont(); }
			set { SetFont(value); }
		}

		public BrushData FontBrush
		{
			get { return GetFontBrush(); }
			set { SetFontBrush(value); }
		}

		public PenData LinePen
		{
			get { return GetLinePen(); }
			set { SetLinePen(value); }
		}

		public PenData NodePen
		{
			get { return GetNodePen(); }
			set { SetNodePen(value); }
		}

		public BrushData NodeBrush
		{
			get { return GetNodeBrush(); }
			set { SetNodeBrush(value); }
		}

		public HorizontalAlignment NodeAlign
		{
			get { return fNodeAlign; }
			set { SetNodeAlign(value); }
		}

		public ShapeType Shape
		{
			get { return fShape; }
			set { SetShape(value); }
		}

		public Anchor RoundEdge
		{
			get { return fRoundEdge; }
			set { SetRoundEdge(value); }
		}

		public ImgBorder TextBorder
		{
			get { return fTextBorder; }
			set { SetTextBorder(value); }
		}

		/// <summary>
		/// Write-only; read the side back through TextBorder.
		/// </summary>
		public int TextBorderTop
		{
			set { SetTextBorderTop(value); }
		}

		public int TextBorderBottom
		{
			set { SetTextBorderBottom(value); }
		}

		public int TextBorderLeft
		{
			set { SetTextBorderLeft(value); }
		}

		public int TextBorderRight
		{
			set { SetTextBorderRight(value); }
		}

		public bool TextWrap
		{
			get { return fTextWrap; }
			set { SetTextWrap(value); }
		}

		public bool TextClip
		{
			get { return fTextClip; }
			set { SetTextClip(value); }
		}

		public int TextTrim
		{
			get { return fTextTrim; }
			set { SetTextTrim(value); }
		}

		public HorizontalAlignment TextXAlign
		{
			get { return fTextXAlign; }
			set { SetTextXAlign(value); }
		}

		public HorizontalAlignment TextYAlign
		{
			get { return fTextYAlign; }
			set { SetTextYAlign(value); }
		}

		public double LineSpacing
		{
			get { return fLineSpacing; }
			set { SetLineSpacing(value); }
		}

		/// <summary>
		/// Replacing this changes the font, brush and pen getters only for formats whose own field
		/// is still null; formats that received values through Assign keep the resolved copies.
		/// </summary>
		public static TreeNodeFormat DefaultFormat
		{
			get { return fDefaultFormat; }
			set { fDefaultFormat = value; }
		}

		/// <summary>
		/// The default format is built while fDefaultFormat is still null. It has no children, so
		/// its setters just fill its own fields, giving the non-null values that later lookups fall
		/// back to.
		/// </summary>
		static TreeNodeFormat()
		{
			TreeNodeFormat format = new TreeNodeFormat("default", null);
			format.Font = SystemFonts.DefaultFont;
			format.FontBrush = new BrushData(Color.Black, (HatchStyle?)null);
			format.LinePen = new PenData(Color.Black, 0d, DashStyle.Solid);
			format.NodePen = new PenData(Color.Black, 0d, DashStyle.Solid);
			format.NodeBrush = new BrushData(Color.White, (HatchStyle?)null);
			fDefaultFormat = format;
		}
	}
}
