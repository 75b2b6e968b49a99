namespace DexiUtils {

/// <summary>
/// Normalization type of fuzzy measure/probability.
/// </summary>
public enum Normalization {
/// <summary>No normalization - utility from utility function directly.</summary>
normNone,
/// <summary>Ordinary normalization - normalize min and max to 1 (ASUM).</summary>
normOrd,
/// <summary>Set normalization - max is 1 (ASET).</summary>
normSet,
/// <summary>Probabilistic normalization - sum is 1 and all values non-negative (APRO).</summary>
normProb,
/// <summary>Fuzzy normalization - max is 1 and all values non-negative (AFUZ).</summary>
normFuzzy
} // Normalization

}
