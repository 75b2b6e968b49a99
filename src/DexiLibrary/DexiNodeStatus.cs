namespace DexiLibrary {

/// <summary>
/// Node status.
/// </summary>
public enum DexiNodeStatus {
/// <summary>Linked attribute</summary>
Linked,
/// <summary>Basic attribute without a scale</summary>
InputType,
/// <summary>Basic attribute with a discrete scale</summary>
DiscreteType,
/// <summary>Basic attribute with a continuous scale</summary>
ContinuousType,
/// <summary>Aggregate attribute without a scale, so no function can be defined</summary>
FunctionUndefined,
/// <summary>Aggregate attribute with a scale, but no function can be created on its inputs</summary>
FunctionSelectable,
/// <summary>Aggregate attribute with a scale, a function can be created</summary>
FunctionCreatable,
/// <summary>Aggregate attribute, function is not fully determined</summary>
PartiallyFunctional,
/// <summary>Aggregate attribute, function is fully determined</summary>
FullyFunctional
} // DexiNodeStatus

} // DexiLibrary
