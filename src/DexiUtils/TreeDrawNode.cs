/*
 * Keeps one node of a drawable tree and derives its drawing geometry. Children hang off each node
 * as a singly linked list (first child, last child, next sibling) with a cached count. AddChild,
 * InsertLeft, InsertRight and Pull splice that list and then report the change through the shared
 * drawing's ModifiedStructure. Size comes from four virtual half-extents, which Before, After,
 * Above and Below remap by the drawing's orientation. Readers of neighbour links and placement
 * call AssureLinks or AssurePlacement on the drawing before reading the stored fields, and the
 * pixel properties pass positions through TransX/TransY and then round.
 */
using System;
using RemObjects.Elements.RTL;
using Math = RemObjects.Elements.RTL.Math;
using String = RemObjects.Elements.RTL.String;

namespace DexiUtils
{
	public class TreeDrawNode
	{
		/// <summary>
		/// Drawing shared by the tree and called by every structural method and lazy getter, so it
		/// must be set before any of them run; insertion copies it from the node gaining the child
		/// or sibling.
		/// </summary>
		private TreeDrawingAlgorithm fTreeDrawing;

		private TreeDrawNode fParent;

		private TreeDrawNode fFirstChild;

		private TreeDrawNode fLastChild;

		/// <summary>
		/// Link to the following sibling, null on the last child. No backward link is kept when
		/// splicing, so finding a predecessor means rescanning from the parent's first child.
		/// </summary>
		private TreeDrawNode fNextChild;

		/// <summary>
		/// Must equal the length of the child chain, because AddChild and Pull branch on this count
		/// rather than on the links.
		/// </summary>
		private int fChildCount;

		private TreeDrawNode fPrevChild;

		private TreeDrawNode fLeftNode;

		private TreeDrawNode fRightNode;

		private double fXPos;

		private double fXMod;

		private double fYPos;

		private int fIdx;

		public TreeDrawingAlgorithm TreeDrawing
		{
			get
			{
				return fTreeDrawing;
			}
			set
			{
				fTreeDrawing = value;
			}
		}

		protected virtual string GetText()
		{
			return "";
		}

		public string Text
		{
			get
			{
				return GetText();
			}
		}

		protected virtual int GetCount()
		{
			TreeDrawNode c = this;
			// A terminal node reports zero even if an override of GetIsTerminal leaves children in
			// the list.
			int a = !c.IsTerminal ? fChildCount : 0;
			return a;
		}

		public int Count
		{
			get
			{
				return GetCount();
			}
		}

		protected virtual bool GetIsTerminal()
		{
			bool a = fChildCount == 0;
			return a;
		}

		public bool IsTerminal
		{
			get
			{
				return GetIsTerminal();
			}
		}

		public TreeDrawNode Parent
		{
			get
			{
				return fParent;
			}
			set
			{
				fParent = value;
			}
		}

		protected int GetLevel()
		{
			TreeDrawNode c = this;
			TreeDrawNode a;
			int b = 0;
			// Counts steps up to the root: the root is level 0 and a grandchild is level 2.
			for (a = c.Parent; a != null; a = a.Parent)
			{
				b++;
			}
			return b;
		}

		public int Level
		{
			get
			{
				return GetLevel();
			}
		}

		protected int GetIndex()
		{
			int lIndex;
			TreeDrawNode lChild;
			int lNotFound = -1;
			lIndex = -1;
			// A root has no sibling list and gets -1, as does a node not found in its parent's
			// chain. The scan is linear, so the third child returns 2 after three steps.
			if (Parent == null)
			{
				return lNotFound;
			}
			for (lChild = Parent.FirstChild; lChild != null; lChild = lChild.NextChild)
			{
				lIndex++;
				if (lChild == this)
				{
					return lIndex;
				}
			}
			return lNotFound;
		}

		public int Index
		{
			get
			{
				return GetIndex();
			}
		}

		public TreeDrawNode FirstChild
		{
			get
			{
				return fFirstChild;
			}
			set
			{
				fFirstChild = value;
			}
		}

