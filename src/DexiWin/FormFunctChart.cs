/*
 * A resizable chart window whose single control fills the whole client area. SetForm titles the
 * window after the attribute and hands the model, attribute and function to that control, and the
 * read-only properties read them back from it. On closing, the window's maximized, minimized or
 * normal state is stored in AppSettings, and it is reapplied each time the window is shown.
 */
using DexiLibrary;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DexiWin {
    internal class FormFunctChart : System.Windows.Forms.Form {
        private CtrlFormFunctChart FunctViewer;

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.FunctViewer = new DexiWin.CtrlFormFunctChart();
            this.SuspendLayout();
            this.FunctViewer.AutoScroll = true;
            this.FunctViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FunctViewer.Location = new System.Drawing.Point(0, 0);
            this.FunctViewer.Name = "FunctViewer";
            this.FunctViewer.Size = new System.Drawing.Size(916, 653);
            this.FunctViewer.TabIndex = 0;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(916, 653);
            this.Controls.Add(this.FunctViewer);
            this.Name = "FormFunctChart";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Text = "FormFunctChart";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormFunctChart_FormClosing);
            this.Shown += new System.EventHandler(this.FormFunctChart_Shown);
            this.ResumeLayout(false);
        }

        private void FormFunctChart_FormClosing(object sender, System.Windows.Forms.FormClosingEventArgs e) {
            AppSettings.FunctChartWindowState = this.WindowState;
        }

        /// <summary>
        /// The state is applied only once the form is on screen, after layout has run.
        /// </summary>
        private void FormFunctChart_Shown(object sender, EventArgs e) {
            this.WindowState = AppSettings.FunctChartWindowState;
        }

        protected override void Dispose(bool aDisposing) {
            if (aDisposing) {
                if (components != null) {
                    components.Dispose();
                }
                // Clearing the control makes Model, Attribute and Funct return null after
                // disposal.
                FunctViewer = null;
            }
            base.Dispose(aDisposing);
        }

        private System.ComponentModel.Container components = null;

        public FormFunctChart() {
            InitializeComponent();
        }

        public DexiLibrary.DexiModel Model {
            get { return (FunctViewer == null) ? null : FunctViewer.Model; }
        }

        public DexiLibrary.DexiAttribute Attribute {
            get { return (FunctViewer == null) ? null : FunctViewer.Attribute; }
        }

        public DexiLibrary.DexiTabularFunction Funct {
            get { return (FunctViewer == null) ? null : FunctViewer.Funct; }
        }
        /// <summary>
        /// Displays the given model, attribute and funct
        /// </summary>
        public void SetForm(DexiModel aModel, DexiAttribute aAttribute, DexiTabularFunction aFunct) {
            // aAttribute must be non-null, because its Name is read here.
            this.Text = string.Format("Chart of {0}", aAttribute.Name);
            FunctViewer.SetForm(aModel, aAttribute, aFunct);
        }
    }
}
