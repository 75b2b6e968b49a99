namespace DexiLibrary {

/// <summary>
/// General object with a modifiable name and description.
/// </summary>
public interface INameable : INamed {

#region Properties

/// <summary>
/// new hides the read-only INamed members with read-write ones.
/// </summary>
new string Name { get; set; }
new string Description { get; set; }

#endregion

} // INameable

} // DexiLibrary
