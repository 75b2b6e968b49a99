/*
 * Keeps the value editor's state: the scale being edited, the category rows in the list, the last
 * edited value type and the last changed row.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using DexiLibrary;
using DexiUtils;
using BrightIdeasSoftware;
namespace DexiWin
{
	public partial class FormValueEditor : Form
	{
        string fFormText;
        private DexiAttribute fAttribute;
        private DexiDiscreteScale fScale;
        string fAltName;
        DexiValue fValue;
        List<CategoryObject> fCategories;
        EditCategories fLastEditCategory; 
        int fLastChangedIndex; 
        bool fSingleMode;

        /// <summary>
        /// Casts the combo index directly, so the combo items must stay in EditCategories order.
        /// </summary>
        private EditCategories SelectedCategory => (EditCategories)ComboValueType.SelectedIndex;
    }
}
