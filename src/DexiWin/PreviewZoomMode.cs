namespace DexiWin {
/// <summary>
/// Print preview zoom. Uses internally WinForms print preview.
/// </summary>
public enum PreviewZoomMode {
/// <summary>At the actual size</summary>
ActualSize,
/// <summary>The actual page exactly fit to the preview window</summary>
FullPage,
/// <summary>The page width is zoomed to fit</summary>
PageWidth,
/// <summary>Zoom to fit two pages</summary>
TwoPages,
/// <summary>User zoom</summary>
Custom
} // PreviewZoomMode
}
