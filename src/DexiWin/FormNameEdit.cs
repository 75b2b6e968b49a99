/*
 * A modal name-and-description dialog. The caller sets the caption and labels with SetForm, fills
 * the fields with SetTexts, shows it, and after OK reads NameText and DescriptionText.
 */
using System.Drawing;
using System.Windows.Forms;

namespace DexiWin {
  /// <summary>
  /// Dialog for editing a name and a description (of a model, attribute, alternative...).
  /// </summary>
  public class FormNameEdit : Form {
    private CtrlNameEdit NameEdit;
    private Button BtnOK;
    private Button BtnCancel;

    public FormNameEdit() {
      InitializeComponent();
    }

    private void InitializeComponent() {
      NameEdit = new CtrlNameEdit();
      BtnOK = new Button();
      BtnCancel = new Button();
      SuspendLayout();
      // 
      // NameEdit
      // 
      NameEdit.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
      NameEdit.Location = new Point(8, 4);
      NameEdit.Name = "NameEdit";
      NameEdit.Size = new Size(538, 270);
      NameEdit.TabIndex = 0;
      // 
      // BtnOK
      // 
      BtnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      BtnOK.DialogResult = DialogResult.OK;
      BtnOK.Location = new Point(382, 282);
      BtnOK.Name = "BtnOK";
      BtnOK.Size = new Size(75, 23);
      BtnOK.TabIndex = 1;
      BtnOK.Text = "&OK";
      // 
      // BtnCancel
      // 
      BtnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      BtnCancel.DialogResult = DialogResult.Cancel;
      BtnCancel.Location = new Point(465, 282);
      BtnCancel.Name = "BtnCancel";
      BtnCancel.Size = new Size(75, 23);
      BtnCancel.TabIndex = 2;
      BtnCancel.Text = "&Cancel";
      // 
      // FormNameEdit
      // 
      AcceptButton = BtnOK;
      CancelButton = BtnCancel;
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(554, 314);
      Controls.Add(NameEdit);
      Controls.Add(BtnOK);
      Controls.Add(BtnCancel);
      MinimizeBox = false;
      MaximizeBox = false;
      Name = "FormNameEdit";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "FormNameEdit";
      ResumeLayout(false);
    }

    /// <summary>Sets the caption and the labels of the two fields.</summary>
    public void SetForm(string aCaption, string aNameLabel, string aDescrLabel) {
      Text = aCaption;
      NameEdit.SetLabels(aNameLabel, aDescrLabel);
    }

    public void SetTexts(string aName, string aDescription) {
      // null would keep the previous dialog's text
      NameEdit.SetTexts(aName ?? "", aDescription ?? "");
      // Focus goes to the editor, so typing starts in it when the dialog shows.
      ActiveControl = NameEdit;
    }

    public string NameText => NameEdit.NameText;

    public string DescriptionText => NameEdit.DescriptionText;
  }
}
