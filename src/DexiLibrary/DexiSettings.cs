/*
 * Holds the options for reports, evaluation, function display and export in one object that can be
 * reset to defaults, copied from another instance, and used as its own undo snapshot. Report and
 * weight selections are kept as integer sets; the report indexer and the named weight properties
 * map onto positions in those sets, weights using indices 0 to 5. Undo works by GetUndoState
 * building a copy through Assign, SetUndoState assigning a snapshot back, and EqualStateAs
 * comparing field by field. Clear runs from the default constructor, while the copy constructor
 * relies entirely on Assign.
 */
using System;
using System.Collections.Generic;

using DexiUtils;

namespace DexiLibrary {
  // 2021-09-23
  public class DexiSettings : IUndoable {
    /// <summary>
    /// Report indices run from 0 to MaxReports - 1; Clear and HasFullReports both build that range,
    /// so changing this changes what counts as the full selection.
    /// </summary>
    public const int MaxReports = 10;
    /// <summary>
    /// Clear selects weight indices 0 to 3, which are WeightsLocal, WeightsGlobal,
    /// WeightsLocalNormalized and WeightsGlobalNormalized; the two extra weights stay off.
    /// </summary>
    public const int DefWeights = 4;
    /// <summary>
    /// Covers all six named weight properties, indices 0 to 5; HasFullWeights checks against this
    /// range.
    /// </summary>
    public const int MaxWeights = 6;
    /// <summary>
    /// Fallback returned by MaxColumns whenever the stored value is not positive.
    /// </summary>
    public const int DefMaxColumns = 5;
    private bool fLinking;
    private bool fUndoing;
    private bool fRptHtml; // 2019-06-19
    private bool fDefBrowser; // 2019-06-19
    /// <summary>
    /// Selected report indices, read and changed through the SelectedReport indexer and
    /// SelectReport.
    /// </summary>
    private int[] fSelectedReports; // 2019-06-24
    /// <summary>
    /// Selected weight indices, whose positions match the named Weights properties below.
    /// </summary>
    private int[] fSelectedWeights; // 2019-06-23
    private bool fPagebreak; // 2019-06-25
    private ColorInfo fBadColor;
    private ColorInfo fNeutralColor;
    private ColorInfo fGoodColor;
    private int fWeiDecimals; // 2018-08-30
    /// <summary>
    /// Raw stored value where 0 means use DefMaxColumns; Assign and EqualStateAs use this raw
    /// field, never the defaulted property.
    /// </summary>
    private int fMaxColumns; // 2018-08-28
    private int fEvalTrim; // points
    private bool fFncShowWeights; // 2019-06-18
    private bool fFncShowNumbers; // 2019-06-28
    private bool fFncComplex; // 2019-06-18
    private bool fFncEnteredOnly; // 2019-06-18
    /// <summary>
    /// Still reset, copied and compared like every other field, even though its property is marked
    /// obsolete.
    /// </summary>
    private int fFontSize; // 2019-06-19 // 2020-09-24 --> ReportSettings.cs
    private string fFontName; // 2019-06-19 // 2020-09-24 --> ReportSettings.cs
    private ValueStringType fValueType; // 2020-09-25 Type of result value string
    private bool fAltDataAll;
    private bool fAltTranspose;
    private bool fAltLevels;
    private ValueStringType fFncDataType; // 2020-09-24
    private bool fFncDataAll;
    private bool fFncStatus;
    private bool fModelProtect; // 2019-06-18
    private EvaluationType fEvalType; // 2019-09-06
    private bool fExpandUndef; // 2019-06-18
    private bool fExpandEmpty; // 2019-06-18
    private bool fCheckBounds; // 2019-06-18
    private bool fWarnings; // 2019-06-18
    private DexiRptFunctionRepresentation fRepresentation; // 2019-06-18
    private int fMemDecimals; // 2019-06-19
    private int fDefDetDecimals; // 2019-06-19
    private int fFltDecimals; // 2019-06-19
    private bool fUseReportHeader; // 2019-06-20
    private RptTreePattern fTreePattern; // 2019-06-20
    private int fSectionBreak; // 2019-06-21
    private int fTableBreak; // 2019-06-21
    private bool fCsvInvariant; // 2019-06-23
    private bool fFncCsvInvariant; // 2019-06-20
    private bool fFncExportEntered; // 2019-09-05
    private FontInfo fReportFontInfo; // 2019-06-24
    private string fBadStyle; // 2019-06-24
    private string fNeutralStyle; // 2019-06-24
    private string fGoodStyle; // 2019-06-24
    private bool fFncNormalizedWeights; // 2019-07-02
    private bool fFncShowNumericValues; // 2019-08-24
    private bool fFncShowProperties; // 2019-08-29
    private bool fFncShowDerivatives; // 2019-09-06
    private bool fCanMoveTabs; // 2019-09-09
    private AttributeIdentification fAttId; // 2020-02-18
    private bool fUseDexiStringValues; // 2021-04-09
    /// <summary>
    /// Null after Clear; Assign builds a new DexiJsonSettings only when the source has one.
    /// </summary>
    private DexiJsonSettings fJsonSettings;

