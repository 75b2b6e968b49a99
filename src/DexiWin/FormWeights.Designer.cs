using System.Drawing;
using System.Windows.Forms;

namespace DexiWin {
    partial class FormWeights
    {
        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            PanelCtrl = new Panel();
            GrpRounding = new GroupBox();
            RBtnUp = new RadioButton();
            RBtnNone = new RadioButton();
            RBtnDown = new RadioButton();
            GrpNormalize = new GroupBox();
            BtnMax100 = new Button();
            BtnSum100 = new Button();
            BtnApply = new Button();
            BtnCancel = new Button();
            BtnOK = new Button();
            PanelWeights = new Panel();
            ViewWeights = new BrightIdeasSoftware.ObjectListView();
            ColAttribute = new BrightIdeasSoftware.OLVColumn();
            ColRequired = new BrightIdeasSoftware.OLVColumn();
            ColReqChart = new BrightIdeasSoftware.OLVColumn();
            BarRendererRequired = new BrightIdeasSoftware.BarRenderer();
            ColActual = new BrightIdeasSoftware.OLVColumn();
            ColActChart = new BrightIdeasSoftware.OLVColumn();
            BarRendererActual = new BrightIdeasSoftware.BarRenderer();
            PanelCtrl.SuspendLayout();
            GrpRounding.SuspendLayout();
            GrpNormalize.SuspendLayout();
            PanelWeights.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)ViewWeights).BeginInit();
            SuspendLayout();
            // 
            // PanelCtrl
            // 
            PanelCtrl.Controls.Add(GrpRounding);
            PanelCtrl.Controls.Add(GrpNormalize);
            PanelCtrl.Controls.Add(BtnApply);
            PanelCtrl.Controls.Add(BtnCancel);
            PanelCtrl.Controls.Add(BtnOK);
            PanelCtrl.Dock = DockStyle.Bottom;
            PanelCtrl.Location = new Point(0, 145);
            PanelCtrl.Name = "PanelCtrl";
            PanelCtrl.Size = new Size(566, 108);
            PanelCtrl.TabIndex = 0;
            // 
            // GrpRounding
            // 
            GrpRounding.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            GrpRounding.Controls.Add(RBtnUp);
            GrpRounding.Controls.Add(RBtnNone);
            GrpRounding.Controls.Add(RBtnDown);
            GrpRounding.Location = new Point(190, 11);
            GrpRounding.Name = "GrpRounding";
            GrpRounding.Size = new Size(157, 56);
            GrpRounding.TabIndex = 3;
            GrpRounding.TabStop = false;
            GrpRounding.Text = "Rounding";
            // 
            // RBtnUp
            // 
            RBtnUp.AutoSize = true;
            RBtnUp.Location = new Point(107, 22);
            RBtnUp.Name = "RBtnUp";
            RBtnUp.Size = new Size(37, 17);
            RBtnUp.TabIndex = 6;
            RBtnUp.TabStop = true;
            RBtnUp.Text = "up";
            RBtnUp.UseVisualStyleBackColor = true;
            // 
            // RBtnNone
            // 
            RBtnNone.AutoSize = true;
            RBtnNone.Location = new Point(64, 22);
            RBtnNone.Name = "RBtnNone";
            RBtnNone.Size = new Size(37, 17);
            RBtnNone.TabIndex = 5;
            RBtnNone.TabStop = true;
            RBtnNone.Text = "no";
            RBtnNone.UseVisualStyleBackColor = true;
            // 
            // RBtnDown
            // 
            RBtnDown.AutoSize = true;
            RBtnDown.Location = new Point(7, 22);
            RBtnDown.Name = "RBtnDown";
            RBtnDown.Size = new Size(51, 17);
            RBtnDown.TabIndex = 4;
            RBtnDown.TabStop = true;
            RBtnDown.Text = "down";
            RBtnDown.UseVisualStyleBackColor = true;
            // 
            // GrpNormalize
            // 
            GrpNormalize.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            GrpNormalize.Controls.Add(BtnMax100);
            GrpNormalize.Controls.Add(BtnSum100);
            GrpNormalize.Location = new Point(12, 11);
            GrpNormalize.Name = "GrpNormalize";
            GrpNormalize.Size = new Size(172, 56);
            GrpNormalize.TabIndex = 1;
            GrpNormalize.TabStop = false;
            GrpNormalize.Text = "Normalize";
            // 
            // BtnMax100
            // 
            BtnMax100.Location = new Point(89, 19);
            BtnMax100.Name = "BtnMax100";
            BtnMax100.Size = new Size(75, 23);
            BtnMax100.TabIndex = 2;
            BtnMax100.Text = "&Max 100";
            BtnMax100.UseVisualStyleBackColor = true;
            BtnMax100.Click += BtnMax100_Click;
            // 
            // BtnSum100
            // 
            BtnSum100.Location = new Point(6, 19);
            BtnSum100.Name = "BtnSum100";
            BtnSum100.Size = new Size(75, 23);
            BtnSum100.TabIndex = 1;
            BtnSum100.Text = "&Sum 100";
            BtnSum100.UseVisualStyleBackColor = true;
            BtnSum100.Click += BtnSum100_Click;
            // 
            // BtnApply
            // 
            BtnApply.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BtnApply.Location = new Point(101, 73);
            BtnApply.Name = "BtnApply";
            BtnApply.Size = new Size(75, 23);
            BtnApply.TabIndex = 8;
            BtnApply.Text = "&Apply";
            BtnApply.UseVisualStyleBackColor = true;
            BtnApply.Click += BtnApply_Click;
            // 
            // BtnCancel
            // 
            BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BtnCancel.CausesValidation = false;
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnCancel.Location = new Point(190, 73);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new Size(75, 23);
            BtnCancel.TabIndex = 9;
            BtnCancel.Text = "&Cancel";
            BtnCancel.UseVisualStyleBackColor = true;
            // 
            // BtnOK
            // 
            BtnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BtnOK.DialogResult = DialogResult.OK;
            BtnOK.Location = new Point(20, 73);
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new Size(75, 23);
            BtnOK.TabIndex = 7;
            BtnOK.Text = "&OK";
            BtnOK.UseVisualStyleBackColor = true;
            BtnOK.Click += BtnOK_Click;
            // 
            // PanelWeights
            // 
            PanelWeights.AutoScroll = true;
            PanelWeights.Controls.Add(ViewWeights);
            PanelWeights.Dock = DockStyle.Fill;
            PanelWeights.Location = new Point(0, 0);
            PanelWeights.Name = "PanelWeights";
            PanelWeights.Size = new Size(566, 145);
            PanelWeights.TabIndex = 1;
            // 
            // ViewWeights
            // 
            ViewWeights.AllColumns.Add(ColAttribute);
            ViewWeights.AllColumns.Add(ColRequired);
            ViewWeights.AllColumns.Add(ColReqChart);
            ViewWeights.AllColumns.Add(ColActual);
            ViewWeights.AllColumns.Add(ColActChart);
            ViewWeights.AllowColumnReorder = true;
            ViewWeights.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.DoubleClick;
            ViewWeights.CellEditUseWholeCell = false;
            ViewWeights.Columns.AddRange(new ColumnHeader[] { ColAttribute, ColRequired, ColReqChart, ColActual, ColActChart });
            ViewWeights.Cursor = Cursors.Default;
            ViewWeights.Dock = DockStyle.Fill;
            ViewWeights.HideSelection = false;
            ViewWeights.IsSearchOnSortColumn = false;
            ViewWeights.Location = new Point(0, 0);
            ViewWeights.MultiSelect = false;
            ViewWeights.Name = "ViewWeights";
            ViewWeights.Size = new Size(566, 145);
            ViewWeights.TabIndex = 0;
            ViewWeights.UseCellFormatEvents = true;
            ViewWeights.UseCompatibleStateImageBehavior = false;
            ViewWeights.View = View.Details;
            ViewWeights.CellEditFinished += ViewWeights_CellEditFinished;
            ViewWeights.CellEditStarting += ViewWeights_CellEditStarting;
            ViewWeights.FormatCell += ViewWeights_FormatCell;
            ViewWeights.SelectionChanged += ViewWeights_SelectionChanged;
            ViewWeights.KeyDown += ViewWeights_KeyDown;
            ViewWeights.MouseClick += ViewWeights_MouseClick;
            // 
            // ColAttribute
            // 
            ColAttribute.AspectName = "Name";
            ColAttribute.Groupable = false;
            ColAttribute.Hideable = false;
            ColAttribute.IsEditable = false;
            ColAttribute.MinimumWidth = 150;
            ColAttribute.Searchable = false;
            ColAttribute.Sortable = false;
            ColAttribute.Text = "Attribute";
            ColAttribute.UseFiltering = false;
            ColAttribute.Width = 150;
            ColAttribute.WordWrap = true;
            // 
            // ColRequired
            // 
            ColRequired.AspectName = "Required";
            ColRequired.Groupable = false;
            ColRequired.Hideable = false;
            ColRequired.MaximumWidth = 100;
            ColRequired.MinimumWidth = 100;
            ColRequired.Sortable = false;
            ColRequired.Text = "Required Weight";
            ColRequired.TextAlign = HorizontalAlignment.Right;
            ColRequired.UseFiltering = false;
            ColRequired.Width = 100;
            // 
            // ColReqChart
            // 
            ColReqChart.AspectName = "Required";
            ColReqChart.Groupable = false;
            ColReqChart.IsEditable = false;
            ColReqChart.MinimumWidth = 100;
            ColReqChart.Renderer = BarRendererRequired;
            ColReqChart.Searchable = false;
            ColReqChart.Sortable = false;
            ColReqChart.Text = "Required";
            ColReqChart.UseFiltering = false;
            ColReqChart.Width = 100;
            // 
            // BarRendererRequired
            // 
            BarRendererRequired.GradientEndColor = Color.Blue;
            BarRendererRequired.MaximumWidth = 300;
            BarRendererRequired.UseStandardBar = false;
            // 
            // ColActual
            // 
            ColActual.AspectName = "Actual";
            ColActual.Groupable = false;
            ColActual.Hideable = false;
            ColActual.IsEditable = false;
            ColActual.MaximumWidth = 100;
            ColActual.MinimumWidth = 80;
            ColActual.Sortable = false;
            ColActual.Text = "Actual Weight";
            ColActual.TextAlign = HorizontalAlignment.Right;
            ColActual.UseFiltering = false;
            ColActual.Width = 80;
            // 
            // ColActChart
            // 
            ColActChart.AspectName = "Actual";
            ColActChart.Groupable = false;
            ColActChart.IsEditable = false;
            ColActChart.MinimumWidth = 100;
            ColActChart.Renderer = BarRendererActual;
            ColActChart.Sortable = false;
            ColActChart.Text = "Actual";
            ColActChart.UseFiltering = false;
            ColActChart.Width = 100;
            // 
            // BarRendererActual
            // 
            BarRendererActual.FillColor = Color.Blue;
            BarRendererActual.GradientEndColor = Color.Blue;
            BarRendererActual.MaximumWidth = 300;
            BarRendererActual.UseStandardBar = false;
            // 
            // FormWeights
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(566, 253);
            Controls.Add(PanelWeights);
            Controls.Add(PanelCtrl);
            Name = "FormWeights";
            ShowIcon = false;
            ShowInTaskbar = false;
            Text = "Weights: {0}";
            Shown += FormWeights_Shown;
            PanelCtrl.ResumeLayout(false);
            GrpRounding.ResumeLayout(false);
            GrpRounding.PerformLayout();
            GrpNormalize.ResumeLayout(false);
            PanelWeights.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)ViewWeights).EndInit();
            ResumeLayout(false);
        }

        #endregion

        private BrightIdeasSoftware.ObjectListView ViewWeights;
        private Button BtnCancel;
        private Button BtnOK;
        private Panel PanelCtrl;
        private BrightIdeasSoftware.OLVColumn ColRequired;
        private BrightIdeasSoftware.OLVColumn ColActual;
        private BrightIdeasSoftware.OLVColumn ColReqChart;
        private BrightIdeasSoftware.OLVColumn ColActChart;
        private GroupBox GrpRounding;
        private RadioButton RBtnUp;
        private RadioButton RBtnNone;
        private RadioButton RBtnDown;
        private GroupBox GrpNormalize;
        private Button BtnMax100;
        private Button BtnSum100;
        private Button BtnApply;
        private Panel PanelWeights;
        private BrightIdeasSoftware.OLVColumn ColAttribute;
        private BrightIdeasSoftware.BarRenderer BarRendererRequired;
        private BrightIdeasSoftware.BarRenderer BarRendererActual;
    }
}
