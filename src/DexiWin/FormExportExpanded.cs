/*
 * Dialog that sets up an export of the expanded decision tables of one attribute. SetForm must be
 * called first: it collects the inputs, computes the decision space size and starts sampling at 10
 * percent. After that, each user change calls UpdateForm, which reruns CheckForErrors, enables
 * Export only when there is no error, and writes the sampling numbers back to the controls. The
 * public properties expose the chosen settings.
 */
namespace DexiWin
{
  using System;
  using System.Collections.Generic;
  using System.ComponentModel;
  using System.Drawing;
  using System.Windows.Forms;

  using DexiLibrary;

  internal partial class FormExportExpanded : Form
  {
    public FormExportExpanded()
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

    private NumericUpDown EditSize;

    private Label LblRootAttribute;

    private ListBox ListInputs;

    private Label LblSize;

    private GroupBox GrpSampling;

    private Label LblExpNumber;

    private Label LblExpPercent;

    private CheckBox ChkSample;

    private CheckBox ChkUnique;

    private NumericUpDown EditPercent;

    private GroupBox GrpFncData;

    private ComboBox EditFncCsvFormat;

    private Label LblFncCsvFormat;

    private Label LblFncValues;

    private ComboBox EditFncValues;

    private Button BtnCancel;

    private Button BtnOK;

    private Label LblSpaceSize;

    private Label LblRootAttributeName;

    private TextBox TxtAttNumber;

    private Label LblInpAttributes;

    /// <summary>
    /// Above zero while code sets control values itself; the ValueChanged handlers then return at
    /// once, so those writes are not taken as user edits.
    /// </summary>
    private int fUpdateLevel;

    /// <summary>
    /// Null when the settings can be exported; otherwise the message shown in LblError.
    /// </summary>
    private string fError;

    private DexiAttribute fRoot;

    private DexiList<DexiAttribute> fInputs;

    /// <summary>
    /// Decision space size from DexiAttribute.SpaceSizeOf; CheckForErrors treats a negative value
    /// as inputs without discrete scales.
    /// </summary>
    private long fSpaceSize;

    /// <summary>
    /// Sample size and percent are kept in step: editing one recomputes the other from fSpaceSize.
    /// </summary>
    private long fSamplingSize;

    private int fSamplingPercent;

