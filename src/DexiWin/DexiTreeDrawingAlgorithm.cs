using System.Drawing;
using System.Drawing.Drawing2D;
using DexiLibrary;
using DexiUtils;

namespace DexiWin {
  /// <summary>
  /// Tree layout of a model's attributes: one node per attribute under the model's invisible
  /// root, each with the node format of its class.
  /// </summary>
  public class DexiTreeDrawingAlgorithm : WinTreeDrawingAlgorithm {
    /// <summary>Node format classes: "all" holds the common format, the others refine it.</summary>
    public static readonly string[] NodeFormatClasses = { "", "all", "aggregate", "basic", "discrete", "continuous", "link", "root", "pruned" };

    protected DexiModel fModel;
    protected TreeNodeFormat fFormats;

    public DexiTreeDrawingAlgorithm(DexiModel aModel) : base(null) {
      fModel = aModel;
      Border = new ImgBorder(10, 10, 10, 10);
      VirtualRoot = true;
      fFormats = new TreeNodeFormat(NodeFormatClasses[1]);
      fFormats.Assign(TreeNodeFormat.DefaultFormat);
      // A child takes its parent's values when added, so each format is set before its children.
      var lAggregate = fFormats.AddChild("aggregate");
      lAggregate.Shape = ShapeType.RoundRect;
      lAggregate.NodeBrush = new BrushData(Color.FromArgb(255, 255, 224));
      var lRoot = lAggregate.AddChild("root");
      lRoot.Font = new Font(fFormats.Font, FontStyle.Bold);
      var lBasic = fFormats.AddChild("basic");
      lBasic.AddChild("discrete");
      lBasic.AddChild("continuous").NodeBrush = new BrushData(Color.FromArgb(224, 240, 255));
      var lLink = fFormats.AddChild("link");
      lLink.NodePen = new PenData(Color.Gray, 0d, DashStyle.Dash);
      lLink.FontBrush = new BrushData(Color.Gray);
      fFormats.AddChild("pruned").NodeBrush = new BrushData(Color.LightGray);
      MakeTree();
    }

    public DexiModel Model { get { return fModel; } }

    /// <summary>The format tree whose classes the nodes use.</summary>
    public TreeNodeFormat Formats { get { return fFormats; } }

    /// <summary>
    /// The format class of an attribute: link, root (top-level attribute), aggregate, or for basic
    /// attributes discrete, continuous or basic (no scale).
    /// </summary>
    public string NodeClassOf(DexiAttribute aAtt) {
      if (aAtt.IsLinked) return "link";
      if (aAtt.Parent == fModel.Root) return "root";
      if (aAtt.IsAggregate) return "aggregate";
      if (aAtt.Scale == null) return "basic";
      return aAtt.Scale.IsContinuous ? "continuous" : "discrete";
    }

    /// <summary>Builds the nodes anew from the model's current attributes.</summary>
    public void MakeTree() {
      var lRoot = new WinTreeDrawNode(fModel?.Name);
      lRoot.NodeFormat = fFormats;
      Root = lRoot;
      if (fModel?.Root != null)
        AddInputs(lRoot, fModel.Root);
    }

    protected void AddInputs(WinTreeDrawNode aNode, DexiAttribute aAtt) {
      for (int i = 0; i < aAtt.InpCount; i++) {
        var lAtt = aAtt[i];
        var lNode = new WinTreeDrawNode(lAtt.Name);
        lNode.NodeFormat = fFormats.Find(NodeClassOf(lAtt));
        aNode.AddChild(lNode);
        AddInputs(lNode, lAtt);
      }
    }
  }
}
