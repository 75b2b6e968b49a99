namespace DexiLibrary {

/// <summary>
/// Type of function table, either tabular or discretization.
/// </summary>
public enum DexiFunctionType {
/// <summary>Tabular function - a standard rule table</summary>
Tabular, 
/// <summary>
/// Discretization function - lower resolution for discrete values,
/// all values on continuous scales
/// </summary>
Discretize
} // DexiFunctionType

} // DexiLibrary
