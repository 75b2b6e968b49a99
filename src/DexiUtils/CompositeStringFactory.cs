namespace DexiUtils {

/// <summary>
/// Creates a new composite string.
/// </summary>
/// <returns>The new composite string.</returns>
public delegate CompositeString CompositeStringFactory();

}