    /// <summary>
    /// Any value of 0 or below yields the default, so 0 or -3 give 5 while 8 stays 8.
    /// </summary>
    protected int GetMaxColumns() {
      int result = fMaxColumns > 0 ? fMaxColumns : DefMaxColumns;
      return result;
    }


    /// <summary>
    /// Membership test on the report set; the weight version below works the same way on the weight
    /// set.
    /// </summary>
    protected bool GetSelectedReport(int aIdx) {
      bool result = Values.IntSetMember(fSelectedReports, aIdx);
      return result;
    }


    protected bool GetSelectedWeight(int aIdx) {
      bool result = Values.IntSetMember(fSelectedWeights, aIdx);
      return result;
    }


    /// <summary>
    /// Starts from the defaults set by Clear.
    /// </summary>
    public DexiSettings() {
      Clear();
    }


    /// <summary>
    /// Every field comes from Assign, which dereferences aSettings at once, so a null argument
    /// throws.
    /// </summary>
    public DexiSettings(DexiSettings aSettings) {
      Assign(aSettings);
    }


    /// <summary>
    /// Resets every field to its default value, including the undo flag, which starts true, and the
    /// JSON settings, which start as null.
    /// </summary>
    public void Clear() {
      fLinking = false;
      fUndoing = true;
      fRptHtml = false;
      fDefBrowser = false;
      // Built with the same expression HasFullReports compares against, so a cleared instance has
      // the full report selection.
      fSelectedReports = Values.IntSet(0, MaxReports - 1);
      // Uses DefWeights rather than MaxWeights, so after Clear HasDefWeights is true and
      // HasFullWeights is false.
      fSelectedWeights = Values.IntSet(0, DefWeights - 1);
      fPagebreak = false;
      fBadColor = new ColorInfo("FF0000");
      fNeutralColor = new ColorInfo("000000");
      fGoodColor = new ColorInfo("008000");
      fMaxColumns = 0;
      fEvalTrim = 0;
      fWeiDecimals = 0;
      fFncShowWeights = true;
      fFncShowNumbers = true;
      fFncComplex = true;
      fFncEnteredOnly = false;
      fFontSize = 10;
      fFontName = "Arial";
      fValueType = ValueStringType.One;
      fAltDataAll = true;
      fAltTranspose = false;
      fAltLevels = true;
      fFncDataType = ValueStringType.One;
      fFncDataAll = true;
      fFncStatus = false;
      fModelProtect = false;
      fEvalType = EvaluationType.AsSet;
      fExpandUndef = true;
      fExpandEmpty = true;
      fCheckBounds = true;
      fWarnings = true;
      fRepresentation = DexiRptFunctionRepresentation.Complex; // 2019-09-10
      fMemDecimals = 2;
      fDefDetDecimals = 2;
      fFltDecimals = 4;
      fUseReportHeader = false;
      fTreePattern = RptTreePattern.Lines;
      fSectionBreak = -1;
      fTableBreak = -1;
      fCsvInvariant = true;
      fFncCsvInvariant = true;
      fFncExportEntered = true;
      fReportFontInfo = FontInfo.DefaultFont();
      fBadStyle = "B";
      fNeutralStyle = "";
      fGoodStyle = "BI";
      fFncNormalizedWeights = true; // 2019-07-02
      fFncShowNumericValues = false; // 2019-08-29
      fFncShowProperties = false; // 2019-08-29
      fFncShowDerivatives = false; // 2019-09-10
      fCanMoveTabs = true; // 2019-09-10
      fAttId = AttributeIdentification.Name; // 2021-03-23
      fUseDexiStringValues = false; // 2021-04-09
      fJsonSettings = null;
    }


