namespace DexiLibrary {

/// <summary>
/// Type of <code>TBounds</code> object - bound assigned to an inner value
/// or value on the next higher level.
/// </summary>
public enum DexiBoundAssociation { 
/// <summary>
/// Bound to a value on the current (lower) level - bound type points downwards
/// </summary>
Down, 
/// <summary>
/// Bound to a value on the next higher level - bound type points upwards
/// </summary>
Up 
} // DexiBoundAssociation

} // DexiLibrary
