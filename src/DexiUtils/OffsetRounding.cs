namespace DexiUtils {

/// <summary>
/// Convert real offset to an integer one - up or down.
/// </summary>
public enum OffsetRounding {
/// <summary>Round down, results in more distant value.</summary>
Down,
/// <summary>Round up, results in closer value.</summary>
Up
} // OffsetRounding

} // DexiUtils
