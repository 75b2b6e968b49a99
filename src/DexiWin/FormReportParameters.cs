/*
 * Implements a modal dialog that edits a copy of a DEXi report's parameters and format before the
 * report is produced. The caller calls SetForm, which builds the working parameter object, lets
 * ConfigureByReportType pick the modes, tabs, selectors and validator for the report type, loads
 * the controls, and then runs UpdateForm and PostConfigure. All controls share the fParameters
 * object: event handlers write each control change straight into it, and the attribute and
 * alternative list views read and write selection through delegates set in the constructor. The
 * fUpdateLevel counter stops handlers from writing back while the form is filling its own
 * controls. UpdateForm reruns the active validator to enable OK, and the caller then reads
 * Parameters, Format and the font properties.
 */
namespace DexiWin
{
  using DexiLibrary;
  using RemObjects.Elements.RTL;
  using System.Collections.Generic;
  using System.Windows.Forms;

  public partial class FormReportParameters : System.Windows.Forms.Form
  {

    #region Controls

    private System.Windows.Forms.CheckBox ChkAltDescription;
    private System.Windows.Forms.Panel PanelDescription;
    private System.Windows.Forms.GroupBox GrpDescription;
    private System.Windows.Forms.CheckBox ChkWeiAdvGlobal;
    private System.Windows.Forms.CheckBox ChkWeiAdvLocal;
    private System.Windows.Forms.CheckBox ChkFunctDerivatives;
    private System.Windows.Forms.CheckBox ChkFunctProperties;
    private System.Windows.Forms.CheckBox ChkFunctNumericValues;
    private System.Windows.Forms.Panel PanelCompare;
    private System.Windows.Forms.GroupBox CompareGroup;
    private System.Windows.Forms.CheckBox ChkDeepCompare;
    private System.Windows.Forms.Panel PanelEvaluation;
    private System.Windows.Forms.Label LblMaxColumns;
    private System.Windows.Forms.NumericUpDown NumColumns;
    private System.Windows.Forms.GroupBox GrpEval;
    private System.Windows.Forms.Panel PanelElements;
    private System.Windows.Forms.GroupBox GrpElements;
    private System.Windows.Forms.Label LblMessage;
    private System.Windows.Forms.Panel PanelMessage;
    private BrightIdeasSoftware.OLVColumn ColGenAttribute;
    private BrightIdeasSoftware.TreeListView GenAttList;
    private System.Windows.Forms.NumericUpDown NumGenMaxShow;
    private System.Windows.Forms.Label LblGenMaxShow;
    private System.Windows.Forms.NumericUpDown NumGenMaxGenerate;
    private System.Windows.Forms.Label LblGenMaxGenerate;
    private System.Windows.Forms.Panel PanelGenCtrl2;
    private System.Windows.Forms.GroupBox GrpGenLimit;
    private System.Windows.Forms.GroupBox GrpGenChanging;
    private System.Windows.Forms.CheckBox ChkGenUnidirectional;
    private System.Windows.Forms.NumericUpDown NumGenMaxSteps;
    private System.Windows.Forms.Label LblGenMaxSteps;
    private System.Windows.Forms.Label LblGenExplain;
    private System.Windows.Forms.RadioButton RadGenDegrade;
    private System.Windows.Forms.RadioButton RadGenImprov;
    private System.Windows.Forms.Label LblGenTry;
    private System.Windows.Forms.TabPage PageGenerator;
    private System.Windows.Forms.Panel PanelGenControl;
    private System.Windows.Forms.RichTextBox TextGenValue;
    private System.Windows.Forms.Label LblGenValue;
    private System.Windows.Forms.ComboBox EditGenAlternative;
    private System.Windows.Forms.ComboBox EditGoalAttribute;
    private System.Windows.Forms.Label LblGenAlternative;
    private System.Windows.Forms.Label LblGoalAttribute;
    private System.Windows.Forms.CheckBox ChkFunctWeights;
    private System.Windows.Forms.NumericUpDown NumPlusSteps;
    private System.Windows.Forms.Label LblPlusSteps;
    private System.Windows.Forms.NumericUpDown NumMinusSteps;
    private System.Windows.Forms.Label LblMinusSteps;
    private System.Windows.Forms.Panel PanelPlusMinus;
    private System.Windows.Forms.GroupBox GrpPlusMinus;
    private System.Windows.Forms.Panel PanelWeights;
    private System.Windows.Forms.GroupBox GrpWeights;
    private System.Windows.Forms.CheckBox ChkWeiGlobalNormalized;
    private System.Windows.Forms.CheckBox ChkWeiLocalNormalized;
    private System.Windows.Forms.CheckBox ChkWeiGlobal;
    private System.Windows.Forms.CheckBox ChkWeiLocal;
    private System.Windows.Forms.CheckBox ChkAttFunct;
    private System.Windows.Forms.CheckBox ChkAttScale;
    private System.Windows.Forms.CheckBox ChkAttDescription;
    private System.Windows.Forms.CheckBox ChkAttName;
    private System.Windows.Forms.CheckBox ChkFunctStatus;
    private System.Windows.Forms.CheckBox ChkFunctEntered;
    private System.Windows.Forms.CheckBox ChkFunctNormWeight;
    private System.Windows.Forms.CheckBox ChkFunctNumbers;
    private System.Windows.Forms.ComboBox EditFunctRepresentation;
    private System.Windows.Forms.Panel PanelFunctions;
    private System.Windows.Forms.GroupBox GrpFunction;
    private System.Windows.Forms.Label LblFunctRepresentation;
    private System.Windows.Forms.Panel PanelMainAlternative;
    private System.Windows.Forms.ComboBox EditMainAlternative;
    private System.Windows.Forms.Label LblMainAlternative;
    private System.Windows.Forms.ComboBox EditRootAttribute;
    private System.Windows.Forms.Label LblRootAttribute;
    private System.Windows.Forms.Panel PanelRootAttribute;
    private BrightIdeasSoftware.TreeListView AttList;
    private BrightIdeasSoftware.OLVColumn ColAttribute;
    private System.Windows.Forms.Panel PanelAttCtrl;
    private System.Windows.Forms.Button BtnUncheckAllAtt;
    private System.Windows.Forms.Button BtnCheckAllAtt;
    private System.Windows.Forms.CheckBox ChkSelectAllAtt;
    private System.Windows.Forms.TabPage PageAttributes;
    private BrightIdeasSoftware.OLVColumn ColAlternative;
    private BrightIdeasSoftware.ObjectListView AltList;
    private System.Windows.Forms.TabPage PageAlternatives;
    private System.Windows.Forms.Panel PanelAltCtrl;
    private System.Windows.Forms.Button BtnUncheckAllAlt;
    private System.Windows.Forms.Button BtnCheckAllAlt;
    private System.Windows.Forms.CheckBox ChkSelectAllAlt;
    private CtrlRptFormat CtrlFormat;
    private System.Windows.Forms.TabPage PageParameters;
    private System.Windows.Forms.TabPage PageFormat;
    private System.Windows.Forms.Panel PanelCtrl;
    private System.Windows.Forms.Button BtnCancel;
    private System.Windows.Forms.Button BtnOK;
    private System.Windows.Forms.TabControl TabsReport;

    #endregion

    #region Private Fields

    /// <summary>
    /// Holds the caption from the designer, "Report parameters: {0}", which UpdateForm uses as a
    /// format string with the report title.
    /// </summary>
    private string fFormText;
    /// <summary>
    /// The report passed to SetForm; its ReportType drives the configuration and its Parameters
    /// seed fParameters.
    /// </summary>
    private DexiReport fReport;
    /// <summary>
    /// The working parameter set. Every handler, list delegate and validator reads or writes this
    /// object, and the Model property depends on it, so it must be set before anything touches
    /// Model.
    /// </summary>
    private DexiReportParameters fParameters;
    /// <summary>
    /// One wrapper per model alternative, in index order, so that position i in this list equals
    /// alternative index i used by fParameters.
    /// </summary>
    private System.Collections.Generic.List<AlternativeObject> fAltList;
    /// <summary>
    /// Attributes that may appear on the Attributes page, collected with AttributeSelector; the
    /// select-all, count and plus/minus logic iterate over this list.
    /// </summary>
    private DexiList<DexiAttribute> fAttList;
    /// <summary>
    /// Candidates for the root or goal combo boxes, in the same order as their items, so a combo
    /// index maps directly to an attribute here.
    /// </summary>
    private DexiList<DexiAttribute> fRootAttList;
    private AttributeCondition fRootAttributeSelector;
    private AttributeCondition fAttributeSelector;
    /// <summary>
    /// Re-entrancy counter. While it is above zero, UpdateForm and most handlers return at once, so
    /// programmatic control changes are not written back into fParameters.
    /// </summary>
    private int fUpdateLevel;
    /// <summary>
    /// Tab flags set by TabsVisibility. ConfigureByReportType uses them to rebuild the tab pages,
    /// and ValidateGeneral uses them to decide which selections are required.
    /// </summary>
    private bool fTabParameters;
    private bool fTabGenerator;
    private bool fTabAlternatives;
    private bool fTabAttributes;
    private bool fTreeMode;
    private bool fEvalMode;
    private bool fComparisonMode;
    private bool fPlusMinusMode;
    private bool fTargetMode;
    /// <summary>
    /// Set only for TABEVAL. PostConfigure then forces an explicit attribute selection and disables
    /// the select-all box.
    /// </summary>
    private bool fExplicitAttributes;

    #endregion

    #region Windows Form Designer generated code

