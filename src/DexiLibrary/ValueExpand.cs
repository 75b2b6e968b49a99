namespace DexiLibrary {

/// <summary>
/// Expand undefined values - to the scale bounds or to all values on a scale.
/// </summary>
public enum ValueExpand { 
/// <summary>No expansion</summary>
Null, 
/// <summary>Expansion to all values</summary>
All 
} // ValueExpand

} // DexiLibrary
