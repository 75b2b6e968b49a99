namespace DexiUtils
{

/// <summary>
/// Global access to a <code>Double</code> matrix.
/// </summary>
static class Grid
{
/// <summary>
/// Jagged matrix; rows may differ in length.
/// </summary>
public static double[][] Value;
} // Grid

} // DexiUtils
