/*
 * Draws a laid-out tree onto a System.Drawing Graphics and builds images of it.
 * WinTreeDrawingAlgorithm sits on the base layout: Place clears each node's cached text, runs the
 * base placement, then turns the layout extents XS/YS into the pixel extents HS/VS. PosPoint maps
 * layout coordinates into pixels for the chosen orientation, and every node rectangle, anchor and
 * hit test goes through it. Draw paints the background, then all connector lines, then all nodes.
 * WinTreeDrawNode takes its style from its own TreeNodeFormat or the shared default, and sizes
 * itself from text measured on the algorithm's current Graphics, so a Graphics must be set before
 * placing.
 */
namespace DexiUtils;

using System;
using System.Drawing;
using System.Windows.Forms;
using RemObjects.Elements.RTL;
using Drawing = System.Drawing;
using Math = RemObjects.Elements.RTL.Math;
using String = System.String;

public class WinTreeDrawingAlgorithm: TreeDrawingAlgorithmQP {
    // Header -----------------------------------------------------------
    public WinTreeDrawingAlgorithm(Drawing.Graphics aGraphics) {
        fGraphics = aGraphics;
        // A zero border makes BoxWidth and BoxHeight equal HS and VS until a caller sets Border.
        fBorder = new ImgBorder(0, 0, 0, 0);
        fBackgroundColor = Drawing.Color.White;
        fDrawSelected = true;
    }

    // Fields -----------------------------------------------------------
    Drawing.Graphics fGraphics;
    ImgBorder fBorder;
    Drawing.Color fBackgroundColor;
    Boolean fDrawSelected;
    /// <summary>
    /// Pixel extents of the placed tree, set only by Place; for LeftRight and RightLeft they are
    /// XS/YS swapped, so HS is always the on-screen width.
    /// </summary>
    Int32 fHS;
    Int32 fVS;

    // Properties -------------------------------------------------------
    public WinTreeDrawNode WinRoot { get { return GetWinRoot(); } }
    public Drawing.Graphics Graphics { get { return fGraphics; } set { fGraphics = value; } }
    public ImgBorder Border { get { return fBorder; } set { fBorder = value; } }
    public Drawing.Color BackgroundColor { get { return fBackgroundColor; } set { fBackgroundColor = value; } }
    public Int32 HS { get { return fHS; } }
    public Int32 VS { get { return fVS; } }
    public Int32 BoxWidth { get { return GetBoxWidth(); } }
    public Int32 BoxHeight { get { return GetBoxHeight(); } }
    public Boolean DrawSelected { get { return fDrawSelected; } set { fDrawSelected = value; } }

    // Virtual methods --------------------------------------------------
    protected override Boolean GetXMirror() {
        // Sideways orientations invert whatever mirror flag the base layout reports; the other
        // orientations keep it.
        Boolean bResult = base.GetXMirror();
        if (Orientation == TreeOrientation.LeftRight || Orientation == TreeOrientation.RightLeft)
            bResult = !bResult;
        return bResult;
    }

    // Auxiliary methods ------------------------------------------------
    void Clear(WinTreeDrawNode aNode) {
        // Recurses through the subtree, resetting each node's cached lines and text sizes so the
        // next layout measures them again.
        if (aNode == null)
            return;
        aNode.Clear();
        for (Int32 I = 0; I <= aNode.Count - 1; I++)
            Clear(aNode[I]);
    }

    // Accessing methods -------------------------------------------------
    protected WinTreeDrawNode GetWinRoot() {
        // Hard cast: a root of another node type throws InvalidCastException, while a null root
        // passes through as null.
        WinTreeDrawNode lResult = (WinTreeDrawNode)Root;
        return lResult;
    }

    protected Int32 GetBoxWidth() {
        // Total image width is the tree extent plus both side borders, e.g. HS 200 with borders 10
        // and 10 gives 220.
        Int32 lResult = this.fHS + fBorder.Left + fBorder.Right;
        return lResult;
    }

    protected Int32 GetBoxHeight() {
        Int32 lResult = fVS + fBorder.Top + fBorder.Bottom;
        return lResult;
    }

