using System.Collections.Generic;

namespace DexiUtils
{

/// <summary>
/// Result of object comparison using UndoStateEquals method.
/// </summary>
public struct UndoStateComparison {
/// <summary>
/// Four lists sort compared objects into equal, different, added and deleted.
/// </summary>
public List<IUndoable> Equal; 
public List<IUndoable> Different;
public List<IUndoable> Added; 
public List<IUndoable> Deleted;
} // UndoStateComparison

}
