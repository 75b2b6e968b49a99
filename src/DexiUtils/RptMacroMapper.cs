namespace DexiUtils {

/// <summary>
/// Maps a macro key to its text.
/// </summary>
/// <param name="aKey">A macro key.</param>
/// <returns>The text for the key.</returns>
public delegate string RptMacroMapper(string aKey);

}
