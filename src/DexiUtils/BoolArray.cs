namespace DexiUtils
{

/// <summary>
/// Global access to a <code>Boolean</code> array.
/// </summary>
static class BoolArray
{
/// <summary>
/// Shared static array, null until assigned.
/// </summary>
public static bool[] Value;
} // BoolArray

} // DexiUtils
