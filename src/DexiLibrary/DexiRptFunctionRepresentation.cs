namespace DexiLibrary {

/// <summary>
/// Representation of a function in a report.
/// </summary>
public enum DexiRptFunctionRepresentation {
/// <summary>Single function - one function part.</summary>
Elementary,
/// <summary>Complex function - rocker or union, all function parts from a set will be printed.</summary>
Complex,
/// <summary>Max-min bounds, only if each part has a deterministic function, all parts from a set will be printed.</summary>
Bounds,
/// <summary>Decision tree tree, only when representation is rocker or union, tree show in-pointers</summary>
DecisionTree
} // DexiRptFunctionRepresentation

} // DexiLibrary
