namespace DexiUtils
{

/// <summary>
/// Global access to a vector of <code>Integer</code> values.
/// </summary>
static class Vector
{
/// <summary>
/// Shared static array, null until assigned.
/// </summary>
public static int[] Value;
} // Vector

} // DexiUtils
