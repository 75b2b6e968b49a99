namespace DexiUtils {

/// <summary>
/// Text direction.
/// </summary>
public enum RptDirection {
/// <summary>left to right</summary>
Horizontal,
/// <summary>bottom to top</summary>
Vertical
} // RptDirection

}