    // Drawing methods --------------------------------------------------
    protected virtual void DrawText(WinTreeDrawNode aNode) {
        // DrawText lays text inside the node rectangle shrunk by the format's text border.
        Drawing.Font vFont = aNode.Font;
        Drawing.Rectangle R = aNode.NodeRect();
        R.X = R.X + aNode.TextBorder.Left;
        R.Y = R.Y + aNode.TextBorder.Top;
        R.Width = R.Width - aNode.TextBorder.Left - aNode.TextBorder.Right;
        R.Height = R.Height - aNode.TextBorder.Top - aNode.TextBorder.Bottom;
        // TextYAlign reuses HorizontalAlignment for the vertical axis: Left puts the block at the
        // top, Right at the bottom, anything else centres it, e.g. R.Y 10, height 50, text height
        // 30 gives Y = 10 + 10 = 20.
        Double Y = aNode.TextYAlign == HorizontalAlignment.Left ? R.Y : aNode.TextYAlign == HorizontalAlignment.Right ? R.Bottom - aNode.TextHeight : Math.Round(R.Y + (R.Height - aNode.TextHeight) / 2d);
        using (Drawing.Brush vBrush = aNode.FontBrush.NewBrush())
        using (Drawing.StringFormat vSF = Drawing.StringFormat.GenericTypographic) {
            // Each line gets its own band LineHeight * LineSpacing high and is centred vertically
            // inside that band.
            vSF.LineAlignment = Drawing.StringAlignment.Center;
            for (Int32 I = 0; I <= aNode.LineCount - 1; I++) {
                Double Y0 = Y + Math.Round(I * aNode.LineHeight * aNode.LineSpacing);
                Int32 W = aNode.MeasureWidth(aNode.get_Line(I));
                // Each line is aligned on its own measured width, e.g. R.X 10, width 100, W 40
                // centres at 10 + 30 = 40.
                Double X0 = aNode.TextXAlign == HorizontalAlignment.Left ? R.X : aNode.TextXAlign == HorizontalAlignment.Right ? R.Right - W : Math.Round(R.X + (R.Width - W) / 2d);
                // The rectangle is exactly as wide as MeasureWidth reported, which used the same
                // typographic format, so the line fits without extra wrapping.
                Drawing.RectangleF vRF = new Drawing.RectangleF((Single)X0, (Single)Y0, W, (Single)(aNode.LineHeight * aNode.LineSpacing));
                fGraphics.DrawString(aNode.get_Line(I), vFont, vBrush, vRF, vSF);
            }
         }
    }

    /// <summary>
    /// Draws the connector from this node to its parent, then recurses into all children, so every
    /// line of the subtree is drawn before Draw paints any node.
    /// </summary>
    protected virtual void DrawLine(WinTreeDrawNode aNode) {
        // A virtual parent has no drawn shape, so its children get no connector, but their own
        // subtrees still do.
        if (aNode.Parent != null && !aNode.Parent.IsVirtual()) {
            using (Drawing.Pen vPen = aNode.LinePen.NewPen()) {
                WinTreeDrawNode O = (WinTreeDrawNode)aNode.Parent;
                Drawing.Point p0 = aNode.UpPoint();
                Drawing.Point p1 = O.DownPoint();
                // Pixel level of the row just below the parent; a node laid out off that row gets
                // an elbow: a segment from its up anchor to that level at the node's X, then on to
                // the parent's down anchor.
                Double Y = Math.Round(this.get_LevelY(O.Level + 1));
                if (aNode.Y != Y) {
                    Drawing.Point pB = this.PosPoint(aNode.X, (Int32)Y);
                    fGraphics.DrawLine(vPen, p0, pB);
                    p0 = pB;
                }
                fGraphics.DrawLine(vPen, p0, p1);
            }
        }
        for (Int32 I = 0; I <= aNode.Count - 1; I++)
            DrawLine(aNode[I]);
    }

    /// <summary>
    /// Outlines a selected node 3 pixels outside its rectangle on every side.
    /// </summary>
    protected virtual void DrawSelection(WinTreeDrawNode aNode) {
        // Pens.Blue is a shared stock pen, so it is not disposed here.
        Drawing.Pen vWP = Drawing.Pens.Blue;
        Drawing.Rectangle R = aNode.NodeRect();
        R.Inflate(3, 3);
        fGraphics.DrawRectangle(vWP, R);
    }

    /// <summary>
    /// Pre-order walk: a parent is painted before its children, and a virtual node paints nothing
    /// itself but its children are still visited.
    /// </summary>
    protected virtual void DrawNode(WinTreeDrawNode aNode) {
        if(!aNode.IsVirtual()) {
            // WinTreeDrawNode implements IShape, so this cast never yields null.
            DrawShape(fGraphics, aNode.NodeRect(), aNode as IShape);
            DrawText(aNode);
            if (fDrawSelected && aNode.IsSelected)
                DrawSelection(aNode);
        }
        for(Int32 I = 0; I <= aNode.Count - 1; I++)
            DrawNode(aNode[I]);
    }

