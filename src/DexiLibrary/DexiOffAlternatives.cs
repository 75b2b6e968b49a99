using System.Collections.Generic;

namespace DexiLibrary
{

/// <summary>
/// Global list of <code>DexiOffAlternative</code> objects.
/// </summary>
static class DexiOffAlternatives
{
/// <summary>
/// Shared static list, null until assigned.
/// </summary>
public static List<DexiOffAlternative> Value;
} // DexiOffAlternatives

} // DexiLibrary
