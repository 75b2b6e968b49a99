namespace DexiUtils {

/// <summary>
/// Pair of integer and offset.
/// </summary>
public struct IntOffset
{
/// <summary>
/// Pairs an integer with a double offset.
/// </summary>
internal int Int;
internal double Off;
} // IntOffset

}
