/*
 * Lays out one small tree with each of three drawing methods and checks the geometry of every
 * placed node. The test builds a ten-node tree under the drawing's Root, and Place computes
 * positions using a Graphics taken from a scratch bitmap. It then gathers the nodes depth-first
 * from WinRoot. Each node must lie inside the box and overlap no other node. A node with a parent
 * must sit below the parent's rectangle, be one level deeper and stand at its level's Y.
 */
using System.Collections.Generic;
using System.Drawing;
using DexiUtils;
using Xunit;

namespace DexiTests
{
  public class TreeDrawingTests
  {
    /// <summary>
    /// Adds the parent before its children, recursively, so the list holds every node reachable
    /// from aNode.
    /// </summary>
    private static void Collect(WinTreeDrawNode aNode, List<WinTreeDrawNode> aNodes)
    {
      aNodes.Add(aNode);
      for (int i = 0; i < aNode.Count; i++)
        Collect(aNode[i], aNodes);
    }

    [Theory]
    [InlineData(TreeDrawMethod.BottomUp)]
    [InlineData(TreeDrawMethod.Walker)]
    [InlineData(TreeDrawMethod.QP)]
    public void LayoutHasNoOverlapsAndParentsAboveChildren(TreeDrawMethod aMethod)
    {
      using (var lBitmap = new Bitmap(10, 10))
      using (var lGraphics = Graphics.FromImage(lBitmap))
      {
        // Texts of different lengths give nodes of different widths.
        var lDrawing = new WinTreeDrawingAlgorithm(lGraphics) { DrawMethod = aMethod };
        lDrawing.Root = new WinTreeDrawNode("Root");
        var lA = lDrawing.Root.AddChild(new WinTreeDrawNode("A much longer attribute name"));
        lDrawing.Root.AddChild(new WinTreeDrawNode("B"));
        var lC = lDrawing.Root.AddChild(new WinTreeDrawNode("C"));
        lA.AddChild(new WinTreeDrawNode("A1 with a longer name"));
        lA.AddChild(new WinTreeDrawNode("A2"));
        lA.AddChild(new WinTreeDrawNode("A3"));
        lC.AddChild(new WinTreeDrawNode("C1"));
        lC.AddChild(new WinTreeDrawNode("C2, also rather long")).AddChild(new WinTreeDrawNode("C21"));
        lDrawing.Place(lGraphics);

        var lNodes = new List<WinTreeDrawNode>();
        Collect(lDrawing.WinRoot, lNodes);
        // Root, three children, three under A, two under C and C21 under C2 make ten, so all built
        // nodes were reached.
        Assert.Equal(10, lNodes.Count);
        for (int i = 0; i < lNodes.Count; i++)
        {
          Rectangle lRect = lNodes[i].NodeRect();
          Assert.True(lRect.Left >= 0 && lRect.Right <= lDrawing.BoxWidth && lRect.Bottom <= lDrawing.BoxHeight);
          // Starting j after i tests each pair of nodes once.
          for (int j = i + 1; j < lNodes.Count; j++)
            Assert.False(lRect.IntersectsWith(lNodes[j].NodeRect()), lNodes[i].Text + " overlaps " + lNodes[j].Text);
          if (lNodes[i].Parent != null)
          {
            var lParent = (WinTreeDrawNode)lNodes[i].Parent;
            // Strictly below: a parent touching its child's top edge fails.
            Assert.True(lParent.NodeRect().Bottom < lRect.Top);
            Assert.Equal(lParent.Level + 1, lNodes[i].Level);
            Assert.Equal(lDrawing.get_LevelY(lNodes[i].Level), lNodes[i].YPosition);
          }
        }
      }
    }
  }
}