    private void InitializeComponent()
    {
      this.LblRootAttribute = new Label();
      this.LblInpAttributes = new Label();
      this.LblSize = new Label();
      this.GrpSampling = new GroupBox();
      this.LblExpNumber = new Label();
      this.LblExpPercent = new Label();
      this.ChkSample = new CheckBox();
      this.ChkUnique = new CheckBox();
      this.EditPercent = new NumericUpDown();
      this.EditSize = new NumericUpDown();
      this.BtnCancel = new Button();
      this.BtnOK = new Button();
      this.GrpFncData = new GroupBox();
      this.EditFncCsvFormat = new ComboBox();
      this.LblFncCsvFormat = new Label();
      this.LblFncValues = new Label();
      this.EditFncValues = new ComboBox();
      this.LblSpaceSize = new Label();
      this.LblRootAttributeName = new Label();
      this.TxtAttNumber = new TextBox();
      this.ListInputs = new ListBox();
      this.LblError = new Label();
      this.GrpSampling.SuspendLayout();
      ((ISupportInitialize)this.EditPercent).BeginInit();
      ((ISupportInitialize)this.EditSize).BeginInit();
      this.GrpFncData.SuspendLayout();
      this.SuspendLayout();
      // 
      // LblRootAttribute
      // 
      this.LblRootAttribute.AutoSize = true;
      this.LblRootAttribute.Location = new Point(12, 16);
      this.LblRootAttribute.Name = "LblRootAttribute";
      this.LblRootAttribute.Size = new Size(100, 13);
      this.LblRootAttribute.TabIndex = 3;
      this.LblRootAttribute.Text = "Expanding tables of";
      // 
      // LblInpAttributes
      // 
      this.LblInpAttributes.AutoSize = true;
      this.LblInpAttributes.Location = new Point(12, 46);
      this.LblInpAttributes.Name = "LblInpAttributes";
      this.LblInpAttributes.Size = new Size(80, 13);
      this.LblInpAttributes.TabIndex = 5;
      this.LblInpAttributes.Text = "Input attributes:";
      // 
      // LblSize
      // 
      this.LblSize.AutoSize = true;
      this.LblSize.Location = new Point(12, 153);
      this.LblSize.Name = "LblSize";
      this.LblSize.Size = new Size(101, 13);
      this.LblSize.TabIndex = 7;
      this.LblSize.Text = "Decision space size";
      // 
      // GrpSampling
      // 
      this.GrpSampling.Controls.Add(this.LblExpNumber);
      this.GrpSampling.Controls.Add(this.LblExpPercent);
      this.GrpSampling.Controls.Add(this.ChkSample);
      this.GrpSampling.Controls.Add(this.ChkUnique);
      this.GrpSampling.Controls.Add(this.EditPercent);
      this.GrpSampling.Controls.Add(this.EditSize);
      this.GrpSampling.Location = new Point(8, 182);
      this.GrpSampling.Name = "GrpSampling";
      this.GrpSampling.Size = new Size(434, 66);
      this.GrpSampling.TabIndex = 9;
      this.GrpSampling.TabStop = false;
      this.GrpSampling.Text = "Sampling";
      // 
      // LblExpNumber
      // 
      this.LblExpNumber.AutoSize = true;
      this.LblExpNumber.Location = new Point(182, 16);
      this.LblExpNumber.Name = "LblExpNumber";
      this.LblExpNumber.Size = new Size(63, 13);
      this.LblExpNumber.TabIndex = 7;
      this.LblExpNumber.Text = "Sample size";
      // 
      // LblExpPercent
      // 
      this.LblExpPercent.AutoSize = true;
      this.LblExpPercent.Location = new Point(136, 16);
      this.LblExpPercent.Name = "LblExpPercent";
      this.LblExpPercent.Size = new Size(15, 13);
      this.LblExpPercent.TabIndex = 6;
      this.LblExpPercent.Text = new String('%', 1);
      // 
      // ChkSample
      // 
      this.ChkSample.AutoSize = true;
      this.ChkSample.Location = new Point(12, 38);
      this.ChkSample.Name = "ChkSample";
      this.ChkSample.Size = new Size(85, 17);
      this.ChkSample.TabIndex = 5;
      this.ChkSample.Text = "&Sample data";
      this.ChkSample.UseVisualStyleBackColor = true;
      this.ChkSample.CheckedChanged += new EventHandler(this.ChkSample_CheckedChanged);
      // 
      // ChkUnique
      // 
      this.ChkUnique.AutoSize = true;
      this.ChkUnique.Location = new Point(285, 38);
      this.ChkUnique.Name = "ChkUnique";
      this.ChkUnique.Size = new Size(127, 17);
      this.ChkUnique.TabIndex = 4;
      this.ChkUnique.Text = "Make distinct records";
      this.ChkUnique.UseVisualStyleBackColor = true;
      this.ChkUnique.CheckedChanged += new EventHandler(this.ChkUnique_CheckedChanged);
      // 
      // EditPercent
      // 
      this.EditPercent.Location = new Point(115, 35);
      this.EditPercent.Name = "EditPercent";
      this.EditPercent.Size = new Size(53, 20);
      this.EditPercent.TabIndex = 3;
      this.EditPercent.TextAlign = HorizontalAlignment.Right;
      this.EditPercent.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.EditPercent.ValueChanged += new EventHandler(this.EditPercent_ValueChanged);
      // 
      // EditSize
      // 
      this.EditSize.Location = new Point(183, 35);
      this.EditSize.Name = "EditSize";
      this.EditSize.Size = new Size(79, 20);
      this.EditSize.TabIndex = 2;
      this.EditSize.TextAlign = HorizontalAlignment.Right;
      this.EditSize.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
      this.EditSize.ValueChanged += new EventHandler(this.EditSize_ValueChanged);
      // 
      // BtnCancel
      // 
      this.BtnCancel.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.BtnCancel.CausesValidation = false;
      this.BtnCancel.DialogResult = DialogResult.Cancel;
      this.BtnCancel.Location = new Point(96, 352);
      this.BtnCancel.Name = "BtnCancel";
      this.BtnCancel.Size = new Size(75, 23);
      this.BtnCancel.TabIndex = 103;
      this.BtnCancel.Text = "&Cancel";
      this.BtnCancel.UseVisualStyleBackColor = true;
      // 
      // BtnOK
      // 
      this.BtnOK.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.BtnOK.DialogResult = DialogResult.OK;
      this.BtnOK.Location = new Point(15, 352);
      this.BtnOK.Name = "BtnOK";
      this.BtnOK.Size = new Size(75, 23);
      this.BtnOK.TabIndex = 102;
      this.BtnOK.Text = "E&xport";
      this.BtnOK.UseVisualStyleBackColor = true;
      // 
      // GrpFncData
      // 
      this.GrpFncData.Controls.Add(this.EditFncCsvFormat);
      this.GrpFncData.Controls.Add(this.LblFncCsvFormat);
      this.GrpFncData.Controls.Add(this.LblFncValues);
      this.GrpFncData.Controls.Add(this.EditFncValues);
      this.GrpFncData.Location = new Point(8, 254);
      this.GrpFncData.Name = "GrpFncData";
      this.GrpFncData.Size = new Size(434, 89);
      this.GrpFncData.TabIndex = 104;
      this.GrpFncData.TabStop = false;
      this.GrpFncData.Text = "Data format";
      // 
      // EditFncCsvFormat
      // 
      this.EditFncCsvFormat.DropDownStyle = ComboBoxStyle.DropDownList;
      this.EditFncCsvFormat.FormattingEnabled = true;
      this.EditFncCsvFormat.Items.AddRange(new object[] {
            "Local",
            "Invariant"});
      this.EditFncCsvFormat.Location = new Point(112, 55);
      this.EditFncCsvFormat.Name = "EditFncCsvFormat";
      this.EditFncCsvFormat.Size = new Size(150, 21);
      this.EditFncCsvFormat.TabIndex = 34;
      // 
      // LblFncCsvFormat
      // 
      this.LblFncCsvFormat.AutoSize = true;
      this.LblFncCsvFormat.Location = new Point(10, 58);
      this.LblFncCsvFormat.Name = "LblFncCsvFormat";
      this.LblFncCsvFormat.Size = new Size(60, 13);
      this.LblFncCsvFormat.TabIndex = 33;
      this.LblFncCsvFormat.Text = "CSV format";
      // 
      // LblFncValues
      // 
      this.LblFncValues.AutoSize = true;
      this.LblFncValues.Location = new Point(10, 28);
      this.LblFncValues.Name = "LblFncValues";
      this.LblFncValues.Size = new Size(39, 13);
      this.LblFncValues.TabIndex = 25;
      this.LblFncValues.Text = "Val&ues";
      // 
      // EditFncValues
      // 
      this.EditFncValues.DropDownStyle = ComboBoxStyle.DropDownList;
      this.EditFncValues.FormattingEnabled = true;
      this.EditFncValues.Items.AddRange(new object[] {
            "Base 0",
            "Base 1",
            "Text"});
      this.EditFncValues.Location = new Point(112, 25);
      this.EditFncValues.Name = "EditFncValues";
      this.EditFncValues.Size = new Size(150, 21);
      this.EditFncValues.TabIndex = 26;
      // 
      // LblSpaceSize
      // 
      this.LblSpaceSize.AutoSize = true;
      this.LblSpaceSize.Location = new Point(117, 153);
      this.LblSpaceSize.Name = "LblSpaceSize";
      this.LblSpaceSize.Size = new Size(27, 13);
      this.LblSpaceSize.TabIndex = 107;
      this.LblSpaceSize.Text = "Size";
      // 
      // LblRootAttributeName
      // 
      this.LblRootAttributeName.AutoSize = true;
      this.LblRootAttributeName.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((Byte)(238)));
      this.LblRootAttributeName.Location = new Point(120, 16);
      this.LblRootAttributeName.Name = "LblRootAttributeName";
      this.LblRootAttributeName.Size = new Size(39, 13);
      this.LblRootAttributeName.TabIndex = 108;
      this.LblRootAttributeName.Text = "Name";
      // 
      // TxtAttNumber
      // 
      this.TxtAttNumber.BorderStyle = BorderStyle.None;
      this.TxtAttNumber.Location = new Point(385, 46);
      this.TxtAttNumber.Name = "TxtAttNumber";
      this.TxtAttNumber.ReadOnly = true;
      this.TxtAttNumber.Size = new Size(57, 13);
      this.TxtAttNumber.TabIndex = 109;
      this.TxtAttNumber.Text = "#attributes";
      // 
      // ListInputs
      // 
      this.ListInputs.FormattingEnabled = true;
      this.ListInputs.Location = new Point(122, 46);
      this.ListInputs.Name = "ListInputs";
      this.ListInputs.Size = new Size(248, 95);
      this.ListInputs.TabIndex = 110;
      // 
      // LblError
      // 
      this.LblError.Anchor = (AnchorStyles.Bottom | AnchorStyles.Left);
      this.LblError.AutoSize = true;
      this.LblError.ForeColor = Color.Red;
      this.LblError.Location = new Point(184, 357);
      this.LblError.Name = "LblError";
      this.LblError.Size = new Size(29, 13);
      this.LblError.TabIndex = 111;
      this.LblError.Text = "Error";
      // 
      // FormExportExpanded
      // 
      this.AutoScaleDimensions = new SizeF(6F, 13F);
      this.AutoScaleMode = AutoScaleMode.Font;
      this.ClientSize = new Size(456, 387);
      this.Controls.Add(this.LblError);
      this.Controls.Add(this.ListInputs);
      this.Controls.Add(this.TxtAttNumber);
      this.Controls.Add(this.LblRootAttributeName);
      this.Controls.Add(this.LblSpaceSize);
      this.Controls.Add(this.GrpFncData);
      this.Controls.Add(this.BtnCancel);
      this.Controls.Add(this.GrpSampling);
      this.Controls.Add(this.BtnOK);
      this.Controls.Add(this.LblSize);
      this.Controls.Add(this.LblInpAttributes);
      this.Controls.Add(this.LblRootAttribute);
      this.Name = "FormExportExpanded";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "Export Expanded Decision Tables";
      this.GrpSampling.ResumeLayout(false);
      this.GrpSampling.PerformLayout();
      ((ISupportInitialize)this.EditPercent).EndInit();
      ((ISupportInitialize)this.EditSize).EndInit();
      this.GrpFncData.ResumeLayout(false);
      this.GrpFncData.PerformLayout();
      this.ResumeLayout(false);
      this.PerformLayout();

    }

