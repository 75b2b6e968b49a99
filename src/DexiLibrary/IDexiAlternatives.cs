namespace DexiLibrary {

/// <summary>
/// Read only access to decision alternatives. 
/// </summary>
public interface IDexiAlternatives {

#region Properties

int             AltCount { get; }
/// <summary>
/// The indexer is exposed to other languages as AltValue, addressed by alternative index and
/// attribute.
/// </summary>
[System.Runtime.CompilerServices.IndexerName("AltValue")]
DexiValue       this[int aIdx, DexiAttribute aAtt] { get; set; }
/// <summary>
/// Explicit get/set methods stand in for an indexed property, which C# cannot declare.
/// </summary>
IDexiAlternative
get_Alternative(int aIdx);
void            set_Alternative(int aIdx, IDexiAlternative value);
#endregion

} // IDexiAlternatives

} // DexiLibrary
