/*
 * A dialog that lists every pair of the root attribute's inputs as a candidate decomposition of
 * its tabular function. SetForm must be called before the dialog is shown: it stores the model,
 * root and function, and builds one DecompositionObject per pair, each with its own
 * DexMatrixDecomposer. The check-box putter keeps at most one row checked. UpdateForm enables the
 * Decompose button only when exactly one row is checked. Callers read SelectedDecomposition after
 * the dialog closes.
 */
namespace DexiWin
{
    using System;
    using System.Collections.Generic;

    using System.Windows.Forms;

    using DexiUtils;
    using DexiLibrary;

    using BrightIdeasSoftware;

    public partial class FormDecomposeTables : Form
    {

        public FormDecomposeTables()
        {
            this.InitializeComponent();
            ViewDecompositions.FullRowSelect = true;
            ViewDecompositions.SelectedBackColor = AppSettings.SelectedColor;
            ViewDecompositions.SelectedForeColor = ViewDecompositions.ForeColor;
            // Any check-box click first unchecks every row, then flips the clicked row's old
            // state, so clicking the already checked row leaves no row checked.
            ViewDecompositions.BooleanCheckStatePutter = delegate (object x, bool chk) {
                bool lWasChecked;
                if (x is DecompositionObject) {
                    lWasChecked = (x as DecompositionObject).Checked;
                    // uncheck all
                    if (fDecompositions != null) {
                        foreach (DecompositionObject lDecomposition in fDecompositions) {
                            lDecomposition.Checked = false;
                        }
                    }
                    (x as DecompositionObject).Checked = !(lWasChecked);
                    UpdateForm();   // update form after change
                }
                return false;   // don't update listview after change
            };
        }

        public void SetForm(DexiModel aModel, DexiAttribute aAtt)
        {
            fModel = aModel;
            fRoot = aAtt;
            // The root's function must be a DexiTabularFunction; any other kind makes this cast
            // throw.
            fFunct = (DexiTabularFunction)fRoot.Funct;
            LblRootAttributeName.Text = aAtt.Name;
            LblArgData.Text = GetArgData();
            LblSizeData.Text = Utils.IntToStr(fFunct.Count);
            // compute decompositions
            fDecompositions = new List<DecompositionObject>();
            int num = 0;
            // Pairs with i < j are visited once each and numbered from 1, so n inputs give
            // n(n-1)/2 rows; for 3 inputs the rows are (0,1), (0,2) and (1,2), numbered 1 to 3.
            // With fewer than two inputs the list is empty.
            for (int i = 0; i <= aAtt.InpCount - 2; i++)
            {
                for (int j = i + 1; j <= aAtt.InpCount - 1; j++)
                {
                    num = num + 1;
                    DecompositionObject newObject = new DecompositionObject();
                    newObject.Number = num;
                    newObject.Checked = false;
                    newObject.Index1 = i;
                    newObject.Index2 = j;
                    newObject.AttName1 = aAtt[i].Name;
                    newObject.AttName2 = aAtt[j].Name;
                    newObject.Decomposer = new DexMatrixDecomposer(fFunct, i, j);
                    // The decomposer's Count is shown in the "Req. values" column.
                    newObject.Classes = newObject.Decomposer.Count;
                    // add
                    fDecompositions.Add(newObject);
                }
            }
            ViewDecompositions.SetObjects(fDecompositions);
            this.UpdateForm();
        }

        public void UpdateForm()
        {
            // Until SetForm runs, fDecompositions is null, so this guard keeps early calls from
            // the putter or a click out of the loop below.
            if (fModel == null) {
                return;
            }
            // update OK button
            int lCheckedCount = 0;
            for (int i = 0; i <= fDecompositions.Count - 1; i++)
            {
                if ((fDecompositions[i]).Checked) {
                    lCheckedCount++;
                }
            }
            // With no row checked, Decompose stays disabled and only Cancel can close the dialog.
            BtnOK.Enabled = (lCheckedCount == 1);
        }
        
        /// <summary>
        /// The root's arguments, as the "Arguments" label shows them: their names separated by
        /// commas.
        /// </summary>
        public string GetArgData()
        {
            var names = new List<string>();
            for (int i = 0; i < fRoot.InpCount; i++)
                names.Add(fRoot[i].Name);
            return String.Join(", ", names);
        }

        private void ViewDecompositions_Click(object sender, EventArgs e)
        {
            UpdateForm();
        }


        public DexiAttribute Root
        {
            get
            {
                return fRoot;
            }
        }

        public DexiTabularFunction Funct
        {
            get
            {
                return fFunct;
            }
        }

        public DecompositionObject SelectedDecomposition
        {
            get
            {
                return GetSelectedDecomposition();
            }
        }

        /// <summary>
        /// Returns the first checked row. Returns null before SetForm or when no row is checked.
        /// </summary>
        protected DecompositionObject GetSelectedDecomposition()
        {
            DecompositionObject lResult = null;
            if (fDecompositions != null) {
                foreach (DecompositionObject lDecomposition in fDecompositions) {
                    if (lDecomposition.Checked) {
                        lResult = lDecomposition;
                        break;
                    }
                }
            }
            return lResult;
        }

        /// <summary>
        /// All four fields are set by SetForm; before that they are null.
        /// </summary>
        private DexiModel fModel;
        private DexiAttribute fRoot;
        private DexiTabularFunction fFunct;
        private List<DecompositionObject> fDecompositions;
    }
}
