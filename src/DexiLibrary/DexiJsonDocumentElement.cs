namespace DexiLibrary {

/// <summary>Elements of model export.</summary>
public enum DexiJsonDocumentElement {
/// <summary>Export model.</summary>
Model,
/// <summary>Export alternatives.</summary>
Alternatives
} // DexiJsonDocumentElement

} // DexiLibrary
