using System;

namespace DexiUtils
{
  /// <summary>
  /// Adds TreeDrawMethod.QP, which draws a tree the way Quartet Puzzle prints one: leaves take
  /// consecutive slots of equal width in their left-to-right order, and each parent sits between
  /// its children.
  /// </summary>
  public class TreeDrawingAlgorithmQP : TreeDrawingAlgorithm
  {
    private QPDebug fDebug;

    /// <summary>
    /// Optional callback that is told where QP places each node.
    /// </summary>
    public QPDebug Debug
    {
      get { return fDebug; }
      set { fDebug = value; }
    }

    protected override void PlaceX(TreeDrawNode aRoot)
    {
      if (DrawMethod != TreeDrawMethod.QP)
      {
        base.PlaceX(aRoot);
        return;
      }
      // A slot holds the widest extents found on either side, so nodes one slot apart never
      // touch; a parent always lies within its own leaves' slots, so neither do parents.
      double lBefore = 0;
      double lAfter = 0;
      MaxExtents(aRoot, ref lBefore, ref lAfter);
      int lNext = 0;
      PlaceQP(aRoot, lBefore + Separation + lAfter, ref lNext, out _, out _);
    }

    void MaxExtents(TreeDrawNode aNode, ref double aBefore, ref double aAfter)
    {
      aBefore = Math.Max(aBefore, NodeBefore(aNode));
      aAfter = Math.Max(aAfter, NodeAfter(aNode));
      for (TreeDrawNode lChild = FirstOf(aNode); lChild != null; lChild = lChild.NextChild)
        MaxExtents(lChild, ref aBefore, ref aAfter);
    }

    /// <summary>
    /// Gives leaves the slots from aNext on and returns the first and last slot of aNode's leaves.
    /// Positions are absolute, so XMod stays 0.
    /// </summary>
    void PlaceQP(TreeDrawNode aNode, double aSlot, ref int aNext, out int aFirst, out int aLast)
    {
      TreeDrawNode lFirst = FirstOf(aNode);
      aFirst = aNext;
      if (lFirst == null)
      {
        aLast = aNext;
        aNode.XPos = aNext * aSlot;
        aNext++;
        fDebug?.Invoke(String.Format("QP leaf \"{0}\": slot {1}", aNode.Text, aFirst));
        return;
      }
      for (TreeDrawNode lChild = lFirst; lChild != null; lChild = lChild.NextChild)
        PlaceQP(lChild, aSlot, ref aNext, out _, out _);
      aLast = aNext - 1;
      aNode.XPos = AlignParents == TreeAlignParents.Subtree ? (aFirst + aLast) * aSlot / 2d : (lFirst.XPos + LastOf(aNode).XPos) / 2d;
      fDebug?.Invoke(String.Format("QP node \"{0}\": slots {1}..{2}, x {3}", aNode.Text, aFirst, aLast, aNode.XPos));
    }
  }
}
