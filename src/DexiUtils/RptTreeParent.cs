namespace DexiUtils
{
  /// <summary>
  /// A zero-size anchor after a tree item that has children; their tree lines connect to it.
  /// </summary>
  public class RptTreeParent : RptElement
  {
  }
}