    // Methods ----------------------------------------------------------
    public override void Place() {
        // Caches must be reset before the base layout asks nodes for their sizes, otherwise stale
        // text metrics from an earlier font or Graphics would be used.
        Clear(WinRoot);
        base.Place();
        fHS = XS;
        fVS = YS;
        // Layout X runs along siblings and Y along levels; sideways trees show levels
        // horizontally, hence the swap.
        if (Orientation == TreeOrientation.LeftRight || Orientation == TreeOrientation.RightLeft)
            Utils.SwapInt(ref fHS, ref fVS);
    }

    /// <summary>
    /// A null argument keeps the current Graphics, which MeasureWidth and MeasureHeight use for
    /// text sizes during placement.
    /// </summary>
    public virtual void Place(Drawing.Graphics aGraphics) {
        if (aGraphics != null)
            fGraphics = aGraphics;
        Place();
    }

    /// <summary>
    /// With no root it returns without clearing the surface; a passed Graphics replaces the stored
    /// one and stays stored afterwards.
    /// </summary>
    public virtual void Draw(Drawing.Graphics aGraphics = null) {
        if (Root == null)
            return;
        if (aGraphics != null)
            fGraphics = aGraphics;
        fGraphics.Clear(fBackgroundColor);
        // Lines first so node shapes cover the line ends at their anchors.
        DrawLine(WinRoot);
        DrawNode(WinRoot);
    }

    /// <summary>
    /// Maps layout coordinates to pixels offset by the border. TopDown adds them directly;
    /// LeftRight puts Y on the x axis and mirrors X upward; BottomUp mirrors both; RightLeft
    /// mirrors Y from the right. Example LeftRight, all borders 5, VS 200: BoxHeight is 210, so
    /// layout (0, 0) maps to (5, 205). Any other orientation value yields just the top-left border
    /// corner.
    /// </summary>
    public Drawing.Point PosPoint(Int32 X, Int32 Y) {
        Int32 vX;
        Int32 vY;
        vX = Border.Left;
        vY = Border.Top;
        switch (Orientation) {
            case TreeOrientation.TopDown:
                vX += X;
                vY += Y;
                break;
            case TreeOrientation.LeftRight:
                vX += Y;
                vY = BoxHeight - Border.Bottom - X;
                break;
            case TreeOrientation.BottomUp:
                vX = BoxWidth - Border.Right - X;
                vY = BoxHeight - Border.Bottom - Y;
                break;
            case TreeOrientation.RightLeft:
                vX = BoxWidth - Border.Right - Y;
                vY += X;
                break;
        }
        Drawing.Point Result = new Drawing.Point(vX, vY);
        return Result;
    }

    /// <summary>
    /// With aPlace set, layout runs against a throwaway 10x10 bitmap whose Graphics only serves
    /// text measurement; without it the sizes from the last Place are used. The result is sized
    /// BoxWidth x BoxHeight, so an empty extent gives an invalid size for the Bitmap constructor.
    /// The caller owns and must dispose the returned bitmap; the previous Graphics is put back
    /// after drawing.
    /// </summary>
    public Drawing.Bitmap MakeBitmap(bool aPlace = true) {
        Drawing.Bitmap lHP;
        Drawing.Graphics lHG;
        Drawing.Bitmap lPosPx;
        Drawing.Graphics lOld = fGraphics;
        if (aPlace) {
            lHP = new Drawing.Bitmap(10, 10);
            try {
                lHG = Drawing.Graphics.FromImage(lHP);
                try {
                    Place(lHG);
                    // AssurePlacement is a base-class step run right after Place while the scratch
                    // Graphics is still alive.
                    AssurePlacement();
                }
                finally {
                    lHG?.Dispose();
                }
            }
            finally {
                (lHP as IDisposable)?.Dispose();
            }
        }
        lPosPx = new Drawing.Bitmap(BoxWidth, BoxHeight);
        lHG = Drawing.Graphics.FromImage(lPosPx);
        try {
            Draw(lHG);
        }
        finally {
            lHG?.Dispose();
            fGraphics = lOld;
        }
        return lPosPx;
    }