    /// <summary>
    /// Copies every field from aSettings; colours are assigned as they are, while ReportFontInfo
    /// and JsonSettings get new instances.
    /// </summary>
    public void Assign(DexiSettings aSettings) {
      fLinking = aSettings.Linking;
      fUndoing = aSettings.Undoing;
      fRptHtml = aSettings.RptHtml; 
      fDefBrowser = aSettings.DefBrowser;
      fSelectedReports = Utils.CopyIntArray(aSettings.SelectedReports, 0, -1);
      fSelectedWeights = Utils.CopyIntArray(aSettings.SelectedWeights, 0, -1);
      fPagebreak = aSettings.Pagebreak;
      fBadColor = aSettings.BadColor;
      fNeutralColor = aSettings.NeutralColor;
      fGoodColor = aSettings.GoodColor;
      fWeiDecimals = aSettings.WeiDecimals;
      // Reads the raw field: going through MaxColumns would turn a stored 0 into 5, and the copy
      // would then fail EqualStateAs against its source.
      fMaxColumns = aSettings.fMaxColumns;
      fEvalTrim = aSettings.EvalTrim;
      fFncShowWeights = aSettings.FncShowWeights;
      fFncShowNumbers = aSettings.FncShowNumbers;
      fFncComplex = aSettings.FncComplex;
      fFncEnteredOnly = aSettings.FncEnteredOnly;
      fFontSize = aSettings.FontSize;
      fFontName = aSettings.FontName;
      fValueType = aSettings.ValueType;
      fAltDataAll = aSettings.AltDataAll;
      fAltTranspose = aSettings.AltTranspose;
      fAltLevels = aSettings.AltLevels;
      fFncDataType = aSettings.FncDataType;
      fFncDataAll = aSettings.FncDataAll;
      fFncStatus = aSettings.FncStatus;
      fModelProtect = aSettings.ModelProtect;
      fEvalType = aSettings.EvalType;
      fExpandUndef = aSettings.ExpandUndef;
      fExpandEmpty = aSettings.ExpandEmpty;
      fCheckBounds = aSettings.CheckBounds;
      fWarnings = aSettings.Warnings;
      fRepresentation = aSettings.Representation;
      fMemDecimals = aSettings.MemDecimals;
      fDefDetDecimals = aSettings.DefDetDecimals;
      fFltDecimals = aSettings.FltDecimals;
      fUseReportHeader = aSettings.UseReportHeader;
      fTreePattern = aSettings.TreePattern;
      fSectionBreak = aSettings.SectionBreak;
      fTableBreak = aSettings.TableBreak;
      fCsvInvariant = aSettings.CsvInvariant;
      fFncCsvInvariant = aSettings.FncCsvInvariant;
      fFncExportEntered = aSettings.FncExportEntered;
      fReportFontInfo = new FontInfo(aSettings.ReportFontInfo);
      fBadStyle = aSettings.BadStyle;
      fNeutralStyle = aSettings.NeutralStyle;
      fGoodStyle = aSettings.GoodStyle;
      fFncNormalizedWeights = aSettings.FncNormalizedWeights;
      fFncShowNumericValues = aSettings.FncShowNumericValues;
      fFncShowProperties = aSettings.FncShowProperties;
      fFncShowDerivatives = aSettings.FncShowDerivatives;
      fCanMoveTabs = aSettings.CanMoveTabs;
      fAttId = aSettings.AttId;
      fUseDexiStringValues = aSettings.UseDexiStringValues;
      // A null source keeps the copy null instead of constructing from null.
      fJsonSettings = aSettings.JsonSettings != null ?new DexiJsonSettings(aSettings.JsonSettings) : null;
    }


