namespace DexiUtils {

/// <summary>
/// Aggregate node decoration style for a paragraph.
/// </summary>
public enum RptTreePattern {
/// <summary>None.</summary>
None,
/// <summary>[-] and [+]</summary>
PlusMinus,
/// <summary>[+] only</summary>
Dots,
/// <summary>All [-], [+] possible</summary>
AllDots,
/// <summary>Unicode box characters</summary>
Unicode,
/// <summary>Line drawing</summary>
Lines
} // RptTreePattern

}
