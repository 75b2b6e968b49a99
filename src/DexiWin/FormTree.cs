/*
 * Shows a DexiModel as a tree in a CtrlFormTree that fills the whole client area. Assigning Model
 * stores the model and passes it on to the viewer.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DexiLibrary;

namespace DexiWin
{
    public class FormTree : Form
    {
        private CtrlFormTree TreeViewer;

        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            components = new System.ComponentModel.Container();
            TreeViewer = new CtrlFormTree();
            SuspendLayout();

            TreeViewer.AutoScroll = true;
            TreeViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            TreeViewer.Location = new System.Drawing.Point(0, 0);
            TreeViewer.Model = null;
            TreeViewer.Name = "TreeViewer";
            TreeViewer.Size = new System.Drawing.Size(775, 644);
            TreeViewer.TabIndex = 1;
            TreeViewer.Zoom = 0d;
            TreeViewer.ZoomMode = PreviewZoomMode.ActualSize;

            AutoScaleDimensions = new System.Drawing.SizeF(6f, 13f);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            ClientSize = new System.Drawing.Size(775, 644);
            Controls.Add(TreeViewer);
            Name = "FormTree";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "FormTree";
            ResumeLayout(false);

        }

        protected DexiModel fModel;

        public DexiModel Model
        {
            get { return fModel; }
            set { SetModel(value); }
        }

        public FormTree()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool aDisposing)
        {
            if (aDisposing && (components != null))
                components.Dispose();
            base.Dispose(aDisposing);
        }

        /// <summary>
        /// The field and the viewer are updated together, so the Model getter returns the same
        /// model the viewer draws.
        /// </summary>
        protected void SetModel(DexiModel aModel)
        {
            fModel = aModel;
            TreeViewer.Model = aModel;
        }
    }
}
