namespace DexiLibrary {

/// <summary>
/// Describes a way how to deal with lookup of undefined values.
/// </summary>
public enum BeyondSequence {
/// <summary>Take the last defined value.</summary>
Stay,
/// <summary>Make a cyclic jump to the first value.</summary>
Repeat,
/// <summary>Return nil value (for discrete values).</summary>
Nil,
/// <summary>Return undefined value.</summary>
Undefined		
} // BeyondSequence

} // DexiLibrary
