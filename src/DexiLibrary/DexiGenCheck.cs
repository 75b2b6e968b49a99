namespace DexiLibrary {

/// <summary>
/// Check if next combination of inputs should be processed.
/// </summary>
public enum DexiGenCheck {
/// <summary>
/// Regular procedure continues.
/// </summary>
Proceed, 
/// <summary>
/// Next combination is skipped (not emitted).
/// </summary>
Skip, 
/// <summary>
/// Generation is terminated.
/// </summary>
Terminate
} // DexiGenCheck

} // DexiLibrary
