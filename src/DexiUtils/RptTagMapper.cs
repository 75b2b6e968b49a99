namespace DexiUtils {

/// <summary>
/// Maps a tag to its text.
/// </summary>
/// <param name="aTag">A tag.</param>
/// <returns>The text for the tag.</returns>
public delegate string RptTagMapper(int aTag);

}