    private void EditSize_ValueChanged(Object sender, EventArgs e)
    {
      if (fUpdateLevel > 0)
        return;
      fSamplingSize = Convert.ToInt64(EditSize.Value);
      // Example: with fSpaceSize 250, a size of 40 gives 100.0 * 40 / 250 = 16 percent.
      fSamplingPercent = Convert.ToInt32(RemObjects.Elements.RTL.Math.Round(100.0 * fSamplingSize / fSpaceSize));
      UpdateForm();
    }

    private void EditPercent_ValueChanged(Object sender, EventArgs e)
    {
      if (fUpdateLevel > 0)
        return;
      fSamplingPercent = Convert.ToInt32(EditPercent.Value);
      // Example: with fSpaceSize 250, 20 percent gives 0.2 * 250 = 50 records.
      fSamplingSize = RemObjects.Elements.RTL.Math.Round(fSamplingPercent / 100.0 * fSpaceSize);
      UpdateForm();
    }

    private void ChkUnique_CheckedChanged(Object sender, EventArgs e)
    {
      UpdateForm();
    }

    private void ChkSample_CheckedChanged(Object sender, EventArgs e)
    {
      UpdateForm();
    }

    /// <summary>
    /// Checks run in order, and only the first failing one sets fError. With sampling off,
    /// SampleSize is the whole space, so a space of 0 gives Nothing to export.
    /// </summary>
    public void CheckForErrors()
    {
      fError = null;
      if (fSpaceSize < 0)
        fError = "Not all input attributes have discrete scales";
      else if (fSpaceSize > DexiSampler.MaxSpaceSize)
        fError = String.Format("Too large space size: {0} > {1}", fSpaceSize, DexiSampler.MaxSpaceSize);
      else if (SampleSize <= 0)
        fError = "Nothing to export";
    }

