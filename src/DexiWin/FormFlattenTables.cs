/*
 * Dialog that checks whether the tables under one attribute can be joined into a single table over
 * its basic inputs. SetForm stores the model and attribute, lists the inputs and their space size,
 * and calls UpdateForm. Toggling the in-place option calls UpdateForm again, because
 * CheckForErrors passes InPlace to the model's CanFlattenTables. An error disables Flatten, while
 * a warning leaves it enabled.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DexiLibrary;

namespace DexiWin
{
  public class FormFlattenTables : Form
  {
    public FormFlattenTables()
    {
      InitializeComponent();
    }

    private System.ComponentModel.Container components = null;

    protected override void Dispose(bool aDisposing)
    {
      if (aDisposing && components != null)
        components.Dispose();
      base.Dispose(aDisposing);
    }

    private Label LblError;

    private Button BtnCancel;

    private Button BtnOK;

    private Label LblWarning;

    private CheckBox ChkInPlace;

    private ListBox ListInputs;

    private TextBox TxtAttNumber;

    private Label LblRootAttributeName;

    private Label LblSpaceSize;

    private Label LblSize;

    private Label LblInpAttributes;

    private Label LblRootAttribute;

    private int fUpdateLevel;

    private string fError;

    private string fWarning;

    /// <summary>
    /// Needed by CheckForErrors, so SetForm must run before UpdateForm or any checkbox change.
    /// </summary>
    private DexiModel fModel;

    private DexiAttribute fRoot;

    private DexiList<DexiAttribute> fInputs;

    private long fSpaceSize;

    private void InitializeComponent()
    {
      this.ListInputs = new ListBox();
      this.TxtAttNumber = new TextBox();
      this.LblRootAttributeName = new Label();
      this.LblSpaceSize = new Label();
      this.LblSize = new Label();
      this.LblInpAttributes = new Label();
      this.LblRootAttribute = new Label();
      this.ChkInPlace = new CheckBox();
      this.LblError = new Label();
      this.BtnCancel = new Button();
      this.BtnOK = new Button();
      this.LblWarning = new Label();
      this.SuspendLayout();
      // 
      // ListInputs
      // 
      this.ListInputs.FormattingEnabled = true;
      this.ListInputs.Location = new Point(122, 48);
      this.ListInputs.Name = "ListInputs";
      this.ListInputs.Size = new Size(248, 95);
      this.ListInputs.TabIndex = 120;
      // 
      // TxtAttNumber
      // 
      this.TxtAttNumber.BorderStyle = BorderStyle.None;
      this.TxtAttNumber.Location = new Point(385, 48);
      this.TxtAttNumber.Name = "TxtAttNumber";
      this.TxtAttNumber.ReadOnly = true;
      this.TxtAttNumber.Size = new Size(57, 13);
      this.TxtAttNumber.TabIndex = 119;
      this.TxtAttNumber.Text = "#attributes";
      // 
      // LblRootAttributeName
      // 
      this.LblRootAttributeName.AutoSize = true;
      this.LblRootAttributeName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(238)));
      this.LblRootAttributeName.Location = new Point(120, 18);
      this.LblRootAttributeName.Name = "LblRootAttributeName";
      this.LblRootAttributeName.Size = new Size(39, 13);
      this.LblRootAttributeName.TabIndex = 118;
      this.LblRootAttributeName.Text = "Name";
      // 
      // LblSpaceSize
      // 
      this.LblSpaceSize.AutoSize = true;
      this.LblSpaceSize.Location = new Point(117, 155);
      this.LblSpaceSize.Name = "LblSpaceSize";
      this.LblSpaceSize.Size = new Size(27, 13);
      this.LblSpaceSize.TabIndex = 117;
      this.LblSpaceSize.Text = "Size";
      // 
      // LblSize
      // 
      this.LblSize.AutoSize = true;
      this.LblSize.Location = new Point(12, 155);
      this.LblSize.Name = "LblSize";
      this.LblSize.Size = new Size(101, 13);
      this.LblSize.TabIndex = 114;
      this.LblSize.Text = "Decision space size";
      // 
      // LblInpAttributes
      // 
      this.LblInpAttributes.AutoSize = true;
      this.LblInpAttributes.Location = new Point(12, 48);
      this.LblInpAttributes.Name = "LblInpAttributes";
      this.LblInpAttributes.Size = new Size(80, 13);
      this.LblInpAttributes.TabIndex = 113;
      this.LblInpAttributes.Text = "Input attributes:";
      // 
      // LblRootAttribute
      // 
      this.LblRootAttribute.AutoSize = true;
      this.LblRootAttribute.Location = new Point(12, 18);
      this.LblRootAttribute.Name = "LblRootAttribute";
      this.LblRootAttribute.Size = new Size(96, 13);
      this.LblRootAttribute.TabIndex = 112;
      this.LblRootAttribute.Text = "Flattening tables of";
      // 
      // ChkInPlace
      // 
      this.ChkInPlace.AutoSize = true;
      this.ChkInPlace.Location = new Point(15, 180);
      this.ChkInPlace.Name = "ChkInPlace";
      this.ChkInPlace.Size = new Size(129, 17);
      this.ChkInPlace.TabIndex = 122;
      this.ChkInPlace.Text = "Flatten tables in-place";
      this.ChkInPlace.UseVisualStyleBackColor = true;
      this.ChkInPlace.CheckedChanged += new EventHandler(this.ChkInPlace_CheckedChanged);
      // 
      // LblError
      // 
      this.LblError.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.LblError.AutoSize = true;
      this.LblError.ForeColor = Color.Red;
      this.LblError.Location = new Point(184, 214);
      this.LblError.Name = "LblError";
      this.LblError.Size = new Size(29, 13);
      this.LblError.TabIndex = 125;
      this.LblError.Text = "Error";
      // 
      // BtnCancel
      // 
      this.BtnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.BtnCancel.CausesValidation = false;
      this.BtnCancel.DialogResult = DialogResult.Cancel;
      this.BtnCancel.Location = new Point(96, 209);
      this.BtnCancel.Name = "BtnCancel";
      this.BtnCancel.Size = new Size(75, 23);
      this.BtnCancel.TabIndex = 124;
      this.BtnCancel.Text = "&Cancel";
      this.BtnCancel.UseVisualStyleBackColor = true;
      // 
      // BtnOK
      // 
      this.BtnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.BtnOK.DialogResult = DialogResult.OK;
      this.BtnOK.Location = new Point(15, 209);
      this.BtnOK.Name = "BtnOK";
      this.BtnOK.Size = new Size(75, 23);
      this.BtnOK.TabIndex = 123;
      this.BtnOK.Text = "&Flatten";
      this.BtnOK.UseVisualStyleBackColor = true;
      // 
      // LblWarning
      // 
      this.LblWarning.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.LblWarning.AutoSize = true;
      this.LblWarning.ForeColor = Color.Purple;
      this.LblWarning.Location = new Point(184, 214);
      this.LblWarning.Name = "LblWarning";
      this.LblWarning.Size = new Size(47, 13);
      this.LblWarning.TabIndex = 126;
      this.LblWarning.Text = "Warning";
      // 
      // FormFlattenTables
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(456, 244);
      this.Controls.Add(this.LblWarning);
      this.Controls.Add(this.LblError);
      this.Controls.Add(this.BtnCancel);
      this.Controls.Add(this.BtnOK);
      this.Controls.Add(this.ChkInPlace);
      this.Controls.Add(this.ListInputs);
      this.Controls.Add(this.TxtAttNumber);
      this.Controls.Add(this.LblRootAttributeName);
      this.Controls.Add(this.LblSpaceSize);
      this.Controls.Add(this.LblSize);
      this.Controls.Add(this.LblInpAttributes);
      this.Controls.Add(this.LblRootAttribute);
      this.Name = "FormFlattenTables";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Flatten (Join) Subordinate Decision Tables";
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    /// <summary>
    /// Flattening the tables of aAtt's subtree into one table over its basic attributes
    /// (CollectBasicForEvaluation, as the evaluator takes them).
    /// </summary>
    public void SetForm(DexiModel aModel, DexiAttribute aAtt)
    {
      fModel = aModel;
      fRoot = aAtt;
      fInputs = aAtt.CollectBasicForEvaluation();
      fSpaceSize = DexiAttribute.SpaceSizeOf(fInputs);
      LblRootAttributeName.Text = aAtt.Name;
      ListInputs.Items.Clear();
      foreach (var lAtt in fInputs)
        ListInputs.Items.Add(lAtt.Name);
      TxtAttNumber.Text = fInputs.Count.ToString();
      LblSpaceSize.Text = fSpaceSize.ToString();
      UpdateForm();
    }

    private void ChkInPlace_CheckedChanged(Object sender, EventArgs e)
    {
      UpdateForm();
    }

    /// <summary>
    /// Checks run in order and stop at the first hit, so a warning is set only when there is no
    /// error. Example: 800 rules that the model can flatten give the over-500 warning with Flatten
    /// still enabled; 3500 rules give an error before CanFlattenTables is called.
    /// </summary>
    public void CheckForErrors()
    {
      fError = null;
      fWarning = null;
      if (fSpaceSize < 0)
        fError = "Not all input attributes have discrete scales";
      else if (fSpaceSize > 3000)
        fError = String.Format("Flattened table would be too large: {0} rules > 3000", fSpaceSize);
      else if (!fModel.CanFlattenTables(fRoot, InPlace))
        fError = "Cannot flatten tables";
      else if (fSpaceSize > 500)
        fWarning = String.Format("Flattened table would be very large: {0} rules > 500", fSpaceSize);
    }

    /// <summary>
    /// LblError and LblWarning sit at the same spot; CheckForErrors sets at most one of the two
    /// messages, so at most one label shows.
    /// </summary>
    public void UpdateForm()
    {
      CheckForErrors();
      fUpdateLevel++;
      try
      {
        BtnOK.Enabled = !Error;
        LblError.Visible = fError != null;
        LblError.Text = fError;
        LblWarning.Visible = fWarning != null;
        LblWarning.Text = fWarning;
      }
      finally
      {
        fUpdateLevel--;
      }
    }

    public Boolean Error
    {
      get
      {
        return fError != null;
      }
    }

    public Boolean Warning
    {
      get
      {
        return fWarning != null;
      }
    }

    public DexiAttribute Root
    {
      get
      {
        return fRoot;
      }
    }

    public DexiList<DexiAttribute> Inputs
    {
      get
      {
        return fInputs;
      }
    }

    /// <summary>
    /// Number of rules the flattened table would have, as the messages in CheckForErrors count it.
    /// </summary>
    public long SpaceSize
    {
      get
      {
        return fSpaceSize;
      }
    }

    public Boolean InPlace
    {
      get
      {
        return ChkInPlace.Checked;
      }
    }
  }
}
