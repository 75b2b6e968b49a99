namespace DexiUtils
{

/// <summary>
/// Global access to a set of <code>Integer</code> values.
/// </summary>
static class IntSet
{
/// <summary>
/// A plain int array holds the set; uniqueness is not enforced here.
/// </summary>
public static int[] Value;
} // IntSet

} // DexiUtils
