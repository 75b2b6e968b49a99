namespace DexiLibrary {

/// <summary>
/// Defines how the scale should by monotonous.
/// </summary>
public enum ActualScaleOrder {
/// <summary>Undefined.</summary>
None,
/// <summary>No constraints.</summary>
Constant,
/// <summary>Must be feasible to order the values increasingly based on the input ordering.</summary>
Ascending,
/// <summary>Must be feasible to order the values decreasingly based on the input ordering.</summary>
Descending
} // ActualScaleOrder

} // DexiLibrary
