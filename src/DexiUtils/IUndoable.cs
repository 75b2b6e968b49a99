using System.Collections.Generic;

namespace DexiUtils {

/// <summary>
/// Supports assignment, copying and comparison of objects.
/// </summary>
public interface IUndoable 
{

#region Other

void CollectUndoableObjects(List<IUndoable> aList);
/// <summary>
/// Compares undo state with another undoable object; GetUndoState and SetUndoState save and restore
/// it.
/// </summary>
bool EqualStateAs(IUndoable aObj);
IUndoable GetUndoState();
void SetUndoState(IUndoable aState);

#endregion

} // IUndoable

}
