namespace DexiUtils {

/// <summary>
/// Interval of integer indices.
/// </summary>
public struct IntInterval {
/// <summary>
/// Fields are internal and visible only inside this assembly.
/// </summary>
internal int Low;
internal int High;
} // IntInterval

}
