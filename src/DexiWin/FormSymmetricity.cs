/*
 * Lets the user pick two inputs of the attribute edited in a FormFunctEditTabular, and reports
 * whether its tabular function stays the same when those two inputs are swapped. SetForm must be
 * called first. It takes the attribute, the function and the edit form from its owner and fills
 * both combo boxes, and from then on every selection change runs CheckSymmetricity.
 * CheckSymmetricity builds a DexiSymmetricityStatus, lists its rule pairs in StatusBox and enables
 * Enforce. Enforce copies rules across the enforceable pairs, notifies the edit form and checks
 * again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel.Design;
using DexiUtils;
using DexiLibrary;


namespace DexiWin
{
    public partial class FormSymmetricity : Form
    {
        private Button BtnEnforce;
        private ComboBox Att1Edit;
        private ComboBox Att2Edit;
        private Button BtnClose;
        private GroupBox StatusGrp;
        private RichTextBox StatusBox;
        private Label Att1Label;
        private Label Att2Label;

        /// <summary>
        /// Designer caption with a {0} placeholder, kept so SetForm can format it with the
        /// attribute name on every call.
        /// </summary>
        private string fFormText;
        private FormFunctEditTabular fFunctEditForm;
        private DexiAttribute fAttribute;
        private DexiTabularFunction fFunct;
        private DexiSymmetricityStatus fStatus;
        /// <summary>
        /// Above zero while SetForm refills the combo boxes, so selection changes on a half-filled
        /// list do not trigger a check.
        /// </summary>
        private int fUpdateLevel;

        private System.ComponentModel.Container components = null;

        private void InitializeComponent()
        {
            this.BtnClose = new System.Windows.Forms.Button();
            this.StatusGrp = new System.Windows.Forms.GroupBox();
            this.StatusBox = new System.Windows.Forms.RichTextBox();
            this.Att1Edit = new System.Windows.Forms.ComboBox();
            this.Att2Edit = new System.Windows.Forms.ComboBox();
            this.Att1Label = new System.Windows.Forms.Label();
            this.Att2Label = new System.Windows.Forms.Label();
            this.BtnEnforce = new System.Windows.Forms.Button();
            this.StatusGrp.SuspendLayout();
            this.SuspendLayout();
            // 
            // BtnClose
            // 
            this.BtnClose.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnClose.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.BtnClose.Location = new System.Drawing.Point(20, 304);
            this.BtnClose.Name = "BtnClose";
            this.BtnClose.Size = new System.Drawing.Size(75, 23);
            this.BtnClose.TabIndex = 8;
            this.BtnClose.Text = "Close";
            this.BtnClose.UseVisualStyleBackColor = true;
            // 
            // StatusGrp
            // 
            this.StatusGrp.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.StatusGrp.Controls.Add(this.StatusBox);
            this.StatusGrp.Location = new System.Drawing.Point(16, 73);
            this.StatusGrp.Name = "StatusGrp";
            this.StatusGrp.Size = new System.Drawing.Size(458, 212);
            this.StatusGrp.TabIndex = 9;
            this.StatusGrp.TabStop = false;
            this.StatusGrp.Text = "Symmetricity status";
            // 
            // StatusBox
            // 
            this.StatusBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.StatusBox.Location = new System.Drawing.Point(3, 16);
            this.StatusBox.Name = "StatusBox";
            this.StatusBox.ReadOnly = true;
            this.StatusBox.Size = new System.Drawing.Size(452, 193);
            this.StatusBox.TabIndex = 0;
            this.StatusBox.TabStop = false;
            this.StatusBox.Text = "";
            // 
            // Att1Edit
            // 
            this.Att1Edit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Att1Edit.FormattingEnabled = true;
            this.Att1Edit.Location = new System.Drawing.Point(20, 32);
            this.Att1Edit.Name = "Att1Edit";
            this.Att1Edit.Size = new System.Drawing.Size(220, 21);
            this.Att1Edit.TabIndex = 10;
            this.Att1Edit.SelectedIndexChanged += new System.EventHandler(this.Att1Edit_SelectedIndexChanged);
            // 
            // Att2Edit
            // 
            this.Att2Edit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.Att2Edit.FormattingEnabled = true;
            this.Att2Edit.Location = new System.Drawing.Point(250, 32);
            this.Att2Edit.Name = "Att2Edit";
            this.Att2Edit.Size = new System.Drawing.Size(220, 21);
            this.Att2Edit.TabIndex = 11;
            this.Att2Edit.SelectedIndexChanged += new System.EventHandler(this.Att1Edit_SelectedIndexChanged);
            // 
            // Att1Label
            // 
            this.Att1Label.AutoSize = true;
            this.Att1Label.Location = new System.Drawing.Point(20, 16);
            this.Att1Label.Name = "Att1Label";
            this.Att1Label.Size = new System.Drawing.Size(55, 13);
            this.Att1Label.TabIndex = 12;
            this.Att1Label.Text = "Attribute 1";
            // 
            // Att2Label
            // 
            this.Att2Label.AutoSize = true;
            this.Att2Label.Location = new System.Drawing.Point(250, 16);
            this.Att2Label.Name = "Att2Label";
            this.Att2Label.Size = new System.Drawing.Size(55, 13);
            this.Att2Label.TabIndex = 13;
            this.Att2Label.Text = "Attribute 2";
            // 
            // BtnEnforce
            // 
            this.BtnEnforce.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnEnforce.Location = new System.Drawing.Point(395, 304);
            this.BtnEnforce.Name = "BtnEnforce";
            this.BtnEnforce.Size = new System.Drawing.Size(75, 23);
            this.BtnEnforce.TabIndex = 14;
            this.BtnEnforce.Text = "Enforce";
            this.BtnEnforce.UseVisualStyleBackColor = true;
            this.BtnEnforce.Click += new System.EventHandler(this.BtnEnforce_Click);
            // 
            // FormSymmetricity
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(489, 339);
            this.Controls.Add(this.BtnEnforce);
            this.Controls.Add(this.Att2Label);
            this.Controls.Add(this.Att1Label);
            this.Controls.Add(this.Att2Edit);
            this.Controls.Add(this.Att1Edit);
            this.Controls.Add(this.StatusGrp);
            this.Controls.Add(this.BtnClose);
            this.MinimumSize = new System.Drawing.Size(505, 250);
            this.Name = "FormSymmetricity";
            this.Text = "Symmetricity: {0}";
            this.StatusGrp.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        private void BtnEnforce_Click(object sender, EventArgs e)
        {
            if (Utils.ListCount<IntPair>(fStatus?.CanEnforce) == 0)
                return;

            List<IntPair> lst = fStatus.CanEnforce;
            if (lst != null)
            foreach (IntPair pair in lst)
            {
                // For each pair, rule I2 takes both the value and the entered flag of rule I1, so
                // the mirrored rule matches its source in both respects.
                fFunct.set_RuleValue(pair.I2, fFunct.get_RuleValue(pair.I1));
                fFunct.set_RuleEntered(pair.I2, fFunct.get_RuleEntered(pair.I1));
            }
            // Notifies the edit form of the changed rules first, then rebuilds the status from the
            // modified function.
            fFunctEditForm.FunctionValueChanged(true);
            CheckSymmetricity();
        }

        /// <summary>
        /// Also bound to Att2Edit, so a change in either box runs a check.
        /// </summary>
        private void Att1Edit_SelectedIndexChanged(object sender, EventArgs e)
        {
            if (fUpdateLevel > 0)
                return;

            CheckSymmetricity();
        }

        public FormSymmetricity()
        {
            InitializeComponent();
            fFormText = Text;
        }

        protected override void Dispose(bool aDisposing)
        {
            if (aDisposing && (components != null))
                components.Dispose();
            base.Dispose(aDisposing);
        }

        /// <summary>
        /// Compares the function with itself with the two chosen inputs exchanged, writes the
        /// outcome to StatusBox and enables Enforce when some rules can be copied.
        /// </summary>
        public void CheckSymmetricity()
        {
            // Combo indexes equal input indexes because SetForm adds the input names in order. An
            // index of -1 means nothing is chosen and gives a null status.
            int a1 = Att1Edit.SelectedIndex, a2 = Att2Edit.SelectedIndex;
            fStatus = a1 < 0 || a2 < 0 ? null : new DexiSymmetricityStatus(fFunct, a1, a2);
            var lLines = new List<string>();
            if (fStatus == null || !fStatus.Comparable)
                lLines.Add("Choose two different attributes with the same number of values.");
            else if (fStatus.Symmetric)
                lLines.Add(String.Format("The function is symmetric in {0} and {1}.", fAttribute[a1].Name, fAttribute[a2].Name));
            else
            {
                lLines.Add(String.Format("The function is not symmetric in {0} and {1}.", fAttribute[a1].Name, fAttribute[a2].Name));
                void Pairs(string aTitle, List<IntPair> aPairs)
                {
                    // Empty groups are left out entirely, headings included.
                    if (aPairs.Count == 0)
                        return;
                    lLines.Add("");
                    lLines.Add(String.Format(aTitle, aPairs.Count));
                    // Rule indexes are shown 1-based: a pair with I1 = 0 and I2 = 3 prints as rule
                    // 1 and rule 4.
                    foreach (var p in aPairs)
                        lLines.Add(String.Format("  rule {0} and rule {1}", p.I1 + 1, p.I2 + 1));
                }
                Pairs("Can be enforced (entered rule copied to its mirror): {0}", fStatus.CanEnforce);
                Pairs("Conflicts (both rules entered): {0}", fStatus.Conflicts);
                Pairs("Undetermined (neither rule entered): {0}", fStatus.Undetermined);
            }
            StatusBox.Text = String.Join(Environment.NewLine, lLines);
            // Also false when the status is null, so Enforce is disabled until a comparable pair
            // with copyable rules is chosen.
            BtnEnforce.Enabled = Utils.ListCount<IntPair>(fStatus?.CanEnforce) > 0;
        }

        public void SetForm(FormFunctEditTabular aFunctEditForm)
        {
            Font = AppData.CurrentAppFont;
            fFunctEditForm = aFunctEditForm;
            fAttribute = fFunctEditForm.Attribute;

            Text = String.Format(fFormText, fAttribute?.Name);
            fFunct = fFunctEditForm.Funct;

            fUpdateLevel += 1;
            Att1Edit.Items.Clear();
            Att2Edit.Items.Clear();
            try
            {
                for (int i = 0; i < fAttribute.InpCount; i++)
                {
                    Att1Edit.Items.Add(fAttribute[i].Name);
                    Att2Edit.Items.Add(fAttribute[i].Name);
                }

                Att1Edit.SelectedIndex = 0;
            }
            finally
            {
                fUpdateLevel -= 1;
                // Set after the guard is lowered, so this change fires the handler and runs the
                // first check with inputs 0 and 1.
                Att2Edit.SelectedIndex = 1;
            }
        }
    }
}