		public TreeDrawNode LastChild
		{
			get
			{
				return fLastChild;
			}
			set
			{
				fLastChild = value;
			}
		}

		public TreeDrawNode NextChild
		{
			get
			{
				return fNextChild;
			}
			set
			{
				fNextChild = value;
			}
		}

		protected TreeDrawNode GetPrevChild()
		{
			// The drawing's AssureLinks runs before the stored link is read; the setter writes the
			// field directly with no such step.
			fTreeDrawing.AssureLinks();
			TreeDrawNode a = fPrevChild;
			return a;
		}

		public TreeDrawNode PrevChild
		{
			get
			{
				return GetPrevChild();
			}
			set
			{
				fPrevChild = value;
			}
		}

		protected TreeDrawNode GetItem(int aIdx)
		{
			TreeDrawNode b = this;
			TreeDrawNode a = null;
			// A negative index returns null at once. An index past the end lets the walk run off
			// the last child, so the result is also null; for example, index 5 with three
			// children.
			if (aIdx < 0)
			{
				return a;
			}
			a = b.FirstChild;
			for (; a != null; a = a.NextChild)
			{
				if (aIdx == 0)
				{
					return a;
				}
				aIdx--;
			}
			return a;
		}

		public TreeDrawNode this[int aIdx]
		{
			get
			{
				return GetItem(aIdx);
			}
		}

		protected TreeDrawNode GetLeftNode()
		{
			fTreeDrawing.AssureLinks();
			TreeDrawNode a = fLeftNode;
			return a;
		}

		public TreeDrawNode LeftNode
		{
			get
			{
				return GetLeftNode();
			}
			set
			{
				fLeftNode = value;
			}
		}

		protected TreeDrawNode GetRightNode()
		{
			fTreeDrawing.AssureLinks();
			TreeDrawNode a = fRightNode;
			return a;
		}

		public TreeDrawNode RightNode
		{
			get
			{
				return GetRightNode();
			}
			set
			{
				fRightNode = value;
			}
		}

		protected virtual double GetWidth()
		{
			// With the default half-extents of 0.5 on each side, Width and Height are both 1.
			double a = GetLeftWidth() + GetRightWidth();
			return a;
		}

		protected virtual double GetLeftWidth()
		{
			return 0.5;
		}

		protected virtual double GetRightWidth()
		{
			return 0.5;
		}

		public double Width
		{
			get
			{
				return GetWidth();
			}
		}

		public double LeftWidth
		{
			get
			{
				return GetLeftWidth();
			}
		}

		public double RightWidth
		{
			get
			{
				return GetRightWidth();
			}
		}

		protected virtual double GetHeight()
		{
			double a = GetTopHeight() + GetBottomHeight();
			return a;
		}

		public double Height
		{
			get
			{
				return GetHeight();
			}
		}

		protected virtual double GetTopHeight()
		{
			return 0.5;
		}

		protected virtual double GetBottomHeight()
		{
			return 0.5;
		}

		public double TopHeight
		{
			get
			{
				return GetTopHeight();
			}
		}

		public double BottomHeight
		{
			get
			{
				return GetBottomHeight();
			}
		}

		/// <summary>
		/// Before, After, Above and Below map the node's extents onto the layout direction. For
		/// TopDown with widths 0.3 and 0.7, Before is 0.3 and After is 0.7; BottomUp
		/// swaps them.
		/// </summary>
		protected double GetBefore()
		{
			double a = 0d;
			switch (fTreeDrawing.Orientation)
			{
				case TreeOrientation.TopDown:
					{
						a = GetLeftWidth();
						break;
					}
				case TreeOrientation.LeftRight:
					{
						a = GetBottomHeight();
						break;
					}
				case TreeOrientation.BottomUp:
					{
						a = GetRightWidth();
						break;
					}
				case TreeOrientation.RightLeft:
					{
						a = GetTopHeight();
						break;
					}
			}
			return a;
		}

		public double Before
		{
			get
			{
				return GetBefore();
			}
		}

