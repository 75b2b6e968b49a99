namespace DexiLibrary {

/// <summary>
/// An event that let the user handle the assignment.
/// </summary>
/// <param name="aAssignment">0-based indices to the input scales.</param>
/// <param name="aFound">A list of assignments possibly modified by the callback.</param>
/// <returns>An environment for the event.</returns> 
public delegate DexiGenCheck OnEmitCheckMethod(int[] aAssignment, System.Collections.Generic.List<int[]> aFound);

} // DexiLibrary
