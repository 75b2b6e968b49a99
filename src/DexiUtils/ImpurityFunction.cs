namespace DexiUtils {

/// <summary>
/// Normalized impurity = uncertainty = entropy function.
/// </summary>
/// <param name="aProb">An array of probabilities that sum to 1.0.</param>
/// <returns>Impurity, meaning degree of uncertainty, 0 = low, 1 = high.</returns>
public delegate double ImpurityFunction(double[] aProb);

}
