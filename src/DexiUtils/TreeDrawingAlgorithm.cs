using System;
using System.Collections.Generic;

namespace DexiUtils
{
  /// <summary>
  /// Lays out a tree of TreeDrawNodes in abstract axes: X runs along a level and Y down the levels.
  /// Orientation only decides which node extents count as Before/After/Above/Below; turning the
  /// picture onto a device is left to subclasses. Placement is lazy: changes only mark the layout
  /// stale, and reading a position places the tree again.
  /// </summary>
  public class TreeDrawingAlgorithm
  {
    private TreeDrawNode fRoot;
    private bool fVirtualRoot;
    private TreeOrientation fOrientation;
    private TreeDrawMethod fDrawMethod;
    private TreeAlignParents fAlignParents;
    private double fSeparation;
    private double fLevelSeparation;
    private bool fLinked;
    private bool fPlaced;
    private bool fMirror;
    private List<List<TreeDrawNode>> fLevels;
    private double[] fLevelY;
    private double fMinX;
    private double fMaxX;
    private int fXS;
    private int fYS;

    public TreeDrawingAlgorithm()
    {
      fOrientation = TreeOrientation.TopDown;
      fDrawMethod = TreeDrawMethod.Walker;
      fAlignParents = TreeAlignParents.Descendants;
      fSeparation = 10;
      fLevelSeparation = 20;
      fLevels = new List<List<TreeDrawNode>>();
      fLevelY = new double[0];
    }

    // Properties ------------------------------------------------------

    /// <summary>
    /// Setting the root hands this layout to every node below it, so nodes can be built before
    /// they are attached.
    /// </summary>
    public TreeDrawNode Root
    {
      get { return fRoot; }
      set
      {
        fRoot = value;
        SetDrawing(fRoot);
        ModifiedStructure();
      }
    }

    /// <summary>
    /// A virtual root is neither drawn nor given space; its children form the first visible level.
    /// </summary>
    public bool VirtualRoot
    {
      get { return fVirtualRoot; }
      set { fVirtualRoot = value; Modified(); }
    }

    public TreeOrientation Orientation
    {
      get { return fOrientation; }
      set { fOrientation = value; Modified(); }
    }

    public TreeDrawMethod DrawMethod
    {
      get { return fDrawMethod; }
      set { fDrawMethod = value; Modified(); }
    }

    public TreeAlignParents AlignParents
    {
      get { return fAlignParents; }
      set { fAlignParents = value; Modified(); }
    }

    /// <summary>
    /// Gap between neighbouring nodes of one level.
    /// </summary>
    public double Separation
    {
      get { return fSeparation; }
      set { fSeparation = value; Modified(); }
    }

    /// <summary>
    /// Gap between the lowest extent of one level and the highest of the next.
    /// </summary>
    public double LevelSeparation
    {
      get { return fLevelSeparation; }
      set { fLevelSeparation = value; Modified(); }
    }

    /// <summary>
    /// Pixels the placed tree needs along a level: the extent plus one for the inclusive far edge
    /// and one for rounding centres and extents separately.
    /// </summary>
    public int XS
    {
      get { AssurePlacement(); return fXS; }
    }

    /// <summary>
    /// Extent of the placed tree across the levels, counted like XS.
    /// </summary>
    public int YS
    {
      get { AssurePlacement(); return fYS; }
    }

    /// <summary>
    /// Y of the line on which the nodes of aLevel sit, in the same coordinates as TransY.
    /// </summary>
    public double get_LevelY(int aLevel)
    {
      AssurePlacement();
      return fLevelY[aLevel];
    }

    // Lazy placement ---------------------------------------------------

    /// <summary>
    /// Node sizes or layout settings changed: positions are computed again when next read.
    /// </summary>
    public void Modified()
    {
      fPlaced = false;
    }

    /// <summary>
    /// Nodes were added, moved or removed: links and positions are rebuilt when next read.
    /// </summary>
    public void ModifiedStructure()
    {
      fLinked = false;
      fPlaced = false;
    }

    public void AssureLinks()
    {
      if (!fLinked)
        MakeLinks();
    }

