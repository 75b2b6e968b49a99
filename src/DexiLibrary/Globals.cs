namespace DexiLibrary
{

/// <summary>
/// List of DexiAttribute objects.
/// </summary>
static class DexiAttributeList
{
/// <summary>
/// Shared static slot, null until assigned elsewhere.
/// </summary>
public static DexiList<DexiAttribute> Global;
} // DexiAttributeList


/// <summary>
/// Names of DexiAttribute objects as Strings.
/// </summary>
static class DexiAttributeStrings
{
/// <summary>
/// Shared static slot, null until assigned.
/// </summary>
public static DexiStrings<DexiAttribute> Global;
} // DexiAttributeStrings


/// <summary>
/// Placeholder for global metadata class.
/// </summary>
static class DexiObjectClass
{
/// <summary>
/// Shared static metaclass slot, null until assigned.
/// </summary>
public static DexiObject.MetaClass Global;
} // DexiObjectClass

}
