namespace DexiUtils {

/// <summary>
/// Distance between two arrays of integers. 
/// </summary>
/// <param name="ia1">Indices of the first discrete value array.</param>
/// <param name="ia2">Indices of the second discrete value array.</param>
/// <returns>Normalized distance, 0 means no distance, 1 maximal distance.</returns>
public delegate double FltDistance(int[] ia1, int[] ia2);

} // DexiUtils
