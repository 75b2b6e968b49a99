/*
 * A two-choice dialog. SetForm puts the attribute's name into the caption and resets the choice to
 * discrete; after ShowDialog the caller reads Discrete to learn which radio button is checked.
 */
using System.Drawing;
using System.Windows.Forms;
using DexiLibrary;

namespace DexiWin
{
  /// <summary>
  /// Asks whether the new scale of an attribute is discrete (qualitative) or continuous (numeric).
  /// CtrlFormModel opens it only where a continuous scale is possible: a basic attribute that is
  /// the single input of a parent without a function.
  /// </summary>
  public class FormScaleCreate : Form
  {
    private RadioButton RBtnDiscrete;
    private RadioButton RBtnContinuous;
    private Button BtnOK;
    private Button BtnCancel;
    private string fFormText;

    public FormScaleCreate()
    {
      InitializeComponent();
      // The designer caption, with its {0} placeholder, is kept so that each SetForm call formats
      // from it and not from an already formatted title.
      fFormText = Text;
    }

    private void InitializeComponent()
    {
      RBtnDiscrete = new RadioButton();
      RBtnContinuous = new RadioButton();
      BtnOK = new Button();
      BtnCancel = new Button();
      SuspendLayout();
      // 
      // RBtnDiscrete
      // 
      RBtnDiscrete.Checked = true;
      RBtnDiscrete.Image = DEXiWin.Properties.Resources.ImgScaleDiscrete;
      RBtnDiscrete.ImageAlign = ContentAlignment.MiddleLeft;
      RBtnDiscrete.TextImageRelation = TextImageRelation.ImageBeforeText;
      RBtnDiscrete.Location = new Point(16, 14);
      RBtnDiscrete.Name = "RBtnDiscrete";
      RBtnDiscrete.Size = new Size(300, 24);
      RBtnDiscrete.TabIndex = 0;
      RBtnDiscrete.TabStop = true;
      RBtnDiscrete.Text = "&Discrete scale (qualitative values)";
      // 
      // RBtnContinuous
      // 
      RBtnContinuous.Image = DEXiWin.Properties.Resources.ImgScaleContinuous;
      RBtnContinuous.ImageAlign = ContentAlignment.MiddleLeft;
      RBtnContinuous.TextImageRelation = TextImageRelation.ImageBeforeText;
      RBtnContinuous.Location = new Point(16, 42);
      RBtnContinuous.Name = "RBtnContinuous";
      RBtnContinuous.Size = new Size(300, 24);
      RBtnContinuous.TabIndex = 1;
      RBtnContinuous.Text = "C&ontinuous scale (numbers)";
      // 
      // BtnOK
      // 
      BtnOK.DialogResult = DialogResult.OK;
      BtnOK.Location = new Point(16, 82);
      BtnOK.Name = "BtnOK";
      BtnOK.Size = new Size(75, 23);
      BtnOK.TabIndex = 2;
      BtnOK.Text = "&OK";
      // 
      // BtnCancel
      // 
      BtnCancel.DialogResult = DialogResult.Cancel;
      BtnCancel.Location = new Point(98, 82);
      BtnCancel.Name = "BtnCancel";
      BtnCancel.Size = new Size(75, 23);
      BtnCancel.TabIndex = 3;
      BtnCancel.Text = "&Cancel";
      // 
      // FormScaleCreate
      // 
      AcceptButton = BtnOK;
      CancelButton = BtnCancel;
      AutoScaleDimensions = new SizeF(6F, 13F);
      AutoScaleMode = AutoScaleMode.Font;
      ClientSize = new Size(332, 118);
      Controls.Add(RBtnDiscrete);
      Controls.Add(RBtnContinuous);
      Controls.Add(BtnOK);
      Controls.Add(BtnCancel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "FormScaleCreate";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = FormStartPosition.CenterParent;
      Text = "New scale of \"{0}\"";
      ResumeLayout(false);
    }

    public void SetForm(DexiAttribute aAtt)
    {
      Font = AppData.CurrentAppFont;
      Text = string.Format(fFormText, aAtt?.Name);
      RBtnDiscrete.Checked = true;
      ActiveControl = RBtnDiscrete;
    }

    /// <summary>
    /// True when a discrete scale is chosen, false for a continuous one.
    /// </summary>
    public bool Discrete
    {
      get { return RBtnDiscrete.Checked; }
    }
  }
}
