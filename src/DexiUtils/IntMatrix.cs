namespace DexiUtils
{

/// <summary>
/// Global access to an <code>Integer</code> matrix.
/// </summary>
static class IntMatrix
{
/// <summary>
/// Jagged matrix; rows may differ in length.
/// </summary>
public static int[][] Value;
} // IntMatrix

} // DexiUtils