    /// <summary>
    /// Same two stages as MakeBitmap, but both the scratch surface and the result are metafiles
    /// from RptImagePage.NewMetafile; the caller owns the returned metafile.
    /// </summary>
    public Drawing.Imaging.Metafile MakeMetafile(bool aPlace = true) {
        Drawing.Imaging.Metafile lHMF;
        Drawing.Graphics lHG;
        Drawing.Imaging.Metafile lPosMF;
        Drawing.Graphics lOld = fGraphics;
        if (aPlace) {
            lHMF = RptImagePage.NewMetafile(new Drawing.Rectangle(0, 0, 10, 10), null);
            try {	
                lHG = Drawing.Graphics.FromImage(lHMF);
                try {
                    Place(lHG);
                    AssurePlacement();
                }
                finally {
                    lHG?.Dispose();
                }
            }
            finally {
                (lHMF as IDisposable)?.Dispose();
            }
        }
        lPosMF = RptImagePage.NewMetafile(new Drawing.Rectangle(0, 0, BoxWidth, BoxHeight), null);
        lHG = Drawing.Graphics.FromImage(lPosMF);
        try {
            Draw(lHG);
        }
        finally {
            lHG?.Dispose();
            fGraphics = lOld;
        }
        return lPosMF;
    }

    /// <summary>
    /// Draws with the current placement, without placing first, into a metafile recorded into a
    /// memory stream. Its Graphics and the metafile are both disposed before the stream's bytes are
    /// copied out with ToArray.
    /// </summary>
    public Byte[] MakeMetafileData() {
        MemoryStream lHMS = new MemoryStream();
        try {
            Drawing.Imaging.Metafile lHMF = RptImagePage.NewMetafile(new Drawing.Rectangle(0, 0, BoxWidth, BoxHeight), lHMS);
            try {
                Drawing.Graphics lHG = Drawing.Graphics.FromImage(lHMF);
                try {
                    Draw(lHG);
                }
                finally {
                    lHG?.Dispose();
                }
            }
            finally {
                (lHMF as IDisposable)?.Dispose();
            }
            return lHMS.ToArray();
        }
        finally {
            (lHMS as IDisposable)?.Dispose();
        }
    }

    /// <summary>
    /// X and Y are in the same pixel space as NodeRect, i.e. after PosPoint and borders; returns
    /// null for an empty tree or when no node contains the point.
    /// </summary>
    public TreeDrawNode HitTest(Int32 X, Int32 Y) {
        if (Root == null)
            return null;
        HitPoint lPoint;
        lPoint.X = X;
        lPoint.Y = Y;
        TreeDrawNode Result = HitTestNode(ref lPoint, WinRoot);
        return Result;
    }

    struct HitPoint {
        public Int32 X;
        public Int32 Y;
    }

    /// <summary>
    /// Depth-first pre-order search returning the first non-virtual node whose rectangle contains
    /// the point; a virtual node cannot be hit but its children are still searched.
    /// </summary>
    static WinTreeDrawNode HitTestNode(ref HitPoint aPoint, WinTreeDrawNode aNode) {
        if (!aNode.IsVirtual()) {
            Drawing.Rectangle R = aNode.NodeRect();
            if (R.Contains(aPoint.X, aPoint.Y))
                return aNode;
        }
        for (Int32 I = 0; I <= aNode.Count - 1; I++) {
            WinTreeDrawNode Result = HitTestNode(ref aPoint, aNode[I]);
            if (Result != null)
                return Result;
        }
        return default;
    }

    /// <summary>
    /// Fills before outlining so the pen edge stays visible on top. RoundRect builds a path from
    /// the shape's RoundEdge anchor; any other shape value, including Ellipse's neighbours not
    /// listed, falls back to a plain rectangle.
    /// </summary>
    public void DrawShape(Drawing.Graphics aGraphics, Drawing.Rectangle aRect, IShape aShape) {
        using(Drawing.Brush vBrush = aShape.NodeBrush.NewBrush())
        using(Drawing.Pen vPen = aShape.NodePen.NewPen()) {
          switch(aShape.Shape) {
              case ShapeType.Ellipse:
                aGraphics.FillEllipse(vBrush, aRect);
                aGraphics.DrawEllipse(vPen, aRect);
                break;
              case ShapeType.RoundRect:
                using(Drawing.Drawing2D.GraphicsPath path = GraphicsUtils.RoundedRect(aRect, aShape.RoundEdge)) {
                    aGraphics.FillPath(vBrush, path);
                    aGraphics.DrawPath(vPen, path);
                }
                break;
              default:
                aGraphics.FillRectangle(vBrush, aRect);
                aGraphics.DrawRectangle(vPen, aRect);
                break;
          }
        }
    }

