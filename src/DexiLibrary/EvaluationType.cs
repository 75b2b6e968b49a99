namespace DexiLibrary {

/// <summary>
/// Evaluation type of a value.
/// </summary>
public enum EvaluationType {
/// <summary>Custom evaluation.</summary>
Custom,
/// <summary>Union of interval set.</summary>
AsSet,
/// <summary>Probability.</summary>
AsProb, 
/// <summary>Possibility, fuzzy measure.</summary>
AsFuzzy,
/// <summary>Normalized possibility, normalized fuzzy measure.</summary>
AsFuzzyNorm
} // EvaluationType

} // DexiLibrary
