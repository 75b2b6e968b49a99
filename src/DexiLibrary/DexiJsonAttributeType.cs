namespace DexiLibrary {
using System;

/// <summary>
/// Options what type of attributes to include.
/// </summary>
[Flags]
public enum DexiJsonAttributeType {
/// <summary>Basic attribute export itself.</summary>
Basic		= 0x0001,
/// <summary>Aggregate attribute export itself.</summary>
Aggregate	= 0x0002,
/// <summary>Linked attribute export itself.</summary>
Linked		= 0x0004
} // DexiJsonAttributeType

} // DexiLibrary