    /// <summary>
    /// Builds a preview of a style: a connector in the top third and the shape below it. Example
    /// for 60x60: H1 is 20, the line runs from (30, 0) to (30, 20) and the shape fills (5, 20, 50,
    /// 35). The caller owns the returned bitmap.
    /// </summary>
    public Drawing.Bitmap ShapePicture(IShape aShape, Drawing.Rectangle aRect) {
        Int32 H = aRect.Height;
        Int32 H1 = H / 3;
        Drawing.Bitmap Result = new Drawing.Bitmap(aRect.Width, H);
        using (Drawing.Graphics vGraphics = Drawing.Graphics.FromImage(Result))
        using (Drawing.Pen vPen = aShape.LinePen.NewPen()) {
            vGraphics.Clear(BackgroundColor);
            vGraphics.DrawLine(vPen, aRect.Width / 2, 0, aRect.Width / 2, H1);
            Drawing.Rectangle vNodeRect = new Drawing.Rectangle(5, H1, aRect.Width - 10, 2 * H1 - 5);
            DrawShape(vGraphics, vNodeRect, aShape);
        }
        return Result;
    }
}

public partial class WinTreeDrawNode: TreeDrawNode, IShape {
    /// <summary>
    /// Hard cast of the base TreeDrawing; an algorithm of another type throws here.
    /// </summary>
    public WinTreeDrawingAlgorithm DrawingAlgorithm { get { return GetWinDrawingAlgorithm(); } }

    // Fields ------------------------------------------------
    String fText;
    /// <summary>
    /// Cached text layout; Clear resets the list to null and the three sizes to -1.
    /// </summary>
    System.Collections.Generic.List<String> fLines;
    Int32 fTextWidth;
    Int32 fTextHeight;
    Int32 fLineHeight;
    /// <summary>
    /// Null means the node follows TreeNodeFormat.DefaultFormat and reports class "default".
    /// </summary>
    TreeNodeFormat fNodeFormat;

    protected WinTreeDrawingAlgorithm GetWinDrawingAlgorithm() {
        WinTreeDrawingAlgorithm lResult = (WinTreeDrawingAlgorithm)TreeDrawing;
        return lResult;
    }

    // Properties --------------------------------------------
    public String NodeClass { get { return GetNodeClass(); } set { SetNodeClass(value); } }
    public TreeNodeFormat NodeFormat { get { return GetNodeFormat(); } set { SetNodeFormat(value); } }
    public Boolean IsSelected { get { return GetIsSelected(); } }
    [System.Runtime.CompilerServices.IndexerName("WinItem")]
    public WinTreeDrawNode this[Int32 aIdx] { get { WinTreeDrawNode lResult = (WinTreeDrawNode)base.GetItem(aIdx); return lResult; } }
    public Double MinWidth { get { return GetMinWidth(); } }
    public Double MaxWidth { get { return GetMaxWidth(); } }
    public Double MinHeight { get { return GetMinHeight(); } }
    public Double MaxHeight { get { return GetMaxHeight(); } }
    public Anchor UpAnchor { get { return GetUpAnchor(); } }
    public Anchor DownAnchor { get { return GetDownAnchor(); } }
    public Font Font { get { return GetFont(); } }
    public BrushData FontBrush { get { return GetFontBrush(); } }
    public PenData LinePen { get { return GetLinePen(); } }
    public PenData NodePen { get { return GetNodePen(); } }
    public BrushData NodeBrush { get { return GetNodeBrush(); } }
    public HorizontalAlignment NodeAlign { get { return GetNodeAlign(); } }
    public ShapeType Shape { get { return GetShape(); } }
    public Anchor RoundEdge { get { return GetRoundEdge(); } }
    public ImgBorder TextBorder { get { return GetTextBorder(); } }
    public Boolean TextWrap { get { return GetTextWrap(); } }
    public Boolean TextClip { get { return GetTextClip(); } }
    public Int32 TextTrim { get { return GetTextTrim(); } }
    public HorizontalAlignment TextXAlign { get { return GetTextXAlign(); } }
    public HorizontalAlignment TextYAlign { get { return GetTextYAlign(); } }
    public Int32 TextWidth { get { return fTextWidth; } }
    public Int32 TextHeight { get { return fTextHeight; } }
    public Int32 LineHeight { get { return fLineHeight; } }
    public Double LineSpacing { get { return GetLineSpacing(); } }
    public Int32 LineCount { get { return GetLineCount(); } }
    public String get_Line(Int32 aIdx) { return GetLine(aIdx); }

