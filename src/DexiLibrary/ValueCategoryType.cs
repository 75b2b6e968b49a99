namespace DexiLibrary {

/// <summary>
/// Category type of value. 
/// </summary>
public enum ValueCategoryType {
/// <summary>No category: undefined or empty value</summary>
Empty, 
/// <summary>Bad</summary>
Bad, 
/// <summary>Neutral</summary>
Neutral, 
/// <summary>Good</summary>
Good, 
/// <summary>Value spans more than one category</summary>
Multiple
} // ValueCategoryType

} // DexiLibrary
