namespace DexiUtils {
/// <summary>
/// Units to anchor values.
/// </summary>
public enum AnchorUnit { 
/// <summary>Units in pixels</summary>
Pixel, 
/// <summary>Units in percentages</summary>
Percent 
} // AnchorUnit
}
