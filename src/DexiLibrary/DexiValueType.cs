namespace DexiLibrary {

/// <summary>
/// Types of values.
/// </summary>
public enum DexiValueType {
/// <summary>The value is not defined.</summary>
None,
/// <summary>Value on undefined attribute.</summary>
Undefined,
/// <summary>Single <code>int</code> value, meaning integer index.</summary>
IntSingle,
/// <summary>Single <code>int</code> interval, meaning two integer indexes.</summary>
IntInterval,
/// <summary>Multiple <code>int</code> values, meaning a set of distinct indexes.</summary>
IntSet,
/// <summary>Distribution of indefinite <code>double</code> values.</summary>
Distribution,
/// <summary>Single <code>double</code> value, meaning utility.</summary>
FltSingle,
/// <summary>Single <code>double</code> interval, meaning utility interval.</summary>
FltInterval
} // DexiValueType

} // DexiLibrary
