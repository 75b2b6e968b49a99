namespace DexiUtils {

/// <summary>
/// Alignment policies for an N-ary tree.
/// </summary>
public enum TreeAlignParents
{
/// <summary>Align parent to the first-last descendants.</summary>
Descendants,
/// <summary>Align parent to the subtree/branch space, ommit plus of minus charadter.</summary>
Subtree
} // TreeAlignParents

}
