namespace DexiLibrary {

/// <summary>
/// How two values are compared (DexiValue.CompareWith): the form both are brought to first.
/// Float values are always compared as intervals, or as single values with Single.
/// </summary>
public enum DexiValueMethod {
/// <summary>As single values (their medians).</summary>
Single,
/// <summary>As intervals from the lowest to the highest value.</summary>
Interval,
/// <summary>As sets of values (Values.CompareIntSet); Equal only for equal sets.</summary>
Set,
/// <summary>As distributions, by cumulative sums (Values.CompareDistr).</summary>
Distr,
/// <summary>As distributions normalized to sum 1, so sets and distributions of any scale compare alike.</summary>
dvmNormalized,
/// <summary>In their own form: as distributions if either is one, otherwise as sets.</summary>
dvmOriginal
} // DexiValueMethod

} // DexiLibrary
