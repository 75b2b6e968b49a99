/*
 * A WinForms control for editing a report's title, font and, optionally, decimal places for
 * numbers. SetForm must be called first. It builds a new format from the report's format and
 * records the starting font. It then loads the editors while fUpdateLevel keeps the change
 * handlers quiet, and ends by drawing the font preview. After that, the spinners write straight
 * into the passed parameters object, title edits collect in fReportTitle, and the font buttons
 * change only fFormat. The caller reads the results through the public properties.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;

namespace DexiWin
{
  // format of report
  public class CtrlRptFormat : UserControl
  {
    private Panel PanelTitle;
    private Panel PanelDecimals;
    private Panel PanelFont;
    private NumericUpDown NumDistrib;
    private NumericUpDown NumDefDet;
    private NumericUpDown NumWeights;
    private NumericUpDown NumFloat;
    private Label LblFloat;
    private GroupBox GrpDecimals;
    private Label LblDistributions;
    private Label LblDefDet;
    private Label LblWeights;
    private Button BtnFont;
    private Button BtnResetFont;
    private Label LblFont;
    private Label LblTitle;
    private TextBox EditTitle;

    private DexiLibrary.DexiReport fReport;
    private DexiLibrary.DexiReportFormat fFormat;
    private DexiLibrary.DexiReportParameters fParameters;
    private string fReportTitle;

    /// <summary>
    /// Set once per SetForm; Reset restores this same object, and ChangedFont compares against it
    /// by reference.
    /// </summary>
    private Font fOriginalFont;   
    private string fOriginalFontName;
    private double fOriginalFontSize;
    private Font fFont;
    private int fUpdateLevel;  // ignore changes while setting up the form

    private void InitializeComponent()
    {
      LblTitle = new Label();
      EditTitle = new TextBox();
      BtnFont = new Button();
      BtnResetFont = new Button();
      GrpDecimals = new GroupBox();
      NumDistrib = new NumericUpDown();
      NumDefDet = new NumericUpDown();
      NumWeights = new NumericUpDown();
      NumFloat = new NumericUpDown();
      LblDistributions = new Label();
      LblDefDet = new Label();
      LblWeights = new Label();
      LblFloat = new Label();
      LblFont = new Label();
      PanelTitle = new Panel();
      PanelDecimals = new Panel();
      PanelFont = new Panel();
      GrpDecimals.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)NumDistrib).BeginInit();
      ((System.ComponentModel.ISupportInitialize)NumDefDet).BeginInit();
      ((System.ComponentModel.ISupportInitialize)NumWeights).BeginInit();
      ((System.ComponentModel.ISupportInitialize)NumFloat).BeginInit();
      this.PanelTitle.SuspendLayout();
      this.PanelDecimals.SuspendLayout();
      this.PanelFont.SuspendLayout();
      this.SuspendLayout();
      // 
      // LblTitle
      // 
      this.LblTitle.AutoSize = true;
      this.LblTitle.Location = new System.Drawing.Point(12, 19);
      this.LblTitle.Name = "LblTitle";
      this.LblTitle.Size = new System.Drawing.Size(58, 13);
      this.LblTitle.TabIndex = 0;
      this.LblTitle.Text = "&Report title";
      // 
      // EditTitle
      // 
      this.EditTitle.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) 
            | AnchorStyles.Right));
      this.EditTitle.Location = new System.Drawing.Point(90, 15);
      this.EditTitle.Name = "EditTitle";
      this.EditTitle.Size = new System.Drawing.Size(312, 20);
      this.EditTitle.TabIndex = 11;
      this.EditTitle.TextChanged += this.EditTitle_TextChanged;
      // 
      // BtnFont
      // 
      this.BtnFont.Location = new System.Drawing.Point(15, 17);
      this.BtnFont.Name = "BtnFont";
      this.BtnFont.Size = new System.Drawing.Size(109, 23);
      this.BtnFont.TabIndex = 31;
      this.BtnFont.Text = "Set &font";
      this.BtnFont.UseVisualStyleBackColor = true;
      this.BtnFont.Click += this.BtnFont_Click;
      // 
      // BtnResetFont
      // 
      this.BtnResetFont.Location = new System.Drawing.Point(15, 49);
      this.BtnResetFont.Name = "BtnResetFont";
      this.BtnResetFont.Size = new System.Drawing.Size(109, 23);
      this.BtnResetFont.TabIndex = 32;
      this.BtnResetFont.Text = "&Reset font";
      this.BtnResetFont.UseVisualStyleBackColor = true;
      this.BtnResetFont.Click += this.BtnResetFont_Click;
      // 
      // GrpDecimals
      // 
      this.GrpDecimals.Controls.Add(this.NumDistrib);
      this.GrpDecimals.Controls.Add(this.NumDefDet);
      this.GrpDecimals.Controls.Add(this.NumWeights);
      this.GrpDecimals.Controls.Add(this.NumFloat);
      this.GrpDecimals.Controls.Add(this.LblDistributions);
      this.GrpDecimals.Controls.Add(this.LblDefDet);
      this.GrpDecimals.Controls.Add(this.LblWeights);
      this.GrpDecimals.Controls.Add(this.LblFloat);
      this.GrpDecimals.Dock = DockStyle.Fill;
      this.GrpDecimals.Location = new System.Drawing.Point(0, 0);
      this.GrpDecimals.Name = "GrpDecimals";
      this.GrpDecimals.Size = new System.Drawing.Size(409, 137);
      this.GrpDecimals.TabIndex = 20;
      this.GrpDecimals.TabStop = false;
      this.GrpDecimals.Text = "Decimal places for displaying numbers";
      // 
      // NumDistrib
      // 
      this.NumDistrib.Location = new System.Drawing.Point(143, 104);
      this.NumDistrib.Maximum = new decimal( new int[] {
                                          10,
                                          0,
                                          0,
                                          0});
      this.NumDistrib.Minimum = new decimal( new int[] {
                                          1,
                                          0,
                                          0,
                                          int.MinValue});
      this.NumDistrib.Name = "NumDistrib";
      this.NumDistrib.Size = new System.Drawing.Size(68, 20);
      this.NumDistrib.TabIndex = 24;
      this.NumDistrib.TextAlign = HorizontalAlignment.Right;
      this.NumDistrib.Value = new decimal( new int[] {
                                          10,
                                          0,
                                          0,
                                          0});
      this.NumDistrib.ValueChanged += this.NumDistrib_ValueChanged;
      // 
      // NumDefDet
      // 
      this.NumDefDet.Location = new System.Drawing.Point(143, 78);
      this.NumDefDet.Maximum = new decimal( new int[] {
                                          10,
                                          0,
                                          0,
                                          0});
      this.NumDefDet.Minimum = new decimal( new int[] {
                                          1,
                                          0,
                                          0,
                                          int.MinValue});
      this.NumDefDet.Name = "NumDefDet";
      this.NumDefDet.Size = new System.Drawing.Size(68, 20);
      this.NumDefDet.TabIndex = 23;
      this.NumDefDet.TextAlign = HorizontalAlignment.Right;
      this.NumDefDet.Value = new decimal( new int[] {
                                          10,
                                          0,
                                          0,
                                          0});
      this.NumDefDet.ValueChanged += this.NumDefDet_ValueChanged;
      // 
      // NumWeights
      // 
      this.NumWeights.Location = new System.Drawing.Point(143, 52);
      this.NumWeights.Maximum = new decimal( new int[] {
                                          10,
                                          0,
                                          0,
                                          0});
      this.NumWeights.Minimum = new decimal( new int[] {
                                          1,
                                          0,
                                          0,
                                          int.MinValue});
      this.NumWeights.Name = "NumWeights";
      this.NumWeights.Size = new System.Drawing.Size(68, 20);
      this.NumWeights.TabIndex = 22;
      this.NumWeights.TextAlign = HorizontalAlignment.Right;
      this.NumWeights.Value = new decimal( new int[] {
                                          10,
                                          0,
                                          0,
                                          0});
      this.NumWeights.ValueChanged += this.NumWeights_ValueChanged;
      // 
      // NumFloat
      // 
      this.NumFloat.Location = new System.Drawing.Point(143, 26);
      this.NumFloat.Maximum = new decimal( new int[] {
                                          10,
                                          0,
                                          0,
                                          0});
      this.NumFloat.Minimum = new decimal( new int[] {
                                          1,
                                          0,
                                          0,
                                          int.MinValue});
      this.NumFloat.Name = "NumFloat";
      this.NumFloat.Size = new System.Drawing.Size(68, 20);
      this.NumFloat.TabIndex = 21;
      this.NumFloat.TextAlign = HorizontalAlignment.Right;
      this.NumFloat.Value = new decimal( new int[] {
                                          10,
                                          0,
                                          0,
                                          0});
      this.NumFloat.ValueChanged += this.NumFloat_ValueChanged;
      // 
      // LblDistributions
      // 
      this.LblDistributions.AutoSize = true;
      this.LblDistributions.Location = new System.Drawing.Point(12, 108);
      this.LblDistributions.Name = "LblDistributions";
      this.LblDistributions.Size = new System.Drawing.Size(64, 13);
      this.LblDistributions.TabIndex = 3;
      this.LblDistributions.Text = "&Distributions";
      // 
      // LblDefDet
      // 
      this.LblDefDet.AutoSize = true;
      this.LblDefDet.Location = new System.Drawing.Point(12, 82);
      this.LblDefDet.Name = "LblDefDet";
      this.LblDefDet.Size = new System.Drawing.Size(93, 13);
      this.LblDefDet.TabIndex = 2;
      this.LblDefDet.Text = "F&unction definition";
      // 
      // LblWeights
      // 
      this.LblWeights.AutoSize = true;
      this.LblWeights.Location = new System.Drawing.Point(12, 56);
      this.LblWeights.Name = "LblWeights";
      this.LblWeights.Size = new System.Drawing.Size(46, 13);
      this.LblWeights.TabIndex = 1;
      this.LblWeights.Text = "&Weights";
      // 
      // LblFloat
      // 
      this.LblFloat.AutoSize = true;
      this.LblFloat.Location = new System.Drawing.Point(12, 30);
      this.LblFloat.Name = "LblFloat";
      this.LblFloat.Size = new System.Drawing.Size(82, 13);
      this.LblFloat.TabIndex = 0;
      this.LblFloat.Text = "General &number";
      // 
      // LblFont
      // 
      this.LblFont.AutoSize = true;
      this.LblFont.BackColor = System.Drawing.SystemColors.Window;
      this.LblFont.Location = new System.Drawing.Point(140, 17);
      this.LblFont.Name = "LblFont";
      this.LblFont.Size = new System.Drawing.Size(68, 13);
      this.LblFont.TabIndex = 14;
      this.LblFont.Text = "Font preview";
      // 
      // PanelTitle
      // 
      this.PanelTitle.Controls.Add(this.LblTitle);
      this.PanelTitle.Controls.Add(this.EditTitle);
      this.PanelTitle.Dock = DockStyle.Top;
      this.PanelTitle.Location = new System.Drawing.Point(0, 0);
      this.PanelTitle.Name = "PanelTitle";
      this.PanelTitle.Size = new System.Drawing.Size(409, 49);
      this.PanelTitle.TabIndex = 10;
      // 
      // PanelDecimals
      // 
      this.PanelDecimals.Controls.Add(this.GrpDecimals);
      this.PanelDecimals.Dock = DockStyle.Top;
      this.PanelDecimals.Location = new System.Drawing.Point(0, 49);
      this.PanelDecimals.Name = "PanelDecimals";
      this.PanelDecimals.Size = new System.Drawing.Size(409, 137);
      this.PanelDecimals.TabIndex = 22;
      // 
      // PanelFont
      // 
      this.PanelFont.Controls.Add(this.LblFont);
      this.PanelFont.Controls.Add(this.BtnResetFont);
      this.PanelFont.Controls.Add(this.BtnFont);
      this.PanelFont.Dock = DockStyle.Top;
      this.PanelFont.Location = new System.Drawing.Point(0, 186);
      this.PanelFont.Name = "PanelFont";
      this.PanelFont.Size = new System.Drawing.Size(409, 88);
      this.PanelFont.TabIndex = 30;
      // 
      // CtrlRptFormat
      // 
      this.Controls.Add(this.PanelFont);
      this.Controls.Add(this.PanelDecimals);
      this.Controls.Add(this.PanelTitle);
      this.Name = "CtrlRptFormat";
      this.Size = new System.Drawing.Size(409, 512);
      GrpDecimals.ResumeLayout(false);
      GrpDecimals.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)NumDistrib).EndInit();
      ((System.ComponentModel.ISupportInitialize)NumDefDet).EndInit();
      ((System.ComponentModel.ISupportInitialize)NumWeights).EndInit();
      ((System.ComponentModel.ISupportInitialize)NumFloat).EndInit();
      PanelTitle.ResumeLayout(false);
      PanelTitle.PerformLayout();
      PanelDecimals.ResumeLayout(false);
      PanelFont.ResumeLayout(false);
      PanelFont.PerformLayout();
      this.ResumeLayout(false);
    }

    /// <summary>
    /// Skipped when no parameters were given (the panel is then hidden) or while SetForm loads
    /// values; the designer limits each spinner to -1 through 10.
    /// </summary>
    private void NumDistrib_ValueChanged(object sender, EventArgs e)
    {
      if ((fParameters == null) || (fUpdateLevel > 0))
        return;
      fParameters.MemDecimals = (int)NumDistrib.Value;
    }

    private void NumDefDet_ValueChanged(object sender, EventArgs e)
    {
      if ((fParameters == null) || (fUpdateLevel > 0))
        return;
      fParameters.DefDetDecimals = (int)NumDefDet.Value;
    }

    private void NumWeights_ValueChanged(object sender, EventArgs e)
    {
      if ((fParameters == null) || (fUpdateLevel > 0))
        return;
      fParameters.WeiDecimals = (int)NumWeights.Value;
    }

    private void NumFloat_ValueChanged(object sender, EventArgs e)
    {
      if ((fParameters == null) || (fUpdateLevel > 0))
        return;
      fParameters.FltDecimals = (int)NumFloat.Value;
    }
    
    private void EditTree_SelectedIndexChanged(object sender, EventArgs e)
    {
      
    }

    /// <summary>
    /// Runs during SetForm too, so fReportTitle always matches the box.
    /// </summary>
    private void EditTitle_TextChanged(object sender, EventArgs e)
    {
      fReportTitle = EditTitle.Text;
    }

    /// <summary>
    /// The dialog opens on the current font; on OK only fFormat receives the name and size, and
    /// Cancel changes nothing.
    /// </summary>
    private void BtnFont_Click(object sender, EventArgs e)
    {
      FontDialog lDialog = new FontDialog();
      lDialog.Font = fFont;
      try
      {
        if (lDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
        {
          fFont = lDialog.Font;
          fFormat.FontName = fFont.Name;
          fFormat.FontSize = fFont.Size;
          UpdateForm();
        };
      }
      finally
      {
        lDialog.Dispose();
      }
    }

    private void BtnResetFont_Click(object sender, EventArgs e)
    {
      // Assigning the original object, not an equal copy, makes ChangedFont false again.
      fFont = fOriginalFont;
      fFormat.FontName = fOriginalFontName;
      fFormat.FontSize = fOriginalFontSize;
      UpdateForm();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing)
      {
        if (components != null) components.Dispose();
        fReport = null;
        fFormat = null;
        fParameters = null;
      }
      base.Dispose(disposing);
    }

    private System.ComponentModel.Container components = null;

    // constructor
    public CtrlRptFormat()
      : base()
    {
      InitializeComponent();
      fUpdateLevel = 0;
    }

    public void SetForm(DexiLibrary.DexiReport aReport, DexiLibrary.DexiReportParameters aParameters = null, bool aParametersOnly = false)
    {
      fReport = aReport;
      Debug.Assert(fReport != null);
      // Setting the spinner values raises ValueChanged, and the raised level makes those handlers
      // return early; the finally block lowers it even if a value outside a spinner's range
      // throws.
      fUpdateLevel++;
      try
      {
        fFormat = new DexiLibrary.DexiReportFormat(fReport.Format, null);
        // Model may be null, so null settings are passed on.
        fOriginalFont = ReportManager.ReportFont(fFormat, fReport.Model?.Settings);
        fOriginalFontName = fFormat.FontName;
        fOriginalFontSize = fFormat.FontSize;
        fFont = fOriginalFont;

        fReportTitle = aReport.Title;
        EditTitle.Text = fReportTitle;

        fParameters = aParameters;
        if (fParameters == null)
          PanelDecimals.Visible = false;
        else
        {
          PanelDecimals.Visible = true;
          NumFloat.Value = fParameters.FltDecimals;
          NumWeights.Value = fParameters.WeiDecimals;
          NumDefDet.Value = fParameters.DefDetDecimals;
          NumDistrib.Value = fParameters.MemDecimals;
        };

        // Hides only the font panel, leaving the title and decimals.
        if (aParametersOnly)
          PanelFont.Visible = false;
      }
      finally
      {
        fUpdateLevel--;
      };

      // Called after the level is lowered; inside the try block, UpdateForm's guard would skip the
      // preview.
      UpdateForm();
    }

    public void UpdateForm()
    {
      // fFont is set only by SetForm, so this must not run before it.
      if (fUpdateLevel > 0)
        return;
      LblFont.Font = fFont;
      // For example, an 8.25-point Arial shows as "Arial [8.25]".
      LblFont.Text = String.Format("{0} [{1}]", fFont.Name, fFont.Size);
    }

    public DexiLibrary.DexiReportFormat Format { get { return fFormat; } }
    public Font SelectedFont { get { return fFont; } }
    public bool ChangedFont { get { return fFont != fOriginalFont; } }
    public string ReportTitle { get { return fReportTitle; } }
    public bool CanEditTitle { get { return EditTitle.Enabled; } set { EditTitle.Enabled = value; } }
  }
}
