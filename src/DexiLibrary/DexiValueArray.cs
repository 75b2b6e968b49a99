namespace DexiLibrary
{

/// <summary>
/// Global array of <code>DexiValue</code>.  
/// </summary>  
static class DexiValueArray
{
/// <summary>
/// Shared static array, null until assigned.
/// </summary>
public static DexiValue[] Value;
} // DexiValueArray

} // DexiLibrary
