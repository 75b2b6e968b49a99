namespace DexiLibrary {

/// <summary>Input encoding options.</summary>
public enum DexiJsonInputs {
/// <summary>No input export.</summary>
None,
/// <summary>As comma separated list without spaces.</summary>
List,
/// <summary>As attribute IDs.</summary>
IDs
} // DexiJsonInputs

} // DexiLibrary
