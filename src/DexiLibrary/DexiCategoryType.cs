namespace DexiLibrary {

/// <summary>
/// Specifies if a higher value in the scale meaning 
/// is a good (better)/bad (worse)/neutral value.
/// </summary>
public enum DexiCategoryType {
/// <summary>Higher values means worse (i.e. Price)</summary>
Bad,
/// <summary>Not applicable or not specified</summary>
Neutral,
/// <summary>Higher values means better (i.e. Comfort)</summary>
Good
} // DexiCategoryType

} // DexiLibrary
