using Drawing = System.Drawing;

namespace DexiUtils {

/// <summary>
/// Creates a font from a StyleSheet and a FontStyle.
/// </summary>
/// <param name="aTag">A FontStyle tag.</param>
/// <param name="aBaseFont">A font assigned to the StyleSheet manually.</param>
/// <returns>The font instance.</returns>
public delegate Drawing.Font RptFontMaker(int aTag, Drawing.Font aBaseFont);

}
