namespace DexiUtils {

/// <summary>
/// Text alignment within a rectangle.
/// </summary>
public enum RptAlign {
/// <summary>fill from side to side</summary>
Fill,
/// <summary>align to left/top</summary>
First,
/// <summary>center text</summary>
Middle,
/// <summary>align to right/bottom</summary>
Last
} // RptAlign

}