    /// <summary>
    /// True only when the selection equals the whole range 0 to MaxReports - 1.
    /// </summary>
    public bool HasFullReports() {
      bool result = Values.IntSetEq(fSelectedReports, Values.IntSet(0, MaxReports - 1));
      return result;
    }


    public bool HasFullWeights() {
      bool result = Values.IntSetEq(fSelectedWeights, Values.IntSet(0, MaxWeights - 1));
      return result;
    }


    /// <summary>
    /// True only for exactly indices 0 to 3; adding ExtraWeightsLocal, index 4, makes it false.
    /// </summary>
    public bool HasDefWeights() {
      bool result = Values.IntSetEq(fSelectedWeights, Values.IntSet(0, DefWeights - 1));
      return result;
    }


    /// <summary>
    /// The set is passed by ref so the include and exclude helpers can replace the array.
    /// </summary>
    public void SelectReport(int aIdx, bool aSel) {
      if (aSel)
        Values.IntSetInclude(ref fSelectedReports, aIdx);
      else
        Values.IntSetExclude(ref fSelectedReports, aIdx);
    }


    public void SelectWeight(int aIdx, bool aSel) {
      if (aSel)
        Values.IntSetInclude(ref fSelectedWeights, aIdx);
      else
        Values.IntSetExclude(ref fSelectedWeights, aIdx);
    }


    /// <summary>
    /// Any value other than Zero and Text, including One, maps to "One".
    /// </summary>
    public static string ValTypeString(ValueStringType aType) {
      String result;
      switch (aType) {
        case ValueStringType.Zero: result = "Zero"; break;
        case ValueStringType.Text: result = "Text"; break;
        default: result = "One"; break;
      }
      return result;
    }


    /// <summary>
    /// Values not listed yield null rather than a name.
    /// </summary>
    public static string JsonInputString(DexiJsonInputs aInputs) {
      String result;
      switch (aInputs) {
        case DexiJsonInputs.None: result = "None"; break;
        case DexiJsonInputs.List: result = "List"; break;
        case DexiJsonInputs.IDs: result = "IDs"; break;
        default: result = null; break;
      }
      return result;
    }


    public bool Linking {
      get { return fLinking; }
      set { fLinking = value; }
    }


    public bool Undoing {
      get { return fUndoing; }
      set { fUndoing = value; }
    }


    public bool RptHtml {
      get { return fRptHtml; }
      set { fRptHtml = value; }
    }


    public bool DefBrowser {
      get { return fDefBrowser; }
      set { fDefBrowser = value; }
    }


    public int[] SelectedReports {
      get { return fSelectedReports; }
      set { fSelectedReports = value; }
    }


    /// <summary>
    /// A class can have only one indexer taking an int, so this one serves reports and weights use
    /// the get_ and set_ method pair below.
    /// </summary>
    [System.Runtime.CompilerServices.IndexerName("SelectedReport")]
    public bool this[int aIdx] { // selectable indexed property
      get {
        bool result = GetSelectedReport(aIdx);
        return result;
      }
      set { SelectReport(aIdx, value); }
    }


    public int[] SelectedWeights {
      get { return fSelectedWeights; }
      set { fSelectedWeights = value; }
    }


    /// <summary>
    /// Method pair standing in for a second int indexer over the weight set.
    /// </summary>
    public bool get_SelectedWeight(int aIdx) { // selectable indexed property
      bool result = GetSelectedWeight(aIdx);
      return result;
    }


    public void set_SelectedWeight(int aIdx, bool value) {
      SelectWeight(aIdx, value);
    }


    /// <summary>
    /// Index 0 of the weight set; the following properties use indices 1 to 5 in the order
    /// declared.
    /// </summary>
    public bool WeightsLocal { // selectable probs
      get {
        bool result = GetSelectedWeight(0);
        return result;
      }
      set { SelectWeight(0, value); }
    }


