namespace DexiUtils {

/// <summary>
/// Supports simple undo/redo operations on a object.
/// </summary>
/// <typeparam name="Tstate">State to be stored at undo/redo</typeparam>
public interface IUndoRedo<Tstate> {

#region Methods

/// <summary>
/// Returns the object state.
/// </summary>
Tstate GetObjectState();
/// <summary>
/// Sets a new object state.
/// </summary>
/// <param name="aState">A new state.</param>
void SetObjectState(Tstate aState = default(Tstate));
/// <summary>
/// Clears all undo/redo states.
/// </summary>
void Clear();
/// <summary>
/// Restores the previous state.
/// </summary>
void Undo();
/// <summary>
/// Restores the next state.
/// </summary>
void Redo();
/// <summary>
/// Push a state to the undo states so it could be restored later.
/// </summary>
/// <param name="aState">A new state.</param>
void AddState(Tstate aState = default(Tstate));
/// <summary>
/// Sets the current state.
/// </summary>
/// <param name="aState">A new state.</param>
void SetState(Tstate aState = default(Tstate));

#endregion

} // IUndoRedo

}
