namespace DexiWin {
/// <summary>
/// Project type to load
/// </summary>
public enum LoadProjectType { 
/// <summary>Full project with reports, etc.</summary> 
DexProject, 
/// <summary>
/// Member with no doc comment, placed between DexProject and DexiModel.
/// </summary>
DexModel, 
/// <summary>A model only.</summary> 
DexiModel 
} // LoadProjectType
}
