namespace DexiLibrary {

/// <summary>
/// Category type of value. 
/// </summary>
public enum ValueCategoryType {
/// <summary>No particular category</summary>
None, 
/// <summary>Bad</summary>
Bad, 
/// <summary>Neutral</summary>
Neutral, 
/// <summary>Good</summary>
Good, 
/// <summary>Mixed</summary>
Mixed
} // ValueCategoryType

} // DexiLibrary
