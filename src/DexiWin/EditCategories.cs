namespace DexiWin {
/// <summary>
/// Multiple edit value categories, for a combo box
/// </summary>
internal enum EditCategories { 
/// <summary>Undefined value</summary>
Undef, 
/// <summary>A single value</summary>
Single, 
/// <summary>Multiple values</summary>
Multiple, 
/// <summary>Distribution</summary>
Distrib 
} // EditCategories
}
