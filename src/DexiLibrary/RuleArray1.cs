namespace DexiLibrary
{

/// <summary>
/// Array of <code>RuleValue</code> records.
/// </summary>
static class RuleArray1
{
/// <summary>
/// Shared static array, null until assigned.
/// </summary>
public static RuleValue[] Value;
} // RuleArray1

} // DexiLibrary
