/*
 * Declares the edits on an indexed list of alternatives that add, remove, copy and reorder entries
 * by integer position.
 */
namespace DexiLibrary {

/// <summary>
/// Modifiable decision alternatives. 
/// </summary>
public interface IDexiEditAlternatives {

#region Methods

/// <summary>
/// Name and description are optional, so an alternative can be added without either.
/// </summary>
int             AddAlternative(string aName = "", string aDescription = "");
int             AddAlternative(IDexiAlternative aAlt);
int             InsertAlternative(int aIdx, string aName = "", string aDescription = "");
int             InsertAlternative(int aIdx, IDexiAlternative aAlt);
void            DeleteAlternative(int aIdx);
/// <summary>
/// Unlike DeleteAlternative, this hands the removed alternative back to the caller.
/// </summary>
IDexiAlternative
RemoveAlternative(int aIdx);
IDexiAlternative
DuplicateAlternative(int aIdx);
void            CopyAlternative(int aFrom, int aTo);
void            ExchangeAlternatives(int aIdx1, int aIdx2);
void            MoveAlternative(int aFrom, int aTo);
void            MoveAlternativePrev(int aIdx);
void            MoveAlternativeNext(int aIdx);

#endregion

} // IDexiEditAlternatives

} // DexiLibrary
