namespace DexiLibrary {

/// <summary>
/// Estimate method for weights.
/// </summary>
public enum DexiWeightType { 
/// <summary>Linear weights.</summary>
Linear, 
/// <summary>Normalized linear scores.</summary>
LinNorm, 
/// <summary>Information gain.</summary>
InfGain, 
/// <summary>Gain ratio.</summary>
GainRatio, 
/// <summary>Gini index.</summary>
GiniGain, 
/// <summary>Chi-square statistic.</summary>
ChiSquare 
} // DexiWeightType

} // DexiLibrary
