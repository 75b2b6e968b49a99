/*
 * Runs a modal dialog that edits working copies of a model's settings and chart parameters.
 * SetForm builds the copies, fills the controls from them and removes the tab pages whose object
 * is missing. Almost every control event goes through one of two round trips:
 * EditSettings_ValueChanged calls DataToSettings and then SettingsToData, and
 * EditChart_ValueChanged calls DataToChartParameters and then ChartParametersToData. Each round
 * trip writes all controls into the copy and then reloads all controls from it, so visibility,
 * enablement and rounding follow the stored values. The counter fUpdateLevel blocks those handlers
 * while controls are filled from code. The font and colour buttons write straight into the copies
 * and rebuild the preview fonts and colours, which are disposed when the form closes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using DexiLibrary;

using DexiUtils;

namespace DexiWin
{
  /// <summary>
  /// SetForm must run before the dialog is shown, because the handlers and the load and store
  /// methods read fSettings and fChartParameters without checking for null.
  /// </summary>
  public class FormSettings : Form
  {
    private System.Windows.Forms.CheckBox ChkEntered;
    private System.Windows.Forms.ComboBox EditFncCsvFormat;
    private System.Windows.Forms.Label LblFncCsvFormat;
    private System.Windows.Forms.CheckBox ChkWeiAdvGlobal;
    private System.Windows.Forms.CheckBox ChkWeiAdvLocal;
    private System.Windows.Forms.CheckBox ChkFunctDerivatives;
    private System.Windows.Forms.CheckBox ChkFunctProperties;
    private System.Windows.Forms.CheckBox ChkFunctNumericValues;
    private System.Windows.Forms.Label LblAltAttId;
    private System.Windows.Forms.ComboBox EditAltAttId;
    private System.Windows.Forms.GroupBox GrpJsonDecimals;
    private System.Windows.Forms.Label LblJsonMemDecimals;
    private System.Windows.Forms.Label LblJsonFloatDecimals;
    /// <summary>
    /// JSON membership decimals; both JSON decimal boxes allow at most 10, and a null stored value
    /// is shown as 0.
    /// </summary>
    private System.Windows.Forms.NumericUpDown EditJsonMemDecimals;
    private System.Windows.Forms.NumericUpDown EditJsonFloatDecimals;
    private System.Windows.Forms.CheckBox ChkJsonTimeInfo;
    private System.Windows.Forms.CheckBox ChkJsonIndent;
    private System.Windows.Forms.CheckBox ChkJsonDistrArray;
    private System.Windows.Forms.CheckBox ChkJsonUseDexiStrings;
    private System.Windows.Forms.ComboBox EditJsonAltInputs;
    private System.Windows.Forms.ComboBox EditJsonModInputs;
    private System.Windows.Forms.Label LblJsonInputs;
    private System.Windows.Forms.CheckBox ChkJsonAttLinked;
    private System.Windows.Forms.CheckBox ChkJsonAttAggregate;
    private System.Windows.Forms.CheckBox ChkJsonAttBasic;
    private System.Windows.Forms.CheckBox ChkJsonAltAsValue;
    private System.Windows.Forms.CheckBox ChkJsonAltAsString;
    private System.Windows.Forms.CheckBox ChkJsonAltType;
    private System.Windows.Forms.CheckBox ChkJsonAltLevel;
    private System.Windows.Forms.CheckBox ChkJsonAltIndent;
    private System.Windows.Forms.CheckBox ChkJsonAltIndices;
    private System.Windows.Forms.CheckBox ChkJsonAltPath;
    private System.Windows.Forms.CheckBox ChkJsonAltId;
    private System.Windows.Forms.CheckBox ChkJsonAltDescr;
    private System.Windows.Forms.CheckBox ChkJsonAltName;
    private System.Windows.Forms.CheckBox ChkJsonModFunct;
    private System.Windows.Forms.CheckBox ChkJsonModScale;
    private System.Windows.Forms.CheckBox ChkJsonModType;
    private System.Windows.Forms.CheckBox ChkJsonModLevel;
    private System.Windows.Forms.CheckBox ChkJsonModIndent;
    private System.Windows.Forms.CheckBox ChkJsonModIndices;
    private System.Windows.Forms.CheckBox ChkJsonModPath;
    private System.Windows.Forms.CheckBox ChkJsonModId;
    private System.Windows.Forms.CheckBox ChkJsonModDescr;
    private System.Windows.Forms.CheckBox ChkJsonModName;
    private System.Windows.Forms.GroupBox GrpJsonAttTypes;
    private System.Windows.Forms.TabPage PageJson;
    private System.Windows.Forms.GroupBox GrpJsonAltElements;
    private System.Windows.Forms.GroupBox GrpJsonModElements;
    private System.Windows.Forms.GroupBox GrpJsonSettings;
    private System.Windows.Forms.ComboBox EditJsonStructure;
    private System.Windows.Forms.Label LblJsonStructure;
    /// <summary>
    /// Index 0 means model and alternatives, 1 the model only and 2 the alternatives only;
    /// SettingsToData and DataToSettings turn this into the two nullable Include flags.
    /// </summary>
    private System.Windows.Forms.ComboBox EditJsonInclude;
    private System.Windows.Forms.Label LblJsonInclude;
    private System.Windows.Forms.Label LblJsonValues;
    private System.Windows.Forms.ComboBox EditJsonValues;
    private System.Windows.Forms.CheckBox ChkCanMoveTabs;
    /// <summary>
    /// One colour dialog serves every colour button; each handler seeds it with the current colour
    /// before showing it.
    /// </summary>
    private System.Windows.Forms.ColorDialog DlgColor;
    private System.Windows.Forms.FontDialog DlgFont;
    private System.Windows.Forms.Panel PanelNeutralPoint;
    private System.Windows.Forms.Panel PanelUndefinedPoint;
    private System.Windows.Forms.Panel PanelAreaColor;
    private System.Windows.Forms.Panel PanelBackgroundColor;
    private System.Windows.Forms.Button BtnUndefinedPoint;
    private System.Windows.Forms.Button BtnNeutralPoint;
    private System.Windows.Forms.CheckBox ChkBrowser;
    private System.Windows.Forms.CheckBox ChkHtmlReports;
    private System.Windows.Forms.CheckBox ChkGoodUnderline;
    private System.Windows.Forms.CheckBox ChkBadUnderline;
    private System.Windows.Forms.CheckBox ChkEvalWarnings;
    private System.Windows.Forms.CheckBox ChkEvalCheckBounds;
    private System.Windows.Forms.Label LblEvalUndefined;
    private System.Windows.Forms.ComboBox EditEvalUndefined;
    private System.Windows.Forms.CheckBox ChkModelProtect;
    private System.Windows.Forms.CheckBox ChkUndo;
    private System.Windows.Forms.CheckBox ChkLinking;
    private System.Windows.Forms.Label LblEvalType;
    private System.Windows.Forms.ComboBox EditEvalType;
    private System.Windows.Forms.TabPage PageEvaluation;
    private System.Windows.Forms.GroupBox GrpEvaluation;
    private System.Windows.Forms.GroupBox GrpFncData;
    private System.Windows.Forms.Label LblFncRules;
    private System.Windows.Forms.ComboBox EditFncRules;
    private System.Windows.Forms.Label LblFncValues;
    private System.Windows.Forms.ComboBox EditFncValues;
    private System.Windows.Forms.Label LblCsvFormat;
    private System.Windows.Forms.ComboBox EditCsvFormat;
    private System.Windows.Forms.Label LblAltIndent;
    private System.Windows.Forms.ComboBox EditAltIndent;
    private System.Windows.Forms.Label LblAltOrientation;
    private System.Windows.Forms.ComboBox EditAltOrientation;
    private System.Windows.Forms.Label LblAltAttributes;
    private System.Windows.Forms.ComboBox EditAltAttributes;
    private System.Windows.Forms.Label LblAttValues;
    /// <summary>
    /// The first three entries map by index onto ValueStringType; the fourth sets
    /// UseDexiStringValues instead.
    /// </summary>
    private System.Windows.Forms.ComboBox EditAltValues;
    private System.Windows.Forms.GroupBox GrpAdvanced;
    private System.Windows.Forms.GroupBox GrpAltData;
    private System.Windows.Forms.GroupBox GrpColors;
    private System.Windows.Forms.Button BtnAreaColor;
    private System.Windows.Forms.NumericUpDown EditTransparency;
    private System.Windows.Forms.Label LblTransparency;
    private System.Windows.Forms.Button BtnBackgroundColor;
    private System.Windows.Forms.GroupBox GrpSizes;
    private System.Windows.Forms.Label LblLinear;
    private System.Windows.Forms.NumericUpDown EditLinearPoint;
    private System.Windows.Forms.Label LblRadar;
    private System.Windows.Forms.NumericUpDown EditRadarPoint;
    private System.Windows.Forms.Label LblScatter;
    private System.Windows.Forms.NumericUpDown EditScatterPoint;
    private System.Windows.Forms.NumericUpDown EditBarWidth;
    private System.Windows.Forms.Label LblBarWidth;
    private System.Windows.Forms.NumericUpDown EditLineWidth;
    private System.Windows.Forms.Label LblLineWidth;
    private System.Windows.Forms.NumericUpDown EditTextGaps;
    private System.Windows.Forms.Label LblTextGaps;
    private System.Windows.Forms.GroupBox GrpBorders;
    private System.Windows.Forms.NumericUpDown EditBorderRight;
    private System.Windows.Forms.NumericUpDown EditBorderBottom;
    private System.Windows.Forms.NumericUpDown EditBorderTop;
    private System.Windows.Forms.NumericUpDown EditBorderLeft;
    private System.Windows.Forms.PictureBox PicBorders;
    private System.Windows.Forms.GroupBox GrpChartType;
    private System.Windows.Forms.NumericUpDown EditGridY;
    private System.Windows.Forms.Label LblTimes;
    private System.Windows.Forms.NumericUpDown EditGridX;
    private System.Windows.Forms.Label LblGrid;
    private System.Windows.Forms.ComboBox EditChartType;
    private System.Windows.Forms.GroupBox GrpChatFonts;
    private System.Windows.Forms.Label LblAltFont;
    private System.Windows.Forms.Button BtnAltFont;
    private System.Windows.Forms.Label LblValFont;
    private System.Windows.Forms.Button BtnVBalFont;
    private System.Windows.Forms.Label LblAttFont;
    private System.Windows.Forms.Button BtnChartResetFonts;
    private System.Windows.Forms.Button BtnChartAttFont;
    private System.Windows.Forms.Label LblRptGoodFont;
    private System.Windows.Forms.CheckBox ChkGoodItalic;
    private System.Windows.Forms.CheckBox ChkGoodBold;
    private System.Windows.Forms.Button BtnGoodColor;
    private System.Windows.Forms.Label LblRptBadFont;
    private System.Windows.Forms.CheckBox ChkBadItalic;
    private System.Windows.Forms.CheckBox ChkBadBold;
    private System.Windows.Forms.Label LblRptFont;
    private System.Windows.Forms.Button BtnRptResetFont;
    private System.Windows.Forms.Button BtnRptFont;
    private System.Windows.Forms.TabPage PageImportExport;
    private System.Windows.Forms.TabPage PageAdvanced;
    private System.Windows.Forms.TabPage PageCharts;
    private System.Windows.Forms.Panel PanelRptDisplay;
    private System.Windows.Forms.GroupBox GrpRptFormat;
    private System.Windows.Forms.GroupBox GrpGoodValues;
    private System.Windows.Forms.GroupBox GrpBadValues;
    private System.Windows.Forms.Button BtnBadColor;
    private System.Windows.Forms.TabControl TabsSettings;
    private System.Windows.Forms.TabPage PageReports;
    private System.Windows.Forms.GroupBox GrpRptFont;
    private System.Windows.Forms.GroupBox GrpDecimals;
    private System.Windows.Forms.NumericUpDown NumDistrib;
    private System.Windows.Forms.NumericUpDown NumDefDet;
    private System.Windows.Forms.NumericUpDown NumWeights;
    private System.Windows.Forms.NumericUpDown NumFloat;
    private System.Windows.Forms.Label LblDistributions;
    private System.Windows.Forms.Label LblDefDet;
    private System.Windows.Forms.Label LblWeights;
    private System.Windows.Forms.Label LblFloat;
    private System.Windows.Forms.CheckBox ChkHeader;
    private System.Windows.Forms.Label LblTree;
    private System.Windows.Forms.Label LblMaxColumns;
    private System.Windows.Forms.ComboBox EditTree;
    private System.Windows.Forms.NumericUpDown NumColumns;
    private System.Windows.Forms.Label LblSection;
    /// <summary>
    /// Index 0 ("Custom") takes a positive line count from NumSection; indices 1 to 3 stand for the
    /// break codes 0, -1 and -2 (see BreakToIndex).
    /// </summary>
    private System.Windows.Forms.ComboBox EditSection;
    private System.Windows.Forms.Label LblTable;
    private System.Windows.Forms.Label LblTabLines;
    /// <summary>
    /// Same index scheme as EditSection, with the count held in NumTable.
    /// </summary>
    private System.Windows.Forms.ComboBox EditTable;
    private System.Windows.Forms.Label LblSecLines;
    private System.Windows.Forms.NumericUpDown NumSection;
    private System.Windows.Forms.NumericUpDown NumTable;
    private System.Windows.Forms.CheckBox ChkFunctWeights;
    private System.Windows.Forms.GroupBox GrpWeights;
    private System.Windows.Forms.CheckBox ChkWeiGlobalNormalized;
    private System.Windows.Forms.CheckBox ChkWeiLocalNormalized;
    private System.Windows.Forms.CheckBox ChkWeiGlobal;
    private System.Windows.Forms.CheckBox ChkWeiLocal;
    private System.Windows.Forms.CheckBox ChkFunctStatus;
    private System.Windows.Forms.CheckBox ChkFunctEntered;
    private System.Windows.Forms.CheckBox ChkFunctNormWeight;
    private System.Windows.Forms.CheckBox ChkFunctNumbers;
    /// <summary>
    /// The selected index is cast to DexiRptFunctionRepresentation, so the item order must match
    /// that enum; index 1 also drives FncComplex.
    /// </summary>
    private System.Windows.Forms.ComboBox EditFunctRepresentation;
    private System.Windows.Forms.GroupBox GrpFunction;
    private System.Windows.Forms.Label LblFunctRepresentation;
    private System.Windows.Forms.Panel PanelCtrl;
    private System.Windows.Forms.Button BtnCancel;
    private System.Windows.Forms.Button BtnOK;

    /// <summary>
    /// The model handed to SetForm; its Settings and ChartParameters are read once to build the
    /// working copies.
    /// </summary>
    private DexiModel fModel;
    /// <summary>
    /// Working copy that all settings controls edit; null when SetForm received no model.
    /// </summary>
    private DexiSettings fSettings;
    /// <summary>
    /// Working copy edited on the Charts page; null when SetForm received no model.
    /// </summary>
    private DexiChartParameters fChartParameters;
    /// <summary>
    /// Nesting counter. While it is above zero, every value-changed handler, DataToSettings,
    /// DataToChartParameters and UpdateForm return at once, so values assigned from code are not
    /// written back half loaded.
    /// </summary>
    private int fUpdateLevel;
    /// <summary>
    /// Preview fonts built by SettingsToRptFonts from the report font info with the bad and good
    /// styles applied, and shown on the preview labels.
    /// </summary>
    private System.Drawing.Font fRptFont;
    private System.Drawing.Font fBadFont;
    private System.Drawing.Font fGoodFont;
    /// <summary>
    /// Colours last loaded from the settings; they seed the colour dialog and tint the bad and good
    /// preview labels.
    /// </summary>
    private System.Drawing.Color fBadColor;
    private System.Drawing.Color fGoodColor;
    /// <summary>
    /// Chart preview fonts built by SettingsToChartFontsAndColors; they seed the font dialog.
    /// </summary>
    private System.Drawing.Font fAltFont;
    private System.Drawing.Font fAttFont;
    private System.Drawing.Font fValFont;
    /// <summary>
    /// Chart colours mirrored into the four swatch panels; they seed the colour dialog.
    /// </summary>
    private System.Drawing.Color fBackgroundColor;
    private System.Drawing.Color fAreaColor;
    private System.Drawing.Color fNeutralColor;
    private System.Drawing.Color fUndefinedColor;

    /// <summary>
    /// Container for designer components; Dispose releases it only when it is not null.
    /// </summary>
    private System.ComponentModel.Container components = null;

    /// <summary>
    /// Builds the controls only; no data is loaded until SetForm is called.
    /// </summary>
    public FormSettings()
    {
      InitializeComponent();
      // Starts with handlers active; later loads raise the counter around their own control
      // assignments.
      fUpdateLevel = 0;
    }

    /// <summary>
    /// Loads a model's settings and chart parameters into the dialog. A null model leaves both
    /// working objects null, which removes the Evaluation, Reports, Import/Export, Advanced and
    /// Charts pages.
    /// </summary>
    public void SetForm(DexiModel aModel)
    {
      fModel = aModel;
      // Edits go into a new DexiSettings built from the model's settings; callers take the result
      // from Settings.
      fSettings = fModel != null ? new DexiSettings(fModel.Settings) : null;
      // SettingsToData, DataToSettings and UpdateForm dereference JsonSettings without checks, so
      // a missing one is replaced here with a default-filled instance.
      if (fSettings != null && fSettings.JsonSettings == null)
      {
        fSettings.JsonSettings = new DexiJsonSettings();
        fSettings.JsonSettings.SetDefaults();
      }    
      // The chart copy is built independently of the settings copy, so either page set can be
      // present.
      fChartParameters = fModel != null ? new DexiChartParameters(fModel.ChartParameters) : null;
      // SettingsToData ends with UpdateForm, which needs JsonSettings, so it runs only after the
      // defaulting above.
      if (fSettings != null)
        SettingsToData();
      else
      {
        // Without settings there is nothing to bind these pages to, so they are removed rather
        // than left with empty controls.
        TabsSettings.TabPages.Remove(PageEvaluation);
        TabsSettings.TabPages.Remove(PageReports);
        TabsSettings.TabPages.Remove(PageImportExport);
        TabsSettings.TabPages.Remove(PageAdvanced);
      }
      if (fChartParameters != null)
        ChartParametersToData();
      else
        TabsSettings.TabPages.Remove(PageCharts);
    }

    /// <summary>
    /// Exposes the model passed to SetForm.
    /// </summary>
    public DexiModel Model { get { return fModel; } }

    /// <summary>
    /// The edited settings copy, read by the caller after the dialog closes; null when there was no
    /// model.
    /// </summary>
    public DexiSettings Settings { get { return fSettings; } }

    /// <summary>
    /// The edited chart copy; null when there was no model.
    /// </summary>
    public DexiChartParameters ChartParameters { get { return fChartParameters; } }

    private void InitializeComponent()
    {
      this.PanelCtrl = new System.Windows.Forms.Panel();
      this.BtnCancel = new System.Windows.Forms.Button();
      this.BtnOK = new System.Windows.Forms.Button();
      this.DlgFont = new System.Windows.Forms.FontDialog();
      this.DlgColor = new System.Windows.Forms.ColorDialog();
      this.PageAdvanced = new System.Windows.Forms.TabPage();
      this.GrpAdvanced = new System.Windows.Forms.GroupBox();
      this.ChkCanMoveTabs = new System.Windows.Forms.CheckBox();
      this.ChkBrowser = new System.Windows.Forms.CheckBox();
      this.ChkHtmlReports = new System.Windows.Forms.CheckBox();
      this.ChkModelProtect = new System.Windows.Forms.CheckBox();
      this.ChkUndo = new System.Windows.Forms.CheckBox();
      this.ChkLinking = new System.Windows.Forms.CheckBox();
      this.PageImportExport = new System.Windows.Forms.TabPage();
      this.GrpFncData = new System.Windows.Forms.GroupBox();
      this.ChkEntered = new System.Windows.Forms.CheckBox();
      this.EditFncCsvFormat = new System.Windows.Forms.ComboBox();
      this.LblFncCsvFormat = new System.Windows.Forms.Label();
      this.LblFncRules = new System.Windows.Forms.Label();
      this.EditFncRules = new System.Windows.Forms.ComboBox();
      this.LblFncValues = new System.Windows.Forms.Label();
      this.EditFncValues = new System.Windows.Forms.ComboBox();
      this.GrpAltData = new System.Windows.Forms.GroupBox();
      this.LblAltAttId = new System.Windows.Forms.Label();
      this.EditAltAttId = new System.Windows.Forms.ComboBox();
      this.LblCsvFormat = new System.Windows.Forms.Label();
      this.EditCsvFormat = new System.Windows.Forms.ComboBox();
      this.LblAltIndent = new System.Windows.Forms.Label();
      this.EditAltIndent = new System.Windows.Forms.ComboBox();
      this.LblAltOrientation = new System.Windows.Forms.Label();
      this.EditAltOrientation = new System.Windows.Forms.ComboBox();
      this.LblAltAttributes = new System.Windows.Forms.Label();
      this.EditAltAttributes = new System.Windows.Forms.ComboBox();
      this.LblAttValues = new System.Windows.Forms.Label();
      this.EditAltValues = new System.Windows.Forms.ComboBox();
      this.PageCharts = new System.Windows.Forms.TabPage();
      this.GrpColors = new System.Windows.Forms.GroupBox();
      this.PanelNeutralPoint = new System.Windows.Forms.Panel();
      this.PanelUndefinedPoint = new System.Windows.Forms.Panel();
      this.PanelAreaColor = new System.Windows.Forms.Panel();
      this.PanelBackgroundColor = new System.Windows.Forms.Panel();
      this.BtnUndefinedPoint = new System.Windows.Forms.Button();
      this.BtnNeutralPoint = new System.Windows.Forms.Button();
      this.BtnAreaColor = new System.Windows.Forms.Button();
      this.EditTransparency = new System.Windows.Forms.NumericUpDown();
      this.LblTransparency = new System.Windows.Forms.Label();
      this.BtnBackgroundColor = new System.Windows.Forms.Button();
      this.GrpBorders = new System.Windows.Forms.GroupBox();
      this.EditBorderRight = new System.Windows.Forms.NumericUpDown();
      this.EditBorderBottom = new System.Windows.Forms.NumericUpDown();
      this.EditBorderTop = new System.Windows.Forms.NumericUpDown();
      this.EditBorderLeft = new System.Windows.Forms.NumericUpDown();
      this.PicBorders = new System.Windows.Forms.PictureBox();
      this.GrpSizes = new System.Windows.Forms.GroupBox();
      this.LblLinear = new System.Windows.Forms.Label();
      this.EditLinearPoint = new System.Windows.Forms.NumericUpDown();
      this.LblRadar = new System.Windows.Forms.Label();
      this.EditRadarPoint = new System.Windows.Forms.NumericUpDown();
      this.LblScatter = new System.Windows.Forms.Label();
      this.EditScatterPoint = new System.Windows.Forms.NumericUpDown();
      this.EditBarWidth = new System.Windows.Forms.NumericUpDown();
      this.LblBarWidth = new System.Windows.Forms.Label();
      this.EditLineWidth = new System.Windows.Forms.NumericUpDown();
      this.LblLineWidth = new System.Windows.Forms.Label();
      this.EditTextGaps = new System.Windows.Forms.NumericUpDown();
      this.LblTextGaps = new System.Windows.Forms.Label();
      this.GrpChartType = new System.Windows.Forms.GroupBox();
      this.EditGridY = new System.Windows.Forms.NumericUpDown();
      this.LblTimes = new System.Windows.Forms.Label();
      this.EditGridX = new System.Windows.Forms.NumericUpDown();
      this.LblGrid = new System.Windows.Forms.Label();
      this.EditChartType = new System.Windows.Forms.ComboBox();
      this.GrpChatFonts = new System.Windows.Forms.GroupBox();
      this.LblAltFont = new System.Windows.Forms.Label();
      this.BtnAltFont = new System.Windows.Forms.Button();
      this.LblValFont = new System.Windows.Forms.Label();
      this.BtnVBalFont = new System.Windows.Forms.Button();
      this.LblAttFont = new System.Windows.Forms.Label();
      this.BtnChartResetFonts = new System.Windows.Forms.Button();
      this.BtnChartAttFont = new System.Windows.Forms.Button();
      this.PageReports = new System.Windows.Forms.TabPage();
      this.PanelRptDisplay = new System.Windows.Forms.Panel();
      this.GrpWeights = new System.Windows.Forms.GroupBox();
      this.ChkWeiAdvGlobal = new System.Windows.Forms.CheckBox();
      this.ChkWeiAdvLocal = new System.Windows.Forms.CheckBox();
      this.ChkWeiGlobalNormalized = new System.Windows.Forms.CheckBox();
      this.ChkWeiLocalNormalized = new System.Windows.Forms.CheckBox();
      this.ChkWeiGlobal = new System.Windows.Forms.CheckBox();
      this.ChkWeiLocal = new System.Windows.Forms.CheckBox();
      this.GrpFunction = new System.Windows.Forms.GroupBox();
      this.ChkFunctDerivatives = new System.Windows.Forms.CheckBox();
      this.ChkFunctProperties = new System.Windows.Forms.CheckBox();
      this.ChkFunctNumericValues = new System.Windows.Forms.CheckBox();
      this.ChkFunctStatus = new System.Windows.Forms.CheckBox();
      this.ChkFunctEntered = new System.Windows.Forms.CheckBox();
      this.ChkFunctNormWeight = new System.Windows.Forms.CheckBox();
      this.ChkFunctWeights = new System.Windows.Forms.CheckBox();
      this.ChkFunctNumbers = new System.Windows.Forms.CheckBox();
      this.EditFunctRepresentation = new System.Windows.Forms.ComboBox();
      this.LblFunctRepresentation = new System.Windows.Forms.Label();
      this.GrpDecimals = new System.Windows.Forms.GroupBox();
      this.NumDistrib = new System.Windows.Forms.NumericUpDown();
      this.NumDefDet = new System.Windows.Forms.NumericUpDown();
      this.NumWeights = new System.Windows.Forms.NumericUpDown();
      this.NumFloat = new System.Windows.Forms.NumericUpDown();
      this.LblDistributions = new System.Windows.Forms.Label();
      this.LblDefDet = new System.Windows.Forms.Label();
      this.LblWeights = new System.Windows.Forms.Label();
      this.LblFloat = new System.Windows.Forms.Label();
      this.GrpRptFormat = new System.Windows.Forms.GroupBox();
      this.ChkHeader = new System.Windows.Forms.CheckBox();
      this.LblTree = new System.Windows.Forms.Label();
      this.LblMaxColumns = new System.Windows.Forms.Label();
      this.EditTree = new System.Windows.Forms.ComboBox();
      this.NumColumns = new System.Windows.Forms.NumericUpDown();
      this.LblSection = new System.Windows.Forms.Label();
      this.EditSection = new System.Windows.Forms.ComboBox();
      this.LblTable = new System.Windows.Forms.Label();
      this.LblTabLines = new System.Windows.Forms.Label();
      this.EditTable = new System.Windows.Forms.ComboBox();
      this.LblSecLines = new System.Windows.Forms.Label();
      this.NumSection = new System.Windows.Forms.NumericUpDown();
      this.NumTable = new System.Windows.Forms.NumericUpDown();
      this.GrpGoodValues = new System.Windows.Forms.GroupBox();
      this.LblRptGoodFont = new System.Windows.Forms.Label();
      this.ChkGoodUnderline = new System.Windows.Forms.CheckBox();
      this.ChkGoodItalic = new System.Windows.Forms.CheckBox();
      this.ChkGoodBold = new System.Windows.Forms.CheckBox();
      this.BtnGoodColor = new System.Windows.Forms.Button();
      this.GrpBadValues = new System.Windows.Forms.GroupBox();
      this.LblRptBadFont = new System.Windows.Forms.Label();
      this.ChkBadUnderline = new System.Windows.Forms.CheckBox();
      this.ChkBadItalic = new System.Windows.Forms.CheckBox();
      this.ChkBadBold = new System.Windows.Forms.CheckBox();
      this.BtnBadColor = new System.Windows.Forms.Button();
      this.GrpRptFont = new System.Windows.Forms.GroupBox();
      this.LblRptFont = new System.Windows.Forms.Label();
      this.BtnRptResetFont = new System.Windows.Forms.Button();
      this.BtnRptFont = new System.Windows.Forms.Button();
      this.PageEvaluation = new System.Windows.Forms.TabPage();
      this.GrpEvaluation = new System.Windows.Forms.GroupBox();
      this.ChkEvalWarnings = new System.Windows.Forms.CheckBox();
      this.ChkEvalCheckBounds = new System.Windows.Forms.CheckBox();
      this.LblEvalUndefined = new System.Windows.Forms.Label();
      this.EditEvalUndefined = new System.Windows.Forms.ComboBox();
      this.LblEvalType = new System.Windows.Forms.Label();
      this.EditEvalType = new System.Windows.Forms.ComboBox();
      this.TabsSettings = new System.Windows.Forms.TabControl();
      this.PageJson = new System.Windows.Forms.TabPage();
      this.GrpJsonSettings = new System.Windows.Forms.GroupBox();
      this.GrpJsonDecimals = new System.Windows.Forms.GroupBox();
      this.EditJsonMemDecimals = new System.Windows.Forms.NumericUpDown();
      this.LblJsonMemDecimals = new System.Windows.Forms.Label();
      this.EditJsonFloatDecimals = new System.Windows.Forms.NumericUpDown();
      this.LblJsonFloatDecimals = new System.Windows.Forms.Label();
      this.ChkJsonTimeInfo = new System.Windows.Forms.CheckBox();
      this.ChkJsonIndent = new System.Windows.Forms.CheckBox();
      this.ChkJsonDistrArray = new System.Windows.Forms.CheckBox();
      this.ChkJsonUseDexiStrings = new System.Windows.Forms.CheckBox();
      this.EditJsonAltInputs = new System.Windows.Forms.ComboBox();
      this.EditJsonModInputs = new System.Windows.Forms.ComboBox();
      this.LblJsonInputs = new System.Windows.Forms.Label();
      this.GrpJsonAttTypes = new System.Windows.Forms.GroupBox();
      this.ChkJsonAttLinked = new System.Windows.Forms.CheckBox();
      this.ChkJsonAttAggregate = new System.Windows.Forms.CheckBox();
      this.ChkJsonAttBasic = new System.Windows.Forms.CheckBox();
      this.GrpJsonAltElements = new System.Windows.Forms.GroupBox();
      this.ChkJsonAltAsValue = new System.Windows.Forms.CheckBox();
      this.ChkJsonAltAsString = new System.Windows.Forms.CheckBox();
      this.ChkJsonAltType = new System.Windows.Forms.CheckBox();
      this.ChkJsonAltLevel = new System.Windows.Forms.CheckBox();
      this.ChkJsonAltIndent = new System.Windows.Forms.CheckBox();
      this.ChkJsonAltIndices = new System.Windows.Forms.CheckBox();
      this.ChkJsonAltPath = new System.Windows.Forms.CheckBox();
      this.ChkJsonAltId = new System.Windows.Forms.CheckBox();
      this.ChkJsonAltDescr = new System.Windows.Forms.CheckBox();
      this.ChkJsonAltName = new System.Windows.Forms.CheckBox();
      this.GrpJsonModElements = new System.Windows.Forms.GroupBox();
      this.ChkJsonModFunct = new System.Windows.Forms.CheckBox();
      this.ChkJsonModScale = new System.Windows.Forms.CheckBox();
      this.ChkJsonModType = new System.Windows.Forms.CheckBox();
      this.ChkJsonModLevel = new System.Windows.Forms.CheckBox();
      this.ChkJsonModIndent = new System.Windows.Forms.CheckBox();
      this.ChkJsonModIndices = new System.Windows.Forms.CheckBox();
      this.ChkJsonModPath = new System.Windows.Forms.CheckBox();
      this.ChkJsonModId = new System.Windows.Forms.CheckBox();
      this.ChkJsonModDescr = new System.Windows.Forms.CheckBox();
      this.ChkJsonModName = new System.Windows.Forms.CheckBox();
      this.EditJsonStructure = new System.Windows.Forms.ComboBox();
      this.LblJsonStructure = new System.Windows.Forms.Label();
      this.EditJsonInclude = new System.Windows.Forms.ComboBox();
      this.LblJsonInclude = new System.Windows.Forms.Label();
      this.LblJsonValues = new System.Windows.Forms.Label();
      this.EditJsonValues = new System.Windows.Forms.ComboBox();
      this.PanelCtrl.SuspendLayout();
      this.PageAdvanced.SuspendLayout();
      this.GrpAdvanced.SuspendLayout();
      this.PageImportExport.SuspendLayout();
      this.GrpFncData.SuspendLayout();
      this.GrpAltData.SuspendLayout();
      this.PageCharts.SuspendLayout();
      this.GrpColors.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.EditTransparency)).BeginInit();
      this.GrpBorders.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.EditBorderRight)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditBorderBottom)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditBorderTop)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditBorderLeft)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.PicBorders)).BeginInit();
      this.GrpSizes.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.EditLinearPoint)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditRadarPoint)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditScatterPoint)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditBarWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditLineWidth)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditTextGaps)).BeginInit();
      this.GrpChartType.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.EditGridY)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditGridX)).BeginInit();
      this.GrpChatFonts.SuspendLayout();
      this.PageReports.SuspendLayout();
      this.PanelRptDisplay.SuspendLayout();
      this.GrpWeights.SuspendLayout();
      this.GrpFunction.SuspendLayout();
      this.GrpDecimals.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NumDistrib)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NumDefDet)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NumWeights)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NumFloat)).BeginInit();
      this.GrpRptFormat.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NumColumns)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NumSection)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.NumTable)).BeginInit();
      this.GrpGoodValues.SuspendLayout();
      this.GrpBadValues.SuspendLayout();
      this.GrpRptFont.SuspendLayout();
      this.PageEvaluation.SuspendLayout();
      this.GrpEvaluation.SuspendLayout();
      this.TabsSettings.SuspendLayout();
      this.PageJson.SuspendLayout();
      this.GrpJsonSettings.SuspendLayout();
      this.GrpJsonDecimals.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize)(this.EditJsonMemDecimals)).BeginInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditJsonFloatDecimals)).BeginInit();
      this.GrpJsonAttTypes.SuspendLayout();
      this.GrpJsonAltElements.SuspendLayout();
      this.GrpJsonModElements.SuspendLayout();
      this.SuspendLayout();
      // 
      // PanelCtrl
      // 
      this.PanelCtrl.Controls.Add(this.BtnCancel);
      this.PanelCtrl.Controls.Add(this.BtnOK);
      this.PanelCtrl.Dock = System.Windows.Forms.DockStyle.Bottom;
      this.PanelCtrl.Location = new System.Drawing.Point(0, 639);
      this.PanelCtrl.Name = "PanelCtrl";
      this.PanelCtrl.Size = new System.Drawing.Size(540, 49);
      this.PanelCtrl.TabIndex = 1;
      // 
      // BtnCancel
      // 
      this.BtnCancel.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.BtnCancel.CausesValidation = false;
      this.BtnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
      this.BtnCancel.Location = new System.Drawing.Point(101, 14);
      this.BtnCancel.Name = "BtnCancel";
      this.BtnCancel.Size = new System.Drawing.Size(75, 23);
      this.BtnCancel.TabIndex = 101;
      this.BtnCancel.Text = "&Cancel";
      this.BtnCancel.UseVisualStyleBackColor = true;
      // 
      // BtnOK
      // 
      this.BtnOK.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
      this.BtnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
      this.BtnOK.Location = new System.Drawing.Point(20, 14);
      this.BtnOK.Name = "BtnOK";
      this.BtnOK.Size = new System.Drawing.Size(75, 23);
      this.BtnOK.TabIndex = 100;
      this.BtnOK.Text = "&OK";
      this.BtnOK.UseVisualStyleBackColor = true;
      // 
      // PageAdvanced
      // 
      this.PageAdvanced.AutoScroll = true;
      this.PageAdvanced.Controls.Add(this.GrpAdvanced);
      this.PageAdvanced.Location = new System.Drawing.Point(4, 22);
      this.PageAdvanced.Name = "PageAdvanced";
      this.PageAdvanced.Padding = new System.Windows.Forms.Padding(3);
      this.PageAdvanced.Size = new System.Drawing.Size(532, 613);
      this.PageAdvanced.TabIndex = 4;
      this.PageAdvanced.Text = "Advanced";
      this.PageAdvanced.UseVisualStyleBackColor = true;
      // 
      // GrpAdvanced
      // 
      this.GrpAdvanced.Controls.Add(this.ChkCanMoveTabs);
      this.GrpAdvanced.Controls.Add(this.ChkBrowser);
      this.GrpAdvanced.Controls.Add(this.ChkHtmlReports);
      this.GrpAdvanced.Controls.Add(this.ChkModelProtect);
      this.GrpAdvanced.Controls.Add(this.ChkUndo);
      this.GrpAdvanced.Controls.Add(this.ChkLinking);
      this.GrpAdvanced.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpAdvanced.Location = new System.Drawing.Point(3, 3);
      this.GrpAdvanced.Name = "GrpAdvanced";
      this.GrpAdvanced.Size = new System.Drawing.Size(526, 146);
      this.GrpAdvanced.TabIndex = 2;
      this.GrpAdvanced.TabStop = false;
      this.GrpAdvanced.Text = "Advanced settings";
      // 
      // ChkCanMoveTabs
      // 
      this.ChkCanMoveTabs.AutoSize = true;
      this.ChkCanMoveTabs.Location = new System.Drawing.Point(10, 120);
      this.ChkCanMoveTabs.Name = "ChkCanMoveTabs";
      this.ChkCanMoveTabs.Size = new System.Drawing.Size(111, 17);
      this.ChkCanMoveTabs.TabIndex = 15;
      this.ChkCanMoveTabs.Text = "Allow moving tabs";
      this.ChkCanMoveTabs.UseVisualStyleBackColor = true;
      this.ChkCanMoveTabs.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkBrowser
      // 
      this.ChkBrowser.AutoSize = true;
      this.ChkBrowser.Location = new System.Drawing.Point(165, 72);
      this.ChkBrowser.Name = "ChkBrowser";
      this.ChkBrowser.Size = new System.Drawing.Size(155, 17);
      this.ChkBrowser.TabIndex = 13;
      this.ChkBrowser.Text = "Use default system browser";
      this.ChkBrowser.UseVisualStyleBackColor = true;
      this.ChkBrowser.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkHtmlReports
      // 
      this.ChkHtmlReports.AutoSize = true;
      this.ChkHtmlReports.Location = new System.Drawing.Point(10, 72);
      this.ChkHtmlReports.Name = "ChkHtmlReports";
      this.ChkHtmlReports.Size = new System.Drawing.Size(96, 17);
      this.ChkHtmlReports.TabIndex = 12;
      this.ChkHtmlReports.Text = "Reports in html";
      this.ChkHtmlReports.UseVisualStyleBackColor = true;
      this.ChkHtmlReports.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkModelProtect
      // 
      this.ChkModelProtect.AutoSize = true;
      this.ChkModelProtect.Location = new System.Drawing.Point(10, 96);
      this.ChkModelProtect.Name = "ChkModelProtect";
      this.ChkModelProtect.Size = new System.Drawing.Size(126, 17);
      this.ChkModelProtect.TabIndex = 14;
      this.ChkModelProtect.Text = "Disable model &editing";
      this.ChkModelProtect.UseVisualStyleBackColor = true;
      this.ChkModelProtect.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkUndo
      // 
      this.ChkUndo.AutoSize = true;
      this.ChkUndo.Location = new System.Drawing.Point(10, 48);
      this.ChkUndo.Name = "ChkUndo";
      this.ChkUndo.Size = new System.Drawing.Size(83, 17);
      this.ChkUndo.TabIndex = 11;
      this.ChkUndo.Text = "&Undo/Redo";
      this.ChkUndo.UseVisualStyleBackColor = true;
      this.ChkUndo.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkLinking
      // 
      this.ChkLinking.AutoSize = true;
      this.ChkLinking.Location = new System.Drawing.Point(10, 24);
      this.ChkLinking.Name = "ChkLinking";
      this.ChkLinking.Size = new System.Drawing.Size(121, 17);
      this.ChkLinking.TabIndex = 10;
      this.ChkLinking.Text = "&Link equal attributes";
      this.ChkLinking.UseVisualStyleBackColor = true;
      this.ChkLinking.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // PageImportExport
      // 
      this.PageImportExport.AutoScroll = true;
      this.PageImportExport.Controls.Add(this.GrpFncData);
      this.PageImportExport.Controls.Add(this.GrpAltData);
      this.PageImportExport.Location = new System.Drawing.Point(4, 22);
      this.PageImportExport.Name = "PageImportExport";
      this.PageImportExport.Padding = new System.Windows.Forms.Padding(3);
      this.PageImportExport.Size = new System.Drawing.Size(532, 613);
      this.PageImportExport.TabIndex = 5;
      this.PageImportExport.Text = "Import/Export";
      this.PageImportExport.UseVisualStyleBackColor = true;
      // 
      // GrpFncData
      // 
      this.GrpFncData.Controls.Add(this.ChkEntered);
      this.GrpFncData.Controls.Add(this.EditFncCsvFormat);
      this.GrpFncData.Controls.Add(this.LblFncCsvFormat);
      this.GrpFncData.Controls.Add(this.LblFncRules);
      this.GrpFncData.Controls.Add(this.EditFncRules);
      this.GrpFncData.Controls.Add(this.LblFncValues);
      this.GrpFncData.Controls.Add(this.EditFncValues);
      this.GrpFncData.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpFncData.Location = new System.Drawing.Point(3, 181);
      this.GrpFncData.Name = "GrpFncData";
      this.GrpFncData.Size = new System.Drawing.Size(526, 116);
      this.GrpFncData.TabIndex = 20;
      this.GrpFncData.TabStop = false;
      this.GrpFncData.Text = "Function data format";
      // 
      // ChkEntered
      // 
      this.ChkEntered.AutoSize = true;
      this.ChkEntered.Location = new System.Drawing.Point(252, 58);
      this.ChkEntered.Name = "ChkEntered";
      this.ChkEntered.Size = new System.Drawing.Size(142, 17);
      this.ChkEntered.TabIndex = 30;
      this.ChkEntered.Text = "Include 'Entered' column";
      this.ChkEntered.UseVisualStyleBackColor = true;
      this.ChkEntered.CheckedChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // EditFncCsvFormat
      // 
      this.EditFncCsvFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditFncCsvFormat.FormattingEnabled = true;
      this.EditFncCsvFormat.Items.AddRange(new object[] {
            "Local",
            "Invariant"});
      this.EditFncCsvFormat.Location = new System.Drawing.Point(90, 84);
      this.EditFncCsvFormat.Name = "EditFncCsvFormat";
      this.EditFncCsvFormat.Size = new System.Drawing.Size(150, 21);
      this.EditFncCsvFormat.TabIndex = 34;
      this.EditFncCsvFormat.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblFncCsvFormat
      // 
      this.LblFncCsvFormat.AutoSize = true;
      this.LblFncCsvFormat.Location = new System.Drawing.Point(10, 88);
      this.LblFncCsvFormat.Name = "LblFncCsvFormat";
      this.LblFncCsvFormat.Size = new System.Drawing.Size(60, 13);
      this.LblFncCsvFormat.TabIndex = 33;
      this.LblFncCsvFormat.Text = "CSV format";
      // 
      // LblFncRules
      // 
      this.LblFncRules.AutoSize = true;
      this.LblFncRules.Location = new System.Drawing.Point(10, 58);
      this.LblFncRules.Name = "LblFncRules";
      this.LblFncRules.Size = new System.Drawing.Size(34, 13);
      this.LblFncRules.TabIndex = 27;
      this.LblFncRules.Text = "&Rules";
      // 
      // EditFncRules
      // 
      this.EditFncRules.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditFncRules.FormattingEnabled = true;
      this.EditFncRules.Items.AddRange(new object[] {
            "All",
            "Entered only"});
      this.EditFncRules.Location = new System.Drawing.Point(90, 54);
      this.EditFncRules.Name = "EditFncRules";
      this.EditFncRules.Size = new System.Drawing.Size(150, 21);
      this.EditFncRules.TabIndex = 28;
      this.EditFncRules.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblFncValues
      // 
      this.LblFncValues.AutoSize = true;
      this.LblFncValues.Location = new System.Drawing.Point(10, 28);
      this.LblFncValues.Name = "LblFncValues";
      this.LblFncValues.Size = new System.Drawing.Size(39, 13);
      this.LblFncValues.TabIndex = 25;
      this.LblFncValues.Text = "Val&ues";
      // 
      // EditFncValues
      // 
      this.EditFncValues.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditFncValues.FormattingEnabled = true;
      this.EditFncValues.Items.AddRange(new object[] {
            "Base 0",
            "Base 1",
            "Text"});
      this.EditFncValues.Location = new System.Drawing.Point(90, 24);
      this.EditFncValues.Name = "EditFncValues";
      this.EditFncValues.Size = new System.Drawing.Size(150, 21);
      this.EditFncValues.TabIndex = 26;
      this.EditFncValues.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // GrpAltData
      // 
      this.GrpAltData.Controls.Add(this.LblAltAttId);
      this.GrpAltData.Controls.Add(this.EditAltAttId);
      this.GrpAltData.Controls.Add(this.LblCsvFormat);
      this.GrpAltData.Controls.Add(this.EditCsvFormat);
      this.GrpAltData.Controls.Add(this.LblAltIndent);
      this.GrpAltData.Controls.Add(this.EditAltIndent);
      this.GrpAltData.Controls.Add(this.LblAltOrientation);
      this.GrpAltData.Controls.Add(this.EditAltOrientation);
      this.GrpAltData.Controls.Add(this.LblAltAttributes);
      this.GrpAltData.Controls.Add(this.EditAltAttributes);
      this.GrpAltData.Controls.Add(this.LblAttValues);
      this.GrpAltData.Controls.Add(this.EditAltValues);
      this.GrpAltData.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpAltData.Location = new System.Drawing.Point(3, 3);
      this.GrpAltData.Name = "GrpAltData";
      this.GrpAltData.Size = new System.Drawing.Size(526, 178);
      this.GrpAltData.TabIndex = 10;
      this.GrpAltData.TabStop = false;
      this.GrpAltData.Text = "Alternatives data format";
      // 
      // LblAltAttId
      // 
      this.LblAltAttId.AutoSize = true;
      this.LblAltAttId.Location = new System.Drawing.Point(249, 58);
      this.LblAltAttId.Name = "LblAltAttId";
      this.LblAltAttId.Size = new System.Drawing.Size(85, 13);
      this.LblAltAttId.TabIndex = 34;
      this.LblAltAttId.Text = "represented with";
      // 
      // EditAltAttId
      // 
      this.EditAltAttId.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditAltAttId.FormattingEnabled = true;
      this.EditAltAttId.Items.AddRange(new object[] {
            "Names",
            "Ids",
            "Paths"});
      this.EditAltAttId.Location = new System.Drawing.Point(340, 54);
      this.EditAltAttId.Name = "EditAltAttId";
      this.EditAltAttId.Size = new System.Drawing.Size(150, 21);
      this.EditAltAttId.TabIndex = 27;
      this.EditAltAttId.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblCsvFormat
      // 
      this.LblCsvFormat.AutoSize = true;
      this.LblCsvFormat.Location = new System.Drawing.Point(10, 148);
      this.LblCsvFormat.Name = "LblCsvFormat";
      this.LblCsvFormat.Size = new System.Drawing.Size(60, 13);
      this.LblCsvFormat.TabIndex = 32;
      this.LblCsvFormat.Text = "&CSV format";
      // 
      // EditCsvFormat
      // 
      this.EditCsvFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditCsvFormat.FormattingEnabled = true;
      this.EditCsvFormat.Items.AddRange(new object[] {
            "Local",
            "Invariant"});
      this.EditCsvFormat.Location = new System.Drawing.Point(90, 144);
      this.EditCsvFormat.Name = "EditCsvFormat";
      this.EditCsvFormat.Size = new System.Drawing.Size(150, 21);
      this.EditCsvFormat.TabIndex = 31;
      this.EditCsvFormat.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblAltIndent
      // 
      this.LblAltIndent.AutoSize = true;
      this.LblAltIndent.Location = new System.Drawing.Point(10, 118);
      this.LblAltIndent.Name = "LblAltIndent";
      this.LblAltIndent.Size = new System.Drawing.Size(37, 13);
      this.LblAltIndent.TabIndex = 30;
      this.LblAltIndent.Text = "&Indent";
      // 
      // EditAltIndent
      // 
      this.EditAltIndent.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditAltIndent.FormattingEnabled = true;
      this.EditAltIndent.Items.AddRange(new object[] {
            "Indent tree levels",
            "Do not indent"});
      this.EditAltIndent.Location = new System.Drawing.Point(90, 114);
      this.EditAltIndent.Name = "EditAltIndent";
      this.EditAltIndent.Size = new System.Drawing.Size(150, 21);
      this.EditAltIndent.TabIndex = 30;
      this.EditAltIndent.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblAltOrientation
      // 
      this.LblAltOrientation.AutoSize = true;
      this.LblAltOrientation.Location = new System.Drawing.Point(10, 88);
      this.LblAltOrientation.Name = "LblAltOrientation";
      this.LblAltOrientation.Size = new System.Drawing.Size(58, 13);
      this.LblAltOrientation.TabIndex = 28;
      this.LblAltOrientation.Text = "&Orientation";
      // 
      // EditAltOrientation
      // 
      this.EditAltOrientation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditAltOrientation.FormattingEnabled = true;
      this.EditAltOrientation.Items.AddRange(new object[] {
            "Attributes \\ Alternatives",
            "Alternatives \\ Attributes"});
      this.EditAltOrientation.Location = new System.Drawing.Point(90, 84);
      this.EditAltOrientation.Name = "EditAltOrientation";
      this.EditAltOrientation.Size = new System.Drawing.Size(150, 21);
      this.EditAltOrientation.TabIndex = 28;
      this.EditAltOrientation.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblAltAttributes
      // 
      this.LblAltAttributes.AutoSize = true;
      this.LblAltAttributes.Location = new System.Drawing.Point(10, 58);
      this.LblAltAttributes.Name = "LblAltAttributes";
      this.LblAltAttributes.Size = new System.Drawing.Size(51, 13);
      this.LblAltAttributes.TabIndex = 25;
      this.LblAltAttributes.Text = "&Attributes";
      // 
      // EditAltAttributes
      // 
      this.EditAltAttributes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditAltAttributes.FormattingEnabled = true;
      this.EditAltAttributes.Items.AddRange(new object[] {
            "All",
            "Basic"});
      this.EditAltAttributes.Location = new System.Drawing.Point(90, 54);
      this.EditAltAttributes.Name = "EditAltAttributes";
      this.EditAltAttributes.Size = new System.Drawing.Size(150, 21);
      this.EditAltAttributes.TabIndex = 26;
      this.EditAltAttributes.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblAttValues
      // 
      this.LblAttValues.AutoSize = true;
      this.LblAttValues.Location = new System.Drawing.Point(10, 28);
      this.LblAttValues.Name = "LblAttValues";
      this.LblAttValues.Size = new System.Drawing.Size(39, 13);
      this.LblAttValues.TabIndex = 23;
      this.LblAttValues.Text = "&Values";
      // 
      // EditAltValues
      // 
      this.EditAltValues.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditAltValues.FormattingEnabled = true;
      this.EditAltValues.Items.AddRange(new object[] {
            "Base 0",
            "Base 1",
            "Text",
            "DEXi strings"});
      this.EditAltValues.Location = new System.Drawing.Point(90, 24);
      this.EditAltValues.Name = "EditAltValues";
      this.EditAltValues.Size = new System.Drawing.Size(150, 21);
      this.EditAltValues.TabIndex = 24;
      this.EditAltValues.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // PageCharts
      // 
      this.PageCharts.AutoScroll = true;
      this.PageCharts.Controls.Add(this.GrpColors);
      this.PageCharts.Controls.Add(this.GrpBorders);
      this.PageCharts.Controls.Add(this.GrpSizes);
      this.PageCharts.Controls.Add(this.GrpChartType);
      this.PageCharts.Controls.Add(this.GrpChatFonts);
      this.PageCharts.Location = new System.Drawing.Point(4, 22);
      this.PageCharts.Name = "PageCharts";
      this.PageCharts.Padding = new System.Windows.Forms.Padding(3);
      this.PageCharts.Size = new System.Drawing.Size(532, 613);
      this.PageCharts.TabIndex = 0;
      this.PageCharts.Text = "Charts";
      this.PageCharts.UseVisualStyleBackColor = true;
      // 
      // GrpColors
      // 
      this.GrpColors.Controls.Add(this.PanelNeutralPoint);
      this.GrpColors.Controls.Add(this.PanelUndefinedPoint);
      this.GrpColors.Controls.Add(this.PanelAreaColor);
      this.GrpColors.Controls.Add(this.PanelBackgroundColor);
      this.GrpColors.Controls.Add(this.BtnUndefinedPoint);
      this.GrpColors.Controls.Add(this.BtnNeutralPoint);
      this.GrpColors.Controls.Add(this.BtnAreaColor);
      this.GrpColors.Controls.Add(this.EditTransparency);
      this.GrpColors.Controls.Add(this.LblTransparency);
      this.GrpColors.Controls.Add(this.BtnBackgroundColor);
      this.GrpColors.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpColors.Location = new System.Drawing.Point(3, 371);
      this.GrpColors.Name = "GrpColors";
      this.GrpColors.Size = new System.Drawing.Size(526, 168);
      this.GrpColors.TabIndex = 50;
      this.GrpColors.TabStop = false;
      this.GrpColors.Text = "&Colors";
      // 
      // PanelNeutralPoint
      // 
      this.PanelNeutralPoint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PanelNeutralPoint.Location = new System.Drawing.Point(203, 106);
      this.PanelNeutralPoint.Name = "PanelNeutralPoint";
      this.PanelNeutralPoint.Size = new System.Drawing.Size(23, 23);
      this.PanelNeutralPoint.TabIndex = 25;
      // 
      // PanelUndefinedPoint
      // 
      this.PanelUndefinedPoint.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PanelUndefinedPoint.Location = new System.Drawing.Point(203, 136);
      this.PanelUndefinedPoint.Name = "PanelUndefinedPoint";
      this.PanelUndefinedPoint.Size = new System.Drawing.Size(23, 23);
      this.PanelUndefinedPoint.TabIndex = 25;
      // 
      // PanelAreaColor
      // 
      this.PanelAreaColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PanelAreaColor.Location = new System.Drawing.Point(203, 76);
      this.PanelAreaColor.Name = "PanelAreaColor";
      this.PanelAreaColor.Size = new System.Drawing.Size(23, 23);
      this.PanelAreaColor.TabIndex = 25;
      // 
      // PanelBackgroundColor
      // 
      this.PanelBackgroundColor.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
      this.PanelBackgroundColor.Location = new System.Drawing.Point(203, 46);
      this.PanelBackgroundColor.Name = "PanelBackgroundColor";
      this.PanelBackgroundColor.Size = new System.Drawing.Size(23, 23);
      this.PanelBackgroundColor.TabIndex = 24;
      // 
      // BtnUndefinedPoint
      // 
      this.BtnUndefinedPoint.Location = new System.Drawing.Point(11, 136);
      this.BtnUndefinedPoint.Name = "BtnUndefinedPoint";
      this.BtnUndefinedPoint.Size = new System.Drawing.Size(160, 23);
      this.BtnUndefinedPoint.TabIndex = 55;
      this.BtnUndefinedPoint.Text = "Undefined point ...";
      this.BtnUndefinedPoint.UseVisualStyleBackColor = true;
      this.BtnUndefinedPoint.Click += new System.EventHandler(this.BtnUndefinedPoint_Click);
      // 
      // BtnNeutralPoint
      // 
      this.BtnNeutralPoint.Location = new System.Drawing.Point(11, 106);
      this.BtnNeutralPoint.Name = "BtnNeutralPoint";
      this.BtnNeutralPoint.Size = new System.Drawing.Size(160, 23);
      this.BtnNeutralPoint.TabIndex = 54;
      this.BtnNeutralPoint.Text = "Neutral point ...";
      this.BtnNeutralPoint.UseVisualStyleBackColor = true;
      this.BtnNeutralPoint.Click += new System.EventHandler(this.BtnNeutralPoint_Click);
      // 
      // BtnAreaColor
      // 
      this.BtnAreaColor.Location = new System.Drawing.Point(10, 76);
      this.BtnAreaColor.Name = "BtnAreaColor";
      this.BtnAreaColor.Size = new System.Drawing.Size(160, 23);
      this.BtnAreaColor.TabIndex = 53;
      this.BtnAreaColor.Text = "Chart area ...";
      this.BtnAreaColor.UseVisualStyleBackColor = true;
      this.BtnAreaColor.Click += new System.EventHandler(this.BtnAreaColor_Click);
      // 
      // EditTransparency
      // 
      this.EditTransparency.Location = new System.Drawing.Point(120, 20);
      this.EditTransparency.Name = "EditTransparency";
      this.EditTransparency.Size = new System.Drawing.Size(50, 20);
      this.EditTransparency.TabIndex = 51;
      this.EditTransparency.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditTransparency.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // LblTransparency
      // 
      this.LblTransparency.AutoSize = true;
      this.LblTransparency.Location = new System.Drawing.Point(8, 24);
      this.LblTransparency.Name = "LblTransparency";
      this.LblTransparency.Size = new System.Drawing.Size(89, 13);
      this.LblTransparency.TabIndex = 13;
      this.LblTransparency.Text = "&Transparency [%]";
      // 
      // BtnBackgroundColor
      // 
      this.BtnBackgroundColor.Location = new System.Drawing.Point(10, 46);
      this.BtnBackgroundColor.Name = "BtnBackgroundColor";
      this.BtnBackgroundColor.Size = new System.Drawing.Size(160, 23);
      this.BtnBackgroundColor.TabIndex = 52;
      this.BtnBackgroundColor.Text = "Background ...";
      this.BtnBackgroundColor.UseVisualStyleBackColor = true;
      this.BtnBackgroundColor.Click += new System.EventHandler(this.BtnBackgroundColor_Click);
      // 
      // GrpBorders
      // 
      this.GrpBorders.Controls.Add(this.EditBorderRight);
      this.GrpBorders.Controls.Add(this.EditBorderBottom);
      this.GrpBorders.Controls.Add(this.EditBorderTop);
      this.GrpBorders.Controls.Add(this.EditBorderLeft);
      this.GrpBorders.Controls.Add(this.PicBorders);
      this.GrpBorders.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpBorders.Location = new System.Drawing.Point(3, 272);
      this.GrpBorders.Name = "GrpBorders";
      this.GrpBorders.Size = new System.Drawing.Size(526, 99);
      this.GrpBorders.TabIndex = 40;
      this.GrpBorders.TabStop = false;
      this.GrpBorders.Text = "Default chart &borders";
      // 
      // EditBorderRight
      // 
      this.EditBorderRight.Location = new System.Drawing.Point(176, 44);
      this.EditBorderRight.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
      this.EditBorderRight.Name = "EditBorderRight";
      this.EditBorderRight.Size = new System.Drawing.Size(50, 20);
      this.EditBorderRight.TabIndex = 5;
      this.EditBorderRight.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditBorderRight.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // EditBorderBottom
      // 
      this.EditBorderBottom.Location = new System.Drawing.Point(120, 69);
      this.EditBorderBottom.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
      this.EditBorderBottom.Name = "EditBorderBottom";
      this.EditBorderBottom.Size = new System.Drawing.Size(50, 20);
      this.EditBorderBottom.TabIndex = 4;
      this.EditBorderBottom.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditBorderBottom.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // EditBorderTop
      // 
      this.EditBorderTop.Location = new System.Drawing.Point(120, 19);
      this.EditBorderTop.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
      this.EditBorderTop.Name = "EditBorderTop";
      this.EditBorderTop.Size = new System.Drawing.Size(50, 20);
      this.EditBorderTop.TabIndex = 3;
      this.EditBorderTop.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditBorderTop.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // EditBorderLeft
      // 
      this.EditBorderLeft.Location = new System.Drawing.Point(64, 44);
      this.EditBorderLeft.Maximum = new decimal(new int[] { 200, 0, 0, 0 });
      this.EditBorderLeft.Name = "EditBorderLeft";
      this.EditBorderLeft.Size = new System.Drawing.Size(50, 20);
      this.EditBorderLeft.TabIndex = 2;
      this.EditBorderLeft.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditBorderLeft.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // PicBorders
      // 
      this.PicBorders.Image = global::DEXiWin.Properties.Resources.TextBorder;
      this.PicBorders.Location = new System.Drawing.Point(120, 43);
      this.PicBorders.Name = "PicBorders";
      this.PicBorders.Size = new System.Drawing.Size(50, 22);
      this.PicBorders.SizeMode = System.Windows.Forms.PictureBoxSizeMode.AutoSize;
      this.PicBorders.TabIndex = 0;
      this.PicBorders.TabStop = false;
      // 
      // GrpSizes
      // 
      this.GrpSizes.Controls.Add(this.LblLinear);
      this.GrpSizes.Controls.Add(this.EditLinearPoint);
      this.GrpSizes.Controls.Add(this.LblRadar);
      this.GrpSizes.Controls.Add(this.EditRadarPoint);
      this.GrpSizes.Controls.Add(this.LblScatter);
      this.GrpSizes.Controls.Add(this.EditScatterPoint);
      this.GrpSizes.Controls.Add(this.EditBarWidth);
      this.GrpSizes.Controls.Add(this.LblBarWidth);
      this.GrpSizes.Controls.Add(this.EditLineWidth);
      this.GrpSizes.Controls.Add(this.LblLineWidth);
      this.GrpSizes.Controls.Add(this.EditTextGaps);
      this.GrpSizes.Controls.Add(this.LblTextGaps);
      this.GrpSizes.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpSizes.Location = new System.Drawing.Point(3, 174);
      this.GrpSizes.Name = "GrpSizes";
      this.GrpSizes.Size = new System.Drawing.Size(526, 98);
      this.GrpSizes.TabIndex = 30;
      this.GrpSizes.TabStop = false;
      this.GrpSizes.Text = "&Sizes";
      // 
      // LblLinear
      // 
      this.LblLinear.AutoSize = true;
      this.LblLinear.Location = new System.Drawing.Point(200, 72);
      this.LblLinear.Name = "LblLinear";
      this.LblLinear.Size = new System.Drawing.Size(120, 13);
      this.LblLinear.TabIndex = 17;
      this.LblLinear.Text = "Linear chart point radius";
      // 
      // EditLinearPoint
      // 
      this.EditLinearPoint.Location = new System.Drawing.Point(320, 68);
      this.EditLinearPoint.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
      this.EditLinearPoint.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditLinearPoint.Name = "EditLinearPoint";
      this.EditLinearPoint.Size = new System.Drawing.Size(50, 20);
      this.EditLinearPoint.TabIndex = 16;
      this.EditLinearPoint.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditLinearPoint.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // LblRadar
      // 
      this.LblRadar.AutoSize = true;
      this.LblRadar.Location = new System.Drawing.Point(200, 48);
      this.LblRadar.Name = "LblRadar";
      this.LblRadar.Size = new System.Drawing.Size(93, 13);
      this.LblRadar.TabIndex = 15;
      this.LblRadar.Text = "Radar point radius";
      // 
      // EditRadarPoint
      // 
      this.EditRadarPoint.Location = new System.Drawing.Point(320, 44);
      this.EditRadarPoint.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
      this.EditRadarPoint.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditRadarPoint.Name = "EditRadarPoint";
      this.EditRadarPoint.Size = new System.Drawing.Size(50, 20);
      this.EditRadarPoint.TabIndex = 14;
      this.EditRadarPoint.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditRadarPoint.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // LblScatter
      // 
      this.LblScatter.AutoSize = true;
      this.LblScatter.Location = new System.Drawing.Point(200, 24);
      this.LblScatter.Name = "LblScatter";
      this.LblScatter.Size = new System.Drawing.Size(98, 13);
      this.LblScatter.TabIndex = 13;
      this.LblScatter.Text = "Scatter point radius";
      // 
      // EditScatterPoint
      // 
      this.EditScatterPoint.Location = new System.Drawing.Point(320, 20);
      this.EditScatterPoint.Maximum = new decimal(new int[] { 20, 0, 0, 0 });
      this.EditScatterPoint.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditScatterPoint.Name = "EditScatterPoint";
      this.EditScatterPoint.Size = new System.Drawing.Size(50, 20);
      this.EditScatterPoint.TabIndex = 12;
      this.EditScatterPoint.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditScatterPoint.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // EditBarWidth
      // 
      this.EditBarWidth.Location = new System.Drawing.Point(120, 68);
      this.EditBarWidth.Maximum = new decimal(new int[] { 99, 0, 0, 0 });
      this.EditBarWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditBarWidth.Name = "EditBarWidth";
      this.EditBarWidth.Size = new System.Drawing.Size(50, 20);
      this.EditBarWidth.TabIndex = 10;
      this.EditBarWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditBarWidth.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // LblBarWidth
      // 
      this.LblBarWidth.AutoSize = true;
      this.LblBarWidth.Location = new System.Drawing.Point(12, 72);
      this.LblBarWidth.Name = "LblBarWidth";
      this.LblBarWidth.Size = new System.Drawing.Size(68, 13);
      this.LblBarWidth.TabIndex = 9;
      this.LblBarWidth.Text = "&Bar width [%]";
      // 
      // EditLineWidth
      // 
      this.EditLineWidth.Location = new System.Drawing.Point(120, 44);
      this.EditLineWidth.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
      this.EditLineWidth.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditLineWidth.Name = "EditLineWidth";
      this.EditLineWidth.Size = new System.Drawing.Size(50, 20);
      this.EditLineWidth.TabIndex = 8;
      this.EditLineWidth.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditLineWidth.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // LblLineWidth
      // 
      this.LblLineWidth.AutoSize = true;
      this.LblLineWidth.Location = new System.Drawing.Point(12, 48);
      this.LblLineWidth.Name = "LblLineWidth";
      this.LblLineWidth.Size = new System.Drawing.Size(55, 13);
      this.LblLineWidth.TabIndex = 7;
      this.LblLineWidth.Text = "Line &width";
      // 
      // EditTextGaps
      // 
      this.EditTextGaps.Location = new System.Drawing.Point(120, 20);
      this.EditTextGaps.Maximum = new decimal(new int[] { 30, 0, 0, 0 });
      this.EditTextGaps.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditTextGaps.Name = "EditTextGaps";
      this.EditTextGaps.Size = new System.Drawing.Size(50, 20);
      this.EditTextGaps.TabIndex = 6;
      this.EditTextGaps.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditTextGaps.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // LblTextGaps
      // 
      this.LblTextGaps.AutoSize = true;
      this.LblTextGaps.Location = new System.Drawing.Point(12, 24);
      this.LblTextGaps.Name = "LblTextGaps";
      this.LblTextGaps.Size = new System.Drawing.Size(54, 13);
      this.LblTextGaps.TabIndex = 5;
      this.LblTextGaps.Text = "Text &gaps";
      // 
      // GrpChartType
      // 
      this.GrpChartType.Controls.Add(this.EditGridY);
      this.GrpChartType.Controls.Add(this.LblTimes);
      this.GrpChartType.Controls.Add(this.EditGridX);
      this.GrpChartType.Controls.Add(this.LblGrid);
      this.GrpChartType.Controls.Add(this.EditChartType);
      this.GrpChartType.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpChartType.Location = new System.Drawing.Point(3, 119);
      this.GrpChartType.Name = "GrpChartType";
      this.GrpChartType.Size = new System.Drawing.Size(526, 55);
      this.GrpChartType.TabIndex = 20;
      this.GrpChartType.TabStop = false;
      this.GrpChartType.Text = "Chart type for more than two selected attributes";
      // 
      // EditGridY
      // 
      this.EditGridY.Location = new System.Drawing.Point(312, 20);
      this.EditGridY.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
      this.EditGridY.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditGridY.Name = "EditGridY";
      this.EditGridY.Size = new System.Drawing.Size(50, 20);
      this.EditGridY.TabIndex = 6;
      this.EditGridY.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditGridY.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // LblTimes
      // 
      this.LblTimes.AutoSize = true;
      this.LblTimes.Location = new System.Drawing.Point(295, 24);
      this.LblTimes.Name = "LblTimes";
      this.LblTimes.Size = new System.Drawing.Size(13, 13);
      this.LblTimes.TabIndex = 5;
      this.LblTimes.Text = "×";
      // 
      // EditGridX
      // 
      this.EditGridX.Location = new System.Drawing.Point(241, 20);
      this.EditGridX.Maximum = new decimal(new int[] { 5, 0, 0, 0 });
      this.EditGridX.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditGridX.Name = "EditGridX";
      this.EditGridX.Size = new System.Drawing.Size(50, 20);
      this.EditGridX.TabIndex = 4;
      this.EditGridX.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditGridX.ValueChanged += new System.EventHandler(this.EditChart_ValueChanged);
      this.EditGridX.Click += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // LblGrid
      // 
      this.LblGrid.AutoSize = true;
      this.LblGrid.Location = new System.Drawing.Point(200, 24);
      this.LblGrid.Name = "LblGrid";
      this.LblGrid.Size = new System.Drawing.Size(26, 13);
      this.LblGrid.TabIndex = 1;
      this.LblGrid.Text = "Grid";
      // 
      // EditChartType
      // 
      this.EditChartType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditChartType.FormattingEnabled = true;
      this.EditChartType.Items.AddRange(new object[] {
            "Radar",
            "Radar Grid",
            "Linear"});
      this.EditChartType.Location = new System.Drawing.Point(10, 20);
      this.EditChartType.Name = "EditChartType";
      this.EditChartType.Size = new System.Drawing.Size(160, 21);
      this.EditChartType.TabIndex = 1;
      this.EditChartType.SelectedIndexChanged += new System.EventHandler(this.EditChart_ValueChanged);
      // 
      // GrpChatFonts
      // 
      this.GrpChatFonts.Controls.Add(this.LblAltFont);
      this.GrpChatFonts.Controls.Add(this.BtnAltFont);
      this.GrpChatFonts.Controls.Add(this.LblValFont);
      this.GrpChatFonts.Controls.Add(this.BtnVBalFont);
      this.GrpChatFonts.Controls.Add(this.LblAttFont);
      this.GrpChatFonts.Controls.Add(this.BtnChartResetFonts);
      this.GrpChatFonts.Controls.Add(this.BtnChartAttFont);
      this.GrpChatFonts.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpChatFonts.Location = new System.Drawing.Point(3, 3);
      this.GrpChatFonts.Name = "GrpChatFonts";
      this.GrpChatFonts.Size = new System.Drawing.Size(526, 116);
      this.GrpChatFonts.TabIndex = 10;
      this.GrpChatFonts.TabStop = false;
      this.GrpChatFonts.Text = "Fonts";
      // 
      // LblAltFont
      // 
      this.LblAltFont.AutoSize = true;
      this.LblAltFont.BackColor = System.Drawing.SystemColors.Window;
      this.LblAltFont.Location = new System.Drawing.Point(200, 23);
      this.LblAltFont.Name = "LblAltFont";
      this.LblAltFont.Size = new System.Drawing.Size(86, 13);
      this.LblAltFont.TabIndex = 21;
      this.LblAltFont.Text = "Alternative name";
      // 
      // BtnAltFont
      // 
      this.BtnAltFont.Location = new System.Drawing.Point(10, 18);
      this.BtnAltFont.Name = "BtnAltFont";
      this.BtnAltFont.Size = new System.Drawing.Size(160, 23);
      this.BtnAltFont.TabIndex = 14;
      this.BtnAltFont.Text = "A&lternatives...";
      this.BtnAltFont.UseVisualStyleBackColor = true;
      this.BtnAltFont.Click += new System.EventHandler(this.BtnAltFont_Click);
      // 
      // LblValFont
      // 
      this.LblValFont.AutoSize = true;
      this.LblValFont.BackColor = System.Drawing.SystemColors.Window;
      this.LblValFont.Location = new System.Drawing.Point(200, 83);
      this.LblValFont.Name = "LblValFont";
      this.LblValFont.Size = new System.Drawing.Size(34, 13);
      this.LblValFont.TabIndex = 19;
      this.LblValFont.Text = "Value";
      // 
      // BtnVBalFont
      // 
      this.BtnVBalFont.Location = new System.Drawing.Point(10, 78);
      this.BtnVBalFont.Name = "BtnVBalFont";
      this.BtnVBalFont.Size = new System.Drawing.Size(160, 23);
      this.BtnVBalFont.TabIndex = 18;
      this.BtnVBalFont.Text = "&Values...";
      this.BtnVBalFont.UseVisualStyleBackColor = true;
      this.BtnVBalFont.Click += new System.EventHandler(this.BtnValFont_Click);
      // 
      // LblAttFont
      // 
      this.LblAttFont.AutoSize = true;
      this.LblAttFont.BackColor = System.Drawing.SystemColors.Window;
      this.LblAttFont.Location = new System.Drawing.Point(200, 53);
      this.LblAttFont.Name = "LblAttFont";
      this.LblAttFont.Size = new System.Drawing.Size(75, 13);
      this.LblAttFont.TabIndex = 17;
      this.LblAttFont.Text = "Attribute name";
      // 
      // BtnChartResetFonts
      // 
      this.BtnChartResetFonts.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
      this.BtnChartResetFonts.Location = new System.Drawing.Point(420, 18);
      this.BtnChartResetFonts.Name = "BtnChartResetFonts";
      this.BtnChartResetFonts.Size = new System.Drawing.Size(100, 23);
      this.BtnChartResetFonts.TabIndex = 19;
      this.BtnChartResetFonts.Text = "&Reset chart fonts";
      this.BtnChartResetFonts.UseVisualStyleBackColor = true;
      this.BtnChartResetFonts.Click += new System.EventHandler(this.BtnChartResetFonts_Click);
      // 
      // BtnChartAttFont
      // 
      this.BtnChartAttFont.Location = new System.Drawing.Point(10, 48);
      this.BtnChartAttFont.Name = "BtnChartAttFont";
      this.BtnChartAttFont.Size = new System.Drawing.Size(160, 23);
      this.BtnChartAttFont.TabIndex = 15;
      this.BtnChartAttFont.Text = "A&ttributes...";
      this.BtnChartAttFont.UseVisualStyleBackColor = true;
      this.BtnChartAttFont.Click += new System.EventHandler(this.BtnChartAttFont_Click);
      // 
      // PageReports
      // 
      this.PageReports.Controls.Add(this.PanelRptDisplay);
      this.PageReports.Controls.Add(this.GrpDecimals);
      this.PageReports.Controls.Add(this.GrpRptFormat);
      this.PageReports.Controls.Add(this.GrpGoodValues);
      this.PageReports.Controls.Add(this.GrpBadValues);
      this.PageReports.Controls.Add(this.GrpRptFont);
      this.PageReports.Location = new System.Drawing.Point(4, 22);
      this.PageReports.Name = "PageReports";
      this.PageReports.Padding = new System.Windows.Forms.Padding(3);
      this.PageReports.Size = new System.Drawing.Size(532, 613);
      this.PageReports.TabIndex = 1;
      this.PageReports.Text = "Reports";
      this.PageReports.UseVisualStyleBackColor = true;
      // 
      // PanelRptDisplay
      // 
      this.PanelRptDisplay.Controls.Add(this.GrpWeights);
      this.PanelRptDisplay.Controls.Add(this.GrpFunction);
      this.PanelRptDisplay.Dock = System.Windows.Forms.DockStyle.Top;
      this.PanelRptDisplay.Location = new System.Drawing.Point(3, 390);
      this.PanelRptDisplay.Name = "PanelRptDisplay";
      this.PanelRptDisplay.Size = new System.Drawing.Size(526, 190);
      this.PanelRptDisplay.TabIndex = 60;
      // 
      // GrpWeights
      // 
      this.GrpWeights.Controls.Add(this.ChkWeiAdvGlobal);
      this.GrpWeights.Controls.Add(this.ChkWeiAdvLocal);
      this.GrpWeights.Controls.Add(this.ChkWeiGlobalNormalized);
      this.GrpWeights.Controls.Add(this.ChkWeiLocalNormalized);
      this.GrpWeights.Controls.Add(this.ChkWeiGlobal);
      this.GrpWeights.Controls.Add(this.ChkWeiLocal);
      this.GrpWeights.Dock = System.Windows.Forms.DockStyle.Fill;
      this.GrpWeights.Location = new System.Drawing.Point(260, 0);
      this.GrpWeights.Name = "GrpWeights";
      this.GrpWeights.Size = new System.Drawing.Size(266, 190);
      this.GrpWeights.TabIndex = 70;
      this.GrpWeights.TabStop = false;
      this.GrpWeights.Text = "Displaying &weights";
      // 
      // ChkWeiAdvGlobal
      // 
      this.ChkWeiAdvGlobal.AutoSize = true;
      this.ChkWeiAdvGlobal.Location = new System.Drawing.Point(12, 125);
      this.ChkWeiAdvGlobal.Name = "ChkWeiAdvGlobal";
      this.ChkWeiAdvGlobal.Size = new System.Drawing.Size(107, 17);
      this.ChkWeiAdvGlobal.TabIndex = 76;
      this.ChkWeiAdvGlobal.Text = "Global advanced";
      this.ChkWeiAdvGlobal.UseVisualStyleBackColor = true;
      this.ChkWeiAdvGlobal.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkWeiAdvLocal
      // 
      this.ChkWeiAdvLocal.AutoSize = true;
      this.ChkWeiAdvLocal.Location = new System.Drawing.Point(12, 105);
      this.ChkWeiAdvLocal.Name = "ChkWeiAdvLocal";
      this.ChkWeiAdvLocal.Size = new System.Drawing.Size(103, 17);
      this.ChkWeiAdvLocal.TabIndex = 75;
      this.ChkWeiAdvLocal.Text = "Local advanced";
      this.ChkWeiAdvLocal.UseVisualStyleBackColor = true;
      this.ChkWeiAdvLocal.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkWeiGlobalNormalized
      // 
      this.ChkWeiGlobalNormalized.AutoSize = true;
      this.ChkWeiGlobalNormalized.Location = new System.Drawing.Point(12, 85);
      this.ChkWeiGlobalNormalized.Name = "ChkWeiGlobalNormalized";
      this.ChkWeiGlobalNormalized.Size = new System.Drawing.Size(109, 17);
      this.ChkWeiGlobalNormalized.TabIndex = 74;
      this.ChkWeiGlobalNormalized.Text = "Global normali&zed";
      this.ChkWeiGlobalNormalized.UseVisualStyleBackColor = true;
      this.ChkWeiGlobalNormalized.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkWeiLocalNormalized
      // 
      this.ChkWeiLocalNormalized.AutoSize = true;
      this.ChkWeiLocalNormalized.Location = new System.Drawing.Point(12, 65);
      this.ChkWeiLocalNormalized.Name = "ChkWeiLocalNormalized";
      this.ChkWeiLocalNormalized.Size = new System.Drawing.Size(105, 17);
      this.ChkWeiLocalNormalized.TabIndex = 73;
      this.ChkWeiLocalNormalized.Text = "Local &normalized";
      this.ChkWeiLocalNormalized.UseVisualStyleBackColor = true;
      this.ChkWeiLocalNormalized.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkWeiGlobal
      // 
      this.ChkWeiGlobal.AutoSize = true;
      this.ChkWeiGlobal.Location = new System.Drawing.Point(12, 45);
      this.ChkWeiGlobal.Name = "ChkWeiGlobal";
      this.ChkWeiGlobal.Size = new System.Drawing.Size(56, 17);
      this.ChkWeiGlobal.TabIndex = 72;
      this.ChkWeiGlobal.Text = "&Global";
      this.ChkWeiGlobal.UseVisualStyleBackColor = true;
      this.ChkWeiGlobal.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkWeiLocal
      // 
      this.ChkWeiLocal.AutoSize = true;
      this.ChkWeiLocal.Location = new System.Drawing.Point(12, 25);
      this.ChkWeiLocal.Name = "ChkWeiLocal";
      this.ChkWeiLocal.Size = new System.Drawing.Size(52, 17);
      this.ChkWeiLocal.TabIndex = 71;
      this.ChkWeiLocal.Text = "&Local";
      this.ChkWeiLocal.UseVisualStyleBackColor = true;
      this.ChkWeiLocal.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // GrpFunction
      // 
      this.GrpFunction.Controls.Add(this.ChkFunctDerivatives);
      this.GrpFunction.Controls.Add(this.ChkFunctProperties);
      this.GrpFunction.Controls.Add(this.ChkFunctNumericValues);
      this.GrpFunction.Controls.Add(this.ChkFunctStatus);
      this.GrpFunction.Controls.Add(this.ChkFunctEntered);
      this.GrpFunction.Controls.Add(this.ChkFunctNormWeight);
      this.GrpFunction.Controls.Add(this.ChkFunctWeights);
      this.GrpFunction.Controls.Add(this.ChkFunctNumbers);
      this.GrpFunction.Controls.Add(this.EditFunctRepresentation);
      this.GrpFunction.Controls.Add(this.LblFunctRepresentation);
      this.GrpFunction.Dock = System.Windows.Forms.DockStyle.Left;
      this.GrpFunction.Location = new System.Drawing.Point(0, 0);
      this.GrpFunction.Name = "GrpFunction";
      this.GrpFunction.Size = new System.Drawing.Size(260, 190);
      this.GrpFunction.TabIndex = 60;
      this.GrpFunction.TabStop = false;
      this.GrpFunction.Text = "Displaying aggregation functions";
      // 
      // ChkFunctDerivatives
      // 
      this.ChkFunctDerivatives.AutoSize = true;
      this.ChkFunctDerivatives.Location = new System.Drawing.Point(12, 170);
      this.ChkFunctDerivatives.Name = "ChkFunctDerivatives";
      this.ChkFunctDerivatives.Size = new System.Drawing.Size(190, 17);
      this.ChkFunctDerivatives.TabIndex = 69;
      this.ChkFunctDerivatives.Text = "Show derivatives (with Elementary)";
      this.ChkFunctDerivatives.UseVisualStyleBackColor = true;
      this.ChkFunctDerivatives.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkFunctProperties
      // 
      this.ChkFunctProperties.AutoSize = true;
      this.ChkFunctProperties.Location = new System.Drawing.Point(12, 130);
      this.ChkFunctProperties.Name = "ChkFunctProperties";
      this.ChkFunctProperties.Size = new System.Drawing.Size(143, 17);
      this.ChkFunctProperties.TabIndex = 67;
      this.ChkFunctProperties.Text = "Show function &properties";
      this.ChkFunctProperties.UseVisualStyleBackColor = true;
      this.ChkFunctProperties.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkFunctNumericValues
      // 
      this.ChkFunctNumericValues.AutoSize = true;
      this.ChkFunctNumericValues.Location = new System.Drawing.Point(12, 150);
      this.ChkFunctNumericValues.Name = "ChkFunctNumericValues";
      this.ChkFunctNumericValues.Size = new System.Drawing.Size(233, 17);
      this.ChkFunctNumericValues.TabIndex = 68;
      this.ChkFunctNumericValues.Text = "Show numeric evaluations (with Elementary)";
      this.ChkFunctNumericValues.UseVisualStyleBackColor = true;
      this.ChkFunctNumericValues.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkFunctStatus
      // 
      this.ChkFunctStatus.AutoSize = true;
      this.ChkFunctStatus.Location = new System.Drawing.Point(12, 110);
      this.ChkFunctStatus.Name = "ChkFunctStatus";
      this.ChkFunctStatus.Size = new System.Drawing.Size(125, 17);
      this.ChkFunctStatus.TabIndex = 66;
      this.ChkFunctStatus.Text = "Show function s&tatus";
      this.ChkFunctStatus.UseVisualStyleBackColor = true;
      this.ChkFunctStatus.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkFunctEntered
      // 
      this.ChkFunctEntered.AutoSize = true;
      this.ChkFunctEntered.Location = new System.Drawing.Point(12, 90);
      this.ChkFunctEntered.Name = "ChkFunctEntered";
      this.ChkFunctEntered.Size = new System.Drawing.Size(182, 17);
      this.ChkFunctEntered.TabIndex = 65;
      this.ChkFunctEntered.Text = "Consider only &entered rules/items";
      this.ChkFunctEntered.UseVisualStyleBackColor = true;
      this.ChkFunctEntered.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkFunctNormWeight
      // 
      this.ChkFunctNormWeight.AutoSize = true;
      this.ChkFunctNormWeight.Location = new System.Drawing.Point(116, 70);
      this.ChkFunctNormWeight.Name = "ChkFunctNormWeight";
      this.ChkFunctNormWeight.Size = new System.Drawing.Size(78, 17);
      this.ChkFunctNormWeight.TabIndex = 64;
      this.ChkFunctNormWeight.Text = "Nor&malized";
      this.ChkFunctNormWeight.UseVisualStyleBackColor = true;
      this.ChkFunctNormWeight.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkFunctWeights
      // 
      this.ChkFunctWeights.AutoSize = true;
      this.ChkFunctWeights.Location = new System.Drawing.Point(12, 70);
      this.ChkFunctWeights.Name = "ChkFunctWeights";
      this.ChkFunctWeights.Size = new System.Drawing.Size(92, 17);
      this.ChkFunctWeights.TabIndex = 63;
      this.ChkFunctWeights.Text = "Show &weights";
      this.ChkFunctWeights.UseVisualStyleBackColor = true;
      this.ChkFunctWeights.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkFunctNumbers
      // 
      this.ChkFunctNumbers.AutoSize = true;
      this.ChkFunctNumbers.Location = new System.Drawing.Point(12, 50);
      this.ChkFunctNumbers.Name = "ChkFunctNumbers";
      this.ChkFunctNumbers.Size = new System.Drawing.Size(116, 17);
      this.ChkFunctNumbers.TabIndex = 62;
      this.ChkFunctNumbers.Text = "Show rule &numbers";
      this.ChkFunctNumbers.UseVisualStyleBackColor = true;
      this.ChkFunctNumbers.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // EditFunctRepresentation
      // 
      this.EditFunctRepresentation.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditFunctRepresentation.FormattingEnabled = true;
      this.EditFunctRepresentation.Items.AddRange(new object[] {
            "Elementary rules",
            "Complex rules",
            "Boundary rules",
            "Decision tree"});
      this.EditFunctRepresentation.Location = new System.Drawing.Point(97, 21);
      this.EditFunctRepresentation.Name = "EditFunctRepresentation";
      this.EditFunctRepresentation.Size = new System.Drawing.Size(114, 21);
      this.EditFunctRepresentation.TabIndex = 61;
      this.EditFunctRepresentation.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblFunctRepresentation
      // 
      this.LblFunctRepresentation.AutoSize = true;
      this.LblFunctRepresentation.Location = new System.Drawing.Point(9, 25);
      this.LblFunctRepresentation.Name = "LblFunctRepresentation";
      this.LblFunctRepresentation.Size = new System.Drawing.Size(79, 13);
      this.LblFunctRepresentation.TabIndex = 6;
      this.LblFunctRepresentation.Text = "&Representation";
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
      this.GrpDecimals.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpDecimals.Location = new System.Drawing.Point(3, 314);
      this.GrpDecimals.Name = "GrpDecimals";
      this.GrpDecimals.Size = new System.Drawing.Size(526, 76);
      this.GrpDecimals.TabIndex = 50;
      this.GrpDecimals.TabStop = false;
      this.GrpDecimals.Text = "Decimal places for displaying numbers";
      // 
      // NumDistrib
      // 
      this.NumDistrib.Location = new System.Drawing.Point(192, 42);
      this.NumDistrib.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
      this.NumDistrib.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
      this.NumDistrib.Name = "NumDistrib";
      this.NumDistrib.Size = new System.Drawing.Size(68, 20);
      this.NumDistrib.TabIndex = 53;
      this.NumDistrib.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.NumDistrib.Value = new decimal(new int[] { 10, 0, 0, 0 });
      this.NumDistrib.ValueChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // NumDefDet
      // 
      this.NumDefDet.Location = new System.Drawing.Point(282, 42);
      this.NumDefDet.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
      this.NumDefDet.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
      this.NumDefDet.Name = "NumDefDet";
      this.NumDefDet.Size = new System.Drawing.Size(68, 20);
      this.NumDefDet.TabIndex = 54;
      this.NumDefDet.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.NumDefDet.Value = new decimal(new int[] { 10, 0, 0, 0 });
      this.NumDefDet.ValueChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // NumWeights
      // 
      this.NumWeights.Location = new System.Drawing.Point(102, 42);
      this.NumWeights.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
      this.NumWeights.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
      this.NumWeights.Name = "NumWeights";
      this.NumWeights.Size = new System.Drawing.Size(68, 20);
      this.NumWeights.TabIndex = 52;
      this.NumWeights.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.NumWeights.Value = new decimal(new int[] { 10, 0, 0, 0 });
      this.NumWeights.ValueChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // NumFloat
      // 
      this.NumFloat.Location = new System.Drawing.Point(12, 42);
      this.NumFloat.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
      this.NumFloat.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
      this.NumFloat.Name = "NumFloat";
      this.NumFloat.Size = new System.Drawing.Size(68, 20);
      this.NumFloat.TabIndex = 51;
      this.NumFloat.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.NumFloat.Value = new decimal(new int[] { 10, 0, 0, 0 });
      this.NumFloat.ValueChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblDistributions
      // 
      this.LblDistributions.AutoSize = true;
      this.LblDistributions.Location = new System.Drawing.Point(190, 22);
      this.LblDistributions.Name = "LblDistributions";
      this.LblDistributions.Size = new System.Drawing.Size(64, 13);
      this.LblDistributions.TabIndex = 3;
      this.LblDistributions.Text = "&Distributions";
      // 
      // LblDefDet
      // 
      this.LblDefDet.AutoSize = true;
      this.LblDefDet.Location = new System.Drawing.Point(280, 22);
      this.LblDefDet.Name = "LblDefDet";
      this.LblDefDet.Size = new System.Drawing.Size(93, 13);
      this.LblDefDet.TabIndex = 2;
      this.LblDefDet.Text = "F&unction definition";
      // 
      // LblWeights
      // 
      this.LblWeights.AutoSize = true;
      this.LblWeights.Location = new System.Drawing.Point(100, 22);
      this.LblWeights.Name = "LblWeights";
      this.LblWeights.Size = new System.Drawing.Size(46, 13);
      this.LblWeights.TabIndex = 1;
      this.LblWeights.Text = "&Weights";
      // 
      // LblFloat
      // 
      this.LblFloat.AutoSize = true;
      this.LblFloat.Location = new System.Drawing.Point(10, 22);
      this.LblFloat.Name = "LblFloat";
      this.LblFloat.Size = new System.Drawing.Size(82, 13);
      this.LblFloat.TabIndex = 0;
      this.LblFloat.Text = "General &number";
      // 
      // GrpRptFormat
      // 
      this.GrpRptFormat.Controls.Add(this.ChkHeader);
      this.GrpRptFormat.Controls.Add(this.LblTree);
      this.GrpRptFormat.Controls.Add(this.LblMaxColumns);
      this.GrpRptFormat.Controls.Add(this.EditTree);
      this.GrpRptFormat.Controls.Add(this.NumColumns);
      this.GrpRptFormat.Controls.Add(this.LblSection);
      this.GrpRptFormat.Controls.Add(this.EditSection);
      this.GrpRptFormat.Controls.Add(this.LblTable);
      this.GrpRptFormat.Controls.Add(this.LblTabLines);
      this.GrpRptFormat.Controls.Add(this.EditTable);
      this.GrpRptFormat.Controls.Add(this.LblSecLines);
      this.GrpRptFormat.Controls.Add(this.NumSection);
      this.GrpRptFormat.Controls.Add(this.NumTable);
      this.GrpRptFormat.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpRptFormat.Location = new System.Drawing.Point(3, 153);
      this.GrpRptFormat.Name = "GrpRptFormat";
      this.GrpRptFormat.Size = new System.Drawing.Size(526, 161);
      this.GrpRptFormat.TabIndex = 40;
      this.GrpRptFormat.TabStop = false;
      this.GrpRptFormat.Text = "Format";
      // 
      // ChkHeader
      // 
      this.ChkHeader.AutoSize = true;
      this.ChkHeader.Location = new System.Drawing.Point(90, 18);
      this.ChkHeader.Name = "ChkHeader";
      this.ChkHeader.Size = new System.Drawing.Size(89, 17);
      this.ChkHeader.TabIndex = 41;
      this.ChkHeader.Text = "Show &header";
      this.ChkHeader.UseVisualStyleBackColor = true;
      this.ChkHeader.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblTree
      // 
      this.LblTree.AutoSize = true;
      this.LblTree.Location = new System.Drawing.Point(10, 46);
      this.LblTree.Name = "LblTree";
      this.LblTree.Size = new System.Drawing.Size(64, 13);
      this.LblTree.TabIndex = 21;
      this.LblTree.Text = "&Tree display";
      // 
      // LblMaxColumns
      // 
      this.LblMaxColumns.AutoSize = true;
      this.LblMaxColumns.Location = new System.Drawing.Point(10, 136);
      this.LblMaxColumns.Name = "LblMaxColumns";
      this.LblMaxColumns.Size = new System.Drawing.Size(214, 13);
      this.LblMaxColumns.TabIndex = 32;
      this.LblMaxColumns.Text = "Maximum number of &columns for tree reports";
      // 
      // EditTree
      // 
      this.EditTree.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditTree.FormattingEnabled = true;
      this.EditTree.Items.AddRange(new object[] {
            "None",
            "Plus-Minus",
            "Indented dots",
            "Full dots",
            "Unicode",
            "Draw lines"});
      this.EditTree.Location = new System.Drawing.Point(90, 42);
      this.EditTree.Name = "EditTree";
      this.EditTree.Size = new System.Drawing.Size(121, 21);
      this.EditTree.TabIndex = 42;
      this.EditTree.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // NumColumns
      // 
      this.NumColumns.Location = new System.Drawing.Point(228, 132);
      this.NumColumns.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.NumColumns.Name = "NumColumns";
      this.NumColumns.Size = new System.Drawing.Size(68, 20);
      this.NumColumns.TabIndex = 47;
      this.NumColumns.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.NumColumns.Value = new decimal(new int[] { 10, 0, 0, 0 });
      this.NumColumns.ValueChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblSection
      // 
      this.LblSection.AutoSize = true;
      this.LblSection.Location = new System.Drawing.Point(10, 76);
      this.LblSection.Name = "LblSection";
      this.LblSection.Size = new System.Drawing.Size(73, 13);
      this.LblSection.TabIndex = 23;
      this.LblSection.Text = "&Section break";
      // 
      // EditSection
      // 
      this.EditSection.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditSection.FormattingEnabled = true;
      this.EditSection.Items.AddRange(new object[] {
            "Custom",
            "No break",
            "Keep together",
            "Unconditional"});
      this.EditSection.Location = new System.Drawing.Point(90, 72);
      this.EditSection.Name = "EditSection";
      this.EditSection.Size = new System.Drawing.Size(121, 21);
      this.EditSection.TabIndex = 43;
      this.EditSection.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblTable
      // 
      this.LblTable.AutoSize = true;
      this.LblTable.Location = new System.Drawing.Point(10, 106);
      this.LblTable.Name = "LblTable";
      this.LblTable.Size = new System.Drawing.Size(64, 13);
      this.LblTable.TabIndex = 26;
      this.LblTable.Text = "Ta&ble break";
      // 
      // LblTabLines
      // 
      this.LblTabLines.AutoSize = true;
      this.LblTabLines.Location = new System.Drawing.Point(300, 106);
      this.LblTabLines.Name = "LblTabLines";
      this.LblTabLines.Size = new System.Drawing.Size(28, 13);
      this.LblTabLines.TabIndex = 30;
      this.LblTabLines.Text = "lines";
      // 
      // EditTable
      // 
      this.EditTable.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditTable.FormattingEnabled = true;
      this.EditTable.Items.AddRange(new object[] {
            "Custom",
            "No break",
            "Keep together",
            "Unconditional"});
      this.EditTable.Location = new System.Drawing.Point(90, 102);
      this.EditTable.Name = "EditTable";
      this.EditTable.Size = new System.Drawing.Size(121, 21);
      this.EditTable.TabIndex = 45;
      this.EditTable.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblSecLines
      // 
      this.LblSecLines.AutoSize = true;
      this.LblSecLines.Location = new System.Drawing.Point(300, 76);
      this.LblSecLines.Name = "LblSecLines";
      this.LblSecLines.Size = new System.Drawing.Size(28, 13);
      this.LblSecLines.TabIndex = 29;
      this.LblSecLines.Text = "lines";
      // 
      // NumSection
      // 
      this.NumSection.Location = new System.Drawing.Point(228, 72);
      this.NumSection.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.NumSection.Name = "NumSection";
      this.NumSection.Size = new System.Drawing.Size(68, 20);
      this.NumSection.TabIndex = 44;
      this.NumSection.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.NumSection.Value = new decimal(new int[] { 10, 0, 0, 0 });
      this.NumSection.ValueChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // NumTable
      // 
      this.NumTable.Location = new System.Drawing.Point(228, 102);
      this.NumTable.Minimum = new decimal(new int[] { 1, 0, 0, 0 });
      this.NumTable.Name = "NumTable";
      this.NumTable.Size = new System.Drawing.Size(68, 20);
      this.NumTable.TabIndex = 46;
      this.NumTable.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.NumTable.Value = new decimal(new int[] { 10, 0, 0, 0 });
      this.NumTable.ValueChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // GrpGoodValues
      // 
      this.GrpGoodValues.Controls.Add(this.LblRptGoodFont);
      this.GrpGoodValues.Controls.Add(this.ChkGoodUnderline);
      this.GrpGoodValues.Controls.Add(this.ChkGoodItalic);
      this.GrpGoodValues.Controls.Add(this.ChkGoodBold);
      this.GrpGoodValues.Controls.Add(this.BtnGoodColor);
      this.GrpGoodValues.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpGoodValues.Location = new System.Drawing.Point(3, 103);
      this.GrpGoodValues.Name = "GrpGoodValues";
      this.GrpGoodValues.Size = new System.Drawing.Size(526, 50);
      this.GrpGoodValues.TabIndex = 30;
      this.GrpGoodValues.TabStop = false;
      this.GrpGoodValues.Text = "Good values";
      // 
      // LblRptGoodFont
      // 
      this.LblRptGoodFont.AutoSize = true;
      this.LblRptGoodFont.BackColor = System.Drawing.SystemColors.Window;
      this.LblRptGoodFont.Location = new System.Drawing.Point(300, 23);
      this.LblRptGoodFont.Name = "LblRptGoodFont";
      this.LblRptGoodFont.Size = new System.Drawing.Size(62, 13);
      this.LblRptGoodFont.TabIndex = 20;
      this.LblRptGoodFont.Text = "Good value";
      // 
      // ChkGoodUnderline
      // 
      this.ChkGoodUnderline.AutoSize = true;
      this.ChkGoodUnderline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ChkGoodUnderline.Location = new System.Drawing.Point(198, 21);
      this.ChkGoodUnderline.Name = "ChkGoodUnderline";
      this.ChkGoodUnderline.Size = new System.Drawing.Size(69, 17);
      this.ChkGoodUnderline.TabIndex = 34;
      this.ChkGoodUnderline.Text = "underline";
      this.ChkGoodUnderline.UseVisualStyleBackColor = true;
      this.ChkGoodUnderline.Click += new System.EventHandler(this.EditRptFont_ValueChanged);
      // 
      // ChkGoodItalic
      // 
      this.ChkGoodItalic.AutoSize = true;
      this.ChkGoodItalic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ChkGoodItalic.Location = new System.Drawing.Point(145, 21);
      this.ChkGoodItalic.Name = "ChkGoodItalic";
      this.ChkGoodItalic.Size = new System.Drawing.Size(47, 17);
      this.ChkGoodItalic.TabIndex = 33;
      this.ChkGoodItalic.Text = "italic";
      this.ChkGoodItalic.UseVisualStyleBackColor = true;
      this.ChkGoodItalic.Click += new System.EventHandler(this.EditRptFont_ValueChanged);
      // 
      // ChkGoodBold
      // 
      this.ChkGoodBold.AutoSize = true;
      this.ChkGoodBold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ChkGoodBold.Location = new System.Drawing.Point(90, 21);
      this.ChkGoodBold.Name = "ChkGoodBold";
      this.ChkGoodBold.Size = new System.Drawing.Size(50, 17);
      this.ChkGoodBold.TabIndex = 32;
      this.ChkGoodBold.Text = "bold";
      this.ChkGoodBold.UseVisualStyleBackColor = true;
      this.ChkGoodBold.Click += new System.EventHandler(this.EditRptFont_ValueChanged);
      // 
      // BtnGoodColor
      // 
      this.BtnGoodColor.Location = new System.Drawing.Point(10, 18);
      this.BtnGoodColor.Name = "BtnGoodColor";
      this.BtnGoodColor.Size = new System.Drawing.Size(70, 23);
      this.BtnGoodColor.TabIndex = 31;
      this.BtnGoodColor.Text = "Set color";
      this.BtnGoodColor.UseVisualStyleBackColor = true;
      this.BtnGoodColor.Click += new System.EventHandler(this.BtnGoodColor_Click);
      // 
      // GrpBadValues
      // 
      this.GrpBadValues.Controls.Add(this.LblRptBadFont);
      this.GrpBadValues.Controls.Add(this.ChkBadUnderline);
      this.GrpBadValues.Controls.Add(this.ChkBadItalic);
      this.GrpBadValues.Controls.Add(this.ChkBadBold);
      this.GrpBadValues.Controls.Add(this.BtnBadColor);
      this.GrpBadValues.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpBadValues.Location = new System.Drawing.Point(3, 53);
      this.GrpBadValues.Name = "GrpBadValues";
      this.GrpBadValues.Size = new System.Drawing.Size(526, 50);
      this.GrpBadValues.TabIndex = 20;
      this.GrpBadValues.TabStop = false;
      this.GrpBadValues.Text = "Bad values";
      // 
      // LblRptBadFont
      // 
      this.LblRptBadFont.AutoSize = true;
      this.LblRptBadFont.BackColor = System.Drawing.SystemColors.Window;
      this.LblRptBadFont.Location = new System.Drawing.Point(300, 23);
      this.LblRptBadFont.Name = "LblRptBadFont";
      this.LblRptBadFont.Size = new System.Drawing.Size(55, 13);
      this.LblRptBadFont.TabIndex = 20;
      this.LblRptBadFont.Text = "Bad value";
      // 
      // ChkBadUnderline
      // 
      this.ChkBadUnderline.AutoSize = true;
      this.ChkBadUnderline.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ChkBadUnderline.Location = new System.Drawing.Point(198, 21);
      this.ChkBadUnderline.Name = "ChkBadUnderline";
      this.ChkBadUnderline.Size = new System.Drawing.Size(69, 17);
      this.ChkBadUnderline.TabIndex = 24;
      this.ChkBadUnderline.Text = "underline";
      this.ChkBadUnderline.UseVisualStyleBackColor = true;
      this.ChkBadUnderline.Click += new System.EventHandler(this.EditRptFont_ValueChanged);
      // 
      // ChkBadItalic
      // 
      this.ChkBadItalic.AutoSize = true;
      this.ChkBadItalic.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ChkBadItalic.Location = new System.Drawing.Point(145, 21);
      this.ChkBadItalic.Name = "ChkBadItalic";
      this.ChkBadItalic.Size = new System.Drawing.Size(47, 17);
      this.ChkBadItalic.TabIndex = 23;
      this.ChkBadItalic.Text = "italic";
      this.ChkBadItalic.UseVisualStyleBackColor = true;
      this.ChkBadItalic.Click += new System.EventHandler(this.EditRptFont_ValueChanged);
      // 
      // ChkBadBold
      // 
      this.ChkBadBold.AutoSize = true;
      this.ChkBadBold.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
      this.ChkBadBold.Location = new System.Drawing.Point(90, 21);
      this.ChkBadBold.Name = "ChkBadBold";
      this.ChkBadBold.Size = new System.Drawing.Size(50, 17);
      this.ChkBadBold.TabIndex = 22;
      this.ChkBadBold.Text = "bold";
      this.ChkBadBold.UseVisualStyleBackColor = true;
      this.ChkBadBold.Click += new System.EventHandler(this.EditRptFont_ValueChanged);
      // 
      // BtnBadColor
      // 
      this.BtnBadColor.Location = new System.Drawing.Point(10, 18);
      this.BtnBadColor.Name = "BtnBadColor";
      this.BtnBadColor.Size = new System.Drawing.Size(70, 23);
      this.BtnBadColor.TabIndex = 21;
      this.BtnBadColor.Text = "Set color";
      this.BtnBadColor.UseVisualStyleBackColor = true;
      this.BtnBadColor.Click += new System.EventHandler(this.BtnBadColor_Click);
      // 
      // GrpRptFont
      // 
      this.GrpRptFont.Controls.Add(this.LblRptFont);
      this.GrpRptFont.Controls.Add(this.BtnRptResetFont);
      this.GrpRptFont.Controls.Add(this.BtnRptFont);
      this.GrpRptFont.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpRptFont.Location = new System.Drawing.Point(3, 3);
      this.GrpRptFont.Name = "GrpRptFont";
      this.GrpRptFont.Size = new System.Drawing.Size(526, 50);
      this.GrpRptFont.TabIndex = 10;
      this.GrpRptFont.TabStop = false;
      this.GrpRptFont.Text = "Font";
      // 
      // LblRptFont
      // 
      this.LblRptFont.AutoSize = true;
      this.LblRptFont.BackColor = System.Drawing.SystemColors.Window;
      this.LblRptFont.Location = new System.Drawing.Point(300, 23);
      this.LblRptFont.Name = "LblRptFont";
      this.LblRptFont.Size = new System.Drawing.Size(68, 13);
      this.LblRptFont.TabIndex = 17;
      this.LblRptFont.Text = "Font preview";
      // 
      // BtnRptResetFont
      // 
      this.BtnRptResetFont.Location = new System.Drawing.Point(90, 18);
      this.BtnRptResetFont.Name = "BtnRptResetFont";
      this.BtnRptResetFont.Size = new System.Drawing.Size(70, 23);
      this.BtnRptResetFont.TabIndex = 12;
      this.BtnRptResetFont.Text = "&Reset font";
      this.BtnRptResetFont.UseVisualStyleBackColor = true;
      // 
      // BtnRptFont
      // 
      this.BtnRptFont.Location = new System.Drawing.Point(10, 18);
      this.BtnRptFont.Name = "BtnRptFont";
      this.BtnRptFont.Size = new System.Drawing.Size(70, 23);
      this.BtnRptFont.TabIndex = 11;
      this.BtnRptFont.Text = "Set &font";
      this.BtnRptFont.UseVisualStyleBackColor = true;
      this.BtnRptFont.Click += new System.EventHandler(this.BtnRptFont_Click);
      // 
      // PageEvaluation
      // 
      this.PageEvaluation.Controls.Add(this.GrpEvaluation);
      this.PageEvaluation.Location = new System.Drawing.Point(4, 22);
      this.PageEvaluation.Name = "PageEvaluation";
      this.PageEvaluation.Size = new System.Drawing.Size(532, 613);
      this.PageEvaluation.TabIndex = 6;
      this.PageEvaluation.Text = "Evaluation";
      this.PageEvaluation.UseVisualStyleBackColor = true;
      // 
      // GrpEvaluation
      // 
      this.GrpEvaluation.Controls.Add(this.ChkEvalWarnings);
      this.GrpEvaluation.Controls.Add(this.ChkEvalCheckBounds);
      this.GrpEvaluation.Controls.Add(this.LblEvalUndefined);
      this.GrpEvaluation.Controls.Add(this.EditEvalUndefined);
      this.GrpEvaluation.Controls.Add(this.LblEvalType);
      this.GrpEvaluation.Controls.Add(this.EditEvalType);
      this.GrpEvaluation.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpEvaluation.Location = new System.Drawing.Point(0, 0);
      this.GrpEvaluation.Name = "GrpEvaluation";
      this.GrpEvaluation.Size = new System.Drawing.Size(532, 130);
      this.GrpEvaluation.TabIndex = 10;
      this.GrpEvaluation.TabStop = false;
      this.GrpEvaluation.Text = "Evaluation of alternatives";
      // 
      // ChkEvalWarnings
      // 
      this.ChkEvalWarnings.AutoSize = true;
      this.ChkEvalWarnings.Location = new System.Drawing.Point(130, 104);
      this.ChkEvalWarnings.Name = "ChkEvalWarnings";
      this.ChkEvalWarnings.Size = new System.Drawing.Size(96, 17);
      this.ChkEvalWarnings.TabIndex = 16;
      this.ChkEvalWarnings.Text = "Issue &warnings";
      this.ChkEvalWarnings.UseVisualStyleBackColor = true;
      this.ChkEvalWarnings.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkEvalCheckBounds
      // 
      this.ChkEvalCheckBounds.AutoSize = true;
      this.ChkEvalCheckBounds.Location = new System.Drawing.Point(130, 84);
      this.ChkEvalCheckBounds.Name = "ChkEvalCheckBounds";
      this.ChkEvalCheckBounds.Size = new System.Drawing.Size(95, 17);
      this.ChkEvalCheckBounds.TabIndex = 15;
      this.ChkEvalCheckBounds.Text = "Check &bounds";
      this.ChkEvalCheckBounds.UseVisualStyleBackColor = true;
      this.ChkEvalCheckBounds.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblEvalUndefined
      // 
      this.LblEvalUndefined.AutoSize = true;
      this.LblEvalUndefined.Location = new System.Drawing.Point(10, 58);
      this.LblEvalUndefined.Name = "LblEvalUndefined";
      this.LblEvalUndefined.Size = new System.Drawing.Size(116, 13);
      this.LblEvalUndefined.TabIndex = 28;
      this.LblEvalUndefined.Text = "Undefined &input values";
      // 
      // EditEvalUndefined
      // 
      this.EditEvalUndefined.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditEvalUndefined.FormattingEnabled = true;
      this.EditEvalUndefined.Items.AddRange(new object[] {
            "Do not change",
            "Expand to full sets"});
      this.EditEvalUndefined.Location = new System.Drawing.Point(130, 54);
      this.EditEvalUndefined.Name = "EditEvalUndefined";
      this.EditEvalUndefined.Size = new System.Drawing.Size(150, 21);
      this.EditEvalUndefined.TabIndex = 12;
      this.EditEvalUndefined.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblEvalType
      // 
      this.LblEvalType.AutoSize = true;
      this.LblEvalType.Location = new System.Drawing.Point(10, 28);
      this.LblEvalType.Name = "LblEvalType";
      this.LblEvalType.Size = new System.Drawing.Size(95, 13);
      this.LblEvalType.TabIndex = 25;
      this.LblEvalType.Text = "Evaluation &method";
      // 
      // EditEvalType
      // 
      this.EditEvalType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditEvalType.FormattingEnabled = true;
      this.EditEvalType.Items.AddRange(new object[] {
            "Using sets",
            "Probabilistic",
            "Fuzzy",
            "Fuzzy normalized"});
      this.EditEvalType.Location = new System.Drawing.Point(130, 24);
      this.EditEvalType.Name = "EditEvalType";
      this.EditEvalType.Size = new System.Drawing.Size(150, 21);
      this.EditEvalType.TabIndex = 11;
      this.EditEvalType.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // TabsSettings
      // 
      this.TabsSettings.Controls.Add(this.PageEvaluation);
      this.TabsSettings.Controls.Add(this.PageReports);
      this.TabsSettings.Controls.Add(this.PageCharts);
      this.TabsSettings.Controls.Add(this.PageImportExport);
      this.TabsSettings.Controls.Add(this.PageJson);
      this.TabsSettings.Controls.Add(this.PageAdvanced);
      this.TabsSettings.Dock = System.Windows.Forms.DockStyle.Fill;
      this.TabsSettings.Location = new System.Drawing.Point(0, 0);
      this.TabsSettings.Name = "TabsSettings";
      this.TabsSettings.SelectedIndex = 0;
      this.TabsSettings.Size = new System.Drawing.Size(540, 639);
      this.TabsSettings.TabIndex = 3;
      this.TabsSettings.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // PageJson
      // 
      this.PageJson.Controls.Add(this.GrpJsonSettings);
      this.PageJson.Location = new System.Drawing.Point(4, 22);
      this.PageJson.Name = "PageJson";
      this.PageJson.Size = new System.Drawing.Size(532, 613);
      this.PageJson.TabIndex = 7;
      this.PageJson.Text = "Json";
      this.PageJson.UseVisualStyleBackColor = true;
      // 
      // GrpJsonSettings
      // 
      this.GrpJsonSettings.Controls.Add(this.GrpJsonDecimals);
      this.GrpJsonSettings.Controls.Add(this.ChkJsonTimeInfo);
      this.GrpJsonSettings.Controls.Add(this.ChkJsonIndent);
      this.GrpJsonSettings.Controls.Add(this.ChkJsonDistrArray);
      this.GrpJsonSettings.Controls.Add(this.ChkJsonUseDexiStrings);
      this.GrpJsonSettings.Controls.Add(this.EditJsonAltInputs);
      this.GrpJsonSettings.Controls.Add(this.EditJsonModInputs);
      this.GrpJsonSettings.Controls.Add(this.LblJsonInputs);
      this.GrpJsonSettings.Controls.Add(this.GrpJsonAttTypes);
      this.GrpJsonSettings.Controls.Add(this.GrpJsonAltElements);
      this.GrpJsonSettings.Controls.Add(this.GrpJsonModElements);
      this.GrpJsonSettings.Controls.Add(this.EditJsonStructure);
      this.GrpJsonSettings.Controls.Add(this.LblJsonStructure);
      this.GrpJsonSettings.Controls.Add(this.EditJsonInclude);
      this.GrpJsonSettings.Controls.Add(this.LblJsonInclude);
      this.GrpJsonSettings.Controls.Add(this.LblJsonValues);
      this.GrpJsonSettings.Controls.Add(this.EditJsonValues);
      this.GrpJsonSettings.Dock = System.Windows.Forms.DockStyle.Top;
      this.GrpJsonSettings.Location = new System.Drawing.Point(0, 0);
      this.GrpJsonSettings.Name = "GrpJsonSettings";
      this.GrpJsonSettings.Size = new System.Drawing.Size(532, 561);
      this.GrpJsonSettings.TabIndex = 22;
      this.GrpJsonSettings.TabStop = false;
      this.GrpJsonSettings.Text = "Json export";
      // 
      // GrpJsonDecimals
      // 
      this.GrpJsonDecimals.Controls.Add(this.EditJsonMemDecimals);
      this.GrpJsonDecimals.Controls.Add(this.LblJsonMemDecimals);
      this.GrpJsonDecimals.Controls.Add(this.EditJsonFloatDecimals);
      this.GrpJsonDecimals.Controls.Add(this.LblJsonFloatDecimals);
      this.GrpJsonDecimals.Location = new System.Drawing.Point(260, 376);
      this.GrpJsonDecimals.Name = "GrpJsonDecimals";
      this.GrpJsonDecimals.Size = new System.Drawing.Size(150, 80);
      this.GrpJsonDecimals.TabIndex = 70;
      this.GrpJsonDecimals.TabStop = false;
      this.GrpJsonDecimals.Text = "Decimal places";
      // 
      // EditJsonMemDecimals
      // 
      this.EditJsonMemDecimals.Location = new System.Drawing.Point(90, 50);
      this.EditJsonMemDecimals.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
      this.EditJsonMemDecimals.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
      this.EditJsonMemDecimals.Name = "EditJsonMemDecimals";
      this.EditJsonMemDecimals.Size = new System.Drawing.Size(50, 20);
      this.EditJsonMemDecimals.TabIndex = 50;
      this.EditJsonMemDecimals.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.EditJsonMemDecimals.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditJsonMemDecimals.ValueChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblJsonMemDecimals
      // 
      this.LblJsonMemDecimals.AutoSize = true;
      this.LblJsonMemDecimals.Location = new System.Drawing.Point(12, 54);
      this.LblJsonMemDecimals.Name = "LblJsonMemDecimals";
      this.LblJsonMemDecimals.Size = new System.Drawing.Size(64, 13);
      this.LblJsonMemDecimals.TabIndex = 49;
      this.LblJsonMemDecimals.Text = "Membership";
      // 
      // EditJsonFloatDecimals
      // 
      this.EditJsonFloatDecimals.Location = new System.Drawing.Point(90, 20);
      this.EditJsonFloatDecimals.Maximum = new decimal(new int[] { 10, 0, 0, 0 });
      this.EditJsonFloatDecimals.Minimum = new decimal(new int[] { 1, 0, 0, -2147483648 });
      this.EditJsonFloatDecimals.Name = "EditJsonFloatDecimals";
      this.EditJsonFloatDecimals.Size = new System.Drawing.Size(50, 20);
      this.EditJsonFloatDecimals.TabIndex = 48;
      this.EditJsonFloatDecimals.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
      this.EditJsonFloatDecimals.Value = new decimal(new int[] { 1, 0, 0, 0 });
      this.EditJsonFloatDecimals.ValueChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblJsonFloatDecimals
      // 
      this.LblJsonFloatDecimals.AutoSize = true;
      this.LblJsonFloatDecimals.Location = new System.Drawing.Point(12, 24);
      this.LblJsonFloatDecimals.Name = "LblJsonFloatDecimals";
      this.LblJsonFloatDecimals.Size = new System.Drawing.Size(49, 13);
      this.LblJsonFloatDecimals.TabIndex = 47;
      this.LblJsonFloatDecimals.Text = "Numbers";
      // 
      // ChkJsonTimeInfo
      // 
      this.ChkJsonTimeInfo.AutoSize = true;
      this.ChkJsonTimeInfo.Location = new System.Drawing.Point(102, 436);
      this.ChkJsonTimeInfo.Name = "ChkJsonTimeInfo";
      this.ChkJsonTimeInfo.Size = new System.Drawing.Size(119, 17);
      this.ChkJsonTimeInfo.TabIndex = 64;
      this.ChkJsonTimeInfo.Text = "Include time stamps";
      this.ChkJsonTimeInfo.UseVisualStyleBackColor = true;
      this.ChkJsonTimeInfo.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonIndent
      // 
      this.ChkJsonIndent.AutoSize = true;
      this.ChkJsonIndent.Location = new System.Drawing.Point(102, 416);
      this.ChkJsonIndent.Name = "ChkJsonIndent";
      this.ChkJsonIndent.Size = new System.Drawing.Size(114, 17);
      this.ChkJsonIndent.TabIndex = 63;
      this.ChkJsonIndent.Text = "Indent Json output";
      this.ChkJsonIndent.UseVisualStyleBackColor = true;
      this.ChkJsonIndent.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonDistrArray
      // 
      this.ChkJsonDistrArray.AutoSize = true;
      this.ChkJsonDistrArray.Location = new System.Drawing.Point(102, 396);
      this.ChkJsonDistrArray.Name = "ChkJsonDistrArray";
      this.ChkJsonDistrArray.Size = new System.Drawing.Size(146, 17);
      this.ChkJsonDistrArray.TabIndex = 62;
      this.ChkJsonDistrArray.Text = "Value distribution as array";
      this.ChkJsonDistrArray.UseVisualStyleBackColor = true;
      this.ChkJsonDistrArray.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonUseDexiStrings
      // 
      this.ChkJsonUseDexiStrings.AutoSize = true;
      this.ChkJsonUseDexiStrings.Location = new System.Drawing.Point(102, 376);
      this.ChkJsonUseDexiStrings.Name = "ChkJsonUseDexiStrings";
      this.ChkJsonUseDexiStrings.Size = new System.Drawing.Size(105, 17);
      this.ChkJsonUseDexiStrings.TabIndex = 61;
      this.ChkJsonUseDexiStrings.Text = "Use DEXi strings";
      this.ChkJsonUseDexiStrings.UseVisualStyleBackColor = true;
      this.ChkJsonUseDexiStrings.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // EditJsonAltInputs
      // 
      this.EditJsonAltInputs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditJsonAltInputs.FormattingEnabled = true;
      this.EditJsonAltInputs.Items.AddRange(new object[] {
            "None",
            "List",
            "IDs"});
      this.EditJsonAltInputs.Location = new System.Drawing.Point(260, 340);
      this.EditJsonAltInputs.Name = "EditJsonAltInputs";
      this.EditJsonAltInputs.Size = new System.Drawing.Size(150, 21);
      this.EditJsonAltInputs.TabIndex = 51;
      this.EditJsonAltInputs.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // EditJsonModInputs
      // 
      this.EditJsonModInputs.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditJsonModInputs.FormattingEnabled = true;
      this.EditJsonModInputs.Items.AddRange(new object[] {
            "None",
            "List",
            "IDs"});
      this.EditJsonModInputs.Location = new System.Drawing.Point(90, 340);
      this.EditJsonModInputs.Name = "EditJsonModInputs";
      this.EditJsonModInputs.Size = new System.Drawing.Size(150, 21);
      this.EditJsonModInputs.TabIndex = 50;
      this.EditJsonModInputs.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblJsonInputs
      // 
      this.LblJsonInputs.AutoSize = true;
      this.LblJsonInputs.Location = new System.Drawing.Point(10, 344);
      this.LblJsonInputs.Name = "LblJsonInputs";
      this.LblJsonInputs.Size = new System.Drawing.Size(36, 13);
      this.LblJsonInputs.TabIndex = 36;
      this.LblJsonInputs.Text = "Inputs";
      // 
      // GrpJsonAttTypes
      // 
      this.GrpJsonAttTypes.Controls.Add(this.ChkJsonAttLinked);
      this.GrpJsonAttTypes.Controls.Add(this.ChkJsonAttAggregate);
      this.GrpJsonAttTypes.Controls.Add(this.ChkJsonAttBasic);
      this.GrpJsonAttTypes.Location = new System.Drawing.Point(260, 19);
      this.GrpJsonAttTypes.Name = "GrpJsonAttTypes";
      this.GrpJsonAttTypes.Size = new System.Drawing.Size(150, 86);
      this.GrpJsonAttTypes.TabIndex = 20;
      this.GrpJsonAttTypes.TabStop = false;
      this.GrpJsonAttTypes.Text = "Attribute types";
      // 
      // ChkJsonAttLinked
      // 
      this.ChkJsonAttLinked.AutoSize = true;
      this.ChkJsonAttLinked.Location = new System.Drawing.Point(12, 60);
      this.ChkJsonAttLinked.Name = "ChkJsonAttLinked";
      this.ChkJsonAttLinked.Size = new System.Drawing.Size(58, 17);
      this.ChkJsonAttLinked.TabIndex = 2;
      this.ChkJsonAttLinked.Text = "Linked";
      this.ChkJsonAttLinked.UseVisualStyleBackColor = true;
      this.ChkJsonAttLinked.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonAttAggregate
      // 
      this.ChkJsonAttAggregate.AutoSize = true;
      this.ChkJsonAttAggregate.Location = new System.Drawing.Point(12, 40);
      this.ChkJsonAttAggregate.Name = "ChkJsonAttAggregate";
      this.ChkJsonAttAggregate.Size = new System.Drawing.Size(75, 17);
      this.ChkJsonAttAggregate.TabIndex = 1;
      this.ChkJsonAttAggregate.Text = "Aggregate";
      this.ChkJsonAttAggregate.UseVisualStyleBackColor = true;
      this.ChkJsonAttAggregate.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonAttBasic
      // 
      this.ChkJsonAttBasic.AutoSize = true;
      this.ChkJsonAttBasic.Location = new System.Drawing.Point(12, 20);
      this.ChkJsonAttBasic.Name = "ChkJsonAttBasic";
      this.ChkJsonAttBasic.Size = new System.Drawing.Size(52, 17);
      this.ChkJsonAttBasic.TabIndex = 0;
      this.ChkJsonAttBasic.Text = "Basic";
      this.ChkJsonAttBasic.UseVisualStyleBackColor = true;
      this.ChkJsonAttBasic.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // GrpJsonAltElements
      // 
      this.GrpJsonAltElements.Controls.Add(this.ChkJsonAltAsValue);
      this.GrpJsonAltElements.Controls.Add(this.ChkJsonAltAsString);
      this.GrpJsonAltElements.Controls.Add(this.ChkJsonAltType);
      this.GrpJsonAltElements.Controls.Add(this.ChkJsonAltLevel);
      this.GrpJsonAltElements.Controls.Add(this.ChkJsonAltIndent);
      this.GrpJsonAltElements.Controls.Add(this.ChkJsonAltIndices);
      this.GrpJsonAltElements.Controls.Add(this.ChkJsonAltPath);
      this.GrpJsonAltElements.Controls.Add(this.ChkJsonAltId);
      this.GrpJsonAltElements.Controls.Add(this.ChkJsonAltDescr);
      this.GrpJsonAltElements.Controls.Add(this.ChkJsonAltName);
      this.GrpJsonAltElements.Location = new System.Drawing.Point(260, 110);
      this.GrpJsonAltElements.Name = "GrpJsonAltElements";
      this.GrpJsonAltElements.Size = new System.Drawing.Size(150, 224);
      this.GrpJsonAltElements.TabIndex = 40;
      this.GrpJsonAltElements.TabStop = false;
      this.GrpJsonAltElements.Text = "Alternative elements";
      // 
      // ChkJsonAltAsValue
      // 
      this.ChkJsonAltAsValue.AutoSize = true;
      this.ChkJsonAltAsValue.Location = new System.Drawing.Point(12, 199);
      this.ChkJsonAltAsValue.Name = "ChkJsonAltAsValue";
      this.ChkJsonAltAsValue.Size = new System.Drawing.Size(91, 17);
      this.ChkJsonAltAsValue.TabIndex = 19;
      this.ChkJsonAltAsValue.Text = "Value as data";
      this.ChkJsonAltAsValue.UseVisualStyleBackColor = true;
      this.ChkJsonAltAsValue.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonAltAsString
      // 
      this.ChkJsonAltAsString.AutoSize = true;
      this.ChkJsonAltAsString.Location = new System.Drawing.Point(12, 179);
      this.ChkJsonAltAsString.Name = "ChkJsonAltAsString";
      this.ChkJsonAltAsString.Size = new System.Drawing.Size(95, 17);
      this.ChkJsonAltAsString.TabIndex = 18;
      this.ChkJsonAltAsString.Text = "Value as string";
      this.ChkJsonAltAsString.UseVisualStyleBackColor = true;
      this.ChkJsonAltAsString.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonAltType
      // 
      this.ChkJsonAltType.AutoSize = true;
      this.ChkJsonAltType.Location = new System.Drawing.Point(12, 159);
      this.ChkJsonAltType.Name = "ChkJsonAltType";
      this.ChkJsonAltType.Size = new System.Drawing.Size(50, 17);
      this.ChkJsonAltType.TabIndex = 17;
      this.ChkJsonAltType.Text = "Type";
      this.ChkJsonAltType.UseVisualStyleBackColor = true;
      this.ChkJsonAltType.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonAltLevel
      // 
      this.ChkJsonAltLevel.AutoSize = true;
      this.ChkJsonAltLevel.Location = new System.Drawing.Point(12, 139);
      this.ChkJsonAltLevel.Name = "ChkJsonAltLevel";
      this.ChkJsonAltLevel.Size = new System.Drawing.Size(52, 17);
      this.ChkJsonAltLevel.TabIndex = 16;
      this.ChkJsonAltLevel.Text = "Level";
      this.ChkJsonAltLevel.UseVisualStyleBackColor = true;
      this.ChkJsonAltLevel.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonAltIndent
      // 
      this.ChkJsonAltIndent.AutoSize = true;
      this.ChkJsonAltIndent.Location = new System.Drawing.Point(12, 119);
      this.ChkJsonAltIndent.Name = "ChkJsonAltIndent";
      this.ChkJsonAltIndent.Size = new System.Drawing.Size(56, 17);
      this.ChkJsonAltIndent.TabIndex = 15;
      this.ChkJsonAltIndent.Text = "Indent";
      this.ChkJsonAltIndent.UseVisualStyleBackColor = true;
      this.ChkJsonAltIndent.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonAltIndices
      // 
      this.ChkJsonAltIndices.AutoSize = true;
      this.ChkJsonAltIndices.Location = new System.Drawing.Point(12, 99);
      this.ChkJsonAltIndices.Name = "ChkJsonAltIndices";
      this.ChkJsonAltIndices.Size = new System.Drawing.Size(60, 17);
      this.ChkJsonAltIndices.TabIndex = 14;
      this.ChkJsonAltIndices.Text = "Indices";
      this.ChkJsonAltIndices.UseVisualStyleBackColor = true;
      this.ChkJsonAltIndices.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonAltPath
      // 
      this.ChkJsonAltPath.AutoSize = true;
      this.ChkJsonAltPath.Location = new System.Drawing.Point(12, 79);
      this.ChkJsonAltPath.Name = "ChkJsonAltPath";
      this.ChkJsonAltPath.Size = new System.Drawing.Size(48, 17);
      this.ChkJsonAltPath.TabIndex = 13;
      this.ChkJsonAltPath.Text = "Path";
      this.ChkJsonAltPath.UseVisualStyleBackColor = true;
      this.ChkJsonAltPath.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonAltId
      // 
      this.ChkJsonAltId.AutoSize = true;
      this.ChkJsonAltId.Location = new System.Drawing.Point(12, 59);
      this.ChkJsonAltId.Name = "ChkJsonAltId";
      this.ChkJsonAltId.Size = new System.Drawing.Size(35, 17);
      this.ChkJsonAltId.TabIndex = 12;
      this.ChkJsonAltId.Text = "Id";
      this.ChkJsonAltId.UseVisualStyleBackColor = true;
      this.ChkJsonAltId.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonAltDescr
      // 
      this.ChkJsonAltDescr.AutoSize = true;
      this.ChkJsonAltDescr.Location = new System.Drawing.Point(12, 39);
      this.ChkJsonAltDescr.Name = "ChkJsonAltDescr";
      this.ChkJsonAltDescr.Size = new System.Drawing.Size(79, 17);
      this.ChkJsonAltDescr.TabIndex = 11;
      this.ChkJsonAltDescr.Text = "Description";
      this.ChkJsonAltDescr.UseVisualStyleBackColor = true;
      this.ChkJsonAltDescr.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonAltName
      // 
      this.ChkJsonAltName.AutoSize = true;
      this.ChkJsonAltName.Location = new System.Drawing.Point(12, 20);
      this.ChkJsonAltName.Name = "ChkJsonAltName";
      this.ChkJsonAltName.Size = new System.Drawing.Size(54, 17);
      this.ChkJsonAltName.TabIndex = 10;
      this.ChkJsonAltName.Text = "Name";
      this.ChkJsonAltName.UseVisualStyleBackColor = true;
      this.ChkJsonAltName.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // GrpJsonModElements
      // 
      this.GrpJsonModElements.Controls.Add(this.ChkJsonModFunct);
      this.GrpJsonModElements.Controls.Add(this.ChkJsonModScale);
      this.GrpJsonModElements.Controls.Add(this.ChkJsonModType);
      this.GrpJsonModElements.Controls.Add(this.ChkJsonModLevel);
      this.GrpJsonModElements.Controls.Add(this.ChkJsonModIndent);
      this.GrpJsonModElements.Controls.Add(this.ChkJsonModIndices);
      this.GrpJsonModElements.Controls.Add(this.ChkJsonModPath);
      this.GrpJsonModElements.Controls.Add(this.ChkJsonModId);
      this.GrpJsonModElements.Controls.Add(this.ChkJsonModDescr);
      this.GrpJsonModElements.Controls.Add(this.ChkJsonModName);
      this.GrpJsonModElements.Location = new System.Drawing.Point(90, 110);
      this.GrpJsonModElements.Name = "GrpJsonModElements";
      this.GrpJsonModElements.Size = new System.Drawing.Size(150, 224);
      this.GrpJsonModElements.TabIndex = 30;
      this.GrpJsonModElements.TabStop = false;
      this.GrpJsonModElements.Text = "Model elements";
      // 
      // ChkJsonModFunct
      // 
      this.ChkJsonModFunct.AutoSize = true;
      this.ChkJsonModFunct.Location = new System.Drawing.Point(12, 200);
      this.ChkJsonModFunct.Name = "ChkJsonModFunct";
      this.ChkJsonModFunct.Size = new System.Drawing.Size(67, 17);
      this.ChkJsonModFunct.TabIndex = 9;
      this.ChkJsonModFunct.Text = "Function";
      this.ChkJsonModFunct.UseVisualStyleBackColor = true;
      this.ChkJsonModFunct.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonModScale
      // 
      this.ChkJsonModScale.AutoSize = true;
      this.ChkJsonModScale.Location = new System.Drawing.Point(12, 180);
      this.ChkJsonModScale.Name = "ChkJsonModScale";
      this.ChkJsonModScale.Size = new System.Drawing.Size(53, 17);
      this.ChkJsonModScale.TabIndex = 8;
      this.ChkJsonModScale.Text = "Scale";
      this.ChkJsonModScale.UseVisualStyleBackColor = true;
      this.ChkJsonModScale.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonModType
      // 
      this.ChkJsonModType.AutoSize = true;
      this.ChkJsonModType.Location = new System.Drawing.Point(12, 160);
      this.ChkJsonModType.Name = "ChkJsonModType";
      this.ChkJsonModType.Size = new System.Drawing.Size(50, 17);
      this.ChkJsonModType.TabIndex = 7;
      this.ChkJsonModType.Text = "Type";
      this.ChkJsonModType.UseVisualStyleBackColor = true;
      this.ChkJsonModType.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonModLevel
      // 
      this.ChkJsonModLevel.AutoSize = true;
      this.ChkJsonModLevel.Location = new System.Drawing.Point(12, 140);
      this.ChkJsonModLevel.Name = "ChkJsonModLevel";
      this.ChkJsonModLevel.Size = new System.Drawing.Size(52, 17);
      this.ChkJsonModLevel.TabIndex = 6;
      this.ChkJsonModLevel.Text = "Level";
      this.ChkJsonModLevel.UseVisualStyleBackColor = true;
      this.ChkJsonModLevel.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonModIndent
      // 
      this.ChkJsonModIndent.AutoSize = true;
      this.ChkJsonModIndent.Location = new System.Drawing.Point(12, 120);
      this.ChkJsonModIndent.Name = "ChkJsonModIndent";
      this.ChkJsonModIndent.Size = new System.Drawing.Size(56, 17);
      this.ChkJsonModIndent.TabIndex = 5;
      this.ChkJsonModIndent.Text = "Indent";
      this.ChkJsonModIndent.UseVisualStyleBackColor = true;
      this.ChkJsonModIndent.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonModIndices
      // 
      this.ChkJsonModIndices.AutoSize = true;
      this.ChkJsonModIndices.Location = new System.Drawing.Point(12, 100);
      this.ChkJsonModIndices.Name = "ChkJsonModIndices";
      this.ChkJsonModIndices.Size = new System.Drawing.Size(60, 17);
      this.ChkJsonModIndices.TabIndex = 4;
      this.ChkJsonModIndices.Text = "Indices";
      this.ChkJsonModIndices.UseVisualStyleBackColor = true;
      this.ChkJsonModIndices.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonModPath
      // 
      this.ChkJsonModPath.AutoSize = true;
      this.ChkJsonModPath.Location = new System.Drawing.Point(12, 80);
      this.ChkJsonModPath.Name = "ChkJsonModPath";
      this.ChkJsonModPath.Size = new System.Drawing.Size(48, 17);
      this.ChkJsonModPath.TabIndex = 3;
      this.ChkJsonModPath.Text = "Path";
      this.ChkJsonModPath.UseVisualStyleBackColor = true;
      this.ChkJsonModPath.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonModId
      // 
      this.ChkJsonModId.AutoSize = true;
      this.ChkJsonModId.Location = new System.Drawing.Point(12, 60);
      this.ChkJsonModId.Name = "ChkJsonModId";
      this.ChkJsonModId.Size = new System.Drawing.Size(35, 17);
      this.ChkJsonModId.TabIndex = 2;
      this.ChkJsonModId.Text = "Id";
      this.ChkJsonModId.UseVisualStyleBackColor = true;
      this.ChkJsonModId.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonModDescr
      // 
      this.ChkJsonModDescr.AutoSize = true;
      this.ChkJsonModDescr.Location = new System.Drawing.Point(12, 40);
      this.ChkJsonModDescr.Name = "ChkJsonModDescr";
      this.ChkJsonModDescr.Size = new System.Drawing.Size(79, 17);
      this.ChkJsonModDescr.TabIndex = 1;
      this.ChkJsonModDescr.Text = "Description";
      this.ChkJsonModDescr.UseVisualStyleBackColor = true;
      this.ChkJsonModDescr.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // ChkJsonModName
      // 
      this.ChkJsonModName.AutoSize = true;
      this.ChkJsonModName.Location = new System.Drawing.Point(12, 20);
      this.ChkJsonModName.Name = "ChkJsonModName";
      this.ChkJsonModName.Size = new System.Drawing.Size(54, 17);
      this.ChkJsonModName.TabIndex = 0;
      this.ChkJsonModName.Text = "Name";
      this.ChkJsonModName.UseVisualStyleBackColor = true;
      this.ChkJsonModName.Click += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // EditJsonStructure
      // 
      this.EditJsonStructure.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditJsonStructure.FormattingEnabled = true;
      this.EditJsonStructure.Items.AddRange(new object[] {
            "Flat",
            "Nested"});
      this.EditJsonStructure.Location = new System.Drawing.Point(90, 24);
      this.EditJsonStructure.Name = "EditJsonStructure";
      this.EditJsonStructure.Size = new System.Drawing.Size(150, 21);
      this.EditJsonStructure.TabIndex = 10;
      this.EditJsonStructure.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblJsonStructure
      // 
      this.LblJsonStructure.AutoSize = true;
      this.LblJsonStructure.Location = new System.Drawing.Point(10, 28);
      this.LblJsonStructure.Name = "LblJsonStructure";
      this.LblJsonStructure.Size = new System.Drawing.Size(50, 13);
      this.LblJsonStructure.TabIndex = 31;
      this.LblJsonStructure.Text = "Structure";
      // 
      // EditJsonInclude
      // 
      this.EditJsonInclude.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditJsonInclude.FormattingEnabled = true;
      this.EditJsonInclude.Items.AddRange(new object[] {
            "Model and Alternatives",
            "Model",
            "Alternatives"});
      this.EditJsonInclude.Location = new System.Drawing.Point(90, 84);
      this.EditJsonInclude.Name = "EditJsonInclude";
      this.EditJsonInclude.Size = new System.Drawing.Size(150, 21);
      this.EditJsonInclude.TabIndex = 12;
      this.EditJsonInclude.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // LblJsonInclude
      // 
      this.LblJsonInclude.AutoSize = true;
      this.LblJsonInclude.Location = new System.Drawing.Point(10, 88);
      this.LblJsonInclude.Name = "LblJsonInclude";
      this.LblJsonInclude.Size = new System.Drawing.Size(42, 13);
      this.LblJsonInclude.TabIndex = 29;
      this.LblJsonInclude.Text = "Include";
      // 
      // LblJsonValues
      // 
      this.LblJsonValues.AutoSize = true;
      this.LblJsonValues.Location = new System.Drawing.Point(10, 58);
      this.LblJsonValues.Name = "LblJsonValues";
      this.LblJsonValues.Size = new System.Drawing.Size(39, 13);
      this.LblJsonValues.TabIndex = 27;
      this.LblJsonValues.Text = "Values";
      // 
      // EditJsonValues
      // 
      this.EditJsonValues.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
      this.EditJsonValues.FormattingEnabled = true;
      this.EditJsonValues.Items.AddRange(new object[] {
            "Base 0",
            "Base 1",
            "Text"});
      this.EditJsonValues.Location = new System.Drawing.Point(90, 54);
      this.EditJsonValues.Name = "EditJsonValues";
      this.EditJsonValues.Size = new System.Drawing.Size(150, 21);
      this.EditJsonValues.TabIndex = 11;
      this.EditJsonValues.SelectedIndexChanged += new System.EventHandler(this.EditSettings_ValueChanged);
      // 
      // FormSettings
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(540, 688);
      this.Controls.Add(this.TabsSettings);
      this.Controls.Add(this.PanelCtrl);
      this.MinimumSize = new System.Drawing.Size(400, 300);
      this.Name = "FormSettings";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
      this.Text = "Settings";
      this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormSettings_FormClosed);
      this.PanelCtrl.ResumeLayout(false);
      this.PageAdvanced.ResumeLayout(false);
      this.GrpAdvanced.ResumeLayout(false);
      this.GrpAdvanced.PerformLayout();
      this.PageImportExport.ResumeLayout(false);
      this.GrpFncData.ResumeLayout(false);
      this.GrpFncData.PerformLayout();
      this.GrpAltData.ResumeLayout(false);
      this.GrpAltData.PerformLayout();
      this.PageCharts.ResumeLayout(false);
      this.GrpColors.ResumeLayout(false);
      this.GrpColors.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.EditTransparency)).EndInit();
      this.GrpBorders.ResumeLayout(false);
      this.GrpBorders.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.EditBorderRight)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditBorderBottom)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditBorderTop)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditBorderLeft)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.PicBorders)).EndInit();
      this.GrpSizes.ResumeLayout(false);
      this.GrpSizes.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.EditLinearPoint)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditRadarPoint)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditScatterPoint)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditBarWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditLineWidth)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditTextGaps)).EndInit();
      this.GrpChartType.ResumeLayout(false);
      this.GrpChartType.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.EditGridY)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditGridX)).EndInit();
      this.GrpChatFonts.ResumeLayout(false);
      this.GrpChatFonts.PerformLayout();
      this.PageReports.ResumeLayout(false);
      this.PanelRptDisplay.ResumeLayout(false);
      this.GrpWeights.ResumeLayout(false);
      this.GrpWeights.PerformLayout();
      this.GrpFunction.ResumeLayout(false);
      this.GrpFunction.PerformLayout();
      this.GrpDecimals.ResumeLayout(false);
      this.GrpDecimals.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NumDistrib)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NumDefDet)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NumWeights)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NumFloat)).EndInit();
      this.GrpRptFormat.ResumeLayout(false);
      this.GrpRptFormat.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.NumColumns)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NumSection)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.NumTable)).EndInit();
      this.GrpGoodValues.ResumeLayout(false);
      this.GrpGoodValues.PerformLayout();
      this.GrpBadValues.ResumeLayout(false);
      this.GrpBadValues.PerformLayout();
      this.GrpRptFont.ResumeLayout(false);
      this.GrpRptFont.PerformLayout();
      this.PageEvaluation.ResumeLayout(false);
      this.GrpEvaluation.ResumeLayout(false);
      this.GrpEvaluation.PerformLayout();
      this.TabsSettings.ResumeLayout(false);
      this.PageJson.ResumeLayout(false);
      this.GrpJsonSettings.ResumeLayout(false);
      this.GrpJsonSettings.PerformLayout();
      this.GrpJsonDecimals.ResumeLayout(false);
      this.GrpJsonDecimals.PerformLayout();
      ((System.ComponentModel.ISupportInitialize)(this.EditJsonMemDecimals)).EndInit();
      ((System.ComponentModel.ISupportInitialize)(this.EditJsonFloatDecimals)).EndInit();
      this.GrpJsonAttTypes.ResumeLayout(false);
      this.GrpJsonAttTypes.PerformLayout();
      this.GrpJsonAltElements.ResumeLayout(false);
      this.GrpJsonAltElements.PerformLayout();
      this.GrpJsonModElements.ResumeLayout(false);
      this.GrpJsonModElements.PerformLayout();
      this.ResumeLayout(false);
    }

    // Members {

    protected override void Dispose(bool aDisposing)
    {
      // Releases designer components first, then lets the base form dispose its controls.
      if (aDisposing && components != null)
        components.Dispose();
      base.Dispose(aDisposing);
    }

    /// <summary>
    /// Disposes each non-null font in the array; a null array is ignored.
    /// </summary>
    protected void DisposeFonts(Font[] aFonts)
    {
      if (aFonts != null)
        foreach (Font fnt in aFonts)
          if (fnt != null)
            fnt.Dispose();
    }

    /// <summary>
    /// Maps a stored break code to an EditSection/EditTable index. 0 gives 1, -1 gives 2, -2 gives
    /// 3, and anything else gives 0 ("Custom"). For example, a SectionBreak of 25 gives index 0,
    /// and NumSection then shows 25.
    /// </summary>
    protected int BreakToIndex(int aBreak)
    {
      switch (aBreak)
      {
        case 0: return 1;
        case -1: return 2;
        case -2: return 3;

        // Any positive line count, and any negative code other than -1 and -2, is treated as a
        // custom count.
        default: return 0;
      }
    }

    /// <summary>
    /// Inverse of BreakToIndex. Indices 1, 2 and 3 give 0, -1 and -2, and index 0 (or any other
    /// index) returns aNumber. So a custom 25 makes a round trip 25 → 0 → 25.
    /// </summary>
    protected int IndexToBreak(int aIndex, int aNumber)
    {
      return aIndex == 1 ? 0 : aIndex == 2 ? -1 : aIndex == 3 ? -2 : aNumber;
    }

    /// <summary>
    /// Rebuilds the three report preview fonts and two colours from fSettings. Every report font,
    /// style or colour edit calls it, so the previews always show the stored state rather than the
    /// raw control state.
    /// </summary>
    protected void SettingsToRptFonts()
    {
      // A single FontData supplies face and size for all three fonts; only its Style changes
      // between the NewFont calls, so bad and good values share the report font's face and size.
      DexiUtils.FontData lFontData = new DexiUtils.FontData(fSettings.ReportFontInfo);
      fRptFont = lFontData.NewFont();
      // Setting Style here means the bad-value style alone decides the bold, italic and underline
      // flags read back below.
      lFontData.Style = fSettings.BadStyle;
      // Setting Checked from code raises CheckedChanged, not Click, so these assignments do not
      // re-enter EditRptFont_ValueChanged even when fUpdateLevel is zero.
      ChkBadBold.Checked = lFontData.Bold;
      ChkBadItalic.Checked = lFontData.Italic;
      ChkBadUnderline.Checked = lFontData.Underline;
      fBadFont = lFontData.NewFont();
      lFontData.Style = fSettings.GoodStyle;
      ChkGoodBold.Checked = lFontData.Bold;
      ChkGoodItalic.Checked = lFontData.Italic;
      ChkGoodUnderline.Checked = lFontData.Underline;
      fGoodFont = lFontData.NewFont();
      LblRptFont.Font = fRptFont;
      // The label shows the face name and point size, for example "Arial [10]".
      LblRptFont.Text = String.Format("{0} [{1}]", fRptFont.Name, fRptFont.Size);
      LblRptBadFont.Font = fBadFont;
      LblRptGoodFont.Font = fGoodFont;
      // Colours are converted from the stored colour data, then applied as label fore colours so
      // the previews show the colour as well as the style.
      fBadColor = new DexiUtils.ColorData(fSettings.BadColor).NewColor();
      LblRptBadFont.ForeColor = fBadColor;
      fGoodColor = new DexiUtils.ColorData(fSettings.GoodColor).NewColor();
      LblRptGoodFont.ForeColor = fGoodColor;
    }

    /// <summary>
    /// Rebuilds the three chart preview fonts and four swatch colours from fChartParameters; each
    /// chart font or colour button calls it after changing the stored info.
    /// </summary>
    protected void SettingsToChartFontsAndColors()
    {
      DexiUtils.FontData lFontData = new DexiUtils.FontData(fChartParameters.AltFontInfo);
      fAltFont = lFontData.NewFont();
      lFontData = new DexiUtils.FontData(fChartParameters.AttFontInfo);
      fAttFont = lFontData.NewFont();
      lFontData = new DexiUtils.FontData(fChartParameters.ValFontInfo);
      fValFont = lFontData.NewFont();
      LblAltFont.Font = fAltFont;
      LblAttFont.Font = fAttFont;
      LblValFont.Font = fValFont;
      // Each colour is taken from its own info object and then painted onto the matching swatch
      // panel below.
      fBackgroundColor = new DexiUtils.ColorData(fChartParameters.BackgroundColorInfo).NewColor();
      fAreaColor = new DexiUtils.ColorData(fChartParameters.AreaColorInfo).NewColor();
      fNeutralColor = new DexiUtils.ColorData(fChartParameters.LightNeutralColorInfo).NewColor();
      fUndefinedColor = new DexiUtils.ColorData(fChartParameters.UndefColorInfo).NewColor();
      PanelBackgroundColor.BackColor = fBackgroundColor;
      PanelAreaColor.BackColor = fAreaColor;
      PanelNeutralPoint.BackColor = fNeutralColor;
      PanelUndefinedPoint.BackColor = fUndefinedColor;
    }

    /// <summary>
    /// Fills every settings control from fSettings with the guard raised, then calls UpdateForm
    /// after lowering it, because UpdateForm does nothing while the guard is up.
    /// </summary>
    protected void SettingsToData()
    {
      // Without the guard, each SelectedIndex or Value assignment would fire
      // EditSettings_ValueChanged and write half-loaded controls back into fSettings.
      fUpdateLevel += 1;
      try
      {
        // The combo index is EvalType minus 1, clamped at 0. An EvalType of 1 shows index 0
        // ("Using sets"), and 0 or lower also shows index 0. DataToSettings adds the 1 back.
        EditEvalType.SelectedIndex = Math.Max((int)fSettings.EvalType - 1, 0);
        EditEvalUndefined.SelectedIndex = fSettings.ExpandEmpty ? 1 : 0;
        ChkEvalCheckBounds.Checked = fSettings.CheckBounds;
        ChkEvalWarnings.Checked = fSettings.Warnings;
        SettingsToRptFonts();
        ChkHeader.Checked = fSettings.UseReportHeader;
        // Cast by position, so RptTreePattern's order must match EditTree's six entries.
        EditTree.SelectedIndex = (int)fSettings.TreePattern;
        EditSection.SelectedIndex = BreakToIndex(fSettings.SectionBreak);
        // The line-count box and its label are shown only for the "Custom" entry.
        AppUtils.Show(EditSection.SelectedIndex == 0, new Control[] { NumSection , LblSecLines });
        // Only positive counts are written because NumSection's Minimum is 1 and its Value setter
        // throws for values out of range; for other codes the box keeps its previous number.
        if (fSettings.SectionBreak > 0) NumSection.Value = fSettings.SectionBreak;
        EditTable.SelectedIndex = BreakToIndex(fSettings.TableBreak);
        AppUtils.Show(EditTable.SelectedIndex == 0, new Control[] { NumTable, LblTabLines });
        if (fSettings.TableBreak > 0) NumTable.Value = fSettings.TableBreak;
        // MaxColumns must fall within NumColumns' range (Minimum 1, default Maximum 100), or the
        // Value setter throws.
        NumColumns.Value = fSettings.MaxColumns;
        // The decimal counts must lie within the Minimum and Maximum given these boxes in
        // InitializeComponent (at most 10).
        NumFloat.Value = fSettings.FltDecimals;
        NumWeights.Value = fSettings.WeiDecimals;
        NumDistrib.Value = fSettings.MemDecimals;
        NumDefDet.Value = fSettings.DefDetDecimals;
        EditFunctRepresentation.SelectedIndex = (int)fSettings.Representation;
        ChkFunctNumbers.Checked = fSettings.FncShowNumbers;
        ChkFunctWeights.Checked = fSettings.FncShowWeights;
        ChkFunctNumericValues.Checked = fSettings.FncShowNumericValues;
        ChkFunctProperties.Checked = fSettings.FncShowProperties;
        ChkFunctDerivatives.Checked = fSettings.FncShowDerivatives;
        ChkFunctNormWeight.Checked = fSettings.FncNormalizedWeights;
        ChkFunctEntered.Checked = fSettings.FncEnteredOnly;
        ChkFunctStatus.Checked = fSettings.FncStatus;
        ChkWeiLocal.Checked = fSettings.WeightsLocal;
        ChkWeiGlobal.Checked = fSettings.WeightsGlobal;
        ChkWeiLocalNormalized.Checked = fSettings.WeightsLocalNormalized;
        ChkWeiGlobalNormalized.Checked = fSettings.WeightsGlobalNormalized;
        ChkWeiAdvLocal.Checked = fSettings.ExtraWeightsLocal;
        ChkWeiAdvGlobal.Checked = fSettings.ExtraWeightsGlobal;
        // The DEXi-strings flag takes priority and selects the fourth entry; otherwise ValueType's
        // ordinal is used directly.
        EditAltValues.SelectedIndex = fSettings.UseDexiStringValues ? 3 : (int)fSettings.ValueType;
        EditAltAttributes.SelectedIndex = fSettings.AltDataAll ? 0 : 1;
        EditAltAttId.SelectedIndex = (int)fSettings.AttId;
        EditAltOrientation.SelectedIndex = fSettings.AltTranspose ? 1 : 0;
        EditAltIndent.SelectedIndex = fSettings.AltLevels ? 0 : 1;
        EditCsvFormat.SelectedIndex = fSettings.CsvInvariant ? 1 : 0;
        EditFncCsvFormat.SelectedIndex = fSettings.FncCsvInvariant ? 1 : 0;
        ChkEntered.Checked = fSettings.FncExportEntered; 
        EditFncValues.SelectedIndex = (int)fSettings.FncDataType;
        EditFncRules.SelectedIndex = fSettings.FncDataAll ? 0 : 1;
        // Most JSON fields are nullable, so each control falls back to a shown default when its
        // field is null.
        DexiJsonSettings JsonSettings = fSettings.JsonSettings;
        // A null structure shows as Flat and a null value format as Text.
        EditJsonStructure.SelectedIndex = (int)(JsonSettings.StructureFormat ?? DexiJsonStructureFormat.Flat);
        EditJsonValues.SelectedIndex = (int)(JsonSettings.ValueFormat ?? ValueStringType.Text);
        // A null IncludeAlternatives gives 2. If it is true, the index is 0 when IncludeModel is
        // true and 2 otherwise. If it is false, the index is 1 when IncludeModel is true and 0
        // otherwise. So alternatives=false with model=true gives 1, and both false gives 0.
        EditJsonInclude.SelectedIndex = JsonSettings.IncludeAlternatives == null ? 2
          : JsonSettings.IncludeAlternatives == true ? JsonSettings.IncludeModel == true ? 0 : 2
          : JsonSettings.IncludeModel == true ? 1 : 0;
        ChkJsonAttBasic.Checked = JsonSettings.IncludesAttributeType(DexiJsonAttributeType.Basic);
        ChkJsonAttAggregate.Checked = JsonSettings.IncludesAttributeType(DexiJsonAttributeType.Aggregate);
        ChkJsonAttLinked.Checked = JsonSettings.IncludesAttributeType(DexiJsonAttributeType.Linked);
        // At least one attribute type is always shown checked. With none stored, Basic is checked
        // here under the guard, so it is stored only on the next DataToSettings.
        if (!ChkJsonAttBasic.Checked && !ChkJsonAttAggregate.Checked && !ChkJsonAttLinked.Checked) ChkJsonAttBasic.Checked = true;
        // Each checkbox reflects one flag tested in the ModelElements or AlternativeElements set.
        ChkJsonModName.Checked = JsonSettings.IncludesElement(JsonSettings.ModelElements, DexiJsonAttributeElement.Name);
        ChkJsonModDescr.Checked = JsonSettings.IncludesElement(JsonSettings.ModelElements, DexiJsonAttributeElement.Description);
        ChkJsonModId.Checked = JsonSettings.IncludesElement(JsonSettings.ModelElements, DexiJsonAttributeElement.Id);
        ChkJsonModPath.Checked = JsonSettings.IncludesElement(JsonSettings.ModelElements, DexiJsonAttributeElement.Path);
        ChkJsonModIndices.Checked = JsonSettings.IncludesElement(JsonSettings.ModelElements, DexiJsonAttributeElement.Indices);
        ChkJsonModIndent.Checked = JsonSettings.IncludesElement(JsonSettings.ModelElements, DexiJsonAttributeElement.Indent);
        ChkJsonModLevel.Checked = JsonSettings.IncludesElement(JsonSettings.ModelElements, DexiJsonAttributeElement.Level);
        ChkJsonModType.Checked = JsonSettings.IncludesElement(JsonSettings.ModelElements, DexiJsonAttributeElement.Type);
        ChkJsonModScale.Checked = JsonSettings.IncludesElement(JsonSettings.ModelElements, DexiJsonAttributeElement.Scale);
        ChkJsonModFunct.Checked = JsonSettings.IncludesElement(JsonSettings.ModelElements, DexiJsonAttributeElement.Funct);
        ChkJsonAltName.Checked = JsonSettings.IncludesElement(JsonSettings.AlternativeElements, DexiJsonAttributeElement.Name);
        ChkJsonAltDescr.Checked = JsonSettings.IncludesElement(JsonSettings.AlternativeElements, DexiJsonAttributeElement.Description);
        ChkJsonAltId.Checked = JsonSettings.IncludesElement(JsonSettings.AlternativeElements, DexiJsonAttributeElement.Id);
        ChkJsonAltPath.Checked = JsonSettings.IncludesElement(JsonSettings.AlternativeElements, DexiJsonAttributeElement.Path);
        ChkJsonAltIndices.Checked = JsonSettings.IncludesElement(JsonSettings.AlternativeElements, DexiJsonAttributeElement.Indices);
        ChkJsonAltIndent.Checked = JsonSettings.IncludesElement(JsonSettings.AlternativeElements, DexiJsonAttributeElement.Indent);
        ChkJsonAltLevel.Checked = JsonSettings.IncludesElement(JsonSettings.AlternativeElements, DexiJsonAttributeElement.Level);
        ChkJsonAltType.Checked = JsonSettings.IncludesElement(JsonSettings.AlternativeElements, DexiJsonAttributeElement.Type);
        ChkJsonAltAsString.Checked = JsonSettings.IncludesElement(JsonSettings.AlternativeElements, DexiJsonAttributeElement.AsString);
        ChkJsonAltAsValue.Checked = JsonSettings.IncludesElement(JsonSettings.AlternativeElements, DexiJsonAttributeElement.AsValue);
        // A null inputs setting shows as the first entry, "None".
        EditJsonModInputs.SelectedIndex = (int)(JsonSettings.ModelInputs ?? DexiJsonInputs.None);
        EditJsonAltInputs.SelectedIndex = (int)(JsonSettings.AlternativeInputs ?? DexiJsonInputs.None);
        // Nullable booleans are compared with true, so null shows as unchecked.
        ChkJsonUseDexiStrings.Checked = JsonSettings.UseDexiStringValues == true;
        // The array box is checked unless the format is explicitly Dict, so null counts as array.
        ChkJsonDistrArray.Checked = JsonSettings.DistributionFormat == null || JsonSettings.DistributionFormat != DexiJsonDistributionFormat.Dict;
        ChkJsonIndent.Checked = JsonSettings.JsonIndent == true;
        ChkJsonTimeInfo.Checked = JsonSettings.IncludeTimeInfo == true;
        // Null decimal counts show as 0; after any edit they are stored as explicit numbers.
        EditJsonFloatDecimals.Value = JsonSettings.FloatDecimals ?? 0;
        EditJsonMemDecimals.Value = JsonSettings.MembershipDecimals ?? 0;
        ChkLinking.Checked = fSettings.Linking;
        ChkUndo.Checked = fSettings.Undoing;
        ChkHtmlReports.Checked = fSettings.RptHtml;
        ChkBrowser.Checked = fSettings.DefBrowser;
        // The browser option is shown only while HTML reports are on; clicking ChkHtmlReports runs
        // the write-and-reload round trip that re-evaluates this.
        ChkBrowser.Visible = fSettings.RptHtml;
        ChkModelProtect.Checked = fSettings.ModelProtect;
        ChkCanMoveTabs.Checked = fSettings.CanMoveTabs;
      }
      finally { fUpdateLevel -= 1; }
      // Runs outside the try block so that fUpdateLevel is already back down and UpdateForm is not
      // skipped.
      UpdateForm();
    }

    /// <summary>
    /// Copies every settings control into fSettings, reversing the index and boolean mappings of
    /// SettingsToData; it does nothing while a load is in progress.
    /// </summary>
    protected void DataToSettings()
    {
      // Returns during loads so that controls that are only partly filled never overwrite stored
      // values.
      if (fUpdateLevel > 0) return;
      // Inverse of the load mapping: index 0 ("Using sets") is stored as EvaluationType 1, and
      // index 3 as 4.
      fSettings.EvalType = (EvaluationType)(EditEvalType.SelectedIndex + 1);
      fSettings.ExpandEmpty = EditEvalUndefined.SelectedIndex == 1;
      fSettings.CheckBounds = ChkEvalCheckBounds.Checked;
      fSettings.Warnings = ChkEvalWarnings.Checked;
      fSettings.UseReportHeader = ChkHeader.Checked;
      fSettings.TreePattern =  (DexiUtils.RptTreePattern)EditTree.SelectedIndex;
      // The "Custom" entry stores NumSection's count; the others store 0, -1 or -2.
      fSettings.SectionBreak = IndexToBreak(EditSection.SelectedIndex, (int)NumSection.Value);
      AppUtils.Show(EditSection.SelectedIndex == 0, new Control[] { NumSection , LblSecLines });
      fSettings.TableBreak = IndexToBreak(EditTable.SelectedIndex, (int)NumTable.Value);
      AppUtils.Show(EditTable.SelectedIndex == 0, new Control[] { NumSection, LblSecLines });
      fSettings.MaxColumns = (int)NumColumns.Value;
      fSettings.FltDecimals = (int)NumFloat.Value;
      fSettings.WeiDecimals = (int)NumWeights.Value;
      fSettings.MemDecimals = (int)NumDistrib.Value;
      fSettings.DefDetDecimals = (int)NumDefDet.Value;
      // The representation is stored twice: as the enum cast from the index, and as FncComplex,
      // which is true only for "Complex rules" (index 1).
      fSettings.Representation = (DexiRptFunctionRepresentation)EditFunctRepresentation.SelectedIndex;
      fSettings.FncComplex = EditFunctRepresentation.SelectedIndex == 1;
      fSettings.FncShowNumbers = ChkFunctNumbers.Checked;
      fSettings.FncShowWeights = ChkFunctWeights.Checked; 
      fSettings.FncShowNumericValues = ChkFunctNumericValues.Checked;
      fSettings.FncShowProperties = ChkFunctProperties.Checked;
      fSettings.FncShowDerivatives = ChkFunctDerivatives.Checked;
      fSettings.FncNormalizedWeights = ChkFunctNormWeight.Checked;
      fSettings.FncEnteredOnly = ChkFunctEntered.Checked;
      fSettings.FncStatus = ChkFunctStatus.Checked; 
      fSettings.WeightsLocal = ChkWeiLocal.Checked;
      fSettings.WeightsGlobal = ChkWeiGlobal.Checked;
      fSettings.WeightsLocalNormalized = ChkWeiLocalNormalized.Checked;
      fSettings.WeightsGlobalNormalized = ChkWeiGlobalNormalized.Checked;
      fSettings.ExtraWeightsLocal = ChkWeiAdvLocal.Checked;
      fSettings.ExtraWeightsGlobal = ChkWeiAdvGlobal.Checked;
      // Index 3 sets the DEXi-strings flag and stores ValueType as Text; indices 0 to 2 are cast
      // directly. Reloading shows 3 again because the flag takes priority there.
      fSettings.UseDexiStringValues = EditAltValues.SelectedIndex >= 3;
      fSettings.ValueType = (ValueStringType)(fSettings.UseDexiStringValues ? (int)ValueStringType.Text : EditAltValues.SelectedIndex);
      fSettings.AltDataAll = EditAltAttributes.SelectedIndex == 0; 
      fSettings.AttId = (AttributeIdentification)EditAltAttId.SelectedIndex;
      fSettings.AltTranspose = EditAltOrientation.SelectedIndex == 1;
      fSettings.AltLevels = EditAltIndent.SelectedIndex == 0;
      fSettings.CsvInvariant = EditCsvFormat.SelectedIndex == 1;
      fSettings.FncCsvInvariant = EditFncCsvFormat.SelectedIndex == 1;
      fSettings.FncExportEntered = ChkEntered.Checked; 
      fSettings.FncDataType = (ValueStringType)EditFncValues.SelectedIndex;
      fSettings.FncDataAll = EditFncRules.SelectedIndex == 0;
      // Writes into the JsonSettings object held by fSettings, the one defaulted in SetForm when
      // it was missing.
      var Json = fSettings.JsonSettings;
      Json.StructureFormat = (DexiJsonStructureFormat)EditJsonStructure.SelectedIndex;
      Json.ValueFormat = (ValueStringType)EditJsonValues.SelectedIndex;
      // Index 0 sets both flags true, index 1 gives model only and index 2 gives alternatives
      // only; this round-trips with the mapping in SettingsToData.
      Json.IncludeModel = EditJsonInclude.SelectedIndex != 2;
      Json.IncludeAlternatives = EditJsonInclude.SelectedIndex != 1;
      // The type set is cleared and rebuilt from the checkboxes, so unchecking a box removes its
      // type; if all are cleared, the stored set is empty until Basic is written back on a later
      // change.
      Json.AttributeTypes = 0;
      if (ChkJsonAttBasic.Checked) Json.AddType(DexiJsonAttributeType.Basic);
      if (ChkJsonAttAggregate.Checked) Json.AddType(DexiJsonAttributeType.Aggregate);
      if (ChkJsonAttLinked.Checked) Json.AddType(DexiJsonAttributeType.Linked);
      // Each element set starts empty and AddElement returns the extended set, which is assigned
      // back on every step.
      Json.ModelElements = 0;
      if (ChkJsonModName.Checked) Json.ModelElements = Json.AddElement(Json.ModelElements, DexiJsonAttributeElement.Name);
      if (ChkJsonModDescr.Checked) Json.ModelElements = Json.AddElement(Json.ModelElements, DexiJsonAttributeElement.Description);
      if (ChkJsonModId.Checked) Json.ModelElements = Json.AddElement(Json.ModelElements, DexiJsonAttributeElement.Id);
      if (ChkJsonModPath.Checked) Json.ModelElements = Json.AddElement(Json.ModelElements, DexiJsonAttributeElement.Path);
      if (ChkJsonModIndices.Checked) Json.ModelElements = Json.AddElement(Json.ModelElements, DexiJsonAttributeElement.Indices);
      if (ChkJsonModIndent.Checked) Json.ModelElements = Json.AddElement(Json.ModelElements, DexiJsonAttributeElement.Indent);
      if (ChkJsonModLevel.Checked) Json.ModelElements = Json.AddElement(Json.ModelElements, DexiJsonAttributeElement.Level);
      if (ChkJsonModType.Checked) Json.ModelElements = Json.AddElement(Json.ModelElements, DexiJsonAttributeElement.Type);
      if (ChkJsonModScale.Checked) Json.ModelElements = Json.AddElement(Json.ModelElements, DexiJsonAttributeElement.Scale);
      if (ChkJsonModFunct.Checked) Json.ModelElements = Json.AddElement(Json.ModelElements, DexiJsonAttributeElement.Funct);
      Json.AlternativeElements = 0;
      if (ChkJsonAltName.Checked) Json.AlternativeElements = Json.AddElement(Json.AlternativeElements, DexiJsonAttributeElement.Name);
      if (ChkJsonAltDescr.Checked) Json.AlternativeElements = Json.AddElement(Json.AlternativeElements, DexiJsonAttributeElement.Description);
      if (ChkJsonAltId.Checked) Json.AlternativeElements = Json.AddElement(Json.AlternativeElements, DexiJsonAttributeElement.Id);
      if (ChkJsonAltPath.Checked) Json.AlternativeElements = Json.AddElement(Json.AlternativeElements, DexiJsonAttributeElement.Path);
      if (ChkJsonAltIndices.Checked) Json.AlternativeElements = Json.AddElement(Json.AlternativeElements, DexiJsonAttributeElement.Indices);
      if (ChkJsonAltIndent.Checked) Json.AlternativeElements = Json.AddElement(Json.AlternativeElements, DexiJsonAttributeElement.Indent);
      if (ChkJsonAltLevel.Checked) Json.AlternativeElements = Json.AddElement(Json.AlternativeElements, DexiJsonAttributeElement.Level);
      if (ChkJsonAltType.Checked) Json.AlternativeElements = Json.AddElement(Json.AlternativeElements, DexiJsonAttributeElement.Type);
      if (ChkJsonAltAsString.Checked) Json.AlternativeElements = Json.AddElement(Json.AlternativeElements, DexiJsonAttributeElement.AsString);
      if (ChkJsonAltAsValue.Checked) Json.AlternativeElements = Json.AddElement(Json.AlternativeElements, DexiJsonAttributeElement.AsValue);
      Json.ModelInputs = (DexiJsonInputs)EditJsonModInputs.SelectedIndex;
      Json.AlternativeInputs = (DexiJsonInputs)EditJsonAltInputs.SelectedIndex;
      Json.UseDexiStringValues = ChkJsonUseDexiStrings.Checked;
      // Checked stores format 0 and unchecked stores format 1; on load, only Dict shows as
      // unchecked.
      Json.DistributionFormat = (DexiJsonDistributionFormat)(ChkJsonDistrArray.Checked ? 0 : 1);
      Json.JsonIndent = ChkJsonIndent.Checked;
      Json.IncludeTimeInfo = ChkJsonTimeInfo.Checked;
      // Both decimal counts become explicit numbers here, so after any settings edit they are no
      // longer null.
      Json.FloatDecimals = (int)EditJsonFloatDecimals.Value;
      Json.MembershipDecimals = (int)EditJsonMemDecimals.Value;
      fSettings.Linking = ChkLinking.Checked;
      fSettings.Undoing = ChkUndo.Checked;
      fSettings.RptHtml = ChkHtmlReports.Checked;
      fSettings.DefBrowser = ChkBrowser.Checked;
      fSettings.ModelProtect = ChkModelProtect.Checked;
      fSettings.CanMoveTabs = ChkCanMoveTabs.Checked;
    }

    /// <summary>
    /// Fills the Charts page from fChartParameters with the guard raised; unlike SettingsToData it
    /// has no enablement step to run afterwards.
    /// </summary>
    protected void ChartParametersToData()
    {
      fUpdateLevel += 1;
      try
      {
        SettingsToChartFontsAndColors();
        EditChartType.SelectedIndex = (int)fChartParameters.MultiChartType;
        EditGridX.Value = fChartParameters.GridX;
        EditGridY.Value = fChartParameters.GridY;
        // Only AttGap is shown, while DataToChartParameters writes the one box value to all four
        // gaps, so gaps that differ collapse to AttGap after the first chart edit.
        EditTextGaps.Value = fChartParameters.AttGap;
        EditLineWidth.Value = (int)fChartParameters.LineWidth;
        // BarExtent is a fraction shown as a percentage: 0.7 shows as 70. The result must stay
        // within the box's range of 1 to 99.
        EditBarWidth.Value = (decimal)RemObjects.Elements.RTL.Math.Round(100 * fChartParameters.BarExtent);
        EditScatterPoint.Value = fChartParameters.ScatterPointRadius;
        EditRadarPoint.Value = fChartParameters.RadarPointRadius;
        EditLinearPoint.Value = fChartParameters.AbaconPointRadius;
        EditBorderTop.Value = fChartParameters.Border.Top;
        EditBorderBottom.Value = fChartParameters.Border.Bottom;
        EditBorderLeft.Value = fChartParameters.Border.Left;
        EditBorderRight.Value = fChartParameters.Border.Right;
        // Alpha 0–255 is shown as percent transparency. For example, alpha 191 gives
        // round(100·191/255) = round(74.9) = 75, and the box shows 100 − 75 = 25.
        EditTransparency.Value = 100 - (decimal)RemObjects.Elements.RTL.Math.Round(100 * (double)fChartParameters.TransparentAlpha / 255);
      }
      finally { fUpdateLevel -= 1; }
    }

    /// <summary>
    /// Copies the Charts page controls into fChartParameters; it does nothing while a load is in
    /// progress.
    /// </summary>
    protected void DataToChartParameters()
    {
      if (fUpdateLevel > 0) return;
      fChartParameters.MultiChartType = (DexiMultiAttChartType)EditChartType.SelectedIndex;
      fChartParameters.GridX = (int)EditGridX.Value;
      fChartParameters.GridY = (int)EditGridY.Value;
      // One text-gap value is applied to the alternative, attribute, scale and value gaps alike.
      int lGap = (int)EditTextGaps.Value;
      fChartParameters.AltGap = lGap;
      fChartParameters.AttGap = lGap;
      fChartParameters.ScaleGap = lGap;
      fChartParameters.ValGap = lGap;
      fChartParameters.LineWidth = (int)EditLineWidth.Value;
      // Casting to double before dividing keeps the fraction: 70 becomes 0.7, not the integer 0.
      fChartParameters.BarExtent = (double)(int)EditBarWidth.Value / 100;
      fChartParameters.ScatterPointRadius = (int)EditScatterPoint.Value;
      fChartParameters.RadarPointRadius = (int)EditRadarPoint.Value;
      fChartParameters.AbaconPointRadius = (int)EditLinearPoint.Value;
      // Integer arithmetic truncates: 25% gives 255 − 6375/100 = 255 − 63 = 192, so an alpha
      // loaded as 191 is stored back as 192 and still shows as 25%.
      fChartParameters.TransparentAlpha = (byte)(255 - 255 * (int)EditTransparency.Value / 100);
      fChartParameters.Border.Left = (int)EditBorderLeft.Value;
      fChartParameters.Border.Right = (int)EditBorderRight.Value;
      fChartParameters.Border.Top = (int)EditBorderTop.Value;
      fChartParameters.Border.Bottom = (int)EditBorderBottom.Value;
    }

    /// <summary>
    /// Enables JSON control groups from the stored JsonSettings, not from the controls, so it must
    /// follow DataToSettings; it raises the guard itself and returns if a load is active.
    /// </summary>
    protected void UpdateForm()
    {
      if (fUpdateLevel > 0) return;
      fUpdateLevel += 1;
      try
      {
        // Attribute-type filters apply only to the Flat structure, so the group is disabled for
        // Nested.
        AppUtils.Enable(fSettings.JsonSettings.StructureFormat == DexiJsonStructureFormat.Flat, new Control[] { GrpJsonAttTypes });
        // Model element and input choices are enabled only when the model is included, that is for
        // Include indices 0 and 1.
        AppUtils.Enable(fSettings.JsonSettings.IncludeModel == true, new Control[] { GrpJsonModElements, EditJsonModInputs });
        AppUtils.Enable(fSettings.JsonSettings.IncludeAlternatives == true, new Control[] { GrpJsonAltElements, EditJsonAltInputs });
      }
      finally { fUpdateLevel -= 1; }
    }

    // Event handlers {

    private void BtnGoodColor_Click(object sender, EventArgs e)
    {
      // Seeds the dialog with the current good colour. On OK the colour is stored and the previews
      // rebuilt; on Cancel nothing changes.
      DlgColor.Color = fGoodColor;
      if (DlgColor.ShowDialog() == DialogResult.OK)
      {
        fSettings.GoodColor = new ColorData(DlgColor.Color);
        SettingsToRptFonts();
      }
    }

    private void BtnBadColor_Click(object sender, EventArgs e)
    {
      DlgColor.Color = fBadColor;
      if (DlgColor.ShowDialog() == DialogResult.OK)
      {
        fSettings.BadColor = new ColorData(DlgColor.Color);
        SettingsToRptFonts();
      }
    }

    private void BtnRptFont_Click(object sender, EventArgs e)
    {
      // Only the base report font is replaced; the bad and good styles stay in fSettings and are
      // applied to the new face and size by SettingsToRptFonts.
      DlgFont.Font = fRptFont;
      if (DlgFont.ShowDialog() == DialogResult.OK)
      {
        fSettings.ReportFontInfo = new DexiUtils.FontData(DlgFont.Font);
        SettingsToRptFonts();
      }
    }

    /// <summary>
    /// Handles clicks on the six style checkboxes. It rebuilds both style strings from all six
    /// boxes, so each click rewrites both, then refreshes the previews.
    /// </summary>
    private void EditRptFont_ValueChanged(object sender, EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      fSettings.BadStyle = DexiUtils.FontInfo.StyleString(ChkBadBold.Checked, ChkBadItalic.Checked, ChkBadUnderline.Checked);
      fSettings.GoodStyle = DexiUtils.FontInfo.StyleString(ChkGoodBold.Checked, ChkGoodItalic.Checked, ChkGoodUnderline.Checked);
      SettingsToRptFonts();
    }

    /// <summary>
    /// Shared handler for settings controls. It writes every control into fSettings and then
    /// reloads every control, so derived state (custom-count visibility, browser visibility, JSON
    /// enablement, the Basic fallback) follows at once. For example, unchecking the last attribute
    /// type stores an empty set, and the reload shows Basic checked again.
    /// </summary>
    private void EditSettings_ValueChanged(object sender, EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      DataToSettings();
      SettingsToData();
    }

    /// <summary>
    /// Seeds the dialog with the undefined-point colour; on OK the colour is stored in the chart
    /// copy and all chart previews are rebuilt.
    /// </summary>
    private void BtnUndefinedPoint_Click(object sender, EventArgs e)
    {
      DlgColor.Color = fUndefinedColor;
      if (DlgColor.ShowDialog() == DialogResult.OK)
      {
        fChartParameters.UndefColorInfo = new DexiUtils.ColorData(DlgColor.Color);
        SettingsToChartFontsAndColors();
      }
    }

    /// <summary>
    /// Same pattern as the other colour buttons, for the neutral-point colour.
    /// </summary>
    private void BtnNeutralPoint_Click(object sender, EventArgs e)
    {
      DlgColor.Color = fNeutralColor;
      if (DlgColor.ShowDialog() == DialogResult.OK)
      {
        fChartParameters.LightNeutralColorInfo = new DexiUtils.ColorData(DlgColor.Color);
        SettingsToChartFontsAndColors();
      }
    }

    /// <summary>
    /// Same pattern, for the chart area colour.
    /// </summary>
    private void BtnAreaColor_Click(object sender, EventArgs e)
    {
      DlgColor.Color = fAreaColor;
      if (DlgColor.ShowDialog() == DialogResult.OK)
      {
        fChartParameters.AreaColorInfo = new DexiUtils.ColorData(DlgColor.Color);
        SettingsToChartFontsAndColors();
      }
    }

    /// <summary>
    /// Same pattern, for the chart background colour.
    /// </summary>
    private void BtnBackgroundColor_Click(object sender, EventArgs e)
    {
      DlgColor.Color = fBackgroundColor;
      if (DlgColor.ShowDialog() == DialogResult.OK)
      {
        fChartParameters.BackgroundColorInfo = new DexiUtils.ColorData(DlgColor.Color);
        SettingsToChartFontsAndColors();
      }
    }

    /// <summary>
    /// Seeds the font dialog with the current value font; on OK the font info is stored and the
    /// previews are rebuilt.
    /// </summary>
    private void BtnValFont_Click(object sender, EventArgs e)
    {
      DlgFont.Font = fValFont;
      if (DlgFont.ShowDialog() == DialogResult.OK)
      {
        fChartParameters.ValFontInfo = new DexiUtils.FontData(DlgFont.Font);
        SettingsToChartFontsAndColors();
      }
    }

    /// <summary>
    /// Resets all three chart fonts to the system default font without asking, then rebuilds the
    /// previews.
    /// </summary>
    private void BtnChartResetFonts_Click(object sender, EventArgs e)
    {
      DexiUtils.FontData DefInfo = new DexiUtils.FontData(SystemFonts.DefaultFont);
      // The alternative font takes the FontData object itself, while the attribute and value fonts
      // each get a new FontInfo built from it.
      fChartParameters.AltFontInfo = DefInfo;
      fChartParameters.AttFontInfo = new DexiUtils.FontInfo(DefInfo);
      fChartParameters.ValFontInfo = new DexiUtils.FontInfo(DefInfo);
      SettingsToChartFontsAndColors();
    }

    /// <summary>
    /// Same pattern as the value-font button, for attribute names.
    /// </summary>
    private void BtnChartAttFont_Click(object sender, EventArgs e)
    {
      DlgFont.Font = fAttFont;
      if (DlgFont.ShowDialog() == DialogResult.OK)
      {
        fChartParameters.AttFontInfo = new DexiUtils.FontData(DlgFont.Font);
        SettingsToChartFontsAndColors();
      }
    }

    /// <summary>
    /// Shared handler for Charts page controls. It writes all chart controls and then reloads them,
    /// so values such as transparency show their rounded stored form straight away.
    /// </summary>
    private void EditChart_ValueChanged(object sender, EventArgs e)
    {
      if (fUpdateLevel > 0) return;
      DataToChartParameters();
      ChartParametersToData();
    }

    /// <summary>
    /// Same pattern as the other font buttons, for alternative names.
    /// </summary>
    private void BtnAltFont_Click(object sender, EventArgs e)
    {
      DlgFont.Font = fAltFont;
      if (DlgFont.ShowDialog() == DialogResult.OK)
      {
        fChartParameters.AltFontInfo = new DexiUtils.FontData(DlgFont.Font);
        SettingsToChartFontsAndColors();
      }
    }

    // } Event handlers 

    private void FormSettings_FormClosed(object sender, FormClosedEventArgs e)
    {
      // Releases the six preview fonts created by the Settings-to-preview methods; unset (null)
      // entries are skipped by DisposeFonts.
      DisposeFonts(new Font[] { fRptFont, fBadFont, fGoodFont, fAltFont, fAttFont, fValFont });
    }
    // } Members 
  }
}
