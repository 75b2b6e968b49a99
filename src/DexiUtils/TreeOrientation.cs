namespace DexiUtils {

/// <summary>
/// Orientaiton of a tree.
/// </summary>
public enum TreeOrientation { 
/// <summary>Top-down</summary> 
TopDown, 
/// <summary>Left-right</summary> 
LeftRight, 
/// <summary>Bottom-up</summary> 
BottomUp, 
/// <summary>Right-left</summary> 
RightLeft 
} // TreeOrientation

}
