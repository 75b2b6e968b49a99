namespace DexiLibrary {
using DexiUtils;

/// <summary>
/// Creates chart image from given model and given chart parameters.
/// Specialized method for creation in the different display/export technologies.
/// </summary>
/// <param name="Model">Data model to display.</param>
/// <param name="aParameters">Parameters of the chart.</param>
/// <param name="aWidth">Width of the image.</param>
/// <param name="aHeight">Height of the image.</param>
/// <returns>The resulting image.</returns> 
public delegate IRptImage ChartImageMaker(DexiModel Model, DexiChartParameters aParameters, int aWidth, int aHeight);

} // DexiLibrary
