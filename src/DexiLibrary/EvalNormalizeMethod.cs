namespace DexiLibrary {

/// <summary>
/// Reduction of a set of utilities (i.e. normalization, reduction to DS).
/// </summary>
/// <param name="aValues">A set of utilities.</param>
/// <returns>A set of normalized utilities.</returns>
public delegate double[] EvalNormalizeMethod(double[] aValues);

} // DexiLibrary
