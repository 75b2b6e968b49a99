using System.Collections.Generic;

namespace DexiLibrary
{

/// <summary>
/// Global list of <code>DexiValue</code>.  
/// </summary>  
static class DexiValueList
{
/// <summary>
/// Shared static list, null until assigned.
/// </summary>
public static List<DexiValue> Value;
} // DexiValueList

} // DexiLibrary
