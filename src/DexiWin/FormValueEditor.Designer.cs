using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using DexiLibrary;
using DexiUtils;
using BrightIdeasSoftware;
namespace DexiWin
{
	public partial class FormValueEditor : Form
	{
		private System.ComponentModel.Container components = null;
        private Button BtnNullRange;

        private Button BtnMax1;
        private Button BtnSum1;

        private Button BtnFullRange;

        private Panel PanelBottom;
        private Panel PanelTop;

        private Panel PanelMain;
        private Panel PanelTable;
        private OLVColumn ColValue;

        private OLVColumn ColMembership;
        private ObjectListView ViewDistribution;

        private ComboBox ComboValueType;

        private Label LblValueType;
        private BarRenderer BarRendererActual;

        private BarRenderer BarRendererRequired;
        private GroupBox GrpNormalize;

        private Button BtnCancel;

        private Button BtnOK;
		public FormValueEditor()
		{
			//This call is required by the Windows Form Designer.
			InitializeComponent();
            fFormText = this.Text;

            ColMembership.CellEditUseWholeCell = true;
            ViewDistribution.FullRowSelect = true;
            ViewDistribution.SelectedBackColor = AppSettings.SelectedColor;
            ViewDistribution.SelectedForeColor = ViewDistribution.ForeColor;
        }