    /// <summary>
    /// Builds the control tree. On the Parameters page the top-docked panels stack in reverse of
    /// the order they are added, so PanelRootAttribute, added last, sits at the top, as the
    /// Location values show. Combo, checkbox and numeric handlers are wired here, and all of them
    /// write into fParameters.
    /// </summary>
    private void InitializeComponent()
    {
      components = new System.ComponentModel.Container();
      TabsReport = new System.Windows.Forms.TabControl();
      PageParameters = new System.Windows.Forms.TabPage();
      PanelDescription = new System.Windows.Forms.Panel();
      GrpDescription = new System.Windows.Forms.GroupBox();
      ChkAltDescription = new System.Windows.Forms.CheckBox();
      PanelMessage = new System.Windows.Forms.Panel();
      LblMessage = new System.Windows.Forms.Label();
      PanelCompare = new System.Windows.Forms.Panel();
      CompareGroup = new System.Windows.Forms.GroupBox();
      ChkDeepCompare = new System.Windows.Forms.CheckBox();
      PanelPlusMinus = new System.Windows.Forms.Panel();
      GrpPlusMinus = new System.Windows.Forms.GroupBox();
      NumPlusSteps = new System.Windows.Forms.NumericUpDown();
      LblPlusSteps = new System.Windows.Forms.Label();
      NumMinusSteps = new System.Windows.Forms.NumericUpDown();
      LblMinusSteps = new System.Windows.Forms.Label();
      PanelWeights = new System.Windows.Forms.Panel();
      GrpWeights = new System.Windows.Forms.GroupBox();
      ChkWeiAdvGlobal = new System.Windows.Forms.CheckBox();
      ChkWeiAdvLocal = new System.Windows.Forms.CheckBox();
      ChkWeiGlobalNormalized = new System.Windows.Forms.CheckBox();
      ChkWeiLocalNormalized = new System.Windows.Forms.CheckBox();
      ChkWeiGlobal = new System.Windows.Forms.CheckBox();
      ChkWeiLocal = new System.Windows.Forms.CheckBox();
      PanelFunctions = new System.Windows.Forms.Panel();
      GrpFunction = new System.Windows.Forms.GroupBox();
      ChkFunctDerivatives = new System.Windows.Forms.CheckBox();
      ChkFunctProperties = new System.Windows.Forms.CheckBox();
      ChkFunctNumericValues = new System.Windows.Forms.CheckBox();
      ChkFunctStatus = new System.Windows.Forms.CheckBox();
      ChkFunctEntered = new System.Windows.Forms.CheckBox();
      ChkFunctNormWeight = new System.Windows.Forms.CheckBox();
      ChkFunctWeights = new System.Windows.Forms.CheckBox();
      ChkFunctNumbers = new System.Windows.Forms.CheckBox();
      EditFunctRepresentation = new System.Windows.Forms.ComboBox();
      LblFunctRepresentation = new System.Windows.Forms.Label();
      PanelEvaluation = new System.Windows.Forms.Panel();
      GrpEval = new System.Windows.Forms.GroupBox();
      LblMaxColumns = new System.Windows.Forms.Label();
      NumColumns = new System.Windows.Forms.NumericUpDown();
      PanelElements = new System.Windows.Forms.Panel();
      GrpElements = new System.Windows.Forms.GroupBox();
      ChkAttFunct = new System.Windows.Forms.CheckBox();
      ChkAttScale = new System.Windows.Forms.CheckBox();
      ChkAttDescription = new System.Windows.Forms.CheckBox();
      ChkAttName = new System.Windows.Forms.CheckBox();
      PanelMainAlternative = new System.Windows.Forms.Panel();
      EditMainAlternative = new System.Windows.Forms.ComboBox();
      LblMainAlternative = new System.Windows.Forms.Label();
      PanelRootAttribute = new System.Windows.Forms.Panel();
      EditRootAttribute = new System.Windows.Forms.ComboBox();
      LblRootAttribute = new System.Windows.Forms.Label();
      PageGenerator = new System.Windows.Forms.TabPage();
      GenAttList = new BrightIdeasSoftware.TreeListView();
      ColGenAttribute = new BrightIdeasSoftware.OLVColumn();
      PanelGenCtrl2 = new System.Windows.Forms.Panel();
      GrpGenLimit = new System.Windows.Forms.GroupBox();
      NumGenMaxShow = new System.Windows.Forms.NumericUpDown();
      LblGenMaxShow = new System.Windows.Forms.Label();
      NumGenMaxGenerate = new System.Windows.Forms.NumericUpDown();
      LblGenMaxGenerate = new System.Windows.Forms.Label();
      GrpGenChanging = new System.Windows.Forms.GroupBox();
      ChkGenUnidirectional = new System.Windows.Forms.CheckBox();
      NumGenMaxSteps = new System.Windows.Forms.NumericUpDown();
      LblGenMaxSteps = new System.Windows.Forms.Label();
      PanelGenControl = new System.Windows.Forms.Panel();
      LblGenExplain = new System.Windows.Forms.Label();
      RadGenDegrade = new System.Windows.Forms.RadioButton();
      RadGenImprov = new System.Windows.Forms.RadioButton();
      LblGenTry = new System.Windows.Forms.Label();
      TextGenValue = new System.Windows.Forms.RichTextBox();
      LblGenValue = new System.Windows.Forms.Label();
      EditGenAlternative = new System.Windows.Forms.ComboBox();
      EditGoalAttribute = new System.Windows.Forms.ComboBox();
      LblGenAlternative = new System.Windows.Forms.Label();
      LblGoalAttribute = new System.Windows.Forms.Label();
      PageAttributes = new System.Windows.Forms.TabPage();
      AttList = new BrightIdeasSoftware.TreeListView();
      ColAttribute = new BrightIdeasSoftware.OLVColumn();
      PanelAttCtrl = new System.Windows.Forms.Panel();
      BtnUncheckAllAtt = new System.Windows.Forms.Button();
      BtnCheckAllAtt = new System.Windows.Forms.Button();
      ChkSelectAllAtt = new System.Windows.Forms.CheckBox();
      PageAlternatives = new System.Windows.Forms.TabPage();
      AltList = new BrightIdeasSoftware.ObjectListView();
      ColAlternative = new BrightIdeasSoftware.OLVColumn();
      PanelAltCtrl = new System.Windows.Forms.Panel();
      BtnUncheckAllAlt = new System.Windows.Forms.Button();
      BtnCheckAllAlt = new System.Windows.Forms.Button();
      ChkSelectAllAlt = new System.Windows.Forms.CheckBox();
      PageFormat = new System.Windows.Forms.TabPage();
      CtrlFormat = new CtrlRptFormat();
      PanelCtrl = new System.Windows.Forms.Panel();
      BtnCancel = new System.Windows.Forms.Button();
      BtnOK = new System.Windows.Forms.Button();
      TabsReport.SuspendLayout();
      PageParameters.SuspendLayout();
      PanelDescription.SuspendLayout();
      GrpDescription.SuspendLayout();
      PanelMessage.SuspendLayout();
      PanelCompare.SuspendLayout();
      CompareGroup.SuspendLayout();
      PanelPlusMinus.SuspendLayout();
      GrpPlusMinus.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)NumPlusSteps).BeginInit();
      ((System.ComponentModel.ISupportInitialize)NumMinusSteps).BeginInit();
      PanelWeights.SuspendLayout();
      GrpWeights.SuspendLayout();
      PanelFunctions.SuspendLayout();
      GrpFunction.SuspendLayout();
      PanelEvaluation.SuspendLayout();
      GrpEval.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)NumColumns).BeginInit();
      PanelElements.SuspendLayout();
      GrpElements.SuspendLayout();
      PanelMainAlternative.SuspendLayout();
      PanelRootAttribute.SuspendLayout();
      PageGenerator.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)GenAttList).BeginInit();
      PanelGenCtrl2.SuspendLayout();
      GrpGenLimit.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)NumGenMaxShow).BeginInit();
      ((System.ComponentModel.ISupportInitialize)NumGenMaxGenerate).BeginInit();
      GrpGenChanging.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)NumGenMaxSteps).BeginInit();
      PanelGenControl.SuspendLayout();
      PageAttributes.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)AttList).BeginInit();
      PanelAttCtrl.SuspendLayout();
      PageAlternatives.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)AltList).BeginInit();
      PanelAltCtrl.SuspendLayout();
      PageFormat.SuspendLayout();
      PanelCtrl.SuspendLayout();
      SuspendLayout();
      // 
      // TabsReport
      // 
      TabsReport.Controls.Add(PageParameters);
      TabsReport.Controls.Add(PageGenerator);
      TabsReport.Controls.Add(PageAttributes);
      TabsReport.Controls.Add(PageAlternatives);
      TabsReport.Controls.Add(PageFormat);
      TabsReport.Dock = System.Windows.Forms.DockStyle.Fill;
      TabsReport.Location = new System.Drawing.Point(0, 0);
      TabsReport.Name = "TabsReport";
      TabsReport.SelectedIndex = 0;
      TabsReport.Size = new System.Drawing.Size(540, 501);
      TabsReport.TabIndex = 3;
      // 
      // PageParameters
      // 
      PageParameters.AutoScroll = true;
      PageParameters.Controls.Add(PanelDescription);
      PageParameters.Controls.Add(PanelMessage);
      PageParameters.Controls.Add(PanelCompare);
      PageParameters.Controls.Add(PanelPlusMinus);
      PageParameters.Controls.Add(PanelWeights);
      PageParameters.Controls.Add(PanelFunctions);
      PageParameters.Controls.Add(PanelEvaluation);
      PageParameters.Controls.Add(PanelElements);
      PageParameters.Controls.Add(PanelMainAlternative);
      PageParameters.Controls.Add(PanelRootAttribute);
      PageParameters.Location = new System.Drawing.Point(4, 22);
      PageParameters.Name = "PageParameters";
      PageParameters.Padding = new System.Windows.Forms.Padding(3);
      PageParameters.Size = new System.Drawing.Size(532, 475);
      PageParameters.TabIndex = 0;
      PageParameters.Text = "Parameters";
      PageParameters.UseVisualStyleBackColor = true;
      // 
      // PanelDescription
      // 
      PanelDescription.Controls.Add(GrpDescription);
      PanelDescription.Dock = System.Windows.Forms.DockStyle.Top;
      PanelDescription.Location = new System.Drawing.Point(3, 786);
      PanelDescription.Name = "PanelDescription";
      PanelDescription.Size = new System.Drawing.Size(509, 52);
      PanelDescription.TabIndex = 83;
      // 
      // GrpDescription
      // 
      GrpDescription.Controls.Add(ChkAltDescription);
      GrpDescription.Dock = System.Windows.Forms.DockStyle.Top;
      GrpDescription.Location = new System.Drawing.Point(0, 0);
      GrpDescription.Name = "GrpDescription";
      GrpDescription.Size = new System.Drawing.Size(509, 44);
      GrpDescription.TabIndex = 83;
      GrpDescription.TabStop = false;
      GrpDescription.Text = "&Display elements";
      // 
      // ChkAltDescription
      // 
      ChkAltDescription.AutoSize = true;
      ChkAltDescription.Location = new System.Drawing.Point(100, 20);
      ChkAltDescription.Name = "ChkAltDescription";
      ChkAltDescription.Size = new System.Drawing.Size(171, 17);
      ChkAltDescription.TabIndex = 19;
      ChkAltDescription.Text = "Show alternatives' &descriptions";
      ChkAltDescription.UseVisualStyleBackColor = true;
      ChkAltDescription.CheckedChanged += new System.EventHandler(ChkAltDescription_CheckedChanged);
      // 
      // PanelMessage
      // 
      PanelMessage.Controls.Add(LblMessage);
      PanelMessage.Dock = System.Windows.Forms.DockStyle.Top;
      PanelMessage.Location = new System.Drawing.Point(3, 752);
      PanelMessage.Name = "PanelMessage";
      PanelMessage.Size = new System.Drawing.Size(509, 34);
      PanelMessage.TabIndex = 80;
      // 
      // LblMessage
      // 
      LblMessage.AutoSize = true;
      LblMessage.Location = new System.Drawing.Point(12, 7);
      LblMessage.Name = "LblMessage";
      LblMessage.Size = new System.Drawing.Size(10, 13);
      LblMessage.TabIndex = 0;
      LblMessage.Text = " ";
      // 
      // PanelCompare
      // 
      PanelCompare.Controls.Add(CompareGroup);
      PanelCompare.Dock = System.Windows.Forms.DockStyle.Top;
      PanelCompare.Location = new System.Drawing.Point(3, 700);
      PanelCompare.Name = "PanelCompare";
      PanelCompare.Size = new System.Drawing.Size(509, 52);
      PanelCompare.TabIndex = 81;
      // 
      // CompareGroup
      // 
      CompareGroup.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      CompareGroup.Controls.Add(ChkDeepCompare);
      CompareGroup.Location = new System.Drawing.Point(3, 6);
      CompareGroup.Name = "CompareGroup";
      CompareGroup.Size = new System.Drawing.Size(501, 44);
      CompareGroup.TabIndex = 60;
      CompareGroup.TabStop = false;
      CompareGroup.Text = "&Compare alternatives";
      // 
      // ChkDeepCompare
      // 
      ChkDeepCompare.AutoSize = true;
      ChkDeepCompare.Location = new System.Drawing.Point(100, 20);
      ChkDeepCompare.Name = "ChkDeepCompare";
      ChkDeepCompare.Size = new System.Drawing.Size(157, 17);
      ChkDeepCompare.TabIndex = 19;
      ChkDeepCompare.Text = "Show &comparison operators";
      ChkDeepCompare.UseVisualStyleBackColor = true;
      ChkDeepCompare.CheckedChanged += new System.EventHandler(ChkDeepCompare_CheckedChanged);
      // 
      // PanelPlusMinus
      // 
      PanelPlusMinus.Controls.Add(GrpPlusMinus);
      PanelPlusMinus.Dock = System.Windows.Forms.DockStyle.Top;
      PanelPlusMinus.Location = new System.Drawing.Point(3, 614);
      PanelPlusMinus.Name = "PanelPlusMinus";
      PanelPlusMinus.Size = new System.Drawing.Size(509, 86);
      PanelPlusMinus.TabIndex = 70;
      // 
      // GrpPlusMinus
      // 
      GrpPlusMinus.Controls.Add(NumPlusSteps);
      GrpPlusMinus.Controls.Add(LblPlusSteps);
      GrpPlusMinus.Controls.Add(NumMinusSteps);
      GrpPlusMinus.Controls.Add(LblMinusSteps);
      GrpPlusMinus.Location = new System.Drawing.Point(3, 6);
      GrpPlusMinus.Name = "GrpPlusMinus";
      GrpPlusMinus.Size = new System.Drawing.Size(501, 74);
      GrpPlusMinus.TabIndex = 70;
      GrpPlusMinus.TabStop = false;
      GrpPlusMinus.Text = "Plus/Minus analysis";
      // 
      // NumPlusSteps
      // 
      NumPlusSteps.Location = new System.Drawing.Point(100, 46);
      NumPlusSteps.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
      NumPlusSteps.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
      NumPlusSteps.Name = "NumPlusSteps";
      NumPlusSteps.Size = new System.Drawing.Size(68, 20);
      NumPlusSteps.TabIndex = 27;
      NumPlusSteps.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      NumPlusSteps.Value = new decimal(new int[] { 10, 0, 0, 0 });
      NumPlusSteps.ValueChanged += new System.EventHandler(NumPlusSteps_ValueChanged);
      // 
      // LblPlusSteps
      // 
      LblPlusSteps.AutoSize = true;
      LblPlusSteps.Location = new System.Drawing.Point(10, 50);
      LblPlusSteps.Name = "LblPlusSteps";
      LblPlusSteps.Size = new System.Drawing.Size(55, 13);
      LblPlusSteps.TabIndex = 26;
      LblPlusSteps.Text = "&Plus steps";
      // 
      // NumMinusSteps
      // 
      NumMinusSteps.Location = new System.Drawing.Point(100, 21);
      NumMinusSteps.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
      NumMinusSteps.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
      NumMinusSteps.Name = "NumMinusSteps";
      NumMinusSteps.Size = new System.Drawing.Size(68, 20);
      NumMinusSteps.TabIndex = 25;
      NumMinusSteps.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      NumMinusSteps.Value = new decimal(new int[] { 10, 0, 0, 0 });
      NumMinusSteps.ValueChanged += new System.EventHandler(NumMinusSteps_ValueChanged);
      // 
      // LblMinusSteps
      // 
      LblMinusSteps.AutoSize = true;
      LblMinusSteps.Location = new System.Drawing.Point(9, 25);
      LblMinusSteps.Name = "LblMinusSteps";
      LblMinusSteps.Size = new System.Drawing.Size(63, 13);
      LblMinusSteps.TabIndex = 24;
      LblMinusSteps.Text = "&Minus steps";
      // 
      // PanelWeights
      // 
      PanelWeights.Controls.Add(GrpWeights);
      PanelWeights.Dock = System.Windows.Forms.DockStyle.Top;
      PanelWeights.Location = new System.Drawing.Point(3, 466);
      PanelWeights.Name = "PanelWeights";
      PanelWeights.Size = new System.Drawing.Size(509, 148);
      PanelWeights.TabIndex = 60;
      // 
      // GrpWeights
      // 
      GrpWeights.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      GrpWeights.Controls.Add(ChkWeiAdvGlobal);
      GrpWeights.Controls.Add(ChkWeiAdvLocal);
      GrpWeights.Controls.Add(ChkWeiGlobalNormalized);
      GrpWeights.Controls.Add(ChkWeiLocalNormalized);
      GrpWeights.Controls.Add(ChkWeiGlobal);
      GrpWeights.Controls.Add(ChkWeiLocal);
      GrpWeights.Location = new System.Drawing.Point(3, 6);
      GrpWeights.Name = "GrpWeights";
      GrpWeights.Size = new System.Drawing.Size(501, 142);
      GrpWeights.TabIndex = 60;
      GrpWeights.TabStop = false;
      GrpWeights.Text = "Displaying &weights";
      // 
      // ChkWeiAdvGlobal
      // 
      ChkWeiAdvGlobal.AutoSize = true;
      ChkWeiAdvGlobal.Location = new System.Drawing.Point(100, 120);
      ChkWeiAdvGlobal.Name = "ChkWeiAdvGlobal";
      ChkWeiAdvGlobal.Size = new System.Drawing.Size(107, 17);
      ChkWeiAdvGlobal.TabIndex = 78;
      ChkWeiAdvGlobal.Text = "Global advanced";
      ChkWeiAdvGlobal.UseVisualStyleBackColor = true;
      ChkWeiAdvGlobal.CheckedChanged += new System.EventHandler(ChkWeiAdvGlobal_CheckedChanged);
      // 
      // ChkWeiAdvLocal
      // 
      ChkWeiAdvLocal.AutoSize = true;
      ChkWeiAdvLocal.Location = new System.Drawing.Point(100, 100);
      ChkWeiAdvLocal.Name = "ChkWeiAdvLocal";
      ChkWeiAdvLocal.Size = new System.Drawing.Size(103, 17);
      ChkWeiAdvLocal.TabIndex = 77;
      ChkWeiAdvLocal.Text = "Local advanced";
      ChkWeiAdvLocal.UseVisualStyleBackColor = true;
      ChkWeiAdvLocal.CheckedChanged += new System.EventHandler(ChkWeiAdvLocal_CheckedChanged);
      // 
      // ChkWeiGlobalNormalized
      // 
      ChkWeiGlobalNormalized.AutoSize = true;
      ChkWeiGlobalNormalized.Location = new System.Drawing.Point(100, 80);
      ChkWeiGlobalNormalized.Name = "ChkWeiGlobalNormalized";
      ChkWeiGlobalNormalized.Size = new System.Drawing.Size(109, 17);
      ChkWeiGlobalNormalized.TabIndex = 22;
      ChkWeiGlobalNormalized.Text = "Global normali&zed";
      ChkWeiGlobalNormalized.UseVisualStyleBackColor = true;
      ChkWeiGlobalNormalized.CheckedChanged += new System.EventHandler(ChkWeiGlobalNormalized_CheckedChanged);
      // 
      // ChkWeiLocalNormalized
      // 
      ChkWeiLocalNormalized.AutoSize = true;
      ChkWeiLocalNormalized.Location = new System.Drawing.Point(100, 60);
      ChkWeiLocalNormalized.Name = "ChkWeiLocalNormalized";
      ChkWeiLocalNormalized.Size = new System.Drawing.Size(105, 17);
      ChkWeiLocalNormalized.TabIndex = 21;
      ChkWeiLocalNormalized.Text = "Local &normalized";
      ChkWeiLocalNormalized.UseVisualStyleBackColor = true;
      ChkWeiLocalNormalized.CheckedChanged += new System.EventHandler(ChkWeiLocalNormalized_CheckedChanged);
      // 
      // ChkWeiGlobal
      // 
      ChkWeiGlobal.AutoSize = true;
      ChkWeiGlobal.Location = new System.Drawing.Point(100, 40);
      ChkWeiGlobal.Name = "ChkWeiGlobal";
      ChkWeiGlobal.Size = new System.Drawing.Size(56, 17);
      ChkWeiGlobal.TabIndex = 20;
      ChkWeiGlobal.Text = "&Global";
      ChkWeiGlobal.UseVisualStyleBackColor = true;
      ChkWeiGlobal.CheckedChanged += new System.EventHandler(ChkWeiGlobal_CheckedChanged);
      // 
      // ChkWeiLocal
      // 
      ChkWeiLocal.AutoSize = true;
      ChkWeiLocal.Location = new System.Drawing.Point(100, 20);
      ChkWeiLocal.Name = "ChkWeiLocal";
      ChkWeiLocal.Size = new System.Drawing.Size(52, 17);
      ChkWeiLocal.TabIndex = 19;
      ChkWeiLocal.Text = "&Local";
      ChkWeiLocal.UseVisualStyleBackColor = true;
      ChkWeiLocal.CheckedChanged += new System.EventHandler(ChkWeiLocal_CheckedChanged);
      // 
      // PanelFunctions
      // 
      PanelFunctions.Controls.Add(GrpFunction);
      PanelFunctions.Dock = System.Windows.Forms.DockStyle.Top;
      PanelFunctions.Location = new System.Drawing.Point(3, 266);
      PanelFunctions.Name = "PanelFunctions";
      PanelFunctions.Size = new System.Drawing.Size(509, 200);
      PanelFunctions.TabIndex = 50;
      // 
      // GrpFunction
      // 
      GrpFunction.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      GrpFunction.Controls.Add(ChkFunctDerivatives);
      GrpFunction.Controls.Add(ChkFunctProperties);
      GrpFunction.Controls.Add(ChkFunctNumericValues);
      GrpFunction.Controls.Add(ChkFunctStatus);
      GrpFunction.Controls.Add(ChkFunctEntered);
      GrpFunction.Controls.Add(ChkFunctNormWeight);
      GrpFunction.Controls.Add(ChkFunctWeights);
      GrpFunction.Controls.Add(ChkFunctNumbers);
      GrpFunction.Controls.Add(EditFunctRepresentation);
      GrpFunction.Controls.Add(LblFunctRepresentation);
      GrpFunction.Location = new System.Drawing.Point(3, 6);
      GrpFunction.Name = "GrpFunction";
      GrpFunction.Size = new System.Drawing.Size(501, 192);
      GrpFunction.TabIndex = 50;
      GrpFunction.TabStop = false;
      GrpFunction.Text = "Displaying aggregation functions";
      // 
      // ChkFunctDerivatives
      // 
      ChkFunctDerivatives.AutoSize = true;
      ChkFunctDerivatives.Location = new System.Drawing.Point(100, 170);
      ChkFunctDerivatives.Name = "ChkFunctDerivatives";
      ChkFunctDerivatives.Size = new System.Drawing.Size(212, 17);
      ChkFunctDerivatives.TabIndex = 15;
      ChkFunctDerivatives.Text = "Show derivatives (with Elementary only)";
      ChkFunctDerivatives.UseVisualStyleBackColor = true;
      ChkFunctDerivatives.CheckedChanged += new System.EventHandler(ChkFunctDerivatives_CheckedChanged);
      // 
      // ChkFunctProperties
      // 
      ChkFunctProperties.AutoSize = true;
      ChkFunctProperties.Location = new System.Drawing.Point(100, 130);
      ChkFunctProperties.Name = "ChkFunctProperties";
      ChkFunctProperties.Size = new System.Drawing.Size(143, 17);
      ChkFunctProperties.TabIndex = 13;
      ChkFunctProperties.Text = "Show function &properties";
      ChkFunctProperties.UseVisualStyleBackColor = true;
      ChkFunctProperties.CheckedChanged += new System.EventHandler(ChkFunctProperties_CheckedChanged);
      // 
      // ChkFunctNumericValues
      // 
      ChkFunctNumericValues.AutoSize = true;
      ChkFunctNumericValues.Location = new System.Drawing.Point(100, 150);
      ChkFunctNumericValues.Name = "ChkFunctNumericValues";
      ChkFunctNumericValues.Size = new System.Drawing.Size(255, 17);
      ChkFunctNumericValues.TabIndex = 14;
      ChkFunctNumericValues.Text = "Show numeric evaluations (with Elementary only)";
      ChkFunctNumericValues.UseVisualStyleBackColor = true;
      ChkFunctNumericValues.CheckedChanged += new System.EventHandler(ChkFunctNumeric_CheckedChanged);
      // 
      // ChkFunctStatus
      // 
      ChkFunctStatus.AutoSize = true;
      ChkFunctStatus.Location = new System.Drawing.Point(100, 110);
      ChkFunctStatus.Name = "ChkFunctStatus";
      ChkFunctStatus.Size = new System.Drawing.Size(125, 17);
      ChkFunctStatus.TabIndex = 12;
      ChkFunctStatus.Text = "Show function s&tatus";
      ChkFunctStatus.UseVisualStyleBackColor = true;
      ChkFunctStatus.CheckedChanged += new System.EventHandler(ChkFunctStatus_CheckedChanged);
      // 
      // ChkFunctEntered
      // 
      ChkFunctEntered.AutoSize = true;
      ChkFunctEntered.Location = new System.Drawing.Point(100, 90);
      ChkFunctEntered.Name = "ChkFunctEntered";
      ChkFunctEntered.Size = new System.Drawing.Size(182, 17);
      ChkFunctEntered.TabIndex = 11;
      ChkFunctEntered.Text = "Consider only &entered rules/items";
      ChkFunctEntered.UseVisualStyleBackColor = true;
      ChkFunctEntered.CheckedChanged += new System.EventHandler(ChkFunctEntered_CheckedChanged);
      // 
      // ChkFunctNormWeight
      // 
      ChkFunctNormWeight.AutoSize = true;
      ChkFunctNormWeight.Location = new System.Drawing.Point(200, 70);
      ChkFunctNormWeight.Name = "ChkFunctNormWeight";
      ChkFunctNormWeight.Size = new System.Drawing.Size(78, 17);
      ChkFunctNormWeight.TabIndex = 10;
      ChkFunctNormWeight.Text = "Nor&malized";
      ChkFunctNormWeight.UseVisualStyleBackColor = true;
      ChkFunctNormWeight.CheckedChanged += new System.EventHandler(ChkFunctNormWeight_CheckedChanged);
      // 
      // ChkFunctWeights
      // 
      ChkFunctWeights.AutoSize = true;
      ChkFunctWeights.Location = new System.Drawing.Point(100, 70);
      ChkFunctWeights.Name = "ChkFunctWeights";
      ChkFunctWeights.Size = new System.Drawing.Size(92, 17);
      ChkFunctWeights.TabIndex = 9;
      ChkFunctWeights.Text = "Show &weights";
      ChkFunctWeights.UseVisualStyleBackColor = true;
      ChkFunctWeights.CheckedChanged += new System.EventHandler(ChkFunctWeights_CheckedChanged);
      // 
      // ChkFunctNumbers
      // 
      ChkFunctNumbers.AutoSize = true;
      ChkFunctNumbers.Location = new System.Drawing.Point(100, 50);
      ChkFunctNumbers.Name = "ChkFunctNumbers";
      ChkFunctNumbers.Size = new System.Drawing.Size(116, 17);
      ChkFunctNumbers.TabIndex = 8;
      ChkFunctNumbers.Text = "Show rule &numbers";
      ChkFunctNumbers.UseVisualStyleBackColor = true;
      ChkFunctNumbers.CheckedChanged += new System.EventHandler(ChkFunctNumbers_CheckedChanged);
      // 
      // EditFunctRepresentation
      // 
      EditFunctRepresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      EditFunctRepresentation.FormattingEnabled = true;
      EditFunctRepresentation.Items.AddRange(new object[] { "Elementary rules", "Complex rules", "Boundary rules", "Decision tree" });
      EditFunctRepresentation.Location = new System.Drawing.Point(100, 21);
      EditFunctRepresentation.Name = "EditFunctRepresentation";
      EditFunctRepresentation.Size = new System.Drawing.Size(181, 21);
      EditFunctRepresentation.TabIndex = 7;
      EditFunctRepresentation.SelectedIndexChanged += new System.EventHandler(EditFunctRepresentation_SelectedIndexChanged);
      // 
      // LblFunctRepresentation
      // 
      LblFunctRepresentation.AutoSize = true;
      LblFunctRepresentation.Location = new System.Drawing.Point(9, 25);
      LblFunctRepresentation.Name = "LblFunctRepresentation";
      LblFunctRepresentation.Size = new System.Drawing.Size(79, 13);
      LblFunctRepresentation.TabIndex = 6;
      LblFunctRepresentation.Text = "&Representation";
      // 
      // PanelEvaluation
      // 
      PanelEvaluation.Controls.Add(GrpEval);
      PanelEvaluation.Dock = System.Windows.Forms.DockStyle.Top;
      PanelEvaluation.Location = new System.Drawing.Point(3, 204);
      PanelEvaluation.Name = "PanelEvaluation";
      PanelEvaluation.Size = new System.Drawing.Size(509, 62);
      PanelEvaluation.TabIndex = 40;
      // 
      // GrpEval
      // 
      GrpEval.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      GrpEval.Controls.Add(LblMaxColumns);
      GrpEval.Controls.Add(NumColumns);
      GrpEval.Location = new System.Drawing.Point(0, 6);
      GrpEval.Name = "GrpEval";
      GrpEval.Size = new System.Drawing.Size(506, 51);
      GrpEval.TabIndex = 40;
      GrpEval.TabStop = false;
      GrpEval.Text = "Displaying evaluation results";
      // 
      // LblMaxColumns
      // 
      LblMaxColumns.AutoSize = true;
      LblMaxColumns.Location = new System.Drawing.Point(9, 25);
      LblMaxColumns.Name = "LblMaxColumns";
      LblMaxColumns.Size = new System.Drawing.Size(122, 13);
      LblMaxColumns.TabIndex = 34;
      LblMaxColumns.Text = "Max. number of &columns";
      // 
      // NumColumns
      // 
      NumColumns.Location = new System.Drawing.Point(150, 21);
      NumColumns.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      NumColumns.Name = "NumColumns";
      NumColumns.Size = new System.Drawing.Size(68, 20);
      NumColumns.TabIndex = 33;
      NumColumns.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      NumColumns.Value = new decimal(new int[] { 10, 0, 0, 0 });
      NumColumns.ValueChanged += new System.EventHandler(NumColumns_ValueChanged);
      // 
      // PanelElements
      // 
      PanelElements.Controls.Add(GrpElements);
      PanelElements.Dock = System.Windows.Forms.DockStyle.Top;
      PanelElements.Location = new System.Drawing.Point(3, 93);
      PanelElements.Name = "PanelElements";
      PanelElements.Size = new System.Drawing.Size(509, 111);
      PanelElements.TabIndex = 30;
      // 
      // GrpElements
      // 
      GrpElements.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      GrpElements.Controls.Add(ChkAttFunct);
      GrpElements.Controls.Add(ChkAttScale);
      GrpElements.Controls.Add(ChkAttDescription);
      GrpElements.Controls.Add(ChkAttName);
      GrpElements.Location = new System.Drawing.Point(3, 6);
      GrpElements.Name = "GrpElements";
      GrpElements.Size = new System.Drawing.Size(501, 102);
      GrpElements.TabIndex = 30;
      GrpElements.TabStop = false;
      // 
      // ChkAttFunct
      // 
      ChkAttFunct.AutoSize = true;
      ChkAttFunct.Location = new System.Drawing.Point(100, 80);
      ChkAttFunct.Name = "ChkAttFunct";
      ChkAttFunct.Size = new System.Drawing.Size(67, 17);
      ChkAttFunct.TabIndex = 17;
      ChkAttFunct.Text = "Function";
      ChkAttFunct.UseVisualStyleBackColor = true;
      ChkAttFunct.CheckedChanged += new System.EventHandler(ChkAttFunct_CheckedChanged);
      // 
      // ChkAttScale
      // 
      ChkAttScale.AutoSize = true;
      ChkAttScale.Location = new System.Drawing.Point(100, 60);
      ChkAttScale.Name = "ChkAttScale";
      ChkAttScale.Size = new System.Drawing.Size(53, 17);
      ChkAttScale.TabIndex = 16;
      ChkAttScale.Text = "&Scale";
      ChkAttScale.UseVisualStyleBackColor = true;
      ChkAttScale.CheckedChanged += new System.EventHandler(ChkAttScale_CheckedChanged);
      // 
      // ChkAttDescription
      // 
      ChkAttDescription.AutoSize = true;
      ChkAttDescription.Location = new System.Drawing.Point(100, 40);
      ChkAttDescription.Name = "ChkAttDescription";
      ChkAttDescription.Size = new System.Drawing.Size(119, 17);
      ChkAttDescription.TabIndex = 15;
      ChkAttDescription.Text = "Attribute &description";
      ChkAttDescription.UseVisualStyleBackColor = true;
      ChkAttDescription.CheckedChanged += new System.EventHandler(ChkAttDescription_CheckedChanged);
      // 
      // ChkAttName
      // 
      ChkAttName.AutoSize = true;
      ChkAttName.Location = new System.Drawing.Point(100, 20);
      ChkAttName.Name = "ChkAttName";
      ChkAttName.Size = new System.Drawing.Size(94, 17);
      ChkAttName.TabIndex = 14;
      ChkAttName.Text = "Attribute &name";
      ChkAttName.UseVisualStyleBackColor = true;
      ChkAttName.CheckedChanged += new System.EventHandler(ChkAttName_CheckedChanged);
      // 
      // PanelMainAlternative
      // 
      PanelMainAlternative.Controls.Add(EditMainAlternative);
      PanelMainAlternative.Controls.Add(LblMainAlternative);
      PanelMainAlternative.Dock = System.Windows.Forms.DockStyle.Top;
      PanelMainAlternative.Location = new System.Drawing.Point(3, 48);
      PanelMainAlternative.Name = "PanelMainAlternative";
      PanelMainAlternative.Size = new System.Drawing.Size(509, 45);
      PanelMainAlternative.TabIndex = 20;
      // 
      // EditMainAlternative
      // 
      EditMainAlternative.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      EditMainAlternative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      EditMainAlternative.FormattingEnabled = true;
      EditMainAlternative.Location = new System.Drawing.Point(100, 12);
      EditMainAlternative.Name = "EditMainAlternative";
      EditMainAlternative.Size = new System.Drawing.Size(404, 21);
      EditMainAlternative.TabIndex = 4;
      EditMainAlternative.SelectedIndexChanged += new System.EventHandler(EditMainAlternative_SelectedIndexChanged);
      // 
      // LblMainAlternative
      // 
      LblMainAlternative.AutoSize = true;
      LblMainAlternative.Location = new System.Drawing.Point(12, 16);
      LblMainAlternative.Name = "LblMainAlternative";
      LblMainAlternative.Size = new System.Drawing.Size(82, 13);
      LblMainAlternative.TabIndex = 3;
      LblMainAlternative.Text = "Main &alternative";
      // 
      // PanelRootAttribute
      // 
      PanelRootAttribute.Controls.Add(EditRootAttribute);
      PanelRootAttribute.Controls.Add(LblRootAttribute);
      PanelRootAttribute.Dock = System.Windows.Forms.DockStyle.Top;
      PanelRootAttribute.Location = new System.Drawing.Point(3, 3);
      PanelRootAttribute.Name = "PanelRootAttribute";
      PanelRootAttribute.Size = new System.Drawing.Size(509, 45);
      PanelRootAttribute.TabIndex = 10;
      // 
      // EditRootAttribute
      // 
      EditRootAttribute.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      EditRootAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      EditRootAttribute.FormattingEnabled = true;
      EditRootAttribute.Location = new System.Drawing.Point(100, 12);
      EditRootAttribute.Name = "EditRootAttribute";
      EditRootAttribute.Size = new System.Drawing.Size(404, 21);
      EditRootAttribute.TabIndex = 2;
      EditRootAttribute.SelectedIndexChanged += new System.EventHandler(EditRootAttribute_SelectedIndexChanged);
      // 
      // LblRootAttribute
      // 
      LblRootAttribute.AutoSize = true;
      LblRootAttribute.Location = new System.Drawing.Point(12, 16);
      LblRootAttribute.Name = "LblRootAttribute";
      LblRootAttribute.Size = new System.Drawing.Size(71, 13);
      LblRootAttribute.TabIndex = 1;
      LblRootAttribute.Text = "&Root attribute";
      // 
      // PageGenerator
      // 
      PageGenerator.Controls.Add(GenAttList);
      PageGenerator.Controls.Add(PanelGenCtrl2);
      PageGenerator.Controls.Add(PanelGenControl);
      PageGenerator.Location = new System.Drawing.Point(4, 22);
      PageGenerator.Name = "PageGenerator";
      PageGenerator.Padding = new System.Windows.Forms.Padding(3);
      PageGenerator.Size = new System.Drawing.Size(532, 475);
      PageGenerator.TabIndex = 5;
      PageGenerator.Text = "Parameters";
      PageGenerator.UseVisualStyleBackColor = true;
      // 
      // GenAttList
      // 
      GenAttList.AllColumns.Add(ColGenAttribute);
      GenAttList.CellEditUseWholeCell = false;
      GenAttList.CheckBoxes = true;
      GenAttList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { ColGenAttribute });
      GenAttList.Dock = System.Windows.Forms.DockStyle.Fill;
      GenAttList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      GenAttList.HideSelection = false;
      GenAttList.Location = new System.Drawing.Point(3, 165);
      GenAttList.MultiSelect = false;
      GenAttList.Name = "GenAttList";
      GenAttList.ShowGroups = false;
      GenAttList.ShowImagesOnSubItems = true;
      GenAttList.ShowItemToolTips = true;
      GenAttList.Size = new System.Drawing.Size(526, 169);
      GenAttList.TabIndex = 20;
      GenAttList.UseCompatibleStateImageBehavior = false;
      GenAttList.View = System.Windows.Forms.View.Details;
      GenAttList.VirtualMode = true;
      GenAttList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(GenAttList_ItemChecked);
      // 
      // ColGenAttribute
      // 
      ColGenAttribute.AspectName = "Name";
      ColGenAttribute.FillsFreeSpace = true;
      ColGenAttribute.Groupable = false;
      ColGenAttribute.Hideable = false;
      ColGenAttribute.IsEditable = false;
      ColGenAttribute.Searchable = false;
      ColGenAttribute.Sortable = false;
      ColGenAttribute.UseFiltering = false;
      // 
      // PanelGenCtrl2
      // 
      PanelGenCtrl2.Controls.Add(GrpGenLimit);
      PanelGenCtrl2.Controls.Add(GrpGenChanging);
      PanelGenCtrl2.Dock = System.Windows.Forms.DockStyle.Bottom;
      PanelGenCtrl2.Location = new System.Drawing.Point(3, 334);
      PanelGenCtrl2.Name = "PanelGenCtrl2";
      PanelGenCtrl2.Size = new System.Drawing.Size(526, 138);
      PanelGenCtrl2.TabIndex = 30;
      // 
      // GrpGenLimit
      // 
      GrpGenLimit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      GrpGenLimit.Controls.Add(NumGenMaxShow);
      GrpGenLimit.Controls.Add(LblGenMaxShow);
      GrpGenLimit.Controls.Add(NumGenMaxGenerate);
      GrpGenLimit.Controls.Add(LblGenMaxGenerate);
      GrpGenLimit.Location = new System.Drawing.Point(3, 60);
      GrpGenLimit.Name = "GrpGenLimit";
      GrpGenLimit.Size = new System.Drawing.Size(518, 72);
      GrpGenLimit.TabIndex = 50;
      GrpGenLimit.TabStop = false;
      GrpGenLimit.Text = "Limit the number of solutions";
      // 
      // NumGenMaxShow
      // 
      NumGenMaxShow.Location = new System.Drawing.Point(100, 46);
      NumGenMaxShow.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      NumGenMaxShow.Name = "NumGenMaxShow";
      NumGenMaxShow.Size = new System.Drawing.Size(68, 20);
      NumGenMaxShow.TabIndex = 27;
      NumGenMaxShow.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      NumGenMaxShow.Value = new decimal(new int[] { 10, 0, 0, 0 });
      NumGenMaxShow.ValueChanged += new System.EventHandler(NumGenMaxShow_ValueChanged);
      // 
      // LblGenMaxShow
      // 
      LblGenMaxShow.AutoSize = true;
      LblGenMaxShow.Location = new System.Drawing.Point(9, 50);
      LblGenMaxShow.Name = "LblGenMaxShow";
      LblGenMaxShow.Size = new System.Drawing.Size(58, 13);
      LblGenMaxShow.TabIndex = 26;
      LblGenMaxShow.Text = "&Max. show";
      // 
      // NumGenMaxGenerate
      // 
      NumGenMaxGenerate.Location = new System.Drawing.Point(100, 21);
      NumGenMaxGenerate.Maximum = new decimal(new int[] { 10000, 0, 0, 0 });
      NumGenMaxGenerate.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      NumGenMaxGenerate.Name = "NumGenMaxGenerate";
      NumGenMaxGenerate.Size = new System.Drawing.Size(68, 20);
      NumGenMaxGenerate.TabIndex = 25;
      NumGenMaxGenerate.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      NumGenMaxGenerate.Value = new decimal(new int[] { 10, 0, 0, 0 });
      NumGenMaxGenerate.ValueChanged += new System.EventHandler(NumGenMaxGenerate_ValueChanged);
      // 
      // LblGenMaxGenerate
      // 
      LblGenMaxGenerate.AutoSize = true;
      LblGenMaxGenerate.Location = new System.Drawing.Point(9, 25);
      LblGenMaxGenerate.Name = "LblGenMaxGenerate";
      LblGenMaxGenerate.Size = new System.Drawing.Size(75, 13);
      LblGenMaxGenerate.TabIndex = 24;
      LblGenMaxGenerate.Text = "&Max. generate";
      // 
      // GrpGenChanging
      // 
      GrpGenChanging.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      GrpGenChanging.Controls.Add(ChkGenUnidirectional);
      GrpGenChanging.Controls.Add(NumGenMaxSteps);
      GrpGenChanging.Controls.Add(LblGenMaxSteps);
      GrpGenChanging.Location = new System.Drawing.Point(3, 6);
      GrpGenChanging.Name = "GrpGenChanging";
      GrpGenChanging.Size = new System.Drawing.Size(518, 48);
      GrpGenChanging.TabIndex = 40;
      GrpGenChanging.TabStop = false;
      GrpGenChanging.Text = "Changing attribute values";
      // 
      // ChkGenUnidirectional
      // 
      ChkGenUnidirectional.AutoSize = true;
      ChkGenUnidirectional.Location = new System.Drawing.Point(187, 23);
      ChkGenUnidirectional.Name = "ChkGenUnidirectional";
      ChkGenUnidirectional.Size = new System.Drawing.Size(90, 17);
      ChkGenUnidirectional.TabIndex = 26;
      ChkGenUnidirectional.Text = "&Unidirectional";
      ChkGenUnidirectional.UseVisualStyleBackColor = true;
      // 
      // NumGenMaxSteps
      // 
      NumGenMaxSteps.Location = new System.Drawing.Point(100, 21);
      NumGenMaxSteps.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
      NumGenMaxSteps.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      NumGenMaxSteps.Name = "NumGenMaxSteps";
      NumGenMaxSteps.Size = new System.Drawing.Size(68, 20);
      NumGenMaxSteps.TabIndex = 25;
      NumGenMaxSteps.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      NumGenMaxSteps.Value = new decimal(new int[] { 10, 0, 0, 0 });
      NumGenMaxSteps.ValueChanged += new System.EventHandler(NumGenMaxSteps_ValueChanged);
      // 
      // LblGenMaxSteps
      // 
      LblGenMaxSteps.AutoSize = true;
      LblGenMaxSteps.Location = new System.Drawing.Point(9, 25);
      LblGenMaxSteps.Name = "LblGenMaxSteps";
      LblGenMaxSteps.Size = new System.Drawing.Size(58, 13);
      LblGenMaxSteps.TabIndex = 24;
      LblGenMaxSteps.Text = "&Max. steps";
      // 
      // PanelGenControl
      // 
      PanelGenControl.Controls.Add(LblGenExplain);
      PanelGenControl.Controls.Add(RadGenDegrade);
      PanelGenControl.Controls.Add(RadGenImprov);
      PanelGenControl.Controls.Add(LblGenTry);
      PanelGenControl.Controls.Add(TextGenValue);
      PanelGenControl.Controls.Add(LblGenValue);
      PanelGenControl.Controls.Add(EditGenAlternative);
      PanelGenControl.Controls.Add(EditGoalAttribute);
      PanelGenControl.Controls.Add(LblGenAlternative);
      PanelGenControl.Controls.Add(LblGoalAttribute);
      PanelGenControl.Dock = System.Windows.Forms.DockStyle.Top;
      PanelGenControl.Location = new System.Drawing.Point(3, 3);
      PanelGenControl.Name = "PanelGenControl";
      PanelGenControl.Size = new System.Drawing.Size(526, 162);
      PanelGenControl.TabIndex = 10;
      // 
      // LblGenExplain
      // 
      LblGenExplain.AutoSize = true;
      LblGenExplain.Location = new System.Drawing.Point(12, 140);
      LblGenExplain.Name = "LblGenExplain";
      LblGenExplain.Size = new System.Drawing.Size(258, 13);
      LblGenExplain.TabIndex = 10;
      LblGenExplain.Text = "the current value by modifying the selected attributes:";
      // 
      // RadGenDegrade
      // 
      RadGenDegrade.AutoSize = true;
      RadGenDegrade.Location = new System.Drawing.Point(190, 110);
      RadGenDegrade.Name = "RadGenDegrade";
      RadGenDegrade.Size = new System.Drawing.Size(64, 17);
      RadGenDegrade.TabIndex = 9;
      RadGenDegrade.TabStop = true;
      RadGenDegrade.Text = "de&grade";
      RadGenDegrade.UseVisualStyleBackColor = true;
      RadGenDegrade.CheckedChanged += new System.EventHandler(RadGenDegrade_CheckedChanged);
      // 
      // RadGenImprov
      // 
      RadGenImprov.AutoSize = true;
      RadGenImprov.Location = new System.Drawing.Point(100, 110);
      RadGenImprov.Name = "RadGenImprov";
      RadGenImprov.Size = new System.Drawing.Size(62, 17);
      RadGenImprov.TabIndex = 8;
      RadGenImprov.TabStop = true;
      RadGenImprov.Text = "&improve";
      RadGenImprov.UseVisualStyleBackColor = true;
      RadGenImprov.CheckedChanged += new System.EventHandler(RadGenImprov_CheckedChanged);
      // 
      // LblGenTry
      // 
      LblGenTry.AutoSize = true;
      LblGenTry.Location = new System.Drawing.Point(12, 112);
      LblGenTry.Name = "LblGenTry";
      LblGenTry.Size = new System.Drawing.Size(34, 13);
      LblGenTry.TabIndex = 7;
      LblGenTry.Text = "Try to";
      // 
      // TextGenValue
      // 
      TextGenValue.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      TextGenValue.BackColor = System.Drawing.Color.White;
      TextGenValue.Location = new System.Drawing.Point(100, 75);
      TextGenValue.Multiline = false;
      TextGenValue.Name = "TextGenValue";
      TextGenValue.ReadOnly = true;
      TextGenValue.Size = new System.Drawing.Size(421, 23);
      TextGenValue.TabIndex = 6;
      TextGenValue.Text = "";
      // 
      // LblGenValue
      // 
      LblGenValue.AutoSize = true;
      LblGenValue.Location = new System.Drawing.Point(12, 80);
      LblGenValue.Name = "LblGenValue";
      LblGenValue.Size = new System.Drawing.Size(70, 13);
      LblGenValue.TabIndex = 5;
      LblGenValue.Text = "Current value";
      // 
      // EditGenAlternative
      // 
      EditGenAlternative.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      EditGenAlternative.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      EditGenAlternative.FormattingEnabled = true;
      EditGenAlternative.Location = new System.Drawing.Point(100, 44);
      EditGenAlternative.Name = "EditGenAlternative";
      EditGenAlternative.Size = new System.Drawing.Size(421, 21);
      EditGenAlternative.TabIndex = 4;
      EditGenAlternative.SelectedIndexChanged += new System.EventHandler(EditGenAlternative_SelectedIndexChanged);
      // 
      // EditGoalAttribute
      // 
      EditGoalAttribute.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
      EditGoalAttribute.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      EditGoalAttribute.FormattingEnabled = true;
      EditGoalAttribute.Location = new System.Drawing.Point(100, 12);
      EditGoalAttribute.Name = "EditGoalAttribute";
      EditGoalAttribute.Size = new System.Drawing.Size(421, 21);
      EditGoalAttribute.TabIndex = 2;
      EditGoalAttribute.SelectedIndexChanged += new System.EventHandler(EditGoalAttribute_SelectedIndexChanged);
      // 
      // LblGenAlternative
      // 
      LblGenAlternative.AutoSize = true;
      LblGenAlternative.Location = new System.Drawing.Point(12, 48);
      LblGenAlternative.Name = "LblGenAlternative";
      LblGenAlternative.Size = new System.Drawing.Size(57, 13);
      LblGenAlternative.TabIndex = 3;
      LblGenAlternative.Text = "&Alternative";
      // 
      // LblGoalAttribute
      // 
      LblGoalAttribute.AutoSize = true;
      LblGoalAttribute.Location = new System.Drawing.Point(12, 16);
      LblGoalAttribute.Name = "LblGoalAttribute";
      LblGoalAttribute.Size = new System.Drawing.Size(70, 13);
      LblGoalAttribute.TabIndex = 1;
      LblGoalAttribute.Text = "&Goal attribute";
      // 
      // PageAttributes
      // 
      PageAttributes.Controls.Add(AttList);
      PageAttributes.Controls.Add(PanelAttCtrl);
      PageAttributes.Location = new System.Drawing.Point(4, 22);
      PageAttributes.Name = "PageAttributes";
      PageAttributes.Padding = new System.Windows.Forms.Padding(3);
      PageAttributes.Size = new System.Drawing.Size(532, 475);
      PageAttributes.TabIndex = 4;
      PageAttributes.Text = "Attributes";
      PageAttributes.UseVisualStyleBackColor = true;
      // 
      // AttList
      // 
      AttList.AllColumns.Add(ColAttribute);
      AttList.CellEditUseWholeCell = false;
      AttList.CheckBoxes = true;
      AttList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { ColAttribute });
      AttList.Dock = System.Windows.Forms.DockStyle.Fill;
      AttList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      AttList.HideSelection = false;
      AttList.Location = new System.Drawing.Point(3, 51);
      AttList.MultiSelect = false;
      AttList.Name = "AttList";
      AttList.ShowGroups = false;
      AttList.ShowImagesOnSubItems = true;
      AttList.ShowItemToolTips = true;
      AttList.Size = new System.Drawing.Size(526, 421);
      AttList.TabIndex = 10;
      AttList.UseCompatibleStateImageBehavior = false;
      AttList.View = System.Windows.Forms.View.Details;
      AttList.VirtualMode = true;
      AttList.CellToolTipShowing += new System.EventHandler<BrightIdeasSoftware.ToolTipShowingEventArgs>(AttList_CellToolTipShowing);
      AttList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(AttList_ItemChecked);
      // 
      // ColAttribute
      // 
      ColAttribute.AspectName = "Name";
      ColAttribute.FillsFreeSpace = true;
      ColAttribute.Groupable = false;
      ColAttribute.Hideable = false;
      ColAttribute.IsEditable = false;
      ColAttribute.Searchable = false;
      ColAttribute.Sortable = false;
      ColAttribute.UseFiltering = false;
      // 
      // PanelAttCtrl
      // 
      PanelAttCtrl.Controls.Add(BtnUncheckAllAtt);
      PanelAttCtrl.Controls.Add(BtnCheckAllAtt);
      PanelAttCtrl.Controls.Add(ChkSelectAllAtt);
      PanelAttCtrl.Dock = System.Windows.Forms.DockStyle.Top;
      PanelAttCtrl.Location = new System.Drawing.Point(3, 3);
      PanelAttCtrl.Name = "PanelAttCtrl";
      PanelAttCtrl.Size = new System.Drawing.Size(526, 48);
      PanelAttCtrl.TabIndex = 1;
      // 
      // BtnUncheckAllAtt
      // 
      BtnUncheckAllAtt.Location = new System.Drawing.Point(256, 13);
      BtnUncheckAllAtt.Name = "BtnUncheckAllAtt";
      BtnUncheckAllAtt.Size = new System.Drawing.Size(82, 23);
      BtnUncheckAllAtt.TabIndex = 2;
      BtnUncheckAllAtt.Text = "Uncheck all";
      BtnUncheckAllAtt.UseVisualStyleBackColor = true;
      BtnUncheckAllAtt.Click += new System.EventHandler(BtnUncheckAllAtt_Click);
      // 
      // BtnCheckAllAtt
      // 
      BtnCheckAllAtt.Location = new System.Drawing.Point(156, 13);
      BtnCheckAllAtt.Name = "BtnCheckAllAtt";
      BtnCheckAllAtt.Size = new System.Drawing.Size(82, 23);
      BtnCheckAllAtt.TabIndex = 1;
      BtnCheckAllAtt.Text = "Check all";
      BtnCheckAllAtt.UseVisualStyleBackColor = true;
      BtnCheckAllAtt.Click += new System.EventHandler(BtnCheckAllAtt_Click);
      // 
      // ChkSelectAllAtt
      // 
      ChkSelectAllAtt.AutoSize = true;
      ChkSelectAllAtt.Location = new System.Drawing.Point(12, 16);
      ChkSelectAllAtt.Name = "ChkSelectAllAtt";
      ChkSelectAllAtt.Size = new System.Drawing.Size(115, 17);
      ChkSelectAllAtt.TabIndex = 0;
      ChkSelectAllAtt.Text = "Select &all attributes";
      ChkSelectAllAtt.UseVisualStyleBackColor = true;
      ChkSelectAllAtt.CheckedChanged += new System.EventHandler(ChkSelectAllAtt_CheckedChanged);
      // 
      // PageAlternatives
      // 
      PageAlternatives.Controls.Add(AltList);
      PageAlternatives.Controls.Add(PanelAltCtrl);
      PageAlternatives.Location = new System.Drawing.Point(4, 22);
      PageAlternatives.Name = "PageAlternatives";
      PageAlternatives.Padding = new System.Windows.Forms.Padding(3);
      PageAlternatives.Size = new System.Drawing.Size(532, 475);
      PageAlternatives.TabIndex = 2;
      PageAlternatives.Text = "Alternatives";
      PageAlternatives.UseVisualStyleBackColor = true;
      // 
      // AltList
      // 
      AltList.AllColumns.Add(ColAlternative);
      AltList.CellEditUseWholeCell = false;
      AltList.CheckBoxes = true;
      AltList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { ColAlternative });
      AltList.Cursor = System.Windows.Forms.Cursors.Default;
      AltList.Dock = System.Windows.Forms.DockStyle.Fill;
      AltList.FullRowSelect = true;
      AltList.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
      AltList.HideSelection = false;
      AltList.Location = new System.Drawing.Point(3, 51);
      AltList.Name = "AltList";
      AltList.ShowGroups = false;
      AltList.ShowItemToolTips = true;
      AltList.Size = new System.Drawing.Size(526, 421);
      AltList.TabIndex = 10;
      AltList.UseCompatibleStateImageBehavior = false;
      AltList.View = System.Windows.Forms.View.Details;
      AltList.CellToolTipShowing += new System.EventHandler<BrightIdeasSoftware.ToolTipShowingEventArgs>(AltList_CellToolTipShowing);
      AltList.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(AltList_ItemChecked);
      // 
      // ColAlternative
      // 
      ColAlternative.AspectName = "Name";
      ColAlternative.CellEditUseWholeCell = true;
      ColAlternative.FillsFreeSpace = true;
      ColAlternative.IsEditable = false;
      ColAlternative.MaximumWidth = 1000;
      ColAlternative.ToolTipText = "Description";
      // 
      // PanelAltCtrl
      // 
      PanelAltCtrl.Controls.Add(BtnUncheckAllAlt);
      PanelAltCtrl.Controls.Add(BtnCheckAllAlt);
      PanelAltCtrl.Controls.Add(ChkSelectAllAlt);
      PanelAltCtrl.Dock = System.Windows.Forms.DockStyle.Top;
      PanelAltCtrl.Location = new System.Drawing.Point(3, 3);
      PanelAltCtrl.Name = "PanelAltCtrl";
      PanelAltCtrl.Size = new System.Drawing.Size(526, 48);
      PanelAltCtrl.TabIndex = 1;
      // 
      // BtnUncheckAllAlt
      // 
      BtnUncheckAllAlt.Location = new System.Drawing.Point(256, 13);
      BtnUncheckAllAlt.Name = "BtnUncheckAllAlt";
      BtnUncheckAllAlt.Size = new System.Drawing.Size(82, 23);
      BtnUncheckAllAlt.TabIndex = 2;
      BtnUncheckAllAlt.Text = "Uncheck all";
      BtnUncheckAllAlt.UseVisualStyleBackColor = true;
      BtnUncheckAllAlt.Click += new System.EventHandler(BtnUncheckAllAlt_Click);
      // 
      // BtnCheckAllAlt
      // 
      BtnCheckAllAlt.Location = new System.Drawing.Point(156, 13);
      BtnCheckAllAlt.Name = "BtnCheckAllAlt";
      BtnCheckAllAlt.Size = new System.Drawing.Size(82, 23);
      BtnCheckAllAlt.TabIndex = 1;
      BtnCheckAllAlt.Text = "Check all";
      BtnCheckAllAlt.UseVisualStyleBackColor = true;
      BtnCheckAllAlt.Click += new System.EventHandler(BtnCheckAllAlt_Click);
      // 
      // ChkSelectAllAlt
      // 
      ChkSelectAllAlt.AutoSize = true;
      ChkSelectAllAlt.Location = new System.Drawing.Point(12, 16);
      ChkSelectAllAlt.Name = "ChkSelectAllAlt";
      ChkSelectAllAlt.Size = new System.Drawing.Size(126, 17);
      ChkSelectAllAlt.TabIndex = 0;
      ChkSelectAllAlt.Text = "Select &all alternatives";
      ChkSelectAllAlt.UseVisualStyleBackColor = true;
      ChkSelectAllAlt.CheckedChanged += new System.EventHandler(ChkSelectAllAlt_CheckedChanged);
      // 
      // PageFormat
      // 
      PageFormat.Controls.Add(CtrlFormat);
      PageFormat.Location = new System.Drawing.Point(4, 22);
      PageFormat.Name = "PageFormat";
      PageFormat.Padding = new System.Windows.Forms.Padding(3);
      PageFormat.Size = new System.Drawing.Size(532, 475);
      PageFormat.TabIndex = 1;
      PageFormat.Text = "Format";
      PageFormat.UseVisualStyleBackColor = true;
      // 
      // CtrlFormat
      // 
      CtrlFormat.CanEditTitle = true;
      CtrlFormat.Dock = System.Windows.Forms.DockStyle.Fill;
      CtrlFormat.Location = new System.Drawing.Point(3, 3);
      CtrlFormat.Name = "CtrlFormat";
      CtrlFormat.Size = new System.Drawing.Size(526, 469);
      CtrlFormat.TabIndex = 0;
      // 
      // PanelCtrl
      // 
      PanelCtrl.Controls.Add(BtnCancel);
      PanelCtrl.Controls.Add(BtnOK);
      PanelCtrl.Dock = System.Windows.Forms.DockStyle.Bottom;
      PanelCtrl.Location = new System.Drawing.Point(0, 501);
      PanelCtrl.Name = "PanelCtrl";
      PanelCtrl.Size = new System.Drawing.Size(540, 49);
      PanelCtrl.TabIndex = 1;
      // 
      // BtnCancel
      // 
      BtnCancel.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      BtnCancel.CausesValidation = false;
      BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      BtnCancel.Location = new System.Drawing.Point(101, 14);
      BtnCancel.Name = "BtnCancel";
      BtnCancel.Size = new System.Drawing.Size(75, 23);
      BtnCancel.TabIndex = 101;
      BtnCancel.Text = "&Cancel";
      BtnCancel.UseVisualStyleBackColor = true;
      // 
      // BtnOK
      // 
      BtnOK.Anchor = System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
      BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      BtnOK.Location = new System.Drawing.Point(20, 14);
      BtnOK.Name = "BtnOK";
      BtnOK.Size = new System.Drawing.Size(75, 23);
      BtnOK.TabIndex = 100;
      BtnOK.Text = "&OK";
      BtnOK.UseVisualStyleBackColor = true;
      // 
      // FormReportParameters
      // 
      AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      ClientSize = new System.Drawing.Size(540, 550);
      Controls.Add(TabsReport);
      Controls.Add(PanelCtrl);
      MinimumSize = new System.Drawing.Size(400, 500);
      Name = "FormReportParameters";
      ShowIcon = false;
      ShowInTaskbar = false;
      StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      Text = "Report parameters: {0}";
      TabsReport.ResumeLayout(false);
      PageParameters.ResumeLayout(false);
      PanelDescription.ResumeLayout(false);
      GrpDescription.ResumeLayout(false);
      GrpDescription.PerformLayout();
      PanelMessage.ResumeLayout(false);
      PanelMessage.PerformLayout();
      PanelCompare.ResumeLayout(false);
      CompareGroup.ResumeLayout(false);
      CompareGroup.PerformLayout();
      PanelPlusMinus.ResumeLayout(false);
      GrpPlusMinus.ResumeLayout(false);
      GrpPlusMinus.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)NumPlusSteps).EndInit();
      ((System.ComponentModel.ISupportInitialize)NumMinusSteps).EndInit();
      PanelWeights.ResumeLayout(false);
      GrpWeights.ResumeLayout(false);
      GrpWeights.PerformLayout();
      PanelFunctions.ResumeLayout(false);
      GrpFunction.ResumeLayout(false);
      GrpFunction.PerformLayout();
      PanelEvaluation.ResumeLayout(false);
      GrpEval.ResumeLayout(false);
      GrpEval.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)NumColumns).EndInit();
      PanelElements.ResumeLayout(false);
      GrpElements.ResumeLayout(false);
      GrpElements.PerformLayout();
      PanelMainAlternative.ResumeLayout(false);
      PanelMainAlternative.PerformLayout();
      PanelRootAttribute.ResumeLayout(false);
      PanelRootAttribute.PerformLayout();
      PageGenerator.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)GenAttList).EndInit();
      PanelGenCtrl2.ResumeLayout(false);
      GrpGenLimit.ResumeLayout(false);
      GrpGenLimit.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)NumGenMaxShow).EndInit();
      ((System.ComponentModel.ISupportInitialize)NumGenMaxGenerate).EndInit();
      GrpGenChanging.ResumeLayout(false);
      GrpGenChanging.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)NumGenMaxSteps).EndInit();
      PanelGenControl.ResumeLayout(false);
      PanelGenControl.PerformLayout();
      PageAttributes.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)AttList).EndInit();
      PanelAttCtrl.ResumeLayout(false);
      PanelAttCtrl.PerformLayout();
      PageAlternatives.ResumeLayout(false);
      ((System.ComponentModel.ISupportInitialize)AltList).EndInit();
      PanelAltCtrl.ResumeLayout(false);
      PanelAltCtrl.PerformLayout();
      PageFormat.ResumeLayout(false);
      PanelCtrl.ResumeLayout(false);
      ResumeLayout(false);
    }

    #endregion

    #region Protected Methods

    /// <summary>
    /// Counts alternatives selected in fParameters, skipping index aExclude. For example, with
    /// three alternatives all selected and aExclude 1, the result is 2. The default of -1 never
    /// matches, so nothing is skipped.
    /// </summary>
    protected int SelAltCount(int aExclude = -1)
    // Returns the number of SELECTED alternatives 
    // excluding the alternative aExclude
    {
      var x = 0;
      for (var i = 0; i < Model.AltCount; i++)
        if (fParameters.IsSelected(i) && (i != aExclude)) x++;
      return x;
    }

    /// <summary>
    /// Counts the members of fAttList that fParameters marks as selected. It returns 0 when the
    /// list has not been built yet.
    /// </summary>
    protected int SelAttCount()
    {
      var x = 0;
      if (fAttList != null)
        foreach (var att in fAttList)
          if (fParameters.IsSelected(att)) x++;
      return x;
    }

    /// <summary>
    /// Counts selected attributes that plus/minus analysis can vary: non-aggregate attributes that
    /// DexiPlusMinusReport accepts. A selected aggregate attribute adds nothing, so selecting only
    /// aggregates leaves OK disabled.
    /// </summary>
    protected int PlusMinusAttCount()
    {
      var x = 0;
      if (fAttList != null)
        foreach(var att in fAttList)
          if(fParameters.IsSelected(att) && !att.IsAggregate && DexiPlusMinusReport.ValidAttribute(att)) x++;
      return x;
    }
    
    /// <summary>
    /// Counts selected, target-valid attributes in the whole subtree under the goal attribute
    /// fParameters.Root. The goal itself is not counted, only its descendants at any depth.
    /// </summary>
    protected int TargetAttCount()
    {
      var r = fParameters.Root;
      var x = 0;
      for (var i = 0; i < r.InpCount; i++)
        x += VisitAtt(r[i]);
      return x;

      // Recursive depth-first helper. It counts 1 for the node if it qualifies, then adds its
      // children's counts. For example, a goal with children A and B, where B has a selected child
      // C, gives the count for A, plus the count for B, plus 1 for C.
      int VisitAtt(DexiAttribute aAtt)
      {
        var y = fParameters.IsSelected(aAtt) && DexiTargetReport.ValidAttribute(aAtt) ? 1 : 0;
        for (var j = 0; j < aAtt.InpCount; j++)
          y += VisitAtt(aAtt[j]);
        return y;
      }
    }

    /// <summary>
    /// Supplies tree children for the list views. Without a selector it returns every input. With
    /// one, it filters the inputs, so an input that fails the test is hidden together with its
    /// whole subtree.
    /// </summary>
    protected List<DexiAttribute> AttributeChildren(DexiAttribute aAtt)
    {
      if (AttributeSelector == null) return aAtt.AllInputs();
      var x = new List<DexiAttribute>();
      foreach (var i in aAtt.AllInputs())
        if (AttributeSelector(i)) x.Add(i);
      return x;
    }

    /// <summary>
    /// Brings the visible state into line with fParameters: the caption, the visibility of the
    /// lists, the OK button through FormValidate, and the disabled rows for comparison, plus/minus
    /// and target modes. The counter guard makes nested calls from handlers fired here return at
    /// once.
    /// </summary>
    protected void UpdateForm()
    {
      if (fUpdateLevel > 0) return;
      fUpdateLevel++;
      try
      {
        Text = String.Format(fFormText, ReportTitle);

        // When "select all" is checked, the explicit list and its check buttons are hidden,
        // because the selection then covers everything.
        AppUtils.Show(!ChkSelectAllAlt.Checked, new Control[] { BtnCheckAllAlt, BtnUncheckAllAlt, AltList });
        AppUtils.Show(!ChkSelectAllAtt.Checked, new Control[] { BtnCheckAllAtt, BtnUncheckAllAtt, AttList });

        // With no validator set, OK stays enabled.
        AppUtils.Enable(FormValidate?.Invoke() ?? true, new Control[] { BtnOK });

        // In comparison mode the main alternative cannot also be a comparison target, so its row
        // is disabled after all others are re-enabled. fAltList index m equals combo index m.
        if (fComparisonMode)
        {
          AltList.EnableObjects(fAltList);
          var m = EditMainAlternative.SelectedIndex;
          if (0 <= m && m < fAltList.Count)
            AltList.DisableObject(fAltList[m]);
        }

        // Only basic attributes valid for plus/minus analysis stay checkable. Aggregates and
        // invalid attributes are disabled on every update.
        if (fPlusMinusMode)
          if (fAttList != null)
            foreach(var att in fAttList)
              if(att.IsAggregate || !DexiPlusMinusReport.ValidAttribute(att))
                  AttList.DisableObject(att);
              else
                  AttList.EnableObject(att);

        // In target mode the generator tree is rebuilt under the current goal, and the chosen
        // alternative's value at the goal is shown.
        if (fTargetMode)
        {
          GenAttList.SetObjects(AttributeChildren(fParameters.Root));
          GenAttList.ExpandAll();

          // Any failure while reading the evaluation leaves value null, so the field shows an
          // empty value instead of raising an error.
          DexiValue value = null;
          try { value = Model[fParameters.Alternative, fParameters.Root]; }
          catch (System.Exception) { }
          TextGenValue.SetValue(value, fParameters.Root?.Scale, TextGenValue.BackColor);
        }
      }
      finally
      {
        fUpdateLevel--;
      }
      // Runs outside the guard, so even a nested call that returned early does not skip this. Here
      // it repaints enabled and disabled alternative rows.
      AltList.Refresh();
    }

    /// <summary>
    /// In tree mode the report columns, rather than the separate flags, decide the element
    /// checkboxes. The name box is always checked, and each known column id checks its box. For
    /// example, Columns {ColScale} leaves Name and Scale checked. A null Columns leaves only Name
    /// checked.
    /// </summary>
    protected void ColumnsToElements()
    {
      ChkAttName.Checked = true;
      ChkAttDescription.Checked = false;
      ChkAttScale.Checked = false;
      ChkAttFunct.Checked = false;
      if (fParameters.Columns != null)
        foreach(var i in fParameters.Columns)
          switch(i)
          {
            case DexiReport.ColDescr: ChkAttDescription.Checked = true; break;
            case DexiReport.ColScale: ChkAttScale.Checked = true; break;
            case DexiReport.ColFunct: ChkAttFunct.Checked = true; break;
          }
    }

    /// <summary>
    /// Rebuilds Columns from the checkboxes in a fixed order: description, scale, function. The
    /// name box adds no column. If all three boxes are checked the result is {ColDescr, ColScale,
    /// ColFunct}; if none are, it is an empty array.
    /// </summary>
    protected void ElementsToColumns()
    {
      var x = new List<int>();
      if (ChkAttDescription.Checked) x.Add(DexiReport.ColDescr);
      if (ChkAttScale.Checked) x.Add(DexiReport.ColScale);
      if (ChkAttFunct.Checked) x.Add(DexiReport.ColFunct);
      fParameters.Columns = x.ToArray();
    }

    /// <summary>
    /// Shows or hides each Parameters-page panel. Because the panels dock to the top, hidden panels
    /// collapse, and the visible ones close up without gaps.
    /// </summary>
    protected void ParametersVisibility(
      bool aRootAttribute,
      bool aMainAlternative,
      bool aElements,
      bool aEvaluation,
      bool aFunctions,
      bool aWeights,
      bool aPlusMinus,
      bool aCompare,
      bool aMessage,
      bool aDescription)
    { 
      PanelRootAttribute.Visible = aRootAttribute;
      PanelMainAlternative.Visible = aMainAlternative;
      PanelFunctions.Visible = aFunctions;
      PanelElements.Visible = aElements;
      PanelEvaluation.Visible = aEvaluation;
      PanelWeights.Visible = aWeights;
      PanelPlusMinus.Visible = aPlusMinus;
      PanelCompare.Visible = aCompare;
      PanelMessage.Visible = aMessage;
      PanelDescription.Visible = aDescription;
    }

    /// <summary>
    /// Only records the wanted pages; ConfigureByReportType adds them to the tab control
    /// afterwards.
    /// </summary>
    protected void TabsVisibility(bool aParameters, bool aGenerator, bool aAttributes, bool aAlternatives)
    {
      fTabParameters = aParameters;
      fTabGenerator = aGenerator;
      fTabAttributes = aAttributes;
      fTabAlternatives = aAlternatives;
    }

    /// <summary>
    /// Sets the modes, selectors, validator, visible parameter panels and tab pages that the
    /// report's kind uses; pages of no use to the kind are taken off the form.
    /// </summary>
    protected void ConfigureByReportType()
    {
      // Resets all modes, selectors and the message first, so calling this again for another
      // report type leaves nothing over from the previous one.
      fTreeMode = fEvalMode = fComparisonMode = fPlusMinusMode = fTargetMode = fExplicitAttributes = false;
      RootAttributeSelector = null;
      AttributeSelector = null;
      FormValidate = ValidateGeneral;
      LblMessage.Text = " ";
      // Report types not listed fall to the default case, which hides every parameter panel and
      // optional tab and leaves only the Format page.
      switch (fReport.ReportType)
      {
        case "ATTRIBUTE":
        case "FUNCTION":
          ParametersVisibility(true, false, true, false, true, false, false, false, false, false);
          TabsVisibility(true, false, true, false);
          break;
        case "TREE":
        case "TREEATT":
          fTreeMode = true;
          ParametersVisibility(true, false, true, false, false, false, false, false, false, false);
          TabsVisibility(true, false, true, false);
          break;
        case "ALTERNATIVES":
        case "TREEEVAL":
        case "TREEEVALQQ":
          fEvalMode = true;
          ParametersVisibility(true, false, false, true, false, false, false, false, false, false);
          TabsVisibility(true, false, true, true);
          break;
        case "TABEVAL":
          fEvalMode = true;
          fExplicitAttributes = true;
          FormValidate = ValidateForTabEvaluation;
          ParametersVisibility(false, false, false, false, false, false, false, false, false, true);
          TabsVisibility(true, false, true, true);
          break;
        case "FUNCTIONS":
          ParametersVisibility(true, false, false, false, true, false, false, false, false, false);
          TabsVisibility(true, false, false, false);
          break;
        case "WEIGHTS":
          ParametersVisibility(true, false, false, false, false, true, false, false, false, false);
          TabsVisibility(true, false, false, false);
          break;
        case "SELECTIVE":
          FormValidate = ValidateForSelectiveExplanation;
          ParametersVisibility(true, false, false, false, false, false, false, false, false, false);
          TabsVisibility(true, false, true, true);
          break;
        case "COMPARE":
          fComparisonMode = true;
          FormValidate = ValidateForAlternativeComparison;
          LblMessage.Text = "The main alternative is compared with the alternatives selected on the Alternatives page.";
          ParametersVisibility(true, true, false, true, false, false, false, true, true, false);
          TabsVisibility(true, false, true, true);
          break;
        case "PLUS/MINUS":
          fPlusMinusMode = true;
          RootAttributeSelector = ValidPlusMinusAttribute;
          FormValidate = ValidateForPlusMinusAnalysis;
          LblMessage.Text = "The basic attributes selected on the Attributes page are changed by the given steps.";
          ParametersVisibility(true, true, false, false, false, false, true, false, true, false);
          TabsVisibility(true, false, true, false);
          break;
        case "TARGET":
          fTargetMode = true;
          // The goal attribute is a real attribute: the first valid one unless one is set.
          var lGoals = fParameters.Root == null ? Model.Root.CollectInputs(false, ValidTargetAttribute) : null;
          // If the model has no valid goal, Root stays null.
          if (lGoals != null && lGoals.Count > 0)
            fParameters.Root = lGoals[0];
          RootAttributeSelector = ValidTargetAttribute;
          AttributeSelector = ValidTargetTreeAttribute;
          FormValidate = ValidateForTargetAnalysis;
          ParametersVisibility(false, false, false, false, false, false, false, false, false, false);
          TabsVisibility(false, true, false, false);
          break;
        case "CHART":
          ParametersVisibility(false, false, false, false, false, false, false, false, false, false);
          TabsVisibility(false, false, true, true);
          break;
        default:
          ParametersVisibility(false, false, false, false, false, false, false, false, false, false);
          TabsVisibility(false, false, false, false);
          break;
      }
      // Pages are removed and re-added in a fixed order, so the tab order is always Parameters,
      // Generator, Attributes, Alternatives, Format, with the Format page present for every report
      // type.
      TabsReport.TabPages.Clear();
      if (fTabParameters) TabsReport.TabPages.Add(PageParameters);
      if (fTabGenerator) TabsReport.TabPages.Add(PageGenerator);
      if (fTabAttributes) TabsReport.TabPages.Add(PageAttributes);
      if (fTabAlternatives) TabsReport.TabPages.Add(PageAlternatives);
      TabsReport.TabPages.Add(PageFormat);
    }

    /// <summary>
    /// Must run after SetForm has released fUpdateLevel. Unchecking select-all then fires its
    /// handler, which turns the selection into an explicit list of all attributes, and disabling
    /// the box keeps it that way.
    /// </summary>
    protected void PostConfigure()
    {
      if (fExplicitAttributes)
      {
        ChkSelectAllAtt.Checked = false;
        ChkSelectAllAtt.Enabled = false;
      }
    }

		/// <summary>
		/// Root candidates for plus/minus analysis are aggregate attributes that the report type
		/// accepts.
		/// </summary>
		protected bool ValidPlusMinusAttribute(DexiAttribute aAtt) => DexiPlusMinusReport.ValidAttribute(aAtt) && aAtt.IsAggregate;

		/// <summary>
		/// Goal candidates are aggregate, report-valid attributes that DexiAttribute does not treat
		/// as a discretization.
		/// </summary>
		protected bool ValidTargetAttribute(DexiAttribute aAtt) => DexiTargetReport.ValidAttribute(aAtt) && aAtt.IsAggregate && !DexiAttribute.AttributeIsDiscretization(aAtt);

		/// <summary>
		/// Tree rows in target mode need only pass the report's own validity test, so basic
		/// attributes also appear.
		/// </summary>
		protected bool ValidTargetTreeAttribute(DexiAttribute aAtt) => DexiTargetReport.ValidAttribute(aAtt);

		#region Validation routines used in the generic (common) validator procedure
		/// <summary>
		/// Requires at least one selected item on each list page that is shown. For example, if the
		/// Attributes tab is shown and no attribute is selected, the result is false; if that tab
		/// is hidden, attributes are not checked at all.
		/// </summary>
		protected bool ValidateGeneral()
		{
			var x = (!fTabAttributes || (SelAttCount() > 0))
				&& (!fTabAlternatives || (SelAltCount() > 0));
			return x;
		}

		/// <summary>
		/// TABEVAL only needs alternatives; the attribute selection is not checked.
		/// </summary>
		protected bool ValidateForTabEvaluation()
		{
			var x = fTabAlternatives ? (SelAltCount() > 0) : true;
			return x;
		}

		/// <summary>
		/// Needs a valid main alternative, at least one other selected alternative, and at least
		/// one selected attribute. With alternatives 0 and 1 selected and main 0, SelAltCount(0) is
		/// 1, so the test passes; with only 0 selected it fails.
		/// </summary>
		protected bool ValidateForAlternativeComparison()
		{
			var x = EditMainAlternative.SelectedIndex;
			var y = (0 <= x) && (x < Model.AltCount) && (SelAltCount(x) > 0) && (SelAttCount() > 0);
			return y;
		}

		/// <summary>
		/// Needs at least one selected alternative and at least one selected attribute.
		/// </summary>
		protected bool ValidateForSelectiveExplanation()
		{
			var x = (SelAltCount() > 0) && (SelAttCount() > 0);
			return x;
		}

		/// <summary>
		/// Passes when plus/minus analysis has at least one selected basic attribute to vary.
		/// </summary>
		protected bool ValidateForPlusMinusAnalysis()
		{
			var x = PlusMinusAttCount() > 0;
			return x;
		}

		/// <summary>
		/// Passes when some attribute under the goal is selected for change.
		/// </summary>
		protected bool ValidateForTargetAnalysis()
		{
			var x = TargetAttCount() > 0; 
			return x;
		}
		#endregion
		#endregion

		#region Components
		private System.ComponentModel.Container components = null;


    /// <summary>
    /// Backing field of FormValidate, which ConfigureByReportType sets for each report type.
    /// </summary>
    private System.Func<bool> fFormValidate = null;

    #endregion

    #region Construction and destruction

    /// <summary>
    /// Wires the list views to fParameters through delegates. Check state is never stored in the
    /// list items; it is read from and written to the parameter selection.
    /// </summary>
    public FormReportParameters()
    {
      InitializeComponent();

      fUpdateLevel = 0;
      // Saved before SetForm changes Text, so the format placeholder survives every caption
      // update.
      fFormText = Text;
      AttList.SmallImageList = AppData.ModelImages;
      GenAttList.SmallImageList = AppData.ModelImages;
      // Only aggregate attributes show an expand arrow. Children come through AttributeChildren,
      // so the current AttributeSelector filters the tree.
      AttList.CanExpandGetter =
        delegate (object x)
          {
            return (x is DexiAttribute) && (x as DexiAttribute).IsAggregate;
          };
      AttList.ChildrenGetter =
        delegate (object x)
          {
            var y = (x is DexiAttribute) ? (AttributeChildren(x as DexiAttribute) as System.Collections.IEnumerable) : null;
            return y;
          };
      ColAttribute.ImageGetter = CtrlFormCharts.AttributeImage;
      // A row's check box reflects the selection in fParameters.
      AttList.BooleanCheckStateGetter =
        delegate (object x)
          {
            var y = (x is DexiAttribute) && fParameters.IsSelected(x as DexiAttribute);
            return y;
          };
      // Writes the new check state into the attribute selection.
      AttList.BooleanCheckStatePutter =
        delegate (object x, bool chk)
          {
            if (x is DexiAttribute)
              if (chk)
                fParameters.SelectAttribute(x as DexiAttribute);
              else
                fParameters.UnSelectAttribute(x as DexiAttribute);
            return false;
          };
      GenAttList.CanExpandGetter = AttList.CanExpandGetter;
      GenAttList.ChildrenGetter = AttList.ChildrenGetter;
      GenAttList.BooleanCheckStateGetter =
        delegate (object x)
          {
            var y = (x is DexiAttribute) && fParameters.IsSelected(x as DexiAttribute);
            return y;
          };
      // Checking an attribute in the generator tree makes it the only selected node on its path.
      // Its descendants and its ancestors are unselected. For example, in A > B > C, checking B
      // unselects C and A and selects B.
      GenAttList.BooleanCheckStatePutter =
        delegate (object x, bool chk)
          {
            if (x is DexiAttribute)
            {
              var att = x as DexiAttribute;
              if (chk)
              {
                // Clears every input below the checked attribute, at all depths.
                fParameters.UnSelectAttributes(att.CollectInputs(false, null));

                fParameters.SelectAttribute(att);

                // Walks up to the root, unselecting each ancestor.
                att = att.Parent;
                while (att != null)
                {
                  fParameters.UnSelectAttribute(att);
                  att = att.Parent;
                }
              }
              else
                fParameters.UnSelectAttribute(att);
            }
            return false;
          };
      ColGenAttribute.ImageGetter = ColAttribute.ImageGetter;
      // Alternative rows are matched to the selection by their Index, not by their position in the
      // view.
      AltList.BooleanCheckStateGetter =
        delegate (object x)
          {
            bool y = (x is AlternativeObject) && fParameters.IsSelected((x as AlternativeObject).Index);
            return y;
          };
      AltList.BooleanCheckStatePutter =
        delegate (object x, bool chk)
          {
            if (x is AlternativeObject)
              if (chk)
                fParameters.SelectAlternative((x as AlternativeObject).Index);
              else
                fParameters.UnSelectAlternative((x as AlternativeObject).Index);
            return false;
          };
    }

    /// <summary>
    /// Releases designer components, then clears the image list references on both trees. The lists
    /// were given AppData.ModelImages, which this form did not create.
    /// </summary>
    protected override void Dispose(bool aDisposing)
    {
      if (aDisposing)
      {
        if (components != null)
          components.Dispose();
        AttList.SmallImageList = null;
        GenAttList.SmallImageList = null;
      }
      base.Dispose(aDisposing);
    }

    #endregion

    #region Public Methods

    /// <summary>
    /// Entry point that must be called before the dialog is shown. The order matters: fParameters
    /// first because Model reads it, then the format control, then ConfigureByReportType, because
    /// the selectors it sets decide which attributes are collected below.
    /// </summary>
    public void SetForm(DexiReport aReport, bool aParametersOnly = false)
    {
      fReport = aReport;
      // Edits go to this new object, and the caller reads them back through Parameters.
      fParameters = new DexiReportParameters(fReport.Parameters);
      CtrlFormat.SetForm(aReport, fParameters, aParametersOnly);
      ConfigureByReportType();

      fAltList = new System.Collections.Generic.List<AlternativeObject>();
      for (var i = 0; i < Model.AltCount; i++)
      {
        var inf = new AlternativeObject()
          {
            Index = i,
            Name = Model.get_Alternative(i).Name,
            Description = Model.get_Alternative(i).Description
          };
        fAltList.Add(inf);
      }

      // Without a root selector all attributes, including the model root, are candidates; with
      // one, only those passing the selector are kept.
      fRootAttList = (RootAttributeSelector == null) ? Model.Root.CollectInputs(true) : Model.Root.CollectInputs(false, RootAttributeSelector);
      fAttList = Model.Root.CollectInputs(false, AttributeSelector);

      // All control filling below runs under the counter, so the change handlers do not write the
      // values just read back into fParameters.
      fUpdateLevel++;
      try
      {
        EditRootAttribute.Items.Clear();
        if (fRootAttList != null)
          foreach (var att in fRootAttList)
            if (att == Model.Root)
              EditRootAttribute.Items.Add("All model subtrees");
            else
              EditRootAttribute.Items.Add(att.Name);
        // A null Root selects the first entry; otherwise the entry at the root's position in
        // fRootAttList is selected.
        EditRootAttribute.SelectedIndex = fParameters.Root==null ? 0 : fRootAttList.IndexOf(fParameters.Root);

        EditMainAlternative.Items.Clear();
        if (Model.AltCount > 0)
        {
          if (fAltList != null)
            foreach (var alt in fAltList)
              EditMainAlternative.Items.Add(alt.Name);
          var x = fParameters.Alternative;
          if (0 <= x && x < Model.AltCount)
            EditMainAlternative.SelectedIndex = fParameters.Alternative;
        }

        EditFunctRepresentation.SelectedIndex = (int)fParameters.Representation;
        ChkFunctNumbers.Checked = fParameters.FncShowNumbers;
        ChkFunctWeights.Checked = fParameters.FncShowWeights;
        ChkFunctNormWeight.Checked = fParameters.UseNormalizedWeights;
        ChkFunctEntered.Checked = fParameters.FncEnteredOnly;
        ChkFunctStatus.Checked = fParameters.FncStatus;
        ChkFunctNumericValues.Checked = fParameters.FncShowNumericValues;
        ChkFunctProperties.Checked = fParameters.FncShowProperties;
        ChkFunctDerivatives.Checked = fParameters.FncShowDerivatives;
        // Tree reports keep element choices in Columns; other reports keep them in separate flags.
        if (fTreeMode)
          ColumnsToElements();
        else
        {
          ChkAttName.Checked = fParameters.AttName;
          ChkAttDescription.Checked = fParameters.AttDescription;
          ChkAltDescription.Checked = fParameters.AltDescription;
          ChkAttScale.Checked = fParameters.AttScale;
          ChkAttFunct.Checked = fParameters.AttFunction;
        }
        NumColumns.Value = fParameters.MaxColumns;
        ChkWeiLocal.Checked = fParameters.WeightsLocal;
        ChkWeiGlobal.Checked = fParameters.WeightsGlobal;
        ChkWeiLocalNormalized.Checked = fParameters.WeightsLocalNormalized;
        ChkWeiGlobalNormalized.Checked = fParameters.WeightsGlobalNormalized;
        ChkWeiAdvLocal.Checked = fParameters.ExtraWeightsLocal;
        ChkWeiAdvGlobal.Checked = fParameters.ExtraWeightsGlobal;
        NumMinusSteps.Value = fParameters.MinusSteps;
        NumPlusSteps.Value = fParameters.PlusSteps;
        ChkDeepCompare.Checked = fParameters.DeepCompare;

        // The generator page reuses the root and alternative combo items, so its indexes match
        // fRootAttList and fAltList.
        if (fTargetMode)
        {
          EditGoalAttribute.Items.Clear();
          foreach (var att in EditRootAttribute.Items)
            EditGoalAttribute.Items.Add(att);
          EditGoalAttribute.SelectedIndex = EditRootAttribute.SelectedIndex;

          // The default target selection is every attribute except aggregates that are not
          // discretizations, that is, basic attributes and discretizations.
          fParameters.SelectAllAttributesExplicitly(fAttList);
          if (fAttList != null)
            foreach (var att in fAttList)
              if (att.IsAggregate & !DexiAttribute.AttributeIsDiscretization(att))
                fParameters.UnSelectAttribute(att);

          EditGenAlternative.Items.Clear();
          foreach (var alt in EditMainAlternative.Items)
            EditGenAlternative.Items.Add(alt);
          EditGenAlternative.SelectedIndex = EditMainAlternative.SelectedIndex;

          if (fParameters.Improve)
            RadGenImprov.Checked = true;
          else
            RadGenDegrade.Checked = true;
          NumGenMaxSteps.Value = fParameters.MaxSteps;
          ChkGenUnidirectional.Checked = fParameters.Unidirectional;
          NumGenMaxGenerate.Value = fParameters.MaxGenerate;
          NumGenMaxShow.Value = fParameters.MaxShow;
        }

        // A null selection means "all", which is shown by checking the select-all box.
        var pa = fParameters.SelectedAlternatives;
        ChkSelectAllAlt.Checked = (pa == null);
        AltList.SetObjects(fAltList);
        var pt = fParameters.SelectedAttributes;
        ChkSelectAllAtt.Checked = (pt == null);
        // Top-level rows are the root's children, filtered by AttributeSelector.
        AttList.SetObjects(AttributeChildren(Model?.Root));
        AttList.ExpandAll();
        GenAttList.SetObjects(AttributeChildren(Model?.Root));
        GenAttList.ExpandAll();
      }
      finally
      {
        fUpdateLevel--;
      }
      // Runs after the counter drops to zero, so it is not skipped.
      UpdateForm();
      PostConfigure();
    }

    #endregion

    #region Public Properties

    /// <summary>
    /// Valid only after SetForm, because it reads fParameters.
    /// </summary>
    public DexiModel Model { get { return fParameters.Model; } }

    public DexiReportParameters Parameters { get { return fParameters; } }

    public DexiReportFormat Format { get { return CtrlFormat.Format; } }

    public string ReportTitle { get { return CtrlFormat.ReportTitle; } }

    public System.Drawing.Font SelectedFont { get { return CtrlFormat.SelectedFont; } }

    public bool ChangedFont { get { return CtrlFormat.ChangedFont; } }

    public AttributeCondition RootAttributeSelector
    {
      get { return fRootAttributeSelector; }
      set { fRootAttributeSelector = value; }
    }

    public AttributeCondition AttributeSelector
    {
      get { return fAttributeSelector; }
      set { fAttributeSelector = value; }
    }

    public System.Func<bool> FormValidate
    {
      get { return fFormValidate; }
      set { fFormValidate = value; }
    }

    /// <summary>
    /// Can be set from outside, but ConfigureByReportType resets it on every SetForm.
    /// </summary>
    public bool TargetMode { get { return fTargetMode; } set { fTargetMode = value; } }

    #endregion

    #region Event Handlers

    private void ChkAltDescription_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.AltDescription = ChkAltDescription.Checked;
    }

    private void ChkFunctDerivatives_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.FncShowDerivatives = ChkFunctDerivatives.Checked;
    }

    private void ChkFunctProperties_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.FncShowProperties = ChkFunctProperties.Checked;
    }

    private void ChkFunctNumeric_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.FncShowNumericValues = ChkFunctNumericValues.Checked;
    }

    private void ChkDeepCompare_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.DeepCompare = ChkDeepCompare.Checked;
    }

    private void NumColumns_ValueChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.MaxColumns = (int)NumColumns.Value;
    }

    /// <summary>
    /// The checked row may have unselected its ancestors and descendants, so the whole tree is
    /// repainted before validation.
    /// </summary>
    private void GenAttList_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      if (fUpdateLevel > 0) return;
      GenAttList.Refresh();
      UpdateForm();
    }

    /// <summary>
    /// Unlike most handlers, this one has no counter guard; during SetForm it writes back the value
    /// it has just loaded.
    /// </summary>
    private void NumGenMaxShow_ValueChanged(object sender, System.EventArgs e)
    {
      fParameters.MaxShow = (int)NumGenMaxShow.Value;
    }

    private void NumGenMaxGenerate_ValueChanged(object sender, System.EventArgs e)
    {
      fParameters.MaxGenerate = (int)NumGenMaxGenerate.Value;
    }

    private void NumGenMaxSteps_ValueChanged(object sender, System.EventArgs e)
    {
      fParameters.MaxSteps = (int)NumGenMaxSteps.Value;
    }

    /// <summary>
    /// Fires on both checking and unchecking, and sets Improve to false either way.
    /// </summary>
    private void RadGenDegrade_CheckedChanged(object sender, System.EventArgs e)
    {
      fParameters.Improve = false;
    }

    private void RadGenImprov_CheckedChanged(object sender, System.EventArgs e)
    {
      fParameters.Improve = true;
    }

    /// <summary>
    /// Shares fParameters.Alternative with the main alternative combo, then refreshes so the shown
    /// current value follows the choice.
    /// </summary>
    private void EditGenAlternative_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      var x = EditGenAlternative.SelectedIndex;
      if (0 <= x && x < Model.AltCount)
        fParameters.Alternative = x;
      UpdateForm();
    }

    /// <summary>
    /// Unlike the root combo, this handler keeps the model root as Root instead of mapping it to
    /// null.
    /// </summary>
    private void EditGoalAttribute_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      var x = EditGoalAttribute.SelectedIndex;
      if (!(0 <= x && x < fRootAttList.Count)) return;
      fParameters.Root = fRootAttList[x];
      UpdateForm();
    }

    private void NumPlusSteps_ValueChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.PlusSteps = (int)NumPlusSteps.Value;
    }

    private void NumMinusSteps_ValueChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.MinusSteps = (int)NumMinusSteps.Value;
    }

    private void ChkWeiAdvGlobal_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.ExtraWeightsGlobal = ChkWeiAdvGlobal.Checked;
    }

    private void ChkWeiAdvLocal_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.ExtraWeightsLocal = ChkWeiAdvLocal.Checked;
    }

    private void ChkWeiGlobalNormalized_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.WeightsGlobalNormalized = ChkWeiGlobalNormalized.Checked;
    }

    private void ChkWeiLocalNormalized_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.WeightsLocalNormalized = ChkWeiLocalNormalized.Checked;
    }

    private void ChkWeiGlobal_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.WeightsGlobal = ChkWeiGlobal.Checked;
    }

    private void ChkWeiLocal_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.WeightsLocal = ChkWeiLocal.Checked;
    }

    private void ChkAttFunct_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.AttFunction = ChkAttFunct.Checked;
      // In tree mode the Columns array must be rebuilt as well, because ColumnsToElements reads it
      // the next time the form loads.
      if (fTreeMode)
        ElementsToColumns();
    }

    private void ChkAttScale_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.AttScale = ChkAttScale.Checked;
      if (fTreeMode)
        ElementsToColumns();
    }

    private void ChkAttDescription_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.AttDescription = ChkAttDescription.Checked;
      if (fTreeMode)
        ElementsToColumns();
    }

    private void ChkAttName_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.AttName = ChkAttName.Checked;
    }

    private void ChkFunctStatus_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.FncStatus = ChkFunctStatus.Checked;
    }

    private void ChkFunctEntered_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.FncEnteredOnly = ChkFunctEntered.Checked;
    }

    private void ChkFunctNormWeight_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.UseNormalizedWeights = ChkFunctNormWeight.Checked;
    }

    private void ChkFunctWeights_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.FncShowWeights = ChkFunctWeights.Checked;
    }

    private void ChkFunctNumbers_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.FncShowNumbers = ChkFunctNumbers.Checked;
    }

    private void EditFunctRepresentation_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fParameters.Representation = (DexiRptFunctionRepresentation)EditFunctRepresentation.SelectedIndex;
    }

    private void EditMainAlternative_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      var x = EditMainAlternative.SelectedIndex;
      if (0 <= x && x < Model.AltCount)
        fParameters.Alternative = x;
      UpdateForm();
    }

    /// <summary>
    /// Out-of-range indexes, such as -1 after the items are cleared, are ignored.
    /// </summary>
    private void EditRootAttribute_SelectedIndexChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      var x = EditRootAttribute.SelectedIndex;
      if (!(0 <= x && x < fRootAttList.Count)) return;
      fParameters.Root = fRootAttList[x];
      // The model root, shown as "All model subtrees", is stored as null.
      if (fParameters.Root == Model.Root)
        fParameters.Root = null;
      UpdateForm();
    }

    private void AttList_CellToolTipShowing(object sender, BrightIdeasSoftware.ToolTipShowingEventArgs e)
    {
      if (e.Model is DexiAttribute)
        e.Text = (e.Model as DexiAttribute).Description;
    }

    private void AltList_CellToolTipShowing(object sender, BrightIdeasSoftware.ToolTipShowingEventArgs e)
    {
      if (e.Model is AlternativeObject)
        e.Text = Model.get_Alternative((e.Model as AlternativeObject).Index).Description;
    }

    private void AttList_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      if (fUpdateLevel > 0) return;
      UpdateForm();
    }

    /// <summary>
    /// The buttons carry no counter guard; they change the selection directly and repaint every
    /// row.
    /// </summary>
    private void BtnUncheckAllAtt_Click(object sender, System.EventArgs e)
    {
      fParameters.UnSelectAllAttributes();
      AttList.RefreshAll();
      UpdateForm();
    }

    /// <summary>
    /// Selects every attribute in fAttList as an explicit list.
    /// </summary>
    private void BtnCheckAllAtt_Click(object sender, System.EventArgs e)
    {
      fParameters.SelectAllAttributesExplicitly(fAttList);
      AttList.RefreshAll();
      UpdateForm();
    }

    /// <summary>
    /// Checked stores the implicit "all" selection. Unchecked replaces it with an explicit list of
    /// every attribute, so the visible list starts fully checked.
    /// </summary>
    private void ChkSelectAllAtt_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      if (ChkSelectAllAtt.Checked)
        fParameters.SelectAllAttributes();
      else
        fParameters.SelectAllAttributesExplicitly(fAttList);
      UpdateForm();
    }

    private void AltList_ItemChecked(object sender, ItemCheckedEventArgs e)
    {
      if (fUpdateLevel > 0) return;
      UpdateForm();
    }

    /// <summary>
    /// Clears every alternative and repaints the rows so their checks follow.
    /// </summary>
    private void BtnUncheckAllAlt_Click(object sender, System.EventArgs e)
    {
      fParameters.UnSelectAllAlternatives();
      AltList.RefreshObjects(fAltList);
      UpdateForm();
    }

    private void BtnCheckAllAlt_Click(object sender, System.EventArgs e)
    {
      fParameters.SelectAllAlternativesExplicitly(Model.AltCount);
      AltList.RefreshObjects(fAltList);
      UpdateForm();
    }

    /// <summary>
    /// Works like the attribute version, using indexes 0 through AltCount minus 1 for the explicit
    /// list.
    /// </summary>
    private void ChkSelectAllAlt_CheckedChanged(object sender, System.EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      if (ChkSelectAllAlt.Checked)
        fParameters.SelectAllAlternatives();
      else
        fParameters.SelectAllAlternativesExplicitly(Model.AltCount);
      AltList.RefreshObjects(fAltList);
      UpdateForm();
    }

    #endregion
  }
}