    // Virtual methods ---------------------------------------
    protected virtual String GetNodeClass() {
        String lResult = fNodeFormat == null? "default": fNodeFormat.FormatClass;
        return lResult;
    }
    
    /// <summary>
    /// Null or empty drops back to the default format. Otherwise a registered format with that
    /// class is reused; if none exists a new one is built from the class name and the node's
    /// previous own format, which may be null.
    /// </summary>
    protected virtual void SetNodeClass(String aClass) {
        if (String.IsNullOrEmpty(aClass)) {
            fNodeFormat = null;
            return;
        }
        TreeNodeFormat lOld = fNodeFormat;
        TreeNodeFormat lNew = TreeNodeFormat.DefaultFormat.Find(aClass);
        fNodeFormat =  lNew != null? lNew: new TreeNodeFormat(aClass, lOld);
    }

    protected virtual TreeNodeFormat GetNodeFormat() {
        TreeNodeFormat lResult = fNodeFormat != null? fNodeFormat: TreeNodeFormat.DefaultFormat;
        return lResult;
    }

    protected virtual void SetNodeFormat(TreeNodeFormat aFormat) {
        fNodeFormat = aFormat;
    }

    /// <summary>
    /// Always false here; subclasses override it to make DrawSelection fire.
    /// </summary>
    protected virtual Boolean GetIsSelected() {
       Boolean Result = false;
       return Result;
    }
    
    /// <summary>
    /// Text width plus left and right text border, clamped to the format limits, e.g. text 80 with
    /// borders 4 and 4 gives 88, raised to 100 by MinWidth 100. Min is tested first, so if MinWidth
    /// exceeds MaxWidth the result is MinWidth.
    /// </summary>
    protected override Double GetWidth() {
        TextFormat();
        Double Result = TextWidth + TextBorder.Left + TextBorder.Right;
        if (Result < MinWidth)
            Result = MinWidth;
        else if (Result > MaxWidth)
            Result = MaxWidth;
        return Result;
    }

    /// <summary>
    /// Same clamp vertically: text height plus top and bottom border, limited by MinHeight and
    /// MaxHeight.
    /// </summary>
    protected override Double GetHeight() {
        TextFormat();
        Double Result = TextHeight + TextBorder.Top + TextBorder.Bottom;
        if (Result < MinHeight)
            Result = MinHeight;
        else if (Result > MaxHeight)
            Result = MaxHeight;
        return Result;
    }

    /// <summary>
    /// Where the node's layout point sits across its width. In TopDown and BottomUp, NodeAlign Left
    /// puts it at the left edge (LeftWidth 0), Right at the right edge (LeftWidth = Width),
    /// otherwise the middle; sideways orientations always use the middle. Example Width 120 aligned
    /// Right gives LeftWidth 120, RightWidth 0.
    /// </summary>
    protected override Double GetLeftWidth() {
        Double Result = TreeDrawing.Orientation == TreeOrientation.TopDown || TreeDrawing.Orientation == TreeOrientation.BottomUp ?
            NodeAlign == HorizontalAlignment.Left ? 0d: NodeAlign == HorizontalAlignment.Right ? Width: Width / 2d:
            Width / 2d;
        return Result;
    }

    protected override Double GetRightWidth() {
        Double Result = Width - LeftWidth;
        return Result;
    }
    
    /// <summary>
    /// Mirror of GetLeftWidth: NodeAlign affects the vertical split only for LeftRight and
    /// RightLeft; TopDown and BottomUp always split the height in half.
    /// </summary>
    protected override Double GetTopHeight() {
        Double Result = TreeDrawing.Orientation == TreeOrientation.LeftRight || TreeDrawing.Orientation == TreeOrientation.RightLeft ?
            NodeAlign == HorizontalAlignment.Left ? 0d: NodeAlign == HorizontalAlignment.Right ? Height: Height / 2d:
            Height / 2d;
        return Result;
    }

    protected override Double GetBottomHeight() {
        Double Result = Height - TopHeight;
        return Result;
    }

    /// <summary>
    /// This and the getters below read straight from NodeFormat, so a node without its own format
    /// takes every style value from the default format.
    /// </summary>
    protected virtual Double GetMinWidth() {
        Double Result = NodeFormat.MinWidth;
        return Result;
    }

    protected virtual Double GetMaxWidth() {
        Double Result = NodeFormat.MaxWidth;
        return Result;
    }

    protected virtual Double GetMinHeight() {
        Double Result = NodeFormat.MinHeight;
        return Result;
    }

    protected virtual Double GetMaxHeight() {
        Double Result = NodeFormat.MaxHeight;
        return Result;
    }

