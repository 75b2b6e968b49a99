namespace DexiLibrary {

/// <summary>
/// Describe relation of arguments of a basic attribute to the function.
/// </summary>
public enum ArgumentsType {
/// <summary>Undefined.</summary>
None,
/// <summary>Some arguments are discrete, other are continuous.</summary>
Mixed,
/// <summary>All arguments are discrete.</summary>
Discrete,
/// <summary>All arguments are continuous.</summary>
Continuous
} // ArgumentsType

} // DexiLibrary