    public bool WeightsGlobal { // selectable probs
      get {
        bool result = GetSelectedWeight(1);
        return result;
      }
      set { SelectWeight(1, value); }
    }


    public bool WeightsLocalNormalized { // selectable probs
      get {
        bool result = GetSelectedWeight(2);
        return result;
      }
      set { SelectWeight(2, value); }
    }


    public bool WeightsGlobalNormalized { // selectable probs
      get {
        bool result = GetSelectedWeight(3);
        return result;
      }
      set { SelectWeight(3, value); }
    }


    /// <summary>
    /// Index 4, outside the default selection made by Clear.
    /// </summary>
    public bool ExtraWeightsLocal { // selectable probs
      get {
        bool result = GetSelectedWeight(4);
        return result;
      }
      set { SelectWeight(4, value); }
    }


    public bool ExtraWeightsGlobal { // selectable props
      get {
        bool result = GetSelectedWeight(5);
        return result;
      }
      set { SelectWeight(5, value); }
    }


    public bool Pagebreak {
      get { return fPagebreak; }
      set { fPagebreak = value; }
    }


    public ColorInfo BadColor {
      get { return fBadColor; }
      set { fBadColor = value; }
    }

    public ColorInfo NeutralColor {
      get { return fNeutralColor; }
      set { fNeutralColor = value; }
    }

    public ColorInfo GoodColor {
      get { return fGoodColor; }
      set { fGoodColor = value; }
    }


    public int WeiDecimals { // 2018-08-30
      get { return fWeiDecimals; }
      set { fWeiDecimals = value; }
    }


    /// <summary>
    /// Reads return the defaulted value while writes store the raw value, so setting 0 and reading
    /// back gives 5.
    /// </summary>
    public int MaxColumns {
      get {
        int result = GetMaxColumns();
        return result;
      }
      set { fMaxColumns = value; }
    }


    public int EvalTrim { // points
      get { return fEvalTrim; }
      set { fEvalTrim = value; }
    }


    public bool FncShowWeights { // 2019-06-18
      get { return fFncShowWeights; }
      set { fFncShowWeights = value; }
    }


    public bool FncShowNumbers { // 2019-06-28
      get { return fFncShowNumbers; }
      set { fFncShowNumbers = value; }
    }


    public bool FncComplex { // 2019-06-18
      get { return fFncComplex; }
      set { fFncComplex = value; }
    }


    public bool FncEnteredOnly { // 2019-06-18
      get { return fFncEnteredOnly; }
      set { fFncEnteredOnly = value; }
    }


    /// <summary>
    /// Obsolete for callers, yet still part of Clear, Assign and EqualStateAs.
    /// </summary>
    [Obsolete]
    public int FontSize { // 2019-06-19 // 2020-09-24 --> ReportSettings.cs
      get { return fFontSize; }
      set { fFontSize = value; }
    }

    [Obsolete]
    public string FontName { // 2019-06-19 // 2020-09-24 --> ReportSettings.cs
      get { return fFontName; }
      set { fFontName = value; }
    }

    public ValueStringType ValueType { // 2020-09-25 Type of result value string
      get { return fValueType; }
      set { fValueType = value; }
    }
  
    public bool AltDataAll {
      get { return fAltDataAll; }
      set { fAltDataAll = value; }
    }
  
    public bool AltTranspose {
      get { return fAltTranspose; }
      set { fAltTranspose = value; }
    }
  
    public bool AltLevels {
      get { return fAltLevels; }
      set { fAltLevels = value; }
    }
  
    public ValueStringType FncDataType { // 2020-09-24
      get { return fFncDataType; }
      set { fFncDataType = value; }
    }
  
    public bool FncDataAll {
      get { return fFncDataAll; }
      set { fFncDataAll = value; }
    }

    public bool FncStatus {
      get { return fFncStatus; }
      set { fFncStatus = value; }
    }
  
    public bool ModelProtect { // 2019-06-18
      get { return fModelProtect; }
      set { fModelProtect = value; }
    }
  
    public EvaluationType EvalType  { // 2019-09-06
      get { return fEvalType; }
      set { fEvalType = value; }
    }