		protected double GetAfter()
		{
			double a = 0d;
			switch (fTreeDrawing.Orientation)
			{
				case TreeOrientation.TopDown:
					{
						a = GetRightWidth();
						break;
					}
				case TreeOrientation.LeftRight:
					{
						a = GetTopHeight();
						break;
					}
				case TreeOrientation.BottomUp:
					{
						a = GetLeftWidth();
						break;
					}
				case TreeOrientation.RightLeft:
					{
						a = GetBottomHeight();
						break;
					}
			}
			return a;
		}

		public double After
		{
			get
			{
				return GetAfter();
			}
		}

		protected double GetAbove()
		{
			double a = 0d;
			switch (fTreeDrawing.Orientation)
			{
				case TreeOrientation.TopDown:
					{
						a = GetTopHeight();
						break;
					}
				case TreeOrientation.LeftRight:
					{
						a = GetLeftWidth();
						break;
					}
				case TreeOrientation.BottomUp:
					{
						a = GetBottomHeight();
						break;
					}
				case TreeOrientation.RightLeft:
					{
						a = GetRightWidth();
						break;
					}
			}
			return a;
		}

		public double Above
		{
			get
			{
				return GetAbove();
			}
		}

		protected double GetBelow()
		{
			double a = 0d;
			switch (fTreeDrawing.Orientation)
			{
				case TreeOrientation.TopDown:
					{
						a = GetBottomHeight();
						break;
					}
				case TreeOrientation.LeftRight:
					{
						a = GetRightWidth();
						break;
					}
				case TreeOrientation.BottomUp:
					{
						a = GetTopHeight();
						break;
					}
				case TreeOrientation.RightLeft:
					{
						a = GetLeftWidth();
						break;
					}
			}
			return a;
		}

		public double Below
		{
			get
			{
				return GetBelow();
			}
		}

		/// <summary>
		/// Raw stored coordinate with no placement step; XPosition is the reader that calls
		/// AssurePlacement first.
		/// </summary>
		public double XPos
		{
			get
			{
				return fXPos;
			}
			set
			{
				fXPos = value;
			}
		}

		public double XMod
		{
			get
			{
				return fXMod;
			}
			set
			{
				fXMod = value;
			}
		}

		public double YPos
		{
			get
			{
				return fYPos;
			}
			set
			{
				fYPos = value;
			}
		}

		public int Idx
		{
			get
			{
				return fIdx;
			}
			set
			{
				fIdx = value;
			}
		}

		protected double GetXPosition()
		{
			// Placement is brought up to date by the drawing before the stored coordinate is
			// returned.
			fTreeDrawing.AssurePlacement();
			double a = fXPos;
			return a;
		}

		public double XPosition
		{
			get
			{
				return GetXPosition();
			}
		}

		protected double GetYPosition()
		{
			fTreeDrawing.AssurePlacement();
			double a = fYPos;
			return a;
		}

		public double YPosition
		{
			get
			{
				return GetYPosition();
			}
		}

		protected double GetFltX()
		{
			TreeDrawNode b = this;
			double a = fTreeDrawing.TransX(b.XPosition);
			return a;
		}

		public double FltX
		{
			get
			{
				return GetFltX();
			}
		}

		protected double GetFltY()
		{
			TreeDrawNode b = this;
			double a = fTreeDrawing.TransY(b.YPosition);
			return a;
		}

		public double FltY
		{
			get
			{
				return GetFltY();
			}
		}

		protected double GetFltX0()
		{
			TreeDrawNode b = this;
			// The extent is subtracted after TransX, so it is not transformed. A TransX result of
			// 10 with LeftWidth 0.5 gives 9.5.
			double a = fTreeDrawing.TransX(b.XPosition) - b.LeftWidth;
			return a;
		}

		public double FltX0
		{
			get
			{
				return GetFltX0();
			}
		}

		protected double GetFltY0()
		{
			TreeDrawNode b = this;
			double a = fTreeDrawing.TransY(b.YPosition) - b.TopHeight;
			return a;
		}

