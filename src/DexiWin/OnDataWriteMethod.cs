namespace DexiWin {

/// <summary>
/// Records were processed.
/// </summary>
/// <param name="aIndex">Zero-based index to the last record written.</param>
/// <param name="aCount">Total number of records to write.</param>
public delegate void OnDataWriteMethod(int aIndex, int aCount);

} // DexiWin
