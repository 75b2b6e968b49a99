namespace DexiLibrary {

/// <summary>
/// Format of probability distribution on scale.
/// </summary>
public enum DexiJsonDistributionFormat {
/// <summary>Compact set of numbers in array.</summary>
Distr,
/// <summary>Human readable dictionary.</summary>
Dict
} // DexiJsonDistributionFormat

} // DexiLibrary
