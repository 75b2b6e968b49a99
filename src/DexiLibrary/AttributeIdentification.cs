namespace DexiLibrary {

/// <summary>
/// Method of attribute identification.
/// </summary>
public enum AttributeIdentification {
/// <summary>Attribute identification by its name.</summary>
Name,
/// <summary>Attribute identification by its ID stored in the PIN string.</summary>
Id,
/// <summary>Attribute identification by its path.</summary>
Path
} // AttributeIdentification

} // DexiLibrary
