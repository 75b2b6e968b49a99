namespace DexiLibrary {

/// <summary>
/// Union (co-norm) function of measures.
/// </summary>
/// <param name="aValues">A set of measures.</param>
/// <returns>Normalized union result.</returns> 
public delegate double EvalCoNormMethod(double[] aValues);

} // DexiLibrary