        private void InitializeComponent()
        {
            this.PanelBottom = new Panel();
            this.BtnCancel = new Button();
            this.BtnOK = new Button();
            this.BarRendererRequired = new BarRenderer();
            this.BarRendererActual = new BarRenderer();
            this.PanelTop = new Panel();
            this.BtnNullRange = new Button();
            this.BtnFullRange = new Button();
            this.ComboValueType = new ComboBox();
            this.LblValueType = new Label();
            this.PanelMain = new Panel();
            this.PanelTable = new Panel();
            this.ViewDistribution = new ObjectListView();
            this.ColValue = new OLVColumn();
            this.ColMembership = new OLVColumn();
            this.GrpNormalize = new GroupBox();
            this.BtnMax1 = new Button();
            this.BtnSum1 = new Button();
            this.PanelBottom.SuspendLayout();
            this.PanelTop.SuspendLayout();
            this.PanelMain.SuspendLayout();
            this.PanelTable.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ViewDistribution)).BeginInit();
            this.GrpNormalize.SuspendLayout();
            this.SuspendLayout();
            // 
            // PanelBottom
            // 
            this.PanelBottom.Controls.Add(this.BtnCancel);
            this.PanelBottom.Controls.Add(this.BtnOK);
            this.PanelBottom.Dock = DockStyle.Bottom;
            this.PanelBottom.Location = new System.Drawing.Point(0, 220);
            this.PanelBottom.Name = "PanelBottom";
            this.PanelBottom.Size = new System.Drawing.Size(416, 47);
            this.PanelBottom.TabIndex = 0;
            // 
            // BtnCancel
            // 
            this.BtnCancel.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.BtnCancel.CausesValidation = false;
            this.BtnCancel.DialogResult = DialogResult.Cancel;
            this.BtnCancel.Location = new System.Drawing.Point(101, 12);
            this.BtnCancel.Name = "BtnCancel";
            this.BtnCancel.Size = new System.Drawing.Size(75, 23);
            this.BtnCancel.TabIndex = 8;
            this.BtnCancel.Text = "&Cancel";
            this.BtnCancel.UseVisualStyleBackColor = true;
            // 
            // BtnOK
            // 
            this.BtnOK.Anchor = ((AnchorStyles)(AnchorStyles.Bottom | AnchorStyles.Left));
            this.BtnOK.DialogResult = DialogResult.OK;
            this.BtnOK.Location = new System.Drawing.Point(20, 12);
            this.BtnOK.Name = "BtnOK";
            this.BtnOK.Size = new System.Drawing.Size(75, 23);
            this.BtnOK.TabIndex = 7;
            this.BtnOK.Text = "&OK";
            this.BtnOK.UseVisualStyleBackColor = true;
            this.BtnOK.Click += new EventHandler(this.BtnOK_Click);
            // 
            // BarRendererRequired
            // 
            this.BarRendererRequired.GradientEndColor = Color.Blue;
            this.BarRendererRequired.MaximumWidth = 300;
            this.BarRendererRequired.UseStandardBar = false;
            // 
            // BarRendererActual
            // 
            this.BarRendererActual.FillColor = Color.Blue;
            this.BarRendererActual.GradientEndColor = Color.Blue;
            this.BarRendererActual.MaximumWidth = 300;
            this.BarRendererActual.UseStandardBar = false;
            // 
            // PanelTop
            // 
            this.PanelTop.Controls.Add(this.BtnNullRange);
            this.PanelTop.Controls.Add(this.BtnFullRange);
            this.PanelTop.Controls.Add(this.ComboValueType);
            this.PanelTop.Controls.Add(this.LblValueType);
            this.PanelTop.Dock = DockStyle.Top;
            this.PanelTop.Location = new System.Drawing.Point(0, 0);
            this.PanelTop.Name = "PanelTop";
            this.PanelTop.Size = new System.Drawing.Size(416, 67);
            this.PanelTop.TabIndex = 1;
            // 
            // BtnNullRange
            // 
            this.BtnNullRange.Location = new System.Drawing.Point(331, 31);
            this.BtnNullRange.Name = "BtnNullRange";
            this.BtnNullRange.Size = new System.Drawing.Size(75, 23);
            this.BtnNullRange.TabIndex = 3;
            this.BtnNullRange.Text = "&Clear all";
            this.BtnNullRange.UseVisualStyleBackColor = true;
            this.BtnNullRange.Click += new EventHandler(this.BtnNullRange_Click);
            // 
            // BtnFullRange
            // 
            this.BtnFullRange.Location = new System.Drawing.Point(250, 31);
            this.BtnFullRange.Name = "BtnFullRange";
            this.BtnFullRange.Size = new System.Drawing.Size(75, 23);
            this.BtnFullRange.TabIndex = 2;
            this.BtnFullRange.Text = "&Full range";
            this.BtnFullRange.UseVisualStyleBackColor = true;
            this.BtnFullRange.Click += new EventHandler(this.BtnFullRange_Click);
            // 
            // ComboValueType
            // 
            this.ComboValueType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.ComboValueType.FormattingEnabled = true;
            this.ComboValueType.Items.AddRange(new object[] {
            "Undefined value (<undefined>)",
            "Single value",
            "Value set",
            "Value distribution"});
            this.ComboValueType.Location = new System.Drawing.Point(8, 32);
            this.ComboValueType.Name = "ComboValueType";
            this.ComboValueType.Size = new System.Drawing.Size(227, 21);
            this.ComboValueType.TabIndex = 1;
            this.ComboValueType.SelectionChangeCommitted += new EventHandler(this.ComboValueType_SelectionChangeCommitted);
            // 
            // LblValueType
            // 
            this.LblValueType.AutoSize = true;
            this.LblValueType.Location = new System.Drawing.Point(8, 10);
            this.LblValueType.Name = "LblValueType";
            this.LblValueType.Size = new System.Drawing.Size(57, 13);
            this.LblValueType.TabIndex = 12;
            this.LblValueType.Text = "Value &type";
            // 
            // PanelMain
            // 
            this.PanelMain.Controls.Add(this.PanelTable);
            this.PanelMain.Controls.Add(this.GrpNormalize);
            this.PanelMain.Dock = DockStyle.Fill;
            this.PanelMain.Location = new System.Drawing.Point(0, 67);
            this.PanelMain.Name = "PanelMain";
            this.PanelMain.Size = new System.Drawing.Size(416, 153);
            this.PanelMain.TabIndex = 2;
            // 
            // PanelTable
            // 
            this.PanelTable.Controls.Add(this.ViewDistribution);
            this.PanelTable.Dock = DockStyle.Fill;
            this.PanelTable.Location = new System.Drawing.Point(0, 0);
            this.PanelTable.Name = "PanelTable";
            this.PanelTable.Size = new System.Drawing.Size(326, 153);
            this.PanelTable.TabIndex = 15;
            // 
            // ViewDistribution
            // 
            this.ViewDistribution.AllColumns.Add(this.ColValue);
            this.ViewDistribution.AllColumns.Add(this.ColMembership);
            this.ViewDistribution.CellEditUseWholeCell = false;
            this.ViewDistribution.CheckBoxes = true;
            this.ViewDistribution.CheckedAspectName = "Checked";
            this.ViewDistribution.Columns.AddRange(new ColumnHeader[] {
            this.ColValue,
            this.ColMembership});
            this.ViewDistribution.Cursor = Cursors.Default;
            this.ViewDistribution.Dock = DockStyle.Fill;
            this.ViewDistribution.HeaderStyle = ColumnHeaderStyle.Nonclickable;
            this.ViewDistribution.HideSelection = false;
            this.ViewDistribution.IsSearchOnSortColumn = false;
            this.ViewDistribution.Location = new System.Drawing.Point(0, 0);
            this.ViewDistribution.MultiSelect = false;
            this.ViewDistribution.Name = "ViewDistribution";
            this.ViewDistribution.ShowFilterMenuOnRightClick = false;
            this.ViewDistribution.Size = new System.Drawing.Size(326, 153);
            this.ViewDistribution.TabIndex = 4;
            this.ViewDistribution.UseCellFormatEvents = true;
            this.ViewDistribution.UseCompatibleStateImageBehavior = false;
            this.ViewDistribution.View = View.Details;
            this.ViewDistribution.CellEditFinished += new CellEditEventHandler(this.ViewDistribution_CellEditFinished);
            this.ViewDistribution.CellEditFinishing += new CellEditEventHandler(this.ViewDistribution_CellEditFinishing);
            this.ViewDistribution.CellEditValidating += new CellEditEventHandler(this.ViewDistribution_CellEditValidating);
            this.ViewDistribution.FormatCell += new EventHandler<FormatCellEventArgs>(this.ViewDistribution_FormatCell);
            this.ViewDistribution.SelectionChanged += new EventHandler(this.ViewDistribution_SelectionChanged);
            this.ViewDistribution.ItemChecked += new ItemCheckedEventHandler(this.ViewDistribution_ItemChecked);
            this.ViewDistribution.DoubleClick += new EventHandler(this.ViewDistribution_DoubleClick);
            this.ViewDistribution.KeyDown += new KeyEventHandler(this.ViewDistribution_KeyDown);
            // 
            // ColValue
            // 
            this.ColValue.AspectName = "Name";
            this.ColValue.AutoCompleteEditor = false;
            this.ColValue.AutoCompleteEditorMode = AutoCompleteMode.None;
            this.ColValue.Groupable = false;
            this.ColValue.Hideable = false;
            this.ColValue.IsEditable = false;
            this.ColValue.MinimumWidth = 120;
            this.ColValue.Searchable = false;
            this.ColValue.Sortable = false;
            this.ColValue.Text = "Value";
            this.ColValue.UseFiltering = false;
            this.ColValue.Width = 150;
            this.ColValue.WordWrap = true;
            // 
            // ColMembership
            // 
            this.ColMembership.AspectName = "MembString";
            this.ColMembership.Groupable = false;
            this.ColMembership.MinimumWidth = 100;
            this.ColMembership.Searchable = false;
            this.ColMembership.Sortable = false;
            this.ColMembership.Text = "Membership";
            this.ColMembership.UseFiltering = false;
            this.ColMembership.Width = 100;
            // 
            // GrpNormalize
            // 
            this.GrpNormalize.Controls.Add(this.BtnMax1);
            this.GrpNormalize.Controls.Add(this.BtnSum1);
            this.GrpNormalize.Dock = DockStyle.Right;
            this.GrpNormalize.Location = new System.Drawing.Point(326, 0);
            this.GrpNormalize.Name = "GrpNormalize";
            this.GrpNormalize.Size = new System.Drawing.Size(90, 153);
            this.GrpNormalize.TabIndex = 14;
            this.GrpNormalize.TabStop = false;
            this.GrpNormalize.Text = "Normalize";
            // 
            // BtnMax1
            // 
            this.BtnMax1.Location = new System.Drawing.Point(6, 52);
            this.BtnMax1.Name = "BtnMax1";
            this.BtnMax1.Size = new System.Drawing.Size(75, 23);
            this.BtnMax1.TabIndex = 6;
            this.BtnMax1.Text = "&Max 1";
            this.BtnMax1.UseVisualStyleBackColor = true;
            this.BtnMax1.Click += new EventHandler(this.BtnMax1_Click);
            // 
            // BtnSum1
            // 
            this.BtnSum1.Location = new System.Drawing.Point(6, 22);
            this.BtnSum1.Name = "BtnSum1";
            this.BtnSum1.Size = new System.Drawing.Size(75, 23);
            this.BtnSum1.TabIndex = 5;
            this.BtnSum1.Text = "&Sum 1";
            this.BtnSum1.UseVisualStyleBackColor = true;
            this.BtnSum1.Click += new EventHandler(this.BtnSum1_Click);
            // 
            // FormValueEditor
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(416, 267);
            this.Controls.Add(this.PanelMain);
            this.Controls.Add(this.PanelTop);
            this.Controls.Add(this.PanelBottom);
            this.Name = "FormValueEditor";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Edit value: {0} of {1}";
            this.Shown += new EventHandler(this.FormValueEditor_Shown);
            this.PanelBottom.ResumeLayout(false);
            this.PanelTop.ResumeLayout(false);
            this.PanelTop.PerformLayout();
            this.PanelMain.ResumeLayout(false);
            this.PanelTable.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ViewDistribution)).EndInit();
            this.GrpNormalize.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        private void ComboValueType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            this.SelectionChanged();
        }

        private void ViewDistribution_SelectionChanged(object sender, EventArgs e)
        {
            this.ViewDistribution.RefreshObjects(fCategories);
        }

        private void ViewDistribution_FormatCell(object sender, FormatCellEventArgs e)
        {
            if (e.RowIndex == this.ViewDistribution.SelectedIndex && e.Column == ColMembership)
            {
                var deco = new CellBorderDecoration();
                deco.BoundsPadding = new Size(0, -1);
                deco.BorderPen = AppSettings.EditPen;
                deco.FillBrush = null;
                deco.CornerRounding = 0f;
                e.SubItem.Decoration = deco;
            }

        }

        protected override void Dispose(bool aDisposing)
        {
            if (aDisposing && components != null)
            {
                components.Dispose();
            }

            base.Dispose(aDisposing);
        }

        protected List<CategoryObject> MakeCategories()
        {
                List<CategoryObject> Result = null;
                List<string> lNames = null;
                Result = new List<CategoryObject>();
                lNames = this.fScale.NameList();
                for (int i = 0; i < lNames.Count; i++)
                {
                    Result.Add(new CategoryObject() { Index = i, Name = lNames[i] });
                }

                return Result;
            }

        protected void UpdateCategories(DexiValue aValue)
        {
            int[] vIntSet = !DexiValue.ValueIsUndefined(aValue) ? aValue.AsIntSet : DexiUtils.Values.EmptySet();
            DexiUtils.Distribution vDistr = !DexiValue.ValueIsUndefined(aValue) ? aValue.AsDistribution : DexiUtils.Values.EmptyDistr();
            for (int i = 0; i < fCategories.Count; i++)
            {
                CategoryObject lCategory = fCategories[i];
                lCategory.Checked = DexiUtils.Values.IntSetMember(vIntSet, i);
                lCategory.Membership = DexiUtils.Values.GetDistribution(vDistr, i);
            }
        }


        protected void SetValueType(DexiValue aValue)
        {
            int vIndex = DexiValue.ValueIsDefined(aValue) ? aValue.IsSingle ? (int)EditCategories.Single : aValue.IsSet ? (int)EditCategories.Multiple : (int)EditCategories.Distrib : (int)EditCategories.Undef;
            ComboValueType.SelectedIndex = vIndex;
        }

        protected int SingleIndex()
        {
            int Result = this.fLastChangedIndex;
            if (Result < 0 || !fCategories[Result].Checked)
            {
                for (int i = 0; i < fCategories.Count; i++)
                {
                    if (fCategories[i].Checked)
                    {
                        Result = i;
                        break;
                    }
                }
            }

            if (Result < 0)
            {
                Result = 0;
            }

            return Result;
        }

        protected void Singlify()
        {
            int vIndex = SingleIndex();
            for (int i = 0; i < fCategories.Count; i++)
            {
                fCategories[i].Checked = i == vIndex;
                fCategories[i].Membership = !fCategories[i].Checked ? 0d : 1d;
            }
        }

        protected void Multify()
        {
            for (int i = 0; i < fCategories.Count; i++)
                fCategories[i].Checked = !DexiUtils.Utils.FloatZero(fCategories[i].Membership);
        }


        protected void Distrify()
        {
            for (int i = 0; i < fCategories.Count; i++)
            {
                if (fCategories[i].Checked)
                {
                    if (DexiUtils.Utils.FloatZero(fCategories[i].Membership))
                        fCategories[i].Membership = 1d;
                }
                else if (!DexiUtils.Utils.FloatZero(fCategories[i].Membership))
                    fCategories[i].Membership = 0d;
            }
        }

        protected void SelectionChanged()
        {
            this.fSingleMode = SelectedCategory == EditCategories.Single;

            AppUtils.Show(SelectedCategory != EditCategories.Undef, PanelMain);

            AppUtils.Show(SelectedCategory == EditCategories.Multiple || SelectedCategory == EditCategories.Distrib, BtnFullRange, BtnNullRange);
            this.ViewDistribution.CheckBoxes = SelectedCategory == EditCategories.Single || SelectedCategory == EditCategories.Multiple;

            this.GrpNormalize.Visible = SelectedCategory == EditCategories.Distrib;
            switch (SelectedCategory)
            {
                case EditCategories.Undef:
                    break;
                case EditCategories.Single:
                    if (fLastEditCategory == EditCategories.Distrib)
                    {
                        Multify();
                    }

                    Singlify();
                    break;
                case EditCategories.Multiple:
                    Multify();
                    break;
                case EditCategories.Distrib:
                    Distrify();
                    break;
            }

            if (SelectedCategory != EditCategories.Undef)
            {
                fLastEditCategory = SelectedCategory;
            }

            var vMember = SelectedCategory == EditCategories.Distrib;
            if (vMember != ColMembership.IsVisible)
            {
                ColMembership.IsVisible = vMember;
                ViewDistribution.RebuildColumns();
            }

            ViewDistribution.RefreshObjects(fCategories);
        }

        protected int[] GetIntSet()
        {
            int[] Result = DexiUtils.Values.EmptySet();
            for (int i = 0; i < fCategories.Count; i++)
            {
                if (fCategories[i].Checked)
                {
                    DexiUtils.Values.IntSetInclude(ref Result, i);
                }
            }

            return Result;
        }

        protected double[] GetMemberships()
        {
            double[] Result = { };
            Result = new double[fCategories.Count];

            for (int i = 0; i < fCategories.Count; i++)
                Result[i] = fCategories[i].Membership;

            return Result;
        }

        protected void SetMemberships(double[] aMem)
        {
            for (int i = 0; i < fCategories.Count; i++)
                fCategories[i].Membership = aMem[i];
        }

        protected void NormalizeSum()
        {
            double[] vMem = this.GetMemberships();
            DexiUtils.Values.NormSum(ref vMem, 1d);
            this.SetMemberships(vMem);
        }

        protected void NormalizeMax()
        {
            double[] vMem = this.GetMemberships();
            DexiUtils.Values.NormMax(ref vMem, 1d);
            this.SetMemberships(vMem);
        }

        protected DexiValue MakeValue()
        {
            DexiValue Result;
            switch (this.SelectedCategory)
            {
                case EditCategories.Undef:
                    Result = new DexiUndefinedValue();
                    break;
                case EditCategories.Single:
                    Result = new DexiIntSingle(this.SingleIndex());
                    break;
                case EditCategories.Multiple:
                    Result = new DexiIntSet(this.GetIntSet());
                    break;
                case EditCategories.Distrib:
                    Result = new DexiDistribution(0, this.GetMemberships());
                    break;
                default:
                    Result = null;
                    break;
            }

            return Result;
        }

        private void BtnNullRange_Click(object sender, EventArgs e)
        {
            if (fCategories != null)
            {
                foreach (CategoryObject vCat in fCategories)
                {
                    vCat.Checked = false;
                    vCat.Membership = 0d;
                }
            }

            ViewDistribution.RefreshObjects(fCategories);
        }

        private void BtnMax1_Click(object sender, EventArgs e)
        {
            this.NormalizeMax();
            ViewDistribution.RefreshObjects(fCategories);
        }

        private void BtnSum1_Click(object sender, EventArgs e)
        {
            this.NormalizeSum();
            ViewDistribution.RefreshObjects(fCategories);
        }

        private void BtnFullRange_Click(object sender, EventArgs e)
        {
            if (fCategories != null)
            {
                foreach (CategoryObject vCat in fCategories)
                {
                    vCat.Checked = true;
                    vCat.Membership = 1d;
                }
            }

            ViewDistribution.RefreshObjects(fCategories);
        }


        private void ViewDistribution_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            var vRowIndex = e.Item.Index;
            fLastChangedIndex = vRowIndex;
            if (fSingleMode)
            {
                this.Singlify();
                ViewDistribution.RefreshObjects(fCategories);
            }
        }


        private void ViewDistribution_CellEditFinishing(object sender, CellEditEventArgs e)
        {
            if (e.Cancel || e.RowObject == null || e.Column != ColMembership)
            {
                return;
            }

            var vCatObj = e.RowObject as CategoryObject;
            var vNumVal = AppUtils.EditedFloatNumber(((TextBox)e.Control).Text);

            vCatObj.Membership = (double)vNumVal;
            if (vNumVal != 0d)
            {
                fLastChangedIndex = vCatObj.Index;
            }
        }

        private void ViewDistribution_CellEditFinished(object sender, CellEditEventArgs e)
        {
            if (e.Cancel || e.RowObject == null || e.Column != ColMembership)
            {
                return;
            }
            this.ViewDistribution.RefreshObject(e.RowObject);
        }

        private void ViewDistribution_CellEditValidating(object sender, CellEditEventArgs e)
        {
            string aNum = ((TextBox)e.Control).Text;
            var vNumVal = AppUtils.EditedFloatNumber(aNum);

            if (!vNumVal.HasValue ||
                Double.IsInfinity(vNumVal.Value) ||
                Double.IsNaN(vNumVal.Value))
            {
                e.Cancel = true;
            }

        }

        private void ViewDistribution_KeyDown(object sender, KeyEventArgs e)
        {
            if (this.ViewDistribution.SelectedObject == null)
            {
                return;
            }

            if (e.KeyCode == Keys.F2)
            {
                this.ViewDistribution.StartCellEdit(this.ViewDistribution.ModelToItem(this.ViewDistribution.SelectedObject), ColMembership.Index);
            }
        }

        private void ViewDistribution_DoubleClick(object sender, EventArgs e)
        {
            if (this.ViewDistribution.SelectedObject == null)
            {
                return;
            }

            this.ViewDistribution.StartCellEdit(this.ViewDistribution.ModelToItem(this.ViewDistribution.SelectedObject), ColMembership.Index);
        }


        private void BtnOK_Click(object sender, EventArgs e)
        {
            fValue = this.MakeValue();
        }

        private void FormValueEditor_Shown(object sender, EventArgs e)
        {
            ViewDistribution.Focus();
        }


        public void SetForm(DexiAttribute aAttribute, string aAltName, DexiValue aValue = null)
        {
            fAttribute = aAttribute;
            fScale = fAttribute?.Scale as DexiDiscreteScale;
            fAltName = aAltName;
            fValue = aValue;
            if (fValue == null)
            {
                fValue = new DexiUndefinedValue();
            }

            this.Text = string.Format(fFormText, fAttribute?.Name, fAltName);
            this.fCategories = this.MakeCategories();
            this.UpdateCategories(fValue);
            this.fLastChangedIndex = -1;
            ViewDistribution.SetObjects(fCategories);
            this.SetValueType(fValue);
            this.fLastEditCategory = this.SelectedCategory;
            this.SelectionChanged();
        }

        public DexiValue Value => fValue;
    }
}
