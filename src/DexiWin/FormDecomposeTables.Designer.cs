namespace DexiWin
{
    using System;
    using System.Drawing;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Windows.Forms;

    using DexiLibrary;
    using BrightIdeasSoftware;

    public partial class FormDecomposeTables : Form
    {

        public OLVColumn ColCheck;

        public OLVColumn ColNumber;

        public OLVColumn ColAtt1;

        public OLVColumn ColAtt2;

        public OLVColumn ColClasses;

        public Panel PanelDecompositions;

        public ObjectListView ViewDecompositions;

        public Label LblArguments;

        public Label LblSize;

        public Label LblArgData;

        public Label LblSizeData;

        public Label LblDecompositions;

        public Button BtnCancel;

        public Button BtnOK;

        public Label LblRootAttributeName;

        public Label LblRootAttribute;

        public void InitializeComponent()
        {
            BtnCancel = new Button();
            BtnOK = new Button();
            LblRootAttributeName = new Label();
            LblDecompositions = new Label();
            LblRootAttribute = new Label();
            LblArguments = new Label();
            LblSize = new Label();
            LblArgData = new Label();
            LblSizeData = new Label();
            PanelDecompositions = new Panel();
            ViewDecompositions = new ObjectListView();
            ColCheck = new OLVColumn();
            ColNumber = new OLVColumn();
            ColAtt1 = new OLVColumn();
            ColAtt2 = new OLVColumn();
            ColClasses = new OLVColumn();
            PanelDecompositions.SuspendLayout();
            ((ISupportInitialize)ViewDecompositions).BeginInit();
            this.SuspendLayout();
            BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BtnCancel.CausesValidation = false;
            BtnCancel.DialogResult = DialogResult.Cancel;
            BtnCancel.Location = new Point(95, 266);
            BtnCancel.Name = "BtnCancel";
            BtnCancel.Size = new Size(75, 23);
            BtnCancel.TabIndex = 20;
            BtnCancel.Text = "&Cancel";
            BtnCancel.UseVisualStyleBackColor = true;
            BtnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            BtnOK.DialogResult = DialogResult.OK;
            BtnOK.Location = new Point(14, 266);
            BtnOK.Name = "BtnOK";
            BtnOK.Size = new Size(75, 23);
            BtnOK.TabIndex = 10;
            BtnOK.Text = "Decompose";
            BtnOK.UseVisualStyleBackColor = true;
            LblRootAttributeName.AutoSize = true;
            LblRootAttributeName.Font = new Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, ((System.Byte)(238)));
            LblRootAttributeName.Location = new Point(120, 18);
            LblRootAttributeName.Name = "LblRootAttributeName";
            LblRootAttributeName.Size = new Size(39, 13);
            LblRootAttributeName.TabIndex = 127;
            LblRootAttributeName.Text = "Name";
            LblDecompositions.AutoSize = true;
            LblDecompositions.Location = new Point(12, 80);
            LblDecompositions.Name = "LblDecompositions";
            LblDecompositions.Size = new Size(122, 13);
            LblDecompositions.TabIndex = 126;
            LblDecompositions.Text = "Possible decompositions";
            LblRootAttribute.AutoSize = true;
            LblRootAttribute.Location = new Point(12, 18);
            LblRootAttribute.Name = "LblRootAttribute";
            LblRootAttribute.Size = new Size(72, 13);
            LblRootAttribute.TabIndex = 125;
            LblRootAttribute.Text = "Decomposing";
            LblArguments.AutoSize = true;
            LblArguments.Location = new Point(12, 38);
            LblArguments.Name = "LblArguments";
            LblArguments.Size = new Size(57, 13);
            LblArguments.TabIndex = 132;
            LblArguments.Text = "Arguments";
            LblSize.AutoSize = true;
            LblSize.Location = new Point(12, 58);
            LblSize.Name = "LblSize";
            LblSize.Size = new Size(27, 13);
            LblSize.TabIndex = 133;
            LblSize.Text = "Size";
            LblArgData.AutoSize = true;
            LblArgData.Location = new Point(120, 38);
            LblArgData.Name = "LblArgData";
            LblArgData.Size = new Size(57, 13);
            LblArgData.TabIndex = 134;
            LblArgData.Text = "Arguments";
            LblSizeData.AutoSize = true;
            LblSizeData.Location = new Point(120, 58);
            LblSizeData.Name = "LblSizeData";
            LblSizeData.Size = new Size(27, 13);
            LblSizeData.TabIndex = 135;
            LblSizeData.Text = "Size";
            PanelDecompositions.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            PanelDecompositions.AutoScroll = true;
            PanelDecompositions.Controls.Add(this.ViewDecompositions);
            PanelDecompositions.Location = new Point(15, 96);
            PanelDecompositions.Name = "PanelDecompositions";
            PanelDecompositions.Size = new Size(566, 155);
            PanelDecompositions.TabIndex = 1;
            ViewDecompositions.CellEditUseWholeCell = false;
            ViewDecompositions.CheckedAspectName = "";
            ViewDecompositions.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {ColCheck, ColNumber, ColAtt1, ColAtt2, ColClasses});
            ViewDecompositions.Cursor = Cursors.Default;
            ViewDecompositions.Dock = DockStyle.Fill;
            ViewDecompositions.HasCollapsibleGroups = false;
            ViewDecompositions.HideSelection = false;
            ViewDecompositions.IsSearchOnSortColumn = false;
            ViewDecompositions.Location = new Point(0, 0);
            ViewDecompositions.MultiSelect = false;
            ViewDecompositions.Name = "ViewWeights";
            ViewDecompositions.ShowGroups = false;
            ViewDecompositions.ShowImagesOnSubItems = true;
            ViewDecompositions.Size = new Size(566, 155);
            ViewDecompositions.TabIndex = 0;
            ViewDecompositions.UseCellFormatEvents = true;
            ViewDecompositions.UseCompatibleStateImageBehavior = false;
            ViewDecompositions.UseSubItemCheckBoxes = true;
            ViewDecompositions.View = System.Windows.Forms.View.Details;
            ViewDecompositions.Click += new EventHandler(ViewDecompositions_Click);
            ColCheck.AspectName = "Checked";
            ColCheck.CheckBoxes = true;
            ColCheck.MaximumWidth = 100;
            ColCheck.MinimumWidth = 40;
            ColCheck.Sortable = false;
            ColCheck.Text = "Select";
            ColCheck.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            ColCheck.ToolTipText = "Select decomposition";
            ColCheck.Width = 50;
            ColNumber.AspectName = "Number";
            ColNumber.MaximumWidth = 150;
            ColNumber.MinimumWidth = 40;
            ColNumber.Text = "Num.";
            ColNumber.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            ColNumber.Width = 50;
            ColAtt1.AspectName = "AttName1";
            ColAtt1.MinimumWidth = 50;
            ColAtt1.Text = "Arg 1";
            ColAtt1.ToolTipText = "First attribute";
            ColAtt1.Width = 80;
            ColAtt2.AspectName = "AttName2";
            ColAtt2.MinimumWidth = 50;
            ColAtt2.Text = "Arg 2";
            ColAtt2.ToolTipText = "Second attribute";
            ColAtt2.Width = 80;
            ColClasses.AspectName = "Classes";
            ColClasses.MaximumWidth = 70;
            ColClasses.MinimumWidth = 100;
            ColClasses.Text = "Req. values";
            ColClasses.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            ColClasses.ToolTipText = "Required number of values for the intermediate attribute";
            ColClasses.Width = 70;
            this.AutoScaleDimensions = new SizeF(6.0f, 13.0f);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(598, 301);
            this.Controls.Add(this.PanelDecompositions);
            this.Controls.Add(this.LblSizeData);
            this.Controls.Add(this.LblArgData);
            this.Controls.Add(this.LblSize);
            this.Controls.Add(this.LblArguments);
            this.Controls.Add(this.BtnCancel);
            this.Controls.Add(this.BtnOK);
            this.Controls.Add(this.LblRootAttributeName);
            this.Controls.Add(this.LblDecompositions);
            this.Controls.Add(this.LblRootAttribute);
            this.Name = "FormDecomposeTables";
            this.StartPosition = FormStartPosition.CenterParent;
            Text = "Decompose Decision Table";
            PanelDecompositions.ResumeLayout(false);
            ((ISupportInitialize)ViewDecompositions).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        protected override void Dispose(bool aDisposing)
        {
            if (aDisposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(aDisposing);
        }

        public System.ComponentModel.Container components = null;
    }
}
