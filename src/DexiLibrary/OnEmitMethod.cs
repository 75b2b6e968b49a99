namespace DexiLibrary {

/// <summary>
/// An event for directly handling the assignment.
/// </summary>
/// <param name="aAssignment">0-based indices to the input scales.</param>
/// <param name="aFound">A list of assignments possibly modified by the callback.</param>
public delegate void OnEmitMethod(int[] aAssignment, System.Collections.Generic.List<int[]> aFound);

} // DexiLibrary