    public void AssurePlacement()
    {
      if (!fPlaced)
        Place();
    }

    // Transformation ---------------------------------------------------

    /// <summary>
    /// BottomUp and RightLeft turn the tree by half a turn or more, which reverses the sibling
    /// order along X; mirroring restores it. Subclasses adjust this to their device axes.
    /// </summary>
    protected virtual bool GetXMirror()
    {
      return fOrientation == TreeOrientation.BottomUp || fOrientation == TreeOrientation.RightLeft;
    }

    /// <summary>
    /// Shifts a layout X so the tree starts at 0, mirrored within the tree's extent if needed.
    /// </summary>
    public double TransX(double aX)
    {
      return fMirror ? fMaxX - aX : aX - fMinX;
    }

    /// <summary>
    /// Levels are already placed from 0 downwards, so Y needs no change.
    /// </summary>
    public double TransY(double aY)
    {
      return aY;
    }

    // Node helpers -----------------------------------------------------

    /// <summary>
    /// Children as the layout sees them: none when a node reports itself terminal.
    /// </summary>
    protected static TreeDrawNode FirstOf(TreeDrawNode aNode)
    {
      return aNode.Count > 0 ? aNode.FirstChild : null;
    }

    protected static TreeDrawNode LastOf(TreeDrawNode aNode)
    {
      return aNode.Count > 0 ? aNode.LastChild : null;
    }

    /// <summary>
    /// Extents of a node in layout coordinates. A virtual root takes no space, and when X is
    /// mirrored the sides swap, so that the drawn node covers what the layout reserved.
    /// </summary>
    protected double NodeBefore(TreeDrawNode aNode)
    {
      return aNode.IsVirtual() ? 0d : fMirror ? aNode.After : aNode.Before;
    }

    protected double NodeAfter(TreeDrawNode aNode)
    {
      return aNode.IsVirtual() ? 0d : fMirror ? aNode.Before : aNode.After;
    }

    protected double NodeAbove(TreeDrawNode aNode)
    {
      return aNode.IsVirtual() ? 0d : aNode.Above;
    }

    protected double NodeBelow(TreeDrawNode aNode)
    {
      return aNode.IsVirtual() ? 0d : aNode.Below;
    }

    /// <summary>
    /// Smallest distance between the centres of aLeft and aRight on one level.
    /// </summary>
    protected double Gap(TreeDrawNode aLeft, TreeDrawNode aRight)
    {
      return NodeAfter(aLeft) + fSeparation + NodeBefore(aRight);
    }

    void SetDrawing(TreeDrawNode aNode)
    {
      if (aNode == null)
        return;
      aNode.TreeDrawing = this;
      for (TreeDrawNode lChild = aNode.FirstChild; lChild != null; lChild = lChild.NextChild)
        SetDrawing(lChild);
    }

    // Links ------------------------------------------------------------

    /// <summary>
    /// Collects the levels left to right and fills PrevChild, LeftNode/RightNode (neighbours on
    /// the same level, across parents) and Idx (position within the level).
    /// </summary>
    protected virtual void MakeLinks()
    {
      // Set first, because the link getters called below would otherwise rebuild the links.
      fLinked = true;
      fLevels = new List<List<TreeDrawNode>>();
      if (fRoot == null)
        return;
      fRoot.PrevChild = null;
      Link(fRoot, 0);
    }

    void Link(TreeDrawNode aNode, int aLevel)
    {
      if (fLevels.Count <= aLevel)
        fLevels.Add(new List<TreeDrawNode>());
      List<TreeDrawNode> lLevel = fLevels[aLevel];
      TreeDrawNode lLeft = lLevel.Count == 0 ? null : lLevel[lLevel.Count - 1];
      aNode.Idx = lLevel.Count;
      aNode.LeftNode = lLeft;
      aNode.RightNode = null;
      if (lLeft != null)
        lLeft.RightNode = aNode;
      lLevel.Add(aNode);
      TreeDrawNode lPrev = null;
      for (TreeDrawNode lChild = FirstOf(aNode); lChild != null; lChild = lChild.NextChild)
      {
        lChild.PrevChild = lPrev;
        Link(lChild, aLevel + 1);
        lPrev = lChild;
      }
    }

