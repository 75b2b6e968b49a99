namespace DexiLibrary {

/// <summary>How to represent scale values as strings.</summary>
public enum ValueStringType {
/// <summary>As a natural number index.</summary>
Zero,
/// <summary>As an indexed as counted from 1</summary>
One,
/// <summary>As a text string.</summary>
Text
} // ValueStringType

} // DexiLibrary
