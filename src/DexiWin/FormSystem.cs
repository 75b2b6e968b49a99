using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

using DexiUtils;
using DexiLibrary;

namespace DexiWin
{
    public class FormSystem : Form
    {
        private Button BtnShow;
        private Panel PanelExe;
        private GroupBox GrpBuildInfo;
        private Label LblPathValue;
        private Label LblConfValue;
        private Label LblBuildValue;
        private Label LblAppValue;
        private Label LblConfiguration;
        private Label LblBuild;
        private Label LblApplication;
        private GroupBox GrpUndoRedo;
        private Label LblNumRedo;
        private Label LblNumUndo;
        private Label LblRedo;
        private Label LblUndo;
        private Button BtnClose;
        private Button BtnCollect;
        private GroupBox GrpObjects;
        private Label LblNumFinalized;
        private Label LblNumCreated;
        private Label LblNumActive;
        private Label LblFinalized;
        private Label LblCreated;
        private Label LblActive;

        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            this.GrpObjects = new System.Windows.Forms.GroupBox();
            this.BtnShow = new System.Windows.Forms.Button();
            this.BtnCollect = new System.Windows.Forms.Button();
            this.LblNumFinalized = new System.Windows.Forms.Label();
            this.LblNumCreated = new System.Windows.Forms.Label();
            this.LblNumActive = new System.Windows.Forms.Label();
            this.LblFinalized = new System.Windows.Forms.Label();
            this.LblCreated = new System.Windows.Forms.Label();
            this.LblActive = new System.Windows.Forms.Label();
            this.BtnClose = new System.Windows.Forms.Button();
            this.GrpUndoRedo = new System.Windows.Forms.GroupBox();
            this.LblNumRedo = new System.Windows.Forms.Label();
            this.LblNumUndo = new System.Windows.Forms.Label();
            this.LblRedo = new System.Windows.Forms.Label();
            this.LblUndo = new System.Windows.Forms.Label();
            this.GrpBuildInfo = new System.Windows.Forms.GroupBox();
            this.LblConfValue = new System.Windows.Forms.Label();
            this.LblBuildValue = new System.Windows.Forms.Label();
            this.LblAppValue = new System.Windows.Forms.Label();
            this.LblConfiguration = new System.Windows.Forms.Label();
            this.LblBuild = new System.Windows.Forms.Label();
            this.LblApplication = new System.Windows.Forms.Label();
            this.PanelExe = new System.Windows.Forms.Panel();
            this.LblPathValue = new System.Windows.Forms.Label();
            this.GrpObjects.SuspendLayout();
            this.GrpUndoRedo.SuspendLayout();
            this.GrpBuildInfo.SuspendLayout();
            this.PanelExe.SuspendLayout();
            this.SuspendLayout();
            // 
            // GrpObjects
            // 
            this.GrpObjects.Controls.Add(this.BtnShow);
            this.GrpObjects.Controls.Add(this.BtnCollect);
            this.GrpObjects.Controls.Add(this.LblNumFinalized);
            this.GrpObjects.Controls.Add(this.LblNumCreated);
            this.GrpObjects.Controls.Add(this.LblNumActive);
            this.GrpObjects.Controls.Add(this.LblFinalized);
            this.GrpObjects.Controls.Add(this.LblCreated);
            this.GrpObjects.Controls.Add(this.LblActive);
            this.GrpObjects.Dock = System.Windows.Forms.DockStyle.Top;
            this.GrpObjects.Location = new System.Drawing.Point(0, 27);
            this.GrpObjects.Name = "GrpObjects";
            this.GrpObjects.Size = new System.Drawing.Size(329, 84);
            this.GrpObjects.TabIndex = 0;
            this.GrpObjects.TabStop = false;
            this.GrpObjects.Text = "&Objects";
            // 
            // BtnShow
            // 
            this.BtnShow.Location = new System.Drawing.Point(242, 50);
            this.BtnShow.Name = "BtnShow";
            this.BtnShow.Size = new System.Drawing.Size(75, 23);
            this.BtnShow.TabIndex = 7;
            this.BtnShow.Text = "Show active";
            this.BtnShow.UseVisualStyleBackColor = true;
            this.BtnShow.Click += new System.EventHandler(this.BtnShow_Click);
            // 
            // BtnCollect
            // 
            this.BtnCollect.Location = new System.Drawing.Point(242, 20);
            this.BtnCollect.Name = "BtnCollect";
            this.BtnCollect.Size = new System.Drawing.Size(75, 23);
            this.BtnCollect.TabIndex = 6;
            this.BtnCollect.Text = "Collect";
            this.BtnCollect.UseVisualStyleBackColor = true;
            this.BtnCollect.Click += new System.EventHandler(this.BtnCollect_Click);
            // 
            // LblNumFinalized
            // 
            this.LblNumFinalized.BackColor = System.Drawing.SystemColors.Control;
            this.LblNumFinalized.Location = new System.Drawing.Point(78, 60);
            this.LblNumFinalized.Name = "LblNumFinalized";
            this.LblNumFinalized.Size = new System.Drawing.Size(72, 18);
            this.LblNumFinalized.TabIndex = 5;
            this.LblNumFinalized.Text = "finalized";
            this.LblNumFinalized.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblNumCreated
            // 
            this.LblNumCreated.BackColor = System.Drawing.SystemColors.Control;
            this.LblNumCreated.Location = new System.Drawing.Point(78, 40);
            this.LblNumCreated.Name = "LblNumCreated";
            this.LblNumCreated.Size = new System.Drawing.Size(72, 20);
            this.LblNumCreated.TabIndex = 4;
            this.LblNumCreated.Text = "created";
            this.LblNumCreated.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblNumActive
            // 
            this.LblNumActive.BackColor = System.Drawing.SystemColors.Control;
            this.LblNumActive.Location = new System.Drawing.Point(78, 20);
            this.LblNumActive.Name = "LblNumActive";
            this.LblNumActive.Size = new System.Drawing.Size(72, 20);
            this.LblNumActive.TabIndex = 3;
            this.LblNumActive.Text = "active";
            this.LblNumActive.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblFinalized
            // 
            this.LblFinalized.AutoSize = true;
            this.LblFinalized.Location = new System.Drawing.Point(13, 60);
            this.LblFinalized.Name = "LblFinalized";
            this.LblFinalized.Size = new System.Drawing.Size(51, 13);
            this.LblFinalized.TabIndex = 2;
            this.LblFinalized.Text = "Finalized:";
            // 
            // LblCreated
            // 
            this.LblCreated.AutoSize = true;
            this.LblCreated.Location = new System.Drawing.Point(13, 40);
            this.LblCreated.Name = "LblCreated";
            this.LblCreated.Size = new System.Drawing.Size(47, 13);
            this.LblCreated.TabIndex = 1;
            this.LblCreated.Text = "Created:";
            // 
            // LblActive
            // 
            this.LblActive.AutoSize = true;
            this.LblActive.Location = new System.Drawing.Point(13, 20);
            this.LblActive.Name = "LblActive";
            this.LblActive.Size = new System.Drawing.Size(40, 13);
            this.LblActive.TabIndex = 0;
            this.LblActive.Text = "Active:";
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnClose.Location = new System.Drawing.Point(13, 266);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 1;
            this.BtnClose.Text = "Close";
            this.BtnClose.UseVisualStyleBackColor = true;
            // 
            // GrpUndoRedo
            // 
            this.GrpUndoRedo.Controls.Add(this.LblNumRedo);
            this.GrpUndoRedo.Controls.Add(this.LblNumUndo);
            this.GrpUndoRedo.Controls.Add(this.LblRedo);
            this.GrpUndoRedo.Controls.Add(this.LblUndo);
            this.GrpUndoRedo.Dock = System.Windows.Forms.DockStyle.Top;
            this.GrpUndoRedo.Location = new System.Drawing.Point(0, 111);
            this.GrpUndoRedo.Name = "GrpUndoRedo";
            this.GrpUndoRedo.Size = new System.Drawing.Size(329, 66);
            this.GrpUndoRedo.TabIndex = 2;
            this.GrpUndoRedo.TabStop = false;
            this.GrpUndoRedo.Text = "&UndoRedo";
            // 
            // LblNumRedo
            // 
            this.LblNumRedo.BackColor = System.Drawing.SystemColors.Control;
            this.LblNumRedo.Location = new System.Drawing.Point(78, 40);
            this.LblNumRedo.Name = "LblNumRedo";
            this.LblNumRedo.Size = new System.Drawing.Size(72, 20);
            this.LblNumRedo.TabIndex = 8;
            this.LblNumRedo.Text = "redo";
            this.LblNumRedo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblNumUndo
            // 
            this.LblNumUndo.BackColor = System.Drawing.SystemColors.Control;
            this.LblNumUndo.Location = new System.Drawing.Point(78, 20);
            this.LblNumUndo.Name = "LblNumUndo";
            this.LblNumUndo.Size = new System.Drawing.Size(72, 20);
            this.LblNumUndo.TabIndex = 7;
            this.LblNumUndo.Text = "undo";
            this.LblNumUndo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblRedo
            // 
            this.LblRedo.AutoSize = true;
            this.LblRedo.Location = new System.Drawing.Point(13, 40);
            this.LblRedo.Name = "LblRedo";
            this.LblRedo.Size = new System.Drawing.Size(65, 13);
            this.LblRedo.TabIndex = 6;
            this.LblRedo.Text = "Redo stack:";
            // 
            // LblUndo
            // 
            this.LblUndo.AutoSize = true;
            this.LblUndo.Location = new System.Drawing.Point(13, 20);
            this.LblUndo.Name = "LblUndo";
            this.LblUndo.Size = new System.Drawing.Size(65, 13);
            this.LblUndo.TabIndex = 5;
            this.LblUndo.Text = "Undo stack:";
            // 
            // GrpBuildInfo
            // 
            this.GrpBuildInfo.Controls.Add(this.LblConfValue);
            this.GrpBuildInfo.Controls.Add(this.LblBuildValue);
            this.GrpBuildInfo.Controls.Add(this.LblAppValue);
            this.GrpBuildInfo.Controls.Add(this.LblConfiguration);
            this.GrpBuildInfo.Controls.Add(this.LblBuild);
            this.GrpBuildInfo.Controls.Add(this.LblApplication);
            this.GrpBuildInfo.Dock = System.Windows.Forms.DockStyle.Top;
            this.GrpBuildInfo.Location = new System.Drawing.Point(0, 177);
            this.GrpBuildInfo.Name = "GrpBuildInfo";
            this.GrpBuildInfo.Size = new System.Drawing.Size(329, 83);
            this.GrpBuildInfo.TabIndex = 4;
            this.GrpBuildInfo.TabStop = false;
            this.GrpBuildInfo.Text = "Build info";
            // 
            // LblConfValue
            // 
            this.LblConfValue.BackColor = System.Drawing.SystemColors.Control;
            this.LblConfValue.Location = new System.Drawing.Point(88, 60);
            this.LblConfValue.Name = "LblConfValue";
            this.LblConfValue.Size = new System.Drawing.Size(62, 20);
            this.LblConfValue.TabIndex = 11;
            this.LblConfValue.Text = "conf";
            this.LblConfValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblBuildValue
            // 
            this.LblBuildValue.BackColor = System.Drawing.SystemColors.Control;
            this.LblBuildValue.Location = new System.Drawing.Point(78, 40);
            this.LblBuildValue.Name = "LblBuildValue";
            this.LblBuildValue.Size = new System.Drawing.Size(72, 20);
            this.LblBuildValue.TabIndex = 10;
            this.LblBuildValue.Text = "build";
            this.LblBuildValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblAppValue
            // 
            this.LblAppValue.BackColor = System.Drawing.SystemColors.Control;
            this.LblAppValue.Location = new System.Drawing.Point(78, 20);
            this.LblAppValue.Name = "LblAppValue";
            this.LblAppValue.Size = new System.Drawing.Size(72, 20);
            this.LblAppValue.TabIndex = 9;
            this.LblAppValue.Text = "app";
            this.LblAppValue.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblConfiguration
            // 
            this.LblConfiguration.AutoSize = true;
            this.LblConfiguration.Location = new System.Drawing.Point(13, 60);
            this.LblConfiguration.Name = "LblConfiguration";
            this.LblConfiguration.Size = new System.Drawing.Size(72, 13);
            this.LblConfiguration.TabIndex = 2;
            this.LblConfiguration.Text = "Configuration:";
            // 
            // LblBuild
            // 
            this.LblBuild.AutoSize = true;
            this.LblBuild.Location = new System.Drawing.Point(13, 40);
            this.LblBuild.Name = "LblBuild";
            this.LblBuild.Size = new System.Drawing.Size(70, 13);
            this.LblBuild.TabIndex = 1;
            this.LblBuild.Text = "Build version:";
            // 
            // LblApplication
            // 
            this.LblApplication.AutoSize = true;
            this.LblApplication.Location = new System.Drawing.Point(13, 20);
            this.LblApplication.Name = "LblApplication";
            this.LblApplication.Size = new System.Drawing.Size(62, 13);
            this.LblApplication.TabIndex = 0;
            this.LblApplication.Text = "Application:";
            // 
            // PanelExe
            // 
            this.PanelExe.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.PanelExe.Controls.Add(this.LblPathValue);
            this.PanelExe.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelExe.Location = new System.Drawing.Point(0, 0);
            this.PanelExe.Name = "PanelExe";
            this.PanelExe.Size = new System.Drawing.Size(329, 27);
            this.PanelExe.TabIndex = 14;
            // 
            // LblPathValue
            // 
            this.LblPathValue.BackColor = System.Drawing.SystemColors.AppWorkspace;
            this.LblPathValue.Location = new System.Drawing.Point(6, 4);
            this.LblPathValue.Name = "LblPathValue";
            this.LblPathValue.Size = new System.Drawing.Size(317, 19);
            this.LblPathValue.TabIndex = 14;
            this.LblPathValue.Text = "path";
            this.LblPathValue.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // FormSystem
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(329, 301);
            this.Controls.Add(this.GrpBuildInfo);
            this.Controls.Add(this.GrpUndoRedo);
            this.Controls.Add(this.BtnClose);
            this.Controls.Add(this.GrpObjects);
            this.Controls.Add(this.PanelExe);
            this.Name = "FormSystem";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "System Status";
            this.Shown += new System.EventHandler(this.FormSystem_Shown);
            this.GrpObjects.ResumeLayout(false);
            this.GrpObjects.PerformLayout();
            this.GrpUndoRedo.ResumeLayout(false);
            this.GrpUndoRedo.PerformLayout();
            this.GrpBuildInfo.ResumeLayout(false);
            this.GrpBuildInfo.PerformLayout();
            this.PanelExe.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void BtnShow_Click(object sender, EventArgs e)
        {
        }

