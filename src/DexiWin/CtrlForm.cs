/*
 * Fills its parent and, whenever its visibility changes, hands its own menu and tool strips to the
 * model form that holds it. If no model form is found, the strips are passed to AppUtils.Show
 * instead. On dispose it also calls AppDisposeHandler.DisposeUndisposed.
 */
using System;
using System.Windows.Forms;

namespace DexiWin {
    public class CtrlForm : UserControl {

        // Required designer variable.
        private System.ComponentModel.Container components = null;

        public CtrlForm() {
            // This call is required by the Windows.Forms Designer.
            InitializeComponent();
            Dock = DockStyle.Fill;
        } // CtrlForm

        protected override void Dispose( bool disposing ) {
            if( disposing ) {
                if (components != null) {
                    components.Dispose();
                }
                AppDisposeHandler.DisposeUndisposed();
            }
            base.Dispose( disposing );
        } // Dispose

        #region Component Designer generated code 

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // CtrlForm
            // 
            this.Name = "CtrlForm";
            this.VisibleChanged += new System.EventHandler(this.CtrlForm_VisibleChanged);
            this.ResumeLayout(false);

        } // InitializeComponent
        #endregion

        private void CtrlForm_VisibleChanged(Object sender, EventArgs e) {
            // Each show or hide merges or withdraws this control's strips.
            Activate();
        } // CtrlForm_VisibleChanged

        protected virtual void MergeMenuTool(MenuStrip aMenu, ToolStrip aTool) {
            FormModel lModelForm = AppUtils.ModelForm(this);
            // The first argument tells Show whether no model form was found.
            AppUtils.Show(lModelForm == null, aMenu, aTool);
            if (lModelForm != null) lModelForm.Merge(aMenu, aTool); 
        } // MergeMenuTool

        /// <summary>
        /// Read only when Activate runs, so a strip assigned while the control is visible is not
        /// merged until the next visibility change or Activate call.
        /// </summary>
        private MenuStrip fCtrlMenu = null;
        private ToolStrip fCtrlTool = null;

        public void Activate() {
            if (Visible) MergeMenuTool(fCtrlMenu, fCtrlTool);
            else MergeMenuTool(null, null);
        } // Activate

        public MenuStrip CtrlMenu { get { return fCtrlMenu; }
            set { fCtrlMenu = value; } }

        public ToolStrip CtrlTool { get { return fCtrlTool; }
            set { fCtrlTool = value; } }

    } // CtrlForm
} // DexiWin
