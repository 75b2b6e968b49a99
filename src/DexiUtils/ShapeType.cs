namespace DexiUtils {

/// <summary>
/// Shape of a box or a node.
/// </summary>
public enum ShapeType { Rectangle, RoundRect, Ellipse }

}
