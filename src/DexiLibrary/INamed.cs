namespace DexiLibrary {
/// <summary>
/// General object with a name and a description.
/// </summary>
public interface INamed {

#region Properties

/// <summary>
/// Read-only view; INameable adds setters.
/// </summary>
string Name { get; }
string Description { get; }

#endregion

} // INamed

} // DexiLibrary
