namespace DexiUtils {

/// <summary>
/// Progress information of formatting of variable length text.
/// </summary>
/// <param name="aState">Current processing state.</param>
/// <param name="aBox">Text box being printed.</param>
/// <param name="aProcessedBoxes">Number of boxes processed.</param>
/// <param name="aAllBoxes">Number of boxes to process.</param>
/// <param name="aPage">Page number.</param>
public delegate void FmtNotify(FmtState aState, FmtBox aBox, int aProcessedBoxes, int aAllBoxes, int aPage);

}
