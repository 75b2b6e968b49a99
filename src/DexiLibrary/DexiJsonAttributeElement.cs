namespace DexiLibrary {
using System;

/// <summary>
/// Options what to include for each attribute.
/// </summary>
[Flags]
public enum DexiJsonAttributeElement {
/// <summary>Export name.</summary>
Name			= 0x0001,
/// <summary>Export description.</summary>
Description		= 0x0002,
/// <summary>Export path.</summary>
Path			= 0x0004,
/// <summary>Export id.</summary>
Id				= 0x0008,
/// <summary>Export indices.</summary>
Indices			= 0x0010,
/// <summary>Export type.</summary>
Type			= 0x0020,
/// <summary>Export relative level.</summary>
Indent			= 0x0040,
/// <summary>Export absolute level.</summary>
Level			= 0x0080,
/// <summary>Export scale.</summary>
Scale			= 0x0100,
/// <summary>Export function.</summary>
Funct			= 0x0200,
/// <summary>Values as strings.</summary>
AsString		= 0x0400,
/// <summary>Values as values.</summary>
AsValue			= 0x0800,
/// <summary>Values as offsets.</summary>
AsOffsets		= 0x1000
} // DexiJsonAttributeElement

} // DexiLibrary
