/*
 * Holds the options for building a report over a DexiModel: the root attribute, one chosen
 * alternative, columns, decimal places, which attribute, function and weight details to show, and
 * limits for the improver search. Values come from two places. UpdateFromSettings copies the
 * display and number options from a DexiSettings object, and the first constructor sets the
 * attribute, improver and title defaults itself. The copy constructor reads every option from
 * another instance instead. The class extends DexiSelection, so each alternative add, delete, move
 * or exchange is passed to the base and then also applied to the single Alternative index.
 */
using System.Collections.Generic;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {
  public class DexiReportParameters : DexiSelection {
    // global
    private DexiModel fModel;
    private DexiAttribute fRoot;
    /// <summary>
    /// Index of one chosen alternative, or -1 for none; the alternative-editing overrides leave any
    /// negative value unchanged.
    /// </summary>
    private int fAlternative;       
    // details
    private DexiFunction fFunct;
    // columns
    private int[] fColumns;
    // attributes
    private int fWeiDecimals;
    private int fMemDecimals;
    private int fDefDetDecimals;
    private int fFltDecimals;
    private bool fAttName;
    private bool fAttDescription;
    private bool fAttScale;
    private bool fAttFunction;
    private bool fAltDescription;
    // function
    private bool fFncShowWeights;
    private bool fFncShowNumbers;
    private bool fFncShowNumericValues;
    private bool fFncShowProperties;
    private bool fFncShowDerivatives;
    private bool fFncEnteredOnly;
    private bool fFncStatus;
    private DexiRptFunctionRepresentation fRepresentation;
    private bool fWeightsLocal;
    private bool fWeightsGlobal;
    private bool fWeightsLocalNormalized;
    private bool fWeightsGlobalNormalized;
    private bool fExtraWeightsLocal;
    private bool fExtraWeightsGlobal;
    /// <summary>
    /// Filled only from settings, so it stays at its default value when no settings object can be
    /// found.
    /// </summary>
    private int fMaxColumns;
    private int fEvalTrim;
    private bool fUseNormalizedWeights;
    // improver
    private bool fDeepCompare;
    /// <summary>
    /// The improver fields below are set only by the constructors; UpdateFromSettings never changes
    /// them.
    /// </summary>
    private int fMinusSteps;
    private int fPlusSteps;
    private bool fImprove;
    private bool fUnidirectional;
    private int fMaxSteps;
    private int fMaxGenerate;
    private int fMaxShow;

    private bool fMakeTitle;

    /// <summary>
    /// With an explicit alternative selection this returns its Ints; with none it builds an array
    /// from Model.AltCount through Utils.RangeArray, which needs Model to be non-null. fColumns is
    /// not used here.
    /// </summary>
    protected int[] GetSelectedColumns() {
      int[] res = null;
      if (fSelectedAlternatives != null) {
        res = fSelectedAlternatives.Ints;
      } else {
        res = Utils.RangeArray(Model.AltCount);
      }
      return res;
    }
    /// <summary>
    /// fModel is assigned before UpdateFromSettings runs because that call finds the settings
    /// through fModel. With a null model no settings apply, and the settings-backed fields keep
    /// their type defaults (0 or false).
    /// </summary>
    public DexiReportParameters(DexiModel aModel, DexiAttribute aRoot = null, int aAlternative = -1, int[] aColumns = null) {
      fModel = aModel;
      fRoot = aRoot;
      fFunct = null;
      fAlternative = aAlternative;
      fColumns = aColumns;
      UpdateFromSettings(fModel?.Settings);
      // Null selections mean nothing is picked explicitly, so SelectedColumns falls back to the
      // model's full alternative count.
      fSelectedAttributes = null;
      fSelectedAlternatives = null;
      fAttName = true;
      fAttDescription = true;
      fAttScale = true;
      fAttFunction = true;
      fAltDescription = true;
      fDeepCompare = true;
      fMinusSteps = 1;
      fPlusSteps = 1;
      fImprove = true;
      fUnidirectional = true;
      fMaxSteps = 1;
      fMaxGenerate = 500;
      fMaxShow = 10;
      fMakeTitle = true;
    }
    /// <summary>
    /// Builds a new instance from aParameters without reading settings. Model, Root and Funct refer
    /// to the same objects as the source. SelectedAttributes is a new list made by ToList, so later
    /// changes to either list's membership stay separate.
    /// </summary>
    public DexiReportParameters(DexiReportParameters aParameters) {
      fModel = aParameters.Model;
      fRoot = aParameters.Root;
      fFunct = aParameters.Funct;
      fAlternative = aParameters.Alternative;
      fSelectedAttributes = aParameters.SelectedAttributes != null ? aParameters.SelectedAttributes.ToList() : null;
      fSelectedAlternatives = aParameters.SelectedAlternatives != null ? new SetOfInt(aParameters.SelectedAlternatives) : null;
      fColumns = Utils.CopyIntArray(aParameters.Columns);
      fWeiDecimals = aParameters.WeiDecimals;
      fMemDecimals = aParameters.MemDecimals;
      fDefDetDecimals = aParameters.DefDetDecimals;
      fFltDecimals = aParameters.FltDecimals;
      fAttName = aParameters.AttName;
      fAttDescription = aParameters.AttDescription;
      fAttScale = aParameters.AttScale;
      fAttFunction = aParameters.AttFunction;
      fAltDescription = aParameters.AltDescription;
      fFncShowWeights = aParameters.FncShowWeights;
      fFncShowNumbers = aParameters.FncShowNumbers;
      fFncShowNumericValues = aParameters.FncShowNumericValues;
      fFncShowProperties = aParameters.FncShowProperties;
      fFncShowDerivatives = aParameters.FncShowDerivatives;
      fFncEnteredOnly = aParameters.FncEnteredOnly;
      fFncStatus = aParameters.FncStatus;
      fRepresentation = aParameters.Representation;
      fWeightsLocal = aParameters.WeightsLocal;
      fWeightsGlobal = aParameters.WeightsGlobal;
      fWeightsLocalNormalized = aParameters.WeightsLocalNormalized;
      fWeightsGlobalNormalized = aParameters.WeightsGlobalNormalized;
      fExtraWeightsLocal = aParameters.ExtraWeightsLocal;
      fExtraWeightsGlobal = aParameters.ExtraWeightsGlobal;
      fMaxColumns = aParameters.MaxColumns;
      fEvalTrim = aParameters.EvalTrim;
      fUseNormalizedWeights = aParameters.UseNormalizedWeights;
      fDeepCompare = aParameters.DeepCompare;
      fMinusSteps = aParameters.MinusSteps;
      fPlusSteps = aParameters.PlusSteps;
      fImprove = aParameters.Improve;
      fUnidirectional = aParameters.Unidirectional;
      fMaxSteps = aParameters.MaxSteps;
      fMaxGenerate = aParameters.MaxGenerate;
      fMaxShow = aParameters.MaxShow;
      fMakeTitle = aParameters.MakeTitle;

    }
    /// <summary>
    /// When called with no argument, it uses the model's settings. If neither source exists it
    /// returns and changes nothing. Only the fields that come from settings are overwritten;
    /// attribute flags, improver values, selections and MakeTitle keep their current values.
    /// </summary>
    public void UpdateFromSettings(DexiSettings aSettings = null) {
      if (aSettings == null) aSettings = fModel?.Settings;
      if (aSettings == null) return;

      fRepresentation = aSettings.Representation;
      fWeiDecimals = aSettings.WeiDecimals;
      fMemDecimals = aSettings.MemDecimals;
      fDefDetDecimals = aSettings.DefDetDecimals;
      fFltDecimals = aSettings.FltDecimals;
      fFncShowWeights = aSettings.FncShowWeights;
      fFncShowNumbers = aSettings.FncShowNumbers;
      fFncShowNumericValues = aSettings.FncShowNumericValues;
      fFncShowProperties = aSettings.FncShowProperties;
      fFncShowDerivatives = aSettings.FncShowDerivatives;
      fFncEnteredOnly = aSettings.FncEnteredOnly;
      fFncStatus = aSettings.FncStatus;
      fWeightsLocal = aSettings.WeightsLocal;
      fWeightsGlobal = aSettings.WeightsGlobal;
      fWeightsLocalNormalized = aSettings.WeightsLocalNormalized;
      fWeightsGlobalNormalized = aSettings.WeightsGlobalNormalized;
      fExtraWeightsLocal = aSettings.ExtraWeightsLocal;
      fExtraWeightsGlobal = aSettings.ExtraWeightsGlobal;
      fMaxColumns = aSettings.MaxColumns;
      fEvalTrim = aSettings.EvalTrim;
      // The settings name FncNormalizedWeights differs from the property it fills here.
      fUseNormalizedWeights = aSettings.FncNormalizedWeights;
    }
    /// <summary>
    /// Runs after the base class has added its objects and adds the root attribute to the same list
    /// through UndoUtils.Include.
    /// </summary>
    public override void CollectUndoableObjects(List<IUndoable> aList) {
      base.CollectUndoableObjects(aList);
      UndoUtils.Include(aList, fRoot);
    }
    /// <summary>
    /// The base updates its selection first. Then a chosen alternative is shifted by
    /// Utils.InsertIndex so it still refers to the same alternative after the insert.
    /// </summary>
    public override void AddAlternative(int aAlt) {
      base.AddAlternative(aAlt);
      if (fAlternative >= 0) fAlternative = Utils.InsertIndex(fAlternative, aAlt);
    }
    public override void DeleteAlternative(int aAlt) {
      base.DeleteAlternative(aAlt);
      // If the deleted alternative is the chosen one, the choice is cleared. For example, with
      // fAlternative 2 and aAlt 2 the result is -1. Otherwise Utils.DeleteIndex adjusts the index.
      if (fAlternative >= 0) fAlternative = fAlternative != aAlt ? Utils.DeleteIndex(fAlternative, aAlt) : -1;
    }
    public override void MoveAlternative(int aFrom, int aTo) {
      base.MoveAlternative(aFrom, aTo);
      if (fAlternative >= 0) fAlternative = Utils.MoveIndex(fAlternative, aFrom, aTo);
    }
    public override void MoveAlternativePrev(int aAlt) {
      base.MoveAlternativePrev(aAlt);
      // A step back is treated as a move from aAlt to aAlt - 1, so the same MoveIndex rule that
      // the general move uses also applies here.
      if (fAlternative >= 0) fAlternative = Utils.MoveIndex(fAlternative, aAlt,  aAlt - 1);
    }
    public override void MoveAlternativeNext(int aAlt) {
      base.MoveAlternativeNext(aAlt);
      // A step forward is treated as a move from aAlt to aAlt + 1 and reuses MoveIndex.
      if (fAlternative >= 0) fAlternative = Utils.MoveIndex(fAlternative, aAlt,  aAlt + 1);
    }
    public override void ExchangeAlternatives(int aIdx1, int aIdx2) {
      base.ExchangeAlternatives(aIdx1, aIdx2);
      // Utils.ExchangeIndex adjusts the chosen index when the two alternatives swap places.
      if (fAlternative >= 0) fAlternative = Utils.ExchangeIndex(fAlternative, aIdx1, aIdx2);
    }

    // properties
    public DexiModel Model {
      get { return fModel; }
      set { fModel = value; }
    }
    public DexiAttribute Root {
      get { return fRoot; }
      set { fRoot = value; }
    }
    public DexiFunction Funct {
      get { return fFunct; }
      set { fFunct = value; }
    }
    /// <summary>
    /// The setter does no range check; -1 is the value that means no alternative is chosen.
    /// </summary>
    public int Alternative {
      get { return fAlternative; }
      set { fAlternative = value; }
    }
    /// <summary>
    /// Computed again on every read from the current selection and model, so it follows later
    /// changes without extra work.
    /// </summary>
    public int[] SelectedColumns {
      get { return GetSelectedColumns(); }
    }
    /// <summary>
    /// The stored array as passed in, null by default. It is separate from SelectedColumns.
    /// </summary>
    public int[] Columns {
      get { return fColumns; }
      set { fColumns = value; }
    }
    /// <summary>
    /// Along with the other three decimal counts below, this comes from settings when a settings
    /// object is available.
    /// </summary>
    public int WeiDecimals {
      get { return fWeiDecimals; }
      set { fWeiDecimals = value; }
    }
    public int MemDecimals {
      get { return fMemDecimals; }
      set { fMemDecimals = value; }
    }
    public int DefDetDecimals {
      get { return fDefDetDecimals; }
      set { fDefDetDecimals = value; }
    }
    public int FltDecimals {
      get { return fFltDecimals; }
      set { fFltDecimals = value; }
    }
    /// <summary>
    /// Starts as true in the main constructor, and settings do not change it.
    /// </summary>
    public bool AttName {
      get { return fAttName; }
      set { fAttName = value; }
    }
    public bool AttDescription {
      get { return fAttDescription; }
      set { fAttDescription = value; }
    }
    public bool AttScale {
      get { return fAttScale; }
      set { fAttScale = value; }
    }
    public bool AttFunction {
      get { return fAttFunction; }
      set { fAttFunction = value; }
    }
    public bool AltDescription {
      get { return fAltDescription; }
      set { fAltDescription = value; }
    }
    public bool FncShowWeights {
      get { return fFncShowWeights; }
      set { fFncShowWeights = value; }
    }
    public bool FncShowNumbers {
      get { return fFncShowNumbers; }
      set { fFncShowNumbers = value; }
    }
    public bool FncShowNumericValues {
      get { return fFncShowNumericValues; }
      set { fFncShowNumericValues = value; }
    }
    public bool FncShowProperties {
      get { return fFncShowProperties; }
      set { fFncShowProperties = value; }
    }
    public bool FncShowDerivatives {
      get { return fFncShowDerivatives; }
      set { fFncShowDerivatives = value; }
    }
    public bool FncEnteredOnly {
      get { return fFncEnteredOnly; }
      set { fFncEnteredOnly = value; }
    }
    public bool FncStatus {
      get { return fFncStatus; }
      set { fFncStatus = value; }
    }
    /// <summary>
    /// How functions are shown; UpdateFromSettings copies this from the settings as well.
    /// </summary>
    public DexiRptFunctionRepresentation Representation {
      get { return fRepresentation; }
      set { fRepresentation = value; }
    }
    public bool WeightsLocal {
      get { return fWeightsLocal; }
      set { fWeightsLocal = value; }
    }
    public bool WeightsGlobal {
      get { return fWeightsGlobal; }
      set { fWeightsGlobal = value; }
    }
    public bool WeightsLocalNormalized {
      get { return fWeightsLocalNormalized; }
      set { fWeightsLocalNormalized = value; }
    }
    public bool WeightsGlobalNormalized {
      get { return fWeightsGlobalNormalized; }
      set { fWeightsGlobalNormalized = value; }
    }
    public bool ExtraWeightsLocal {
      get { return fExtraWeightsLocal; }
      set { fExtraWeightsLocal = value; }
    }
    public bool ExtraWeightsGlobal {
      get { return fExtraWeightsGlobal; }
      set { fExtraWeightsGlobal = value; }
    }
    public int MaxColumns {
      get { return fMaxColumns; }
      set { fMaxColumns = value; }
    }
    public int EvalTrim {
      get { return fEvalTrim; }
      set { fEvalTrim = value; }
    }
    /// <summary>
    /// Set from the settings value FncNormalizedWeights.
    /// </summary>
    public bool UseNormalizedWeights {
      get { return fUseNormalizedWeights; }
      set { fUseNormalizedWeights = value; }
    }

    /// <summary>
    /// Starts at 1, the same as PlusSteps.
    /// </summary>
    public int MinusSteps {
      get { return fMinusSteps; }
      set { fMinusSteps = value; }
    }
    public bool DeepCompare {
      get { return fDeepCompare; }
      set { fDeepCompare = value; }
    }
    public int PlusSteps {
      get { return fPlusSteps; }
      set { fPlusSteps = value; }
    }
    public bool Improve {
      get { return fImprove; }
      set { fImprove = value; }
    }
    public bool Unidirectional {
      get { return fUnidirectional; }
      set { fUnidirectional = value; }
    }
    public int MaxSteps {
      get { return fMaxSteps; }
      set { fMaxSteps = value; }
    }
    /// <summary>
    /// Starts at 500 in the main constructor.
    /// </summary>
    public int MaxGenerate {
      get { return fMaxGenerate; }
      set { fMaxGenerate = value; }
    }
    /// <summary>
    /// Starts at 10 in the main constructor.
    /// </summary>
    public int MaxShow {
      get { return fMaxShow; }
      set { fMaxShow = value; }
    }
    /// <summary>
    /// Starts as true, and settings do not change it.
    /// </summary>
    public bool MakeTitle {
      get { return fMakeTitle; }
      set { fMakeTitle = value; }
    }

  }
}