		public double FltY0
		{
			get
			{
				return GetFltY0();
			}
		}

		protected double GetFltX1()
		{
			TreeDrawNode b = this;
			double a = fTreeDrawing.TransX(b.XPosition) + b.RightWidth;
			return a;
		}

		public double FltX1
		{
			get
			{
				return GetFltX1();
			}
		}

		protected double GetFltY1()
		{
			TreeDrawNode b = this;
			double a = fTreeDrawing.TransY(b.YPosition) + b.BottomHeight;
			return a;
		}

		public double FltY1
		{
			get
			{
				return GetFltY1();
			}
		}

		protected int GetX()
		{
			TreeDrawNode b = this;
			// The float coordinate is rounded and cast to int; 9.4 becomes 9.
			int a = (int)Math.Round(b.GetFltX());
			return a;
		}

		public int X
		{
			get
			{
				return GetX();
			}
		}

		protected int GetY()
		{
			TreeDrawNode b = this;
			int a = (int)Math.Round(b.GetFltY());
			return a;
		}

		public int Y
		{
			get
			{
				return GetY();
			}
		}

		protected int GetX0()
		{
			TreeDrawNode b = this;
			int a = (int)Math.Round(b.GetFltX0());
			return a;
		}

		public int X0
		{
			get
			{
				return GetX0();
			}
		}

		protected int GetY0()
		{
			TreeDrawNode b = this;
			int a = (int)Math.Round(b.GetFltY0());
			return a;
		}

		public int Y0
		{
			get
			{
				return GetY0();
			}
		}

		protected int GetX1()
		{
			TreeDrawNode b = this;
			int a = (int)Math.Round(b.GetFltX1());
			return a;
		}

		public int X1
		{
			get
			{
				return GetX1();
			}
		}

		protected int GetY1()
		{
			TreeDrawNode b = this;
			int a = (int)Math.Round(b.GetFltY1());
			return a;
		}

		public int Y1
		{
			get
			{
				return GetY1();
			}
		}

		public bool DescendantOf(TreeDrawNode aNode)
		{
			TreeDrawNode d = this;
			TreeDrawNode lAncestor;
			bool lFound = false;
			lAncestor = d.Parent;
			// The search starts at the parent, so a node is never its own descendant. Each step
			// records whether the ancestor just checked equals aNode, then moves up. If the parent
			// is aNode, lFound becomes true and the loop stops on the next test.
			for (; ((lAncestor == null) ? false : !lFound); lFound = (lAncestor == aNode), lAncestor = lAncestor.Parent)
			{ }
			return lFound;
		}

		public TreeDrawNode AddChild(TreeDrawNode aNode)
		{
			// The node is appended at the end and takes this node's drawing. Its NextChild is
			// cleared so the chain ends at it.
			aNode.Parent = this;
			aNode.fTreeDrawing = fTreeDrawing;
			aNode.NextChild = null;
			// An empty list makes the new node the first child. Otherwise it is chained after the
			// current last child, which must be non-null whenever the count is positive.
			if (fChildCount == 0)
			{
				fFirstChild = aNode;
			}
			else
			{
				fLastChild.fNextChild = aNode;
			}
			fLastChild = aNode;
			fChildCount++;
			fTreeDrawing.ModifiedStructure();
			TreeDrawNode a = aNode;
			return a;
		}

		public TreeDrawNode InsertLeft(TreeDrawNode aNode)
		{
			TreeDrawNode c = this;
			// A root has no sibling list to splice into, so inserting beside it throws ETreeError.
			if (c.Parent == null)
			{
				throw new ETreeError(String.Format("Cannot insert new node \"{0}\" near to root", new object[] { aNode.Text }));
			}
			aNode.Parent = c.Parent;
			aNode.fTreeDrawing = fTreeDrawing;
			aNode.fNextChild = c;
			if (c.Parent.fFirstChild == this)
			{
				c.Parent.fFirstChild = aNode;
			}
			else
			{
				// The predecessor is found through a linear Index scan. The parent's last-child
				// pointer stays as it is because the new node goes before this one.
				c.Parent[c.Index - 1].fNextChild = aNode;
			}
			c.Parent.fChildCount++;
			fTreeDrawing.ModifiedStructure();
			TreeDrawNode a = aNode;
			return a;
		}

