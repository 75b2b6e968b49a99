using Drawing = System.Drawing;

namespace DexiUtils {

/// <summary>
/// Creates a brush for a tag.
/// </summary>
/// <param name="aTag">A tag.</param>
/// <returns>The brush instance.</returns>
public delegate Drawing.Brush RptBrushMaker(int aTag);

}
