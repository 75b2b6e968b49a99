/*
 * Bundles the selected index and the discretize function into one editor state, which the
 * undo/redo class below reads from and restores to the editing form.
 */
namespace DexiWin {
    public class FunctionDiscretizeEditState {
        private int fSelectedIndex;
        private DexiLibrary.DexiDiscretizeFunction fFunct;

        public int SelectedIndex {
            get { return fSelectedIndex; }
            set { fSelectedIndex = value; }
        }

        public DexiLibrary.DexiDiscretizeFunction Funct {
            get { return fFunct; }
            set { fFunct = value; }
        }
    }
}
