namespace DexiUtils 
{

/// <summary>
/// Global access to an <code>Integer</code> value.
/// </summary>
static class FmtLength
{
/// <summary>
/// Shared static value; defaults to 0.
/// </summary>
public static int Value;
} // FmtLength

} // DexiUtils
