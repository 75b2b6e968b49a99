namespace DexiLibrary {

/// <summary>
/// Direction of search - left-to-right (Degrade) or right-to-left (Improve).
/// </summary>
public enum DexiGenDirection {
/// <summary>Improve mode - right to left search</summary>
Improve, 
/// <summary>Degrade mode - left to right search</summary>
Degrade
} // DexiGenDirection

} // DexiLibrary