		public TreeDrawNode InsertRight(TreeDrawNode aNode)
		{
			TreeDrawNode c = this;
			if (c.Parent == null)
			{
				throw new ETreeError(String.Format("Cannot insert new node \"{0}\" near to root", new object[] { aNode.Text }));
			}
			aNode.Parent = fParent;
			aNode.fTreeDrawing = fTreeDrawing;
			// The new node takes over this node's successor and becomes its successor. Only when
			// this node was last must the parent's last-child pointer move.
			aNode.fNextChild = fNextChild;
			fNextChild = aNode;
			if (c.Parent.fLastChild == this)
			{
				c.Parent.fLastChild = aNode;
			}
			c.Parent.fChildCount++;
			fTreeDrawing.ModifiedStructure();
			TreeDrawNode a = aNode;
			return a;
		}

		public TreeDrawNode MoveToLeft(TreeDrawNode aNode)
		{
			TreeDrawNode b = this;
			// Placing aNode beside one of its own descendants would make that subtree its own
			// ancestor, so the move is refused.
			if (b.DescendantOf(aNode))
			{
				throw new ETreeError(String.Format("Attempted a circular move of node \"{0}\"", new object[] { aNode.Text }));
			}
			// The node is detached first so that its old parent's list and count stay consistent
			// before it is spliced in. The drawing is notified twice, once per step.
			TreeDrawNode a = b.InsertLeft(aNode.Pull());
			return a;
		}

		public TreeDrawNode MoveToRight(TreeDrawNode aNode)
		{
			TreeDrawNode b = this;
			if (b.DescendantOf(aNode))
			{
				throw new ETreeError(String.Format("Attempted a circular move of node \"{0}\"", new object[] { aNode.Text }));
			}
			TreeDrawNode a = b.InsertRight(aNode.Pull());
			return a;
		}

		public TreeDrawNode Pull()
		{
			TreeDrawNode d = this;
			TreeDrawNode a;
			if (d.Parent != null)
			{
				// With a single child, both ends of the parent's list are cleared. When the node
				// is first, the head advances. Otherwise the predecessor is relinked past it.
				if (d.Parent.fChildCount == 1)
				{
					d.Parent.fFirstChild = null;
					d.Parent.fLastChild = null;
				}
				else if (d.Parent.fFirstChild == this)
				{
					d.Parent.fFirstChild = fNextChild;
				}
				else
				{
					// Index needs Parent, so the predecessor is found before Parent is cleared
					// below. It becomes the new last child if this node was last.
					a = d.Parent[d.Index - 1];
					if (d.Parent.fLastChild == this)
					{
						d.Parent.fLastChild = a;
					}
					a.fNextChild = fNextChild;
				}
				d.Parent.fChildCount--;
				d.Parent = null;
			}
			// NextChild is cleared even for a node with no parent, so a pulled node carries no
			// stale sibling link. Every call notifies the drawing.
			fNextChild = null;
			fTreeDrawing.ModifiedStructure();
			TreeDrawNode b = this;
			return b;
		}

		public void Prune()
		{
			// Drops the whole child list by resetting both ends and the count. The next AddChild
			// then takes the empty-list branch.
			fFirstChild = null;
			fLastChild = null;
			fChildCount = 0;
			fTreeDrawing.ModifiedStructure();
		}

		public void Modified()
		{
			fTreeDrawing.Modified();
		}

		public bool IsVirtual()
		{
			TreeDrawNode c = this;
			// True only for the drawing's root, and only while the drawing's VirtualRoot flag is
			// set.
			bool a = c.TreeDrawing.VirtualRoot && c == c.TreeDrawing.Root;
			return a;
		}
	}
}
