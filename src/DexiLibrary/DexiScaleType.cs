namespace DexiLibrary {

/// <summary>Type of measurement scale</summary>
public enum DexiScaleType {
/// <summary>Discrete scale with ordered finite set of labeled values.</summary>
Discrete,
/// <summary>Continuous scale, an infinite set of values on the 0..1 interval.</summary>
Continuous
} // DexiScaleType

} // DexiLibrary
