namespace DexiUtils {

/// <summary>
/// Result of comparison of az index of value and a rule.
/// </summary>
public enum PrefCompare {
/// <summary>There is no preference relation.</summary>
No,
/// <summary>Both are equal</summary>
Equal,
/// <summary>In the lower relation</summary>
Lower,
/// <summary>In the higher relation</summary>
Greater
} // PrefCompare

} // DexiUtils
