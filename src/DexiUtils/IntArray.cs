namespace DexiUtils
{

/// <summary>
/// Global access to an <code>Integer</code> array.
/// </summary>
static class IntArray
{
/// <summary>
/// Shared static array, null until assigned.
/// </summary>
public static int[] Value;
} // IntArray

} // DexiUtils
