namespace DexiUtils {

/// <summary>
/// Tree drawing method.
/// </summary>
public enum TreeDrawMethod
{
/// <summary>Align parent in the middle between first and last descendant.</summary>
BottomUp, 
/// <summary>Compute tree layout from left to right bottom-up</summary>
Walker, 
/// <summary>Emulation of Quartet Puzzle output (Strimmer et al., 1997)</summary>
QP
} // TreeDrawMethod

}
