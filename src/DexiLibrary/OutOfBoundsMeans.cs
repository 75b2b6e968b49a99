namespace DexiLibrary {

/// <summary>
/// When evaluating bounds with a partially undefined knowledge base, decide whether to Error or Narrow
/// in situation when generating combinations ouside current value bounds.
/// </summary>
public enum OutOfBoundsMeans {
/// <summary>For this case raise an exception.</summary>
Error,
/// <summary>When generating combinations, narrow the spread to do not exceed bounds.</summary>
Narrow
} // OutOfBoundsMeans

} // DexiLibrary
