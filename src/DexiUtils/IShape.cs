namespace DexiUtils
{

/// <summary>
/// Supports drawing pen with a rounded corner.
/// </summary>
public interface IShape
{

#region Properties

ShapeType Shape { get; }
/// <summary>
/// RoundEdge supplies the corner size that RoundedRect uses.
/// </summary>
Anchor      RoundEdge { get; }
PenData     LinePen { get; }
PenData     NodePen { get; }
BrushData   NodeBrush { get; }
#endregion

} // IShape

}
