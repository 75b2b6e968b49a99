namespace DexiUtils {

/// <summary>
/// Style of filling the box.
/// </summary>
public enum FmtFillStyle {
/// <summary>From left to right</summary>
LeftToRight,
/// <summary>From right to left</summary>
RightToLeft,
/// <summary>First from left to right, then in opposite direction</summary>
Alternate
} // FmtFillStyle

}
