namespace DexiLibrary {

/// <summary>
/// A notification that may stop a search for load attributes.
/// </summary>
/// <param name="aAssignment">0-based indices to the input scales.</param>
/// <param name="aFound">A list of assignments possibly modified by the callback</param>
/// <returns>True if the search may continue, false if the search is to be terminated</returns> 
public delegate bool OnCanContinueMethod(int[] aAssignment, System.Collections.Generic.List<int[]> aFound);

} // DexiLibrary
