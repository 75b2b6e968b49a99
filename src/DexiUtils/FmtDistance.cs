namespace DexiUtils
{

/// <summary>
/// Global access to a <code>Double</code> value.
/// </summary>
static class FmtDistance
{
/// <summary>
/// Shared static value; defaults to 0.0.
/// </summary>
public static double Value;
} // FmtDistance

} // DexiUtils
