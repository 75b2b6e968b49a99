using System.Collections.Generic;
using DexiUtils;

namespace DexiWin {
  /// <summary>
  /// Undo/redo of a model window: a state holds snapshots of every undoable object of the model,
  /// reusing the previous snapshots of objects that have not changed.
  /// </summary>
  public class ModelUndoRedo : UndoRedo<UndoState> {
    private FormModel fForm;

    public ModelUndoRedo(FormModel aForm) : base() {
      fForm = aForm;
    }

    public override UndoState GetObjectState() {
      var list = new List<IUndoable>();
      UndoUtils.IncludeRecursive(list, fForm.Model);
      // Snapshots of reports are new reports, which mark their model modified: taking a state
      // must not.
      var modified = fForm.Model.Modified;
      var result = new UndoState(list, State);
      fForm.Model.Modified = modified;
      return result;
    }

    public override void SetObjectState(UndoState aState = null) {
      aState?.Apply();
      fForm.Model.Modify();
    }
  }
}