    public bool ExpandUndef { // 2019-06-18
      get { return fExpandUndef; }
      set { fExpandUndef = value; }
    }
  
    public bool ExpandEmpty { // 2019-06-18
      get { return fExpandEmpty; }
      set { fExpandEmpty = value; }
    }
  
    public bool CheckBounds { // 2019-06-18
      get { return fCheckBounds; }
      set { fCheckBounds = value; }
    }
  
    public bool Warnings { // 2019-06-18
      get { return fWarnings; }
      set { fWarnings = value; }
    }


    public DexiRptFunctionRepresentation Representation { // 2019-06-18
      get { return fRepresentation; }
      set { fRepresentation = value; }
    }


    public int MemDecimals { // 2019-06-19
      get { return fMemDecimals; }
      set { fMemDecimals = value; }
    }


    public int DefDetDecimals { // 2019-06-19
      get { return fDefDetDecimals; }
      set { fDefDetDecimals = value; }
    }


    public int FltDecimals { // 2019-06-19
      get { return fFltDecimals; }
      set { fFltDecimals = value; }
    }


    public bool UseReportHeader { // 2019-06-20
      get { return fUseReportHeader; }
      set { fUseReportHeader = value; }
    }


    public RptTreePattern TreePattern { // 2019-06-20
      get { return fTreePattern; }
      set { fTreePattern = value; }
    }


    public int SectionBreak { // 2019-06-20
      get { return fSectionBreak; }
      set { fSectionBreak = value; }
    }


    public int TableBreak { // 2019-06-20
      get { return fTableBreak; }
      set { fTableBreak = value; }
    }


    public bool CsvInvariant { // 2019-08-23
      get { return fCsvInvariant; }
      set { fCsvInvariant = value; }
    }


    public bool FncCsvInvariant { // 2019-06-20
      get { return fFncCsvInvariant; }
      set { fFncCsvInvariant = value; }
    }


    public bool FncExportEntered { // 2019-09-05
      get { return fFncExportEntered; }
      set { fFncExportEntered = value; }
    }
  

    public FontInfo ReportFontInfo { // 2019-06-24
      get { return fReportFontInfo; }
      set { fReportFontInfo = value; }
    }
  
  
    public string BadStyle { // 2019-06-24
      get { return fBadStyle; }
      set { fBadStyle = value; }
    }


    public string NeutralStyle { // 2019-06-24
      get { return fNeutralStyle; }
      set { fNeutralStyle = value; }
    }


    public string GoodStyle { // 2019-06-24
      get { return fGoodStyle; }
      set { fGoodStyle = value; }
    }


    public bool FncNormalizedWeights { // 2019-07-02
      get { return fFncNormalizedWeights; }
      set { fFncNormalizedWeights = value; }
    }


    public bool FncShowNumericValues { // 2019-08-24
      get { return fFncShowNumericValues; }
      set { fFncShowNumericValues = value; }
    }


    public bool FncShowProperties { // 2019-08-29
      get { return fFncShowProperties; }
      set { fFncShowProperties = value; }
    }


    public bool FncShowDerivatives { // 2019-09-06
      get { return fFncShowDerivatives; }
      set { fFncShowDerivatives = value; }
    }


    public bool CanMoveTabs { // 2019-09-09
      get { return fCanMoveTabs; }
      set { fCanMoveTabs = value; }
    }


    public AttributeIdentification AttId { // 2020-02-18
      get { return fAttId; }
      set { fAttId = value; }
    }


    public bool UseDexiStringValues { // 2021-04-09
      get { return fUseDexiStringValues; }
      set { fUseDexiStringValues = value; }
    }


    public DexiJsonSettings JsonSettings { 
      get { return fJsonSettings; }
      set { fJsonSettings = value; }
    }


    /// <summary>
    /// JsonSettings is the only nested undoable object offered to the undo system.
    /// </summary>
    public void CollectUndoableObjects(List<IUndoable> aList) {
      UndoUtils.Include(aList, JsonSettings);
    }


