namespace DexiLibrary 
{

/// <summary>
/// Placeholder for global metadata class.
/// </summary>
static class DexiValueClass
{
/// <summary>
/// Shared static metaclass slot, null until assigned.
/// </summary>
public static DexiValue.MetaClass Value;
} // DexiValueClass

} // DexiLibrary
