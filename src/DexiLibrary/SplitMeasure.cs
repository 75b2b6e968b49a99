namespace DexiLibrary {

/// <summary>
/// Split measure for decision trees.
/// </summary>
public enum SplitMeasure {
/// <summary>Information gain.</summary>
InfGain,
/// <summary>Gini gain.</summary>
GiniGain
} // SplitMeasure

} // DexiLibrary
