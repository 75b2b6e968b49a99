namespace DexiUtils {

/// <summary>
/// Distribution of N positive elements with overall sum of each distribution equal to N.
/// </summary>
public struct Distribution
{
/// <summary>
/// Per the summary, the elements of Distr sum to their count.
/// </summary>
internal int    Base;
internal double[] Distr;
} // Distribution

}