    // Placement --------------------------------------------------------

    public virtual void Place()
    {
      // Set first, so reading positions while placing does not start another placement.
      fPlaced = true;
      AssureLinks();
      fMirror = GetXMirror();
      fLevelY = new double[fLevels.Count];
      fMinX = 0;
      fMaxX = 0;
      fXS = 0;
      fYS = 0;
      if (fRoot == null)
        return;
      foreach (List<TreeDrawNode> lLevel in fLevels)
        foreach (TreeDrawNode lNode in lLevel)
        {
          lNode.XPos = 0;
          lNode.XMod = 0;
        }
      PlaceX(fRoot);
      SecondWalk(fRoot, 0);
      fMinX = double.MaxValue;
      fMaxX = double.MinValue;
      foreach (List<TreeDrawNode> lLevel in fLevels)
        foreach (TreeDrawNode lNode in lLevel)
        {
          fMinX = Math.Min(fMinX, lNode.XPos - NodeBefore(lNode));
          fMaxX = Math.Max(fMaxX, lNode.XPos + NodeAfter(lNode));
        }
      fXS = (int)Math.Floor(fMaxX - fMinX) + 2;
      fYS = (int)Math.Floor(PlaceY()) + 2;
    }

    /// <summary>
    /// Leaves each node's XPos relative to its parent's frame and XMod as the shift of its
    /// children's frame; SecondWalk then makes XPos absolute.
    /// </summary>
    protected virtual void PlaceX(TreeDrawNode aRoot)
    {
      if (fDrawMethod == TreeDrawMethod.Walker)
        FirstWalk(aRoot);
      else
        BottomUp(aRoot);
    }

    protected void SecondWalk(TreeDrawNode aNode, double aModSum)
    {
      aNode.XPos += aModSum;
      for (TreeDrawNode lChild = FirstOf(aNode); lChild != null; lChild = lChild.NextChild)
        SecondWalk(lChild, aModSum + aNode.XMod);
    }

    /// <summary>
    /// Each level gets the depth of its tallest node; nodes sit centred on the level line. Returns
    /// the full extent across the levels.
    /// </summary>
    protected virtual double PlaceY()
    {
      double lY = 0;
      double lBelow = 0;
      for (int l = 0; l < fLevels.Count; l++)
      {
        double lMaxAbove = 0;
        double lMaxBelow = 0;
        foreach (TreeDrawNode lNode in fLevels[l])
        {
          lMaxAbove = Math.Max(lMaxAbove, NodeAbove(lNode));
          lMaxBelow = Math.Max(lMaxBelow, NodeBelow(lNode));
        }
        if (l == 0)
          lY = lMaxAbove;
        else
          lY += lBelow + (l == 1 && fRoot.IsVirtual() ? 0d : fLevelSeparation) + lMaxAbove;
        fLevelY[l] = lY;
        lBelow = lMaxBelow;
        foreach (TreeDrawNode lNode in fLevels[l])
          lNode.YPos = lY;
      }
      return lY + lBelow;
    }

    /// <summary>
    /// Puts the subtree in a block that starts at 0 and returns the block's width. Child blocks lie
    /// side by side, Separation apart, and never interleave. The parent is centred between its
    /// first and last child (Descendants) or over the children's whole block (Subtree); if it
    /// sticks out, the block grows to hold it.
    /// </summary>
    protected double BottomUp(TreeDrawNode aNode)
    {
      TreeDrawNode lFirst = FirstOf(aNode);
      if (lFirst == null)
      {
        aNode.XPos = NodeBefore(aNode);
        return NodeBefore(aNode) + NodeAfter(aNode);
      }
      double lPos = 0;
      for (TreeDrawNode lChild = lFirst; lChild != null; lChild = lChild.NextChild)
      {
        double lWidth = BottomUp(lChild);
        lChild.XPos += lPos;
        lChild.XMod += lPos;
        lPos += lWidth + fSeparation;
      }
      double lRight = lPos - fSeparation;
      double lX = fAlignParents == TreeAlignParents.Subtree ? lRight / 2d : (lFirst.XPos + LastOf(aNode).XPos) / 2d;
      double lLeft = Math.Min(0d, lX - NodeBefore(aNode));
      lRight = Math.Max(lRight, lX + NodeAfter(aNode));
      aNode.XPos = lX - lLeft;
      aNode.XMod = -lLeft;
      return lRight - lLeft;
    }

