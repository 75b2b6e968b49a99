namespace DexiUtils
{

/// <summary>
/// Global access to a <code>Double</code> array.
/// </summary>
static class FltArray
{
/// <summary>
/// Shared static array, null until assigned.
/// </summary>
public static double[] Value;
} // FltArray

} // DexiUtils
