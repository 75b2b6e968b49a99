/*
 * Declares a decision alternative that holds a name, a description and one value for each
 * attribute.
 */
namespace DexiLibrary {

/// <summary>
/// A decision alternative. 
/// </summary>
public interface IDexiAlternative {

#region Properties

string Name { get; set; }
string Description { get; set; }
/// <summary>
/// IndexerName makes the attribute indexer appear as Value, not Item, to other .NET languages.
/// </summary>
[System.Runtime.CompilerServices.IndexerName("Value")]
DexiValue this[DexiAttribute aAtt] { get; set; }

#endregion

#region Other

DexiAlternative     Copy();
void                ModifyFrom(DexiAlternative aAlt);
System.Collections.Generic.List<DexiAttribute> Attributes { get; }
#endregion

} // IDexiAlternative

} // DexiLibrary