    /// <summary>
    /// Walker's first pass: XPos is the preliminary position relative to the left sibling, XMod
    /// the shift that centres the children below the node.
    /// </summary>
    protected void FirstWalk(TreeDrawNode aNode)
    {
      TreeDrawNode lLeft = aNode.PrevChild;
      TreeDrawNode lFirst = FirstOf(aNode);
      aNode.XMod = 0;
      if (lFirst == null)
      {
        aNode.XPos = lLeft == null ? 0d : lLeft.XPos + Gap(lLeft, aNode);
        return;
      }
      for (TreeDrawNode lChild = lFirst; lChild != null; lChild = lChild.NextChild)
        FirstWalk(lChild);
      double lMid = (lFirst.XPos + LastOf(aNode).XPos) / 2d;
      if (lLeft == null)
        aNode.XPos = lMid;
      else
      {
        aNode.XPos = lLeft.XPos + Gap(lLeft, aNode);
        aNode.XMod = aNode.XPos - lMid;
        Apportion(aNode);
      }
    }

    /// <summary>
    /// Walks down the left contour of aNode's subtree and, wherever it comes too close to its left
    /// neighbour below a left sibling, moves aNode right and spreads the move over the siblings
    /// in between.
    /// </summary>
    void Apportion(TreeDrawNode aNode)
    {
      TreeDrawNode lLeftmost = FirstOf(aNode);
      TreeDrawNode lNeighbor = lLeftmost.LeftNode;
      int lDepth = 1;
      while (lLeftmost != null && lNeighbor != null)
      {
        // Both positions are taken relative to the frame of aNode's parent.
        double lLeftSum = 0;
        double lRightSum = 0;
        TreeDrawNode lAncLeftmost = lLeftmost;
        TreeDrawNode lAncNeighbor = lNeighbor;
        for (int i = 0; i < lDepth; i++)
        {
          lAncLeftmost = lAncLeftmost.Parent;
          lAncNeighbor = lAncNeighbor.Parent;
          lRightSum += lAncLeftmost.XMod;
          lLeftSum += lAncNeighbor.XMod;
        }
        double lMove = lNeighbor.XPos + lLeftSum + Gap(lNeighbor, lLeftmost) - (lLeftmost.XPos + lRightSum);
        if (lMove > 0)
        {
          int lSiblings = 0;
          TreeDrawNode lNode;
          for (lNode = aNode; lNode != null && lNode != lAncNeighbor; lNode = lNode.PrevChild)
            lSiblings++;
          // A neighbour under a cousin is left to the apportioning of the parents.
          if (lNode == null)
            return;
          double lPortion = lMove / lSiblings;
          for (lNode = aNode; lNode != lAncNeighbor; lNode = lNode.PrevChild)
          {
            lNode.XPos += lMove;
            lNode.XMod += lMove;
            lMove -= lPortion;
          }
        }
        lDepth++;
        lLeftmost = FirstOf(lLeftmost) ?? GetLeftmost(aNode, 0, lDepth);
        lNeighbor = lLeftmost?.LeftNode;
      }
    }

    /// <summary>
    /// Leftmost descendant of aNode aDepth levels below it, or null if the subtree is shallower.
    /// </summary>
    static TreeDrawNode GetLeftmost(TreeDrawNode aNode, int aLevel, int aDepth)
    {
      if (aLevel >= aDepth)
        return aNode;
      for (TreeDrawNode lChild = FirstOf(aNode); lChild != null; lChild = lChild.NextChild)
      {
        TreeDrawNode lResult = GetLeftmost(lChild, aLevel + 1, aDepth);
        if (lResult != null)
          return lResult;
      }
      return null;
    }
  }
}
