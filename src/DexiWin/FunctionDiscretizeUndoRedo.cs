/*
 * Links the generic undo/redo base to a FormFunctEditDiscretize form: capturing a state asks the
 * form for its current state, and undoing or redoing hands a stored state back to it.
 */
using DexiUtils;

namespace DexiWin {
    public class FunctionDiscretizeUndoRedo : UndoRedo<FunctionDiscretizeEditState> {
        private FormFunctEditDiscretize fForm;

        public override FunctionDiscretizeEditState GetObjectState() {
            FunctionDiscretizeEditState lState = fForm.GetFunctionState();
            return lState;
        }

        public override void SetObjectState(FunctionDiscretizeEditState aState) {
            fForm.SetFunctionState(aState);
        }

        /// <summary>
        /// Both state methods act through this form, so it is set once here.
        /// </summary>
        public FunctionDiscretizeUndoRedo(FormFunctEditDiscretize aForm) : base() {
            fForm = aForm;
        }
    }
}
