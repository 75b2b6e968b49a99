namespace DexiLibrary {

/// <summary>
/// Defines monotonous evaluation of function with respect to scale values.
/// </summary>
public enum DexiOrder {
/// <summary>No constraints</summary>
None,
/// <summary>Monotonous non-decreasing</summary>
Ascending,
/// <summary>Monotonous non-increasing</summary>
Descending
} // DexiOrder

} // DexiLibrary