    /// <summary>
    /// The snapshot is a separate instance made by the copy constructor, so later edits to this
    /// object do not alter it.
    /// </summary>
    public IUndoable GetUndoState() {
      IUndoable result = new DexiSettings(this);
      return result;
    }


    /// <summary>
    /// The cast throws if aState is not a DexiSettings; the whole state is then overwritten through
    /// Assign.
    /// </summary>
    public void SetUndoState(IUndoable aState) {
      DexiSettings state = (DexiSettings)aState;
      Assign(state);
    }

    /// <summary>
    /// Compares every field that Assign copies; colours by value, fonts by name, size and style.
    /// </summary>
    public bool EqualStateAs(IUndoable aObj) {
      // Null or any other type compares as unequal.
      if (!(aObj is DexiSettings s))
        return false;
      // Two null colours are equal; otherwise both must be present with the same ARGB value.
      bool SameColor(ColorInfo a, ColorInfo b) => a == null ? b == null : b != null && a.ARGB == b.ARGB;
      bool SameFont(FontInfo a, FontInfo b) => a == null ? b == null : b != null && a.Name == b.Name && a.Size == b.Size && a.Style == b.Style;
      // Compares raw fMaxColumns, so stored values 0 and 5 differ even though MaxColumns reports 5
      // for both.
      return fLinking == s.fLinking && fUndoing == s.fUndoing && fRptHtml == s.fRptHtml && fDefBrowser == s.fDefBrowser &&
        Utils.IntArrayEq(fSelectedReports, s.fSelectedReports) && Utils.IntArrayEq(fSelectedWeights, s.fSelectedWeights) &&
        fPagebreak == s.fPagebreak && SameColor(fBadColor, s.fBadColor) && SameColor(fNeutralColor, s.fNeutralColor) &&
        SameColor(fGoodColor, s.fGoodColor) && fWeiDecimals == s.fWeiDecimals && fMaxColumns == s.fMaxColumns &&
        fEvalTrim == s.fEvalTrim && fFncShowWeights == s.fFncShowWeights && fFncShowNumbers == s.fFncShowNumbers &&
        fFncComplex == s.fFncComplex && fFncEnteredOnly == s.fFncEnteredOnly && fFontSize == s.fFontSize &&
        fFontName == s.fFontName && fValueType == s.fValueType && fAltDataAll == s.fAltDataAll &&
        fAltTranspose == s.fAltTranspose && fAltLevels == s.fAltLevels && fFncDataType == s.fFncDataType &&
        fFncDataAll == s.fFncDataAll && fFncStatus == s.fFncStatus && fModelProtect == s.fModelProtect &&
        fEvalType == s.fEvalType && fExpandUndef == s.fExpandUndef && fExpandEmpty == s.fExpandEmpty &&
        fCheckBounds == s.fCheckBounds && fWarnings == s.fWarnings && fRepresentation == s.fRepresentation &&
        fMemDecimals == s.fMemDecimals && fDefDetDecimals == s.fDefDetDecimals && fFltDecimals == s.fFltDecimals &&
        fUseReportHeader == s.fUseReportHeader && fTreePattern == s.fTreePattern && fSectionBreak == s.fSectionBreak &&
        fTableBreak == s.fTableBreak && fCsvInvariant == s.fCsvInvariant && fFncCsvInvariant == s.fFncCsvInvariant &&
        fFncExportEntered == s.fFncExportEntered && SameFont(fReportFontInfo, s.fReportFontInfo) &&
        fBadStyle == s.fBadStyle && fNeutralStyle == s.fNeutralStyle && fGoodStyle == s.fGoodStyle &&
        fFncNormalizedWeights == s.fFncNormalizedWeights && fFncShowNumericValues == s.fFncShowNumericValues &&
        fFncShowProperties == s.fFncShowProperties && fFncShowDerivatives == s.fFncShowDerivatives &&
        fCanMoveTabs == s.fCanMoveTabs && fAttId == s.fAttId && fUseDexiStringValues == s.fUseDexiStringValues &&
        (fJsonSettings == null ? s.fJsonSettings == null : fJsonSettings.EqualStateAs(s.fJsonSettings));
    }

  } // DexiSettings

} // namespace DexiLibrary
