namespace DexiLibrary {

/// <summary>
/// Type of input/output value.
/// </summary>
public enum DexiValueMethod {
/// <summary>Single value</summary>
Single,
/// <summary>Single interval of values</summary>
Interval,
/// <summary>Union (set) of several values.</summary>
Set,
/// <summary>Distribution - union of several (dis)weighted values.</summary>
Distr	
} // DexiValueMethod

} // DexiLibrary