        private void BtnCollect_Click(object sender, EventArgs e)
        {
            GC.Collect(GC.MaxGeneration);
            GC.WaitForPendingFinalizers();
            GC.Collect();
            UpdateForm();
        }

        private void FormSystem_Shown(object sender, EventArgs e)
        {
            UpdateForm();
        }

        public FormSystem()
        {
            InitializeComponent();
            BtnShow.Visible = false;
        }

        protected override void Dispose(bool aDisposing)
        {
            if (aDisposing && (components != null))
                components.Dispose();
            base.Dispose(aDisposing);
        }

        public void UpdateForm()
        {
            LblNumActive.Text = Utils.IntToStr((int)DexiObject.MetaClass.Instance.ActiveObjects);
            LblNumCreated.Text = Utils.IntToStr((int)DexiObject.MetaClass.Instance.CreatedObjects);
            LblNumFinalized.Text = Utils.IntToStr((int)DexiObject.MetaClass.Instance.FinalizedObjects);

            Form f = AppData.AppForm?.ActiveMdiChild;
            if (f is FormModel)
            {
                GrpUndoRedo.Visible = true;
                FormModel lModelForm = (FormModel)f;
                LblNumUndo.Text = Utils.IntToStr(lModelForm.UndoCount);
                LblNumRedo.Text = Utils.IntToStr(lModelForm.RedoCount);
            }
            else
                GrpUndoRedo.Visible = false;

            LblAppValue.Text = Application.ProductName;
            LblBuildValue.Text = Application.ProductVersion;
#if DEBUG
            LblConfValue.Text = "Debug";
#else
            LblConfValue.Text = "Release";
#endif

            LblPathValue.Text = Application.ExecutablePath;
        }
    }
}
