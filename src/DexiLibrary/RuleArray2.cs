namespace DexiLibrary
{

/// <summary>
/// Two-dimensional array of <code>RuleValue</code> records.
/// </summary>
static class RuleArray2
{
/// <summary>
/// Jagged array; rows may differ in length.
/// </summary>
public static RuleValue[][] Table;
} // RuleArray2

} // DexiLibrary
