/*
 * Modal dialog that collects a search text and options: which fields to search (name, description,
 * scale) and whether to match case. Callers exchange values through the SearchParams property.
 * Setting it copies a SearchParameters into the controls, and reading it builds a new one from
 * them. The Find button's state is recomputed on load and on every change of the three location
 * boxes.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace DexiWin
{
  /// <summary>
  /// Search options.
  /// </summary>
	public class FormSearch : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button BtnCancel;
		private System.Windows.Forms.Button BtnOK;
		private System.Windows.Forms.CheckBox ChkScale;
		private System.Windows.Forms.CheckBox ChkDescr;
		private System.Windows.Forms.GroupBox GrpHow;
		private System.Windows.Forms.CheckBox ChkMatchCase;
		private System.Windows.Forms.GroupBox GrpWhere;
		private System.Windows.Forms.CheckBox ChkName;
		private System.Windows.Forms.TextBox TextSearch;
		private System.Windows.Forms.Label LblSearch;
    /// <summary>
    /// Required designer variable.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Constructor.
    /// </summary>
		public FormSearch()
		{
      InitializeComponent();

			// Enter triggers Find and Esc triggers Cancel, and each button's DialogResult closes
			// the dialog with OK or Cancel.
			AcceptButton = BtnOK;
			CancelButton = BtnCancel;
		}

    /// <summary>
    /// Initialize components.
    /// </summary>
		private void InitializeComponent()
		{
			this.LblSearch = new System.Windows.Forms.Label();
			this.TextSearch = new System.Windows.Forms.TextBox();
			this.GrpWhere = new System.Windows.Forms.GroupBox();
			this.ChkScale = new System.Windows.Forms.CheckBox();
			this.ChkDescr = new System.Windows.Forms.CheckBox();
			this.ChkName = new System.Windows.Forms.CheckBox();
			this.GrpHow = new System.Windows.Forms.GroupBox();
			this.ChkMatchCase = new System.Windows.Forms.CheckBox();
			this.BtnCancel = new System.Windows.Forms.Button();
			this.BtnOK = new System.Windows.Forms.Button();
			this.GrpWhere.SuspendLayout();
			this.GrpHow.SuspendLayout();
			this.SuspendLayout();
			// 
			// LblSearch
			// 
			this.LblSearch.AutoSize = true;
			this.LblSearch.Location = new System.Drawing.Point(16, 10);
			this.LblSearch.Name = "LblSearch";
			this.LblSearch.Size = new System.Drawing.Size(41, 13);
			this.LblSearch.TabIndex = 0;
			this.LblSearch.Text = "&Search";
			// 
			// TextSearch
			// 
			this.TextSearch.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.TextSearch.Location = new System.Drawing.Point(16, 32);
			this.TextSearch.Name = "TextSearch";
			this.TextSearch.Size = new System.Drawing.Size(256, 20);
			this.TextSearch.TabIndex = 1;
			// 
			// GrpWhere
			// 
			this.GrpWhere.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.GrpWhere.Controls.Add(this.ChkScale);
			this.GrpWhere.Controls.Add(this.ChkDescr);
			this.GrpWhere.Controls.Add(this.ChkName);
			this.GrpWhere.Location = new System.Drawing.Point(16, 66);
			this.GrpWhere.Name = "GrpWhere";
			this.GrpWhere.Size = new System.Drawing.Size(256, 95);
			this.GrpWhere.TabIndex = 2;
			this.GrpWhere.TabStop = false;
			this.GrpWhere.Text = "Where?";
			// 
			// ChkScale
			// 
			this.ChkScale.AutoSize = true;
			this.ChkScale.Location = new System.Drawing.Point(14, 70);
			this.ChkScale.Name = "ChkScale";
			this.ChkScale.Size = new System.Drawing.Size(53, 17);
			this.ChkScale.TabIndex = 2;
			this.ChkScale.Text = "&Scale";
			this.ChkScale.UseVisualStyleBackColor = true;
			this.ChkScale.CheckedChanged += new System.EventHandler(this.ChkName_CheckStateChanged);
			// 
			// ChkDescr
			// 
			this.ChkDescr.AutoSize = true;
			this.ChkDescr.Location = new System.Drawing.Point(14, 48);
			this.ChkDescr.Name = "ChkDescr";
			this.ChkDescr.Size = new System.Drawing.Size(119, 17);
			this.ChkDescr.TabIndex = 1;
			this.ChkDescr.Text = "Attribute &description";
			this.ChkDescr.UseVisualStyleBackColor = true;
			this.ChkDescr.CheckedChanged += new System.EventHandler(this.ChkName_CheckStateChanged);
			// 
			// ChkName
			// 
			this.ChkName.AutoSize = true;
			this.ChkName.Checked = true;
			this.ChkName.CheckState = System.Windows.Forms.CheckState.Checked;
			this.ChkName.Location = new System.Drawing.Point(14, 24);
			this.ChkName.Name = "ChkName";
			this.ChkName.Size = new System.Drawing.Size(94, 17);
			this.ChkName.TabIndex = 0;
			this.ChkName.Text = "Attribute &name";
			this.ChkName.UseVisualStyleBackColor = true;
			this.ChkName.CheckedChanged += new System.EventHandler(this.ChkName_CheckStateChanged);
			// 
			// GrpHow
			// 
			this.GrpHow.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this.GrpHow.Controls.Add(this.ChkMatchCase);
			this.GrpHow.Location = new System.Drawing.Point(16, 176);
			this.GrpHow.Name = "GrpHow";
			this.GrpHow.Size = new System.Drawing.Size(256, 54);
			this.GrpHow.TabIndex = 3;
			this.GrpHow.TabStop = false;
			this.GrpHow.Text = "How?";
			// 
			// ChkMatchCase
			// 
			this.ChkMatchCase.AutoSize = true;
			this.ChkMatchCase.Location = new System.Drawing.Point(14, 24);
			this.ChkMatchCase.Name = "ChkMatchCase";
			this.ChkMatchCase.Size = new System.Drawing.Size(82, 17);
			this.ChkMatchCase.TabIndex = 0;
			this.ChkMatchCase.Text = "Match &case";
			this.ChkMatchCase.UseVisualStyleBackColor = true;
			// 
			// BtnCancel
			// 
			this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.BtnCancel.Location = new System.Drawing.Point(101, 248);
			this.BtnCancel.Name = "BtnCancel";
			this.BtnCancel.Size = new System.Drawing.Size(75, 23);
			this.BtnCancel.TabIndex = 5;
			this.BtnCancel.Text = "&Cancel";
			this.BtnCancel.UseVisualStyleBackColor = true;
			// 
			// BtnOK
			// 
			this.BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.BtnOK.Location = new System.Drawing.Point(16, 248);
			this.BtnOK.Name = "BtnOK";
			this.BtnOK.Size = new System.Drawing.Size(75, 23);
			this.BtnOK.TabIndex = 4;
			this.BtnOK.Text = "&Find";
			this.BtnOK.UseVisualStyleBackColor = true;
			// 
			// FormSearch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(288, 291);
			this.Controls.Add(this.BtnCancel);
			this.Controls.Add(this.BtnOK);
			this.Controls.Add(this.GrpHow);
			this.Controls.Add(this.GrpWhere);
			this.Controls.Add(this.TextSearch);
			this.Controls.Add(this.LblSearch);
			this.Name = "FormSearch";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Search";
			this.Activated += new System.EventHandler(this.FormSearch_Activated);
			this.Load += new System.EventHandler(this.FormSearch_Load);
			this.GrpWhere.ResumeLayout(false);
			this.GrpWhere.PerformLayout();
			this.GrpHow.ResumeLayout(false);
			this.GrpHow.PerformLayout();
			this.ResumeLayout(false);
			this.PerformLayout();

		}

    /// <summary>
    /// Clean up any resources being used.
    /// </summary>
		protected override void Dispose(bool aDisposing)
		{
			if (aDisposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(aDisposing);
		}

		private void FormSearch_Activated(object sender, System.EventArgs e)
		{
			// Runs on every activation, so focus returns to the search text even after switching
			// away from the dialog.
			TextSearch.Focus();
		}

		private void FormSearch_Load(object sender, System.EventArgs e)
		{
			this.UpdateForm();
		}

		/// <summary>
		/// All three location checkboxes share this handler, despite its name.
		/// </summary>
		private void ChkName_CheckStateChanged(object sender, System.EventArgs e)
		{
			this.UpdateForm();
		}

		/// <summary>
    /// Get search parameters from form.
    /// </summary>
		protected SearchParameters GetSearchParams()
		{
			SearchParameters p = new SearchParameters();

			p.SearchString = TextSearch.Text;

			p.SearchStringUpper = TextSearch.Text.ToUpper();
			p.SearchName = ChkName.Checked;
			p.SearchDescr = ChkDescr.Checked;
			p.SearchScale = ChkScale.Checked;
      // When no location is checked, the search falls back to the name, so the result always has
      // at least one location; e.g. all three unchecked gives SearchName true.
      if (!(p.SearchName || p.SearchDescr || p.SearchScale))
      {
        p.SearchName = true;
      }
      p.MatchCase = ChkMatchCase.Checked;

			return p;
		}

		/// <summary>
    /// Set search parameters on form.
    /// </summary>
    protected void SetSearchParams(SearchParameters aParams)
		{
			// Setting Checked raises CheckedChanged, which runs UpdateForm, so the Find button
			// follows the restored values.
			TextSearch.Text = aParams.SearchString;
			ChkName.Checked = aParams.SearchName;
			ChkDescr.Checked = aParams.SearchDescr;
			ChkScale.Checked = aParams.SearchScale;
			ChkMatchCase.Checked = aParams.MatchCase;
		}

    /// <summary>
    /// Update form controls.
    /// </summary>
		public void UpdateForm()
		{
			// The flag is false only when all three location boxes are clear; e.g. only Scale
			// checked still gives true for BtnOK.
			AppUtils.Enable(ChkName.Checked || ChkDescr.Checked || ChkScale.Checked, BtnOK);
		}

    /// <summary>
    /// Search parameters.
    /// </summary>
    public SearchParameters SearchParams
		{
			set
			{
				SetSearchParams(value);
      }

      get
			{
				// Each read builds a fresh SearchParameters from the current control values.
				return GetSearchParams();
			}
		}
	}
}