    /// <summary>
    /// CheckForErrors must run before Error is read. With sampling off, the boxes show 100 percent
    /// and the full space while the stored sample numbers stay untouched, so turning sampling back
    /// on restores them.
    /// </summary>
    public void UpdateForm()
    {
      CheckForErrors();
      // Setting Value on the two NumericUpDown boxes raises ValueChanged; the raised level makes
      // those handlers return instead of recomputing and calling UpdateForm again.
      fUpdateLevel++;
      try
      {
        BtnOK.Enabled = !Error;
        LblError.Text = Error ? fError : "";
        if (Sampling)
        {
          EditPercent.Value = fSamplingPercent;
          EditSize.Value = fSamplingSize;
        }
        else
        {
          EditPercent.Value = 100;
          EditSize.Value = fSpaceSize;
        }
        EditPercent.Enabled = Sampling;
        EditSize.Enabled = Sampling;
        ChkUnique.Visible = Sampling;
      }
      finally
      {
        fUpdateLevel--;
      }
    }

    /// <summary>
    /// Expanding the tables of aAtt: its inputs are the attributes the sampling evaluator takes
    /// (CollectBasicForExpansion). Sampling starts off at 10 percent; the value and CSV formats
    /// start as the model's function-export settings.
    /// </summary>
    public void SetForm(DexiModel aModel, DexiAttribute aAtt)
    {
      fRoot = aAtt;
      fInputs = aAtt.CollectBasicForExpansion();
      fSpaceSize = DexiAttribute.SpaceSizeOf(fInputs);
      LblRootAttributeName.Text = aAtt.Name;
      ListInputs.Items.Clear();
      foreach (var lAtt in fInputs)
        ListInputs.Items.Add(lAtt.Name);
      TxtAttNumber.Text = fInputs.Count.ToString();
      LblSpaceSize.Text = fSpaceSize.ToString();
      fUpdateLevel++;
      try
      {
        // The size box must hold the whole space, which UpdateForm shows without sampling.
        EditSize.Minimum = Math.Min(0, fSpaceSize);
        EditSize.Maximum = Math.Max(0, fSpaceSize);
        // The item order of EditFncValues is tied to the FncDataType values, and DataType casts
        // the index back the same way, so the two must stay in step.
        EditFncValues.SelectedIndex = (int)aModel.Settings.FncDataType;
        EditFncCsvFormat.SelectedIndex = aModel.Settings.FncCsvInvariant ? 1 : 0;
        // Mono draws no text in a right-aligned NumericUpDown.
        if (AppRuntime.IsMono)
          EditPercent.TextAlign = EditSize.TextAlign = HorizontalAlignment.Left;
      }
      finally
      {
        fUpdateLevel--;
      }
      // Example: a space of 250 starts at 10 percent, 25 records; Math.Max keeps the size at 0
      // when the space is negative.
      fSamplingPercent = 10;
      fSamplingSize = Math.Max(0, RemObjects.Elements.RTL.Math.Round(fSamplingPercent / 100.0 * fSpaceSize));
      UpdateForm();
    }

    public Boolean Error
    {
      get
      {
        return fError != null;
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

    public Boolean Sampling
    {
      get
      {
        return ChkSample.Checked;
      }
    }

    public Boolean Unique
    {
      get
      {
        return ChkUnique.Checked;
      }
    }

    public long SamplingSize
    {
      get
      {
        return fSamplingSize;
      }
    }

    /// <summary>
    /// Number of records the export covers: the sample size with sampling on, otherwise the whole
    /// space.
    /// </summary>
    public long SampleSize
    {
      get
      {
        return Sampling ? fSamplingSize : fSpaceSize;
      }
    }

    public ValueStringType DataType
    {
      get { return (ValueStringType)EditFncValues.SelectedIndex; }
    }

    public Boolean CsvInvariant
    {
      // Index 1 is the Invariant item; Local is index 0.
      get { return (EditFncCsvFormat.SelectedIndex == 1); }
    }
  }
}
