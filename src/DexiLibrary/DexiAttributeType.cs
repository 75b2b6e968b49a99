namespace DexiLibrary {

/// <summary>
/// Attribute type.
/// </summary>
public enum DexiAttributeType { 
/// <summary>Primitive basic attribute</summary>
Basic,
/// <summary>Composed aggregate attribute</summary>
Aggregate,
/// <summary>A link to another attribute</summary>
Linked
} // DexiAttributeType

} // DexiLibrary