    protected virtual Anchor GetUpAnchor() {
        Anchor Result = NodeFormat.UpAnchor;
        return Result;
    }

    protected virtual Anchor GetDownAnchor() {
        Anchor Result = NodeFormat.DownAnchor;
        return Result;
    }

    protected virtual Font GetFont() {
        Font Result = NodeFormat.Font;
        return Result;
    }

    protected virtual BrushData GetFontBrush() {
        BrushData Result = NodeFormat.FontBrush;
        return Result;
    }

    protected virtual PenData GetLinePen() {
        PenData Result = NodeFormat.LinePen;
        return Result;
    }

    protected virtual PenData GetNodePen() {
        PenData Result = NodeFormat.NodePen;
        return Result;
    }

    protected virtual BrushData GetNodeBrush() {
        BrushData Result = NodeFormat.NodeBrush;
        return Result;
    }

    protected virtual HorizontalAlignment GetNodeAlign() {
        HorizontalAlignment Result = NodeFormat.NodeAlign;
        return Result;
    }

    protected virtual ShapeType GetShape() {
        ShapeType Result = NodeFormat.Shape;
        return Result;
    }

    protected virtual Anchor GetRoundEdge() {
        Anchor Result = NodeFormat.RoundEdge;
        return Result;
    }

    protected virtual ImgBorder GetTextBorder() {
        ImgBorder Result = NodeFormat.TextBorder;
        return Result;
    }
    
    protected virtual Boolean GetTextWrap() {
        Boolean Result = NodeFormat.TextWrap;
        return Result;
    }

    protected virtual Boolean GetTextClip() {
        Boolean Result = NodeFormat.TextClip;
        return Result;
    }

    protected virtual Int32 GetTextTrim() {
        Int32 Result = NodeFormat.TextTrim;
        return Result;
    }

    protected virtual HorizontalAlignment GetTextXAlign() {
        HorizontalAlignment Result = NodeFormat.TextXAlign;
        return Result;
    }

    protected virtual HorizontalAlignment GetTextYAlign() {
        HorizontalAlignment Result = NodeFormat.TextYAlign;
        return Result;
    }

    protected virtual Double GetLineSpacing() {
        Double Result = NodeFormat.LineSpacing;
        return Result;
    }

    /// <summary>
    /// TextFormat runs first so the line list exists before it is counted or indexed.
    /// </summary>
    protected virtual Int32 GetLineCount() {
        TextFormat();
        Int32 Result = fLines.Count;
        return Result;
    }

    protected virtual String GetLine(Int32 aIdx) {
        TextFormat();
        String Result = fLines[aIdx];
        return Result;
    }

    /// <summary>
    /// Called by the algorithm's Clear before every Place so text is measured again.
    /// </summary>
    public void Clear() {
        fLines = null;
        fTextWidth = -1;
        fTextHeight = -1;
        fLineHeight = -1;
    }

    /// <summary>
    /// Corners in pixels around the node point, each extent rounded on its own, e.g. point x 100,
    /// LeftWidth 40.4, RightWidth 59.6 gives 60 and 160.
    /// </summary>
    public void NodeRect(out Int32 PX0, out Int32 PY0, out Int32 PX1, out Int32 PY1) {
        Int32 PX, PY;
        NodePoint(out PX, out PY);
        PX0 = (Int32)(PX - Math.Round(LeftWidth));
        PX1 = (Int32)(PX + Math.Round(RightWidth));
        PY0 = (Int32)(PY - Math.Round(TopHeight));
        PY1 = (Int32)(PY + Math.Round(BottomHeight));
    }

    public Drawing.Rectangle NodeRect() {
        NodeRect(out Int32 X0, out Int32 Y0, out Int32 X1, out Int32 Y1);
        // Corners are inclusive, so width is X1 - X0 + 1, e.g. 60 to 160 gives 101.
        Drawing.Rectangle Result = new Drawing.Rectangle(X0, Y0, X1 - X0 + 1, Y1 - Y0 + 1);
        return Result;
    }

    public void NodePoint(out Int32 PX, out Int32 PY) {
        Drawing.Point P = NodePoint();
        PX = P.X;
        PY = P.Y;
    }

    public Drawing.Point NodePoint() {
        Drawing.Point Result = GetWinDrawingAlgorithm().PosPoint(X, Y);
        return Result;
    }

