namespace DexiLibrary {

/// <summary>Format of hierarchical structure.</summary>
public enum DexiJsonStructureFormat {
/// <summary>
/// Flat list of all attributes with indices of their inputs (including attributes
/// at the following levels) stored in the node.
/// </summary>
Flat,
/// <summary>
/// Flat list of all attributes with all attributes stored in indent property.
/// Attribute order is handled by a recursive function.
/// </summary>
Recursive
} // DexiJsonStructureFormat

} // DexiLibrary
