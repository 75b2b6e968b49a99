namespace DexiUtils {

/// <summary>
/// Interval of real values.
/// </summary>
public struct FltInterval
{
/// <summary>
/// Fields are internal, so other assemblies see them only as a struct with no public members.
/// </summary>
internal double Low;
internal double High;
} // FltInterval

}