    /// <summary>
    /// Anchor position inside the node rectangle, with X1 and Y1 the last pixel inside it. Sideways
    /// orientations read the anchor's Y component along the screen x axis and its X along y. The
    /// final flag is true on exactly the axes PosPoint mirrors for that orientation. An unknown
    /// orientation yields (0, 0).
    /// </summary>
    public void AnchorPoint(Anchor A, out Int32 AX, out Int32 AY) {
        Drawing.Rectangle R = NodeRect();
        Int32 X1 = R.X + R.Width - 1;
        Int32 Y1 = R.Y + R.Height - 1;
        switch (TreeDrawing.Orientation) {
            case TreeOrientation.TopDown:
                AX = Anchor.AnchorPos(R.X, X1, A.X, A.UnitX, false);
                AY = Anchor.AnchorPos(R.Y, Y1, A.Y, A.UnitY, false);
                break;
            case TreeOrientation.LeftRight:
                AX = Anchor.AnchorPos(R.X, X1, A.Y, A.UnitY, false);
                AY = Anchor.AnchorPos(R.Y, Y1, A.X, A.UnitX, true);
                break;
            case TreeOrientation.BottomUp:
                AX = Anchor.AnchorPos(R.X, X1, A.X, A.UnitX, true);
                AY = Anchor.AnchorPos(R.Y, Y1, A.Y, A.UnitY, true);
                break;
            case TreeOrientation.RightLeft:
                AX = Anchor.AnchorPos(R.X, X1, A.Y, A.UnitY, true);
                AY = Anchor.AnchorPos(R.Y, Y1, A.X, A.UnitX, false);
                break;
            default:
                AX = 0;
                AY = 0;
                break;
        }
    }

    public Drawing.Point AnchorPoint(Anchor A) {
        AnchorPoint(A, out Int32 AX, out Int32 AY);
        Drawing.Point Result = new Drawing.Point(AX, AY);
        return Result;
    }

    public void UpPoint(out Int32 AX, out Int32 AY) {
        AnchorPoint(UpAnchor, out AX, out AY);
    }

    /// <summary>
    /// The point where the connector to the parent leaves this node; DrawLine pairs it with the
    /// parent's DownPoint.
    /// </summary>
    public Drawing.Point UpPoint() {
        Drawing.Point Result = AnchorPoint(UpAnchor);
        return Result;
    }

    public void DownPoint(out Int32 AX, out Int32 AY) {
        AnchorPoint(DownAnchor, out AX, out AY);
    }

    public Drawing.Point DownPoint() {
        Drawing.Point Result = AnchorPoint(DownAnchor);
        return Result;
    }

    /// <summary>
    /// Returns 0 for null or empty text or when no algorithm or Graphics is set; otherwise measures
    /// with an unbounded layout box and the typographic format DrawText also uses, rounded up to
    /// whole pixels.
    /// </summary>
    public Int32 MeasureWidth(String aText) {
        Drawing.Graphics lG = GetWinDrawingAlgorithm()?.Graphics;
        Int32 Result;
        if (String.IsNullOrEmpty(aText) || lG == null)
            Result = 0;
        else
            using (Drawing.StringFormat vSF = Drawing.StringFormat.GenericTypographic)
                Result = Utils.RoundUp(lG.MeasureString(aText, Font, new Drawing.SizeF(Int32.MaxValue, Int32.MaxValue), vSF).Width);
        return Result;
    }

    /// <summary>
    /// Same rules as MeasureWidth, returning the rounded-up height of the measured text.
    /// </summary>
    public Int32 MeasureHeight(String aText) {
        Drawing.Graphics lG = GetWinDrawingAlgorithm()?.Graphics;
        Int32 Result;
        if (String.IsNullOrEmpty(aText) || lG == null)
            Result = 0;
        else
            using (Drawing.StringFormat vSF = Drawing.StringFormat.GenericTypographic)
                Result = Utils.RoundUp(lG.MeasureString(aText, Font, new Drawing.SizeF(Int32.MaxValue, Int32.MaxValue), vSF).Height);
        return Result;
    }

}

/// <summary>
/// Stores a System.Drawing Color as the packed ARGB value of ColorInfo; a default Color stores 0,
/// and NewColor unpacks the stored value back into a Color.
/// </summary>
public class ColorData: ColorInfo {
    public ColorData(Drawing.Color aColor = default) : base((UInt32)aColor.ToArgb()) {
    }

    public ColorData(ColorInfo aColor) : base(aColor) {
    }

    public virtual Drawing.Color NewColor() {
        Drawing.Color Result = Drawing.Color.FromArgb((Int32)ARGB);
        return Result;
    }

}
