using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// A decision model: the attribute tree under an invisible Root, settings, report groups and
  /// alternatives. An alternative is its name and description in AltNames plus one value in each
  /// attribute's AltValues, all at the same index; every alternative edit keeps these, the report
  /// parameters and the chart selection in step.
  /// </summary>
  public partial class DexiModel : DexiObject, IDexiAlternatives, IDexiEditAlternatives {
    private DexiAttribute fRoot;
    private DexiSettings fSettings;
    private DexiChartParameters fChartParameters;
    private DexiScale fDefaultScale;
    private DexiList<DexiObject> fAltNames = new DexiList<DexiObject>();
    private List<DexiReportGroup> fReports = new List<DexiReportGroup>();
    private List<DexiAttribute> fInputAttributeOrder;
    private bool[] fSelected = new bool[0];

    /// <summary>
    /// A new model: the root with one first attribute on the default scale, default settings and
    /// chart parameters, and the primary (empty) report group.
    /// </summary>
    public DexiModel() : base("", "") {
      fRoot = new DexiAttribute("root");
      fSettings = new DexiSettings();
      fChartParameters = new DexiChartParameters();
      fDefaultScale = DexiScale.NewDiscreteScale();
      fRoot.AddInput(NewAttribute());
      fReports.Add(new DexiReportGroup("Reports", new DexiReportParameters(this)));
      Modified = false;
    }

    /// <summary>Undo state: shares the parts, copies the lists.</summary>
    private DexiModel(DexiModel aModel) : base(aModel) {
      AssignState(aModel);
    }

    private void AssignState(DexiModel aModel) {
      fRoot = aModel.fRoot;
      fSettings = aModel.fSettings;
      fChartParameters = aModel.fChartParameters;
      fDefaultScale = aModel.fDefaultScale;
      fAltNames = new DexiList<DexiObject>(aModel.fAltNames);
      fReports = new List<DexiReportGroup>(aModel.fReports);
      fInputAttributeOrder = Utils.CopyList(aModel.fInputAttributeOrder);
    }

    public DexiAttribute Root => fRoot;
    public DexiAttribute First => fRoot.InpCount > 0 ? fRoot[0] : null;
    public DexiSettings Settings { get => fSettings; set => fSettings = value; }
    public DexiChartParameters ChartParameters { get => fChartParameters; set => fChartParameters = value; }
    /// <summary>The scale given (as a copy) to new attributes; null gives them none.</summary>
    public DexiScale DefaultScale { get => fDefaultScale; set => fDefaultScale = value; }
    public string FileName { get; set; }
    public bool Modified { get; set; }
    public void Modify() { Modified = true; }

    public List<DexiReportGroup> Reports => fReports;
    public int RptCount => fReports.Count;
    public bool ReportIsPrimary(DexiReport aRpt) => RptCount > 0 && aRpt == fReports[0];

    /// <summary>The order of input attributes for alternative reports; null for tree order.</summary>
    public List<DexiAttribute> InputAttributeOrder { get => fInputAttributeOrder; set => fInputAttributeOrder = value; }

    /// <summary>InputAttributeOrder without the attributes no longer in the tree; null without an order.</summary>
    public List<DexiAttribute> OrderedInputAttributes() {
      var lAll = fRoot.CollectInputs();
      return fInputAttributeOrder?.Where(lAll.Contains).ToList();
    }

    /// <summary>All attributes, the root included: the ones whose values follow the alternatives.</summary>
    private DexiList<DexiAttribute> AllAttributes() => fRoot.CollectInputs(true);

    #region Alternatives

    public int AltCount => fAltNames.Count;
    public DexiList<DexiObject> AltNames => fAltNames;

    /// <summary>
    /// Alternatives left out of an export: false at an index excludes that alternative. The array
    /// is renewed (all true) whenever the number of alternatives has changed.
    /// </summary>
    public bool[] Selected {
      get {
        if (fSelected.Length != AltCount)
          AltExclude = null;
        return fSelected;
      }
    }

    /// <summary>The indices of the alternatives that Selected excludes; setting it selects all others.</summary>
    public int[] AltExclude {
      get => Enumerable.Range(0, AltCount).Where(i => !Selected[i]).ToArray();
      set {
        fSelected = Enumerable.Repeat(true, AltCount).ToArray();
        if (value != null)
          foreach (var i in value)
            fSelected[i] = false;
      }
    }

    /// <summary>The value is copied in; reading gives the stored value.</summary>
    [IndexerName("AltValue")]
    public DexiValue this[int aIdx, DexiAttribute aAtt] {
      get => aAtt.get_AltValue(aIdx);
      set => aAtt.set_AltValue(aIdx, value);
    }

    [IndexerName("AltValue")]
    public IDexiAlternative this[int aIdx] {
      get => get_Alternative(aIdx);
      set => set_Alternative(aIdx, value);
    }

    /// <summary>A live view of alternative aIdx, valid while the alternatives are not rearranged.</summary>
    [SpecialName]
    public IDexiAlternative get_Alternative(int aIdx) => new DexiModelAlternative(this, aIdx);

    /// <summary>Replaces name, description and every value of alternative aIdx.</summary>
    [SpecialName]
    public void set_Alternative(int aIdx, IDexiAlternative value) {
      var lAlt = DexiAlternative.ToDexiAlternative(value);
      fAltNames[aIdx].Name = lAlt.Name;
      fAltNames[aIdx].Description = lAlt.Description;
      foreach (var lAtt in AllAttributes())
        lAtt.set_AltValue(aIdx, lAlt[lAtt]);
    }

    /// <summary>
    /// Applies an alternative edit to the attribute values, the chart selection, and each report
    /// group with its own parameters and its reports.
    /// </summary>
    private void EditAlternatives(Action<DexiAttribute> aValues, Action<DexiSelection> aSelection, Action<DexiReportGroup> aGroup) {
      foreach (var lAtt in AllAttributes())
        aValues(lAtt);
      if (fChartParameters != null)
        aSelection(fChartParameters);
      foreach (var lGroup in fReports) {
        if (lGroup.Parameters != null)
          aSelection(lGroup.Parameters);
        aGroup(lGroup);
      }
    }

    public int AddAlternative(string aName = "", string aDescription = "") => InsertAlternative(AltCount, aName, aDescription);

    public int AddAlternative(IDexiAlternative aAlt) => InsertAlternative(AltCount, aAlt);

    public int InsertAlternative(int aIdx, string aName = "", string aDescription = "") =>
      InsertAlternative(aIdx, new DexiAlternative(aName, aDescription));

    /// <summary>
    /// An index at or past the end appends. A model alternative is copied first, so that the
    /// insertion cannot shift it.
    /// </summary>
    public int InsertAlternative(int aIdx, IDexiAlternative aAlt) {
      var lAlt = DexiAlternative.ToDexiAlternative(aAlt);
      if (aIdx > AltCount)
        aIdx = AltCount;
      fAltNames.Insert(aIdx, new DexiObject(lAlt.Name, lAlt.Description));
      EditAlternatives(a => a.InsertAltValue(aIdx, lAlt[a]), s => s.AddAlternative(aIdx), g => g.AddAlternative(aIdx));
      return aIdx;
    }

    public void DeleteAlternative(int aIdx) {
      fAltNames.RemoveAt(aIdx);
      EditAlternatives(a => a.DeleteAltValue(aIdx), s => s.DeleteAlternative(aIdx), g => g.DeleteAlternative(aIdx));
    }

    /// <summary>Returns a detached copy of the removed alternative.</summary>
    public IDexiAlternative RemoveAlternative(int aIdx) {
      var lAlt = get_Alternative(aIdx).Copy();
      DeleteAlternative(aIdx);
      return lAlt;
    }

    /// <summary>Inserts a copy after aIdx and returns it (as a live view).</summary>
    public IDexiAlternative DuplicateAlternative(int aIdx) {
      CopyAlternative(aIdx, aIdx + 1);
      return get_Alternative(aIdx + 1);
    }

    public void CopyAlternative(int aFrom, int aTo) {
      InsertAlternative(aTo, get_Alternative(aFrom).Copy());
    }

    public void ExchangeAlternatives(int aIdx1, int aIdx2) {
      fAltNames.Exchange(aIdx1, aIdx2);
      EditAlternatives(a => a.ExchangeAltValues(aIdx1, aIdx2), s => s.ExchangeAlternatives(aIdx1, aIdx2), g => g.ExchangeAlternatives(aIdx1, aIdx2));
    }

    public void MoveAlternative(int aFrom, int aTo) {
      if (aFrom == aTo)
        return;
      fAltNames.Move(aFrom, aTo);
      EditAlternatives(a => a.MoveAltValue(aFrom, aTo), s => s.MoveAlternative(aFrom, aTo), g => g.MoveAlternative(aFrom, aTo));
    }

    public void MoveAlternativePrev(int aIdx) => ExchangeAlternatives(aIdx - 1, aIdx);

    public void MoveAlternativeNext(int aIdx) => ExchangeAlternatives(aIdx, aIdx + 1);

    /// <summary>
    /// Adds the given alternatives (imported ones). With aAsNew, each becomes a new alternative;
    /// otherwise one named like an existing alternative updates it: replaced with aReplace, merged
    /// (its missing values kept) without. Returns the indices added or updated; none for null
    /// (a JSON file without alternatives).
    /// </summary>
    public SetOfInt AddAlternatives(IDexiAlternatives aAlts, bool aAsNew, bool aReplace) {
      var lResult = new SetOfInt();
      for (var i = 0; i < (aAlts?.AltCount ?? 0); i++) {
        var lAlt = aAlts.get_Alternative(i);
        var lIdx = aAsNew ? -1 : fAltNames.FindIndex(n => n.Name == lAlt.Name);
        if (lIdx < 0)
          lIdx = AddAlternative(lAlt);
        else if (aReplace)
          set_Alternative(lIdx, lAlt);
        else
          get_Alternative(lIdx).ModifyFrom(DexiAlternative.ToDexiAlternative(lAlt));
        lResult.Include(lIdx);
      }
      return lResult;
    }

    #endregion

    #region Structure

    /// <summary>A new attribute: no name, a copy of the default scale, an undefined value per alternative.</summary>
    private DexiAttribute NewAttribute() {
      var lAtt = new DexiAttribute();
      lAtt.Scale = fDefaultScale?.CopyScale() as DexiScale;
      lAtt.CleanAltValues(AltCount);
      return lAtt;
    }

    /// <summary>The function aFunct copied onto aAtt (the function's own copy keeps its attribute).</summary>
    private static DexiFunction CopyFunctionTo(DexiFunction aFunct, DexiAttribute aAtt) {
      DexiFunction lFunct = aFunct is DexiTabularFunction ? new DexiTabularFunction(aAtt)
        : aFunct is DexiDiscretizeFunction ? new DexiDiscretizeFunction(aAtt) : null;
      lFunct?.SetUndoState(aFunct);
      return lFunct;
    }

    /// <summary>Deep copy of a subtree: names, descriptions, IDs, scales, functions and values; no links.</summary>
    private static DexiAttribute CopySubtree(DexiAttribute aAtt) {
      var lAtt = new DexiAttribute(aAtt.Name, aAtt.Description) { ID = aAtt.ID };
      lAtt.Scale = aAtt.Scale?.CopyScale() as DexiScale;
      lAtt.CopyAltValuesFrom(aAtt);
      for (var i = 0; i < aAtt.InpCount; i++)
        lAtt.AddInput(CopySubtree(aAtt[i]));
      if (aAtt.Funct != null)
        lAtt.Funct = CopyFunctionTo(aAtt.Funct, lAtt);
      return lAtt;
    }

    /// <summary>Adds the function of aAtt, named by aAtt, unless there is none or it is listed.</summary>
    private static void AddFunct(DexiObjectStrings aList, DexiAttribute aAtt) {
      if (aAtt?.Funct != null && !aList.Any(s => s.Obj == aAtt.Funct))
        aList.Add(aAtt.Funct, aAtt.Name);
    }

    /// <summary>The functions of the given attributes, each with its attribute's name; null when none.</summary>
    private static DexiObjectStrings Functions(params DexiAttribute[] aAtts) {
      var lList = new DexiObjectStrings();
      foreach (var lAtt in aAtts)
        AddFunct(lList, lAtt);
      return lList.Count > 0 ? lList : null;
    }

    /// <summary>
    /// Removes aAtt from its parent, whose function goes, as its arguments change. Every
    /// structure edit that takes an input away or adds one deletes the function that way.
    /// </summary>
    private static void Detach(DexiAttribute aAtt) {
      aAtt.Parent.RemoveInput(aAtt);
      aAtt.Parent.Funct = null;
    }

    private static void Attach(DexiAttribute aAtt, DexiAttribute aTo) {
      aTo.AddInput(aAtt);
      aTo.Funct = null;
    }

    /// <summary>
    /// With Settings.Linking, each basic attribute is linked to the attribute of the same
    /// (non-empty) name that represents that name: the first aggregate one in tree order, else
    /// the first one. A link that would make evaluation circular is not made. A linked attribute
    /// takes its link's scale and values. Without Linking, all links are removed. Every
    /// attribute's values are also brought to the number of alternatives, for subtrees inserted
    /// from outside.
    /// </summary>
    public void LinkAttributes() {
      var lAtts = fRoot.CollectInputs();
      foreach (var lAtt in lAtts) {
        lAtt.Link = null;
        if (lAtt.AltCount != AltCount)
          lAtt.CleanAltValues(AltCount);
      }
      if (fSettings == null || !fSettings.Linking)
        return;
      foreach (var lAtt in lAtts) {
        if (!lAtt.IsBasic || String.IsNullOrEmpty(lAtt.Name))
          continue;
        var lSame = lAtts.Where(a => a.Name == lAtt.Name);
        var lLink = lSame.FirstOrDefault(a => a.IsAggregate) ?? lSame.First();
        if (lLink == lAtt || Reaches(lLink, lAtt, new HashSet<DexiAttribute>()))
          continue;
        lAtt.Link = lLink;
        if (!(lAtt.Scale?.EqualTo(lLink.Scale) ?? lLink.Scale == null))
          lAtt.Scale = lLink.Scale?.CopyScale() as DexiScale;
        for (var i = 0; i < AltCount; i++)
          if (!DexiValue.ValuesAreEqual(lAtt.get_AltValue(i), lLink.get_AltValue(i)))
            lAtt.set_AltValue(i, lLink.get_AltValue(i));
      }
    }

    /// <summary>Whether evaluating aFrom needs aAtt, through inputs and links.</summary>
    private static bool Reaches(DexiAttribute aFrom, DexiAttribute aAtt, HashSet<DexiAttribute> aSeen) {
      if (aFrom == aAtt)
        return true;
      if (!aSeen.Add(aFrom))
        return false;
      for (var i = 0; i < aFrom.InpCount; i++)
        if (Reaches(aFrom[i], aAtt, aSeen))
          return true;
      return aFrom.Link != null && Reaches(aFrom.Link, aAtt, aSeen);
    }

    public bool CanAddSibling(DexiAttribute aAtt) => aAtt?.Parent != null;

    /// <summary>Inserts a new attribute after aAtt; the parent's function is deleted.</summary>
    public DexiAttribute AddSibling(DexiAttribute aAtt) {
      var lAtt = NewAttribute();
      aAtt.Parent.InsertInput(aAtt.ParentIndex() + 1, lAtt);
      aAtt.Parent.Funct = null;
      return lAtt;
    }

    public DexiObjectStrings AddSiblingDeletes(DexiAttribute aAtt) => Functions(aAtt?.Parent);

    /// <summary>Any attribute but a continuous one, which can only be basic.</summary>
    public bool CanAddInputTo(DexiAttribute aAtt) => aAtt != null && !aAtt.IsContinuous;

    /// <summary>Appends a new input to aAtt; its function is deleted.</summary>
    public DexiAttribute AddInputTo(DexiAttribute aAtt) {
      var lAtt = NewAttribute();
      Attach(lAtt, aAtt);
      return lAtt;
    }

    public DexiObjectStrings AddInputToDeletes(DexiAttribute aAtt) => Functions(aAtt);

    /// <summary>
    /// The copy would add an input to the parent and so delete its function; as the command has
    /// no warning, it is allowed only when the parent has no function.
    /// </summary>
    public bool CanDuplicateSubtree(DexiAttribute aAtt) => aAtt?.Parent != null && aAtt.Parent.Funct == null;

    /// <summary>Inserts a deep copy of the subtree after aAtt and returns it.</summary>
    public DexiAttribute DuplicateSubtree(DexiAttribute aAtt) {
      var lAtt = CopySubtree(aAtt);
      aAtt.Parent.InsertInput(aAtt.ParentIndex() + 1, lAtt);
      return lAtt;
    }

    /// <summary>A detached deep copy, with one value per alternative of this model (for pasting).</summary>
    public DexiAttribute CloneSubtree(DexiAttribute aAtt) {
      var lAtt = CopySubtree(aAtt);
      foreach (var a in lAtt.CollectInputs(true))
        a.CleanAltValues(AltCount);
      return lAtt;
    }

    /// <summary>The last top-level attribute is never deleted, so the model keeps its First.</summary>
    private bool CanDelete(DexiAttribute aAtt) => aAtt?.Parent != null && !(aAtt.Parent == fRoot && fRoot.InpCount <= 1);

    public bool CanDeleteBasic(DexiAttribute aAtt) => CanDelete(aAtt) && aAtt.IsBasic;

    public bool CanDeleteSubtree(DexiAttribute aAtt) => CanDelete(aAtt) && aAtt.IsAggregate;

    /// <summary>
    /// Deletes aAtt with its subtree (a basic attribute or a subtree; also what a cut does after
    /// the copy); the parent's function is deleted.
    /// </summary>
    public void DeleteSubtree(DexiAttribute aAtt) => Detach(aAtt);

    public DexiObjectStrings DeleteSubtreeDeletes(DexiAttribute aAtt) => Functions(aAtt?.Parent);

    public bool CanMoveNext(DexiAttribute aAtt) => aAtt?.Parent != null && aAtt.ParentIndex() < aAtt.Parent.InpCount - 1;

    public bool CanMovePrev(DexiAttribute aAtt) => aAtt?.Parent != null && aAtt.ParentIndex() > 0;

    /// <summary>Exchanges aAtt with its next sibling; the parent's table exchanges the two arguments.</summary>
    public void MoveNext(DexiAttribute aAtt) {
      var lIdx = aAtt.ParentIndex();
      aAtt.Parent.MoveInputNext(lIdx);
      (aAtt.Parent.Funct as DexiTabularFunction)?.ExchangeArgs(lIdx, lIdx + 1);
    }

    public void MovePrev(DexiAttribute aAtt) => MoveNext(aAtt.Parent[aAtt.ParentIndex() - 1]);

    /// <summary>aAtt can go under aTo unless aTo is its parent, in its subtree, or continuous.</summary>
    public bool CanMoveSubtree(DexiAttribute aAtt, DexiAttribute aTo) =>
      aAtt?.Parent != null && aTo != null && aTo != aAtt && aTo != aAtt.Parent && !aTo.Affects(aAtt) && !aTo.IsContinuous;

    /// <summary>Makes aAtt the last input of aTo; both the old parent's and aTo's functions are deleted.</summary>
    public void MoveSubtree(DexiAttribute aAtt, DexiAttribute aTo) {
      Detach(aAtt);
      Attach(aAtt, aTo);
    }

    /// <summary>
    /// The functions that dropping aAtt onto aTo deletes, by a join where one is possible (the
    /// target keeps its function when a basic attribute joins it), else by a move.
    /// </summary>
    public DexiObjectStrings MoveSubtreeDeletes(DexiAttribute aAtt, DexiAttribute aTo) =>
      Functions(aAtt?.Parent, CanJoinAttributes(aAtt, aTo) && aAtt.IsBasic ? null : aTo);

    /// <summary>
    /// Two attributes of the same name are joined by dropping one onto the other, when the
    /// target is not in the dropped subtree and can take its inputs.
    /// </summary>
    public bool CanJoinAttributes(DexiAttribute aAtt, DexiAttribute aTo) =>
      aAtt?.Parent != null && aTo != null && aTo != aAtt && aAtt.Name == aTo.Name && !aTo.Affects(aAtt)
      && (aAtt.IsBasic || !aTo.IsContinuous);

    /// <summary>
    /// aAtt is removed and its inputs become the last inputs of aTo, which keeps its own name,
    /// scale and values. The old parent's function is deleted, and aTo's when it gains inputs.
    /// </summary>
    public void JoinAttributes(DexiAttribute aAtt, DexiAttribute aTo) {
      Detach(aAtt);
      while (aAtt.InpCount > 0)
        Attach(aAtt.RemoveInput(0), aTo);
    }

    /// <summary>
    /// A change of the scale of aAtt touches its own function (the values it gives) and its
    /// parent's (the values of that argument).
    /// </summary>
    public DexiObjectStrings EditScaleAffects(DexiAttribute aAtt) => Functions(aAtt, aAtt?.Parent);

    public DexiObjectStrings DeleteScaleDeletes(DexiAttribute aAtt) => Functions(aAtt, aAtt?.Parent);

    public DexiObjectStrings ReverseScaleAffects(DexiAttribute aAtt) => Functions(aAtt, aAtt?.Parent);

    /// <summary>
    /// Scales to choose from for aAtt: its own scale first, then the default scale and the scales
    /// of the model's attributes that aAtt can take, each kind once (EqualTo).
    /// </summary>
    public DexiScaleList GetScalesFor(DexiAttribute aAtt) {
      var lList = new DexiScaleList();
      if (aAtt?.Scale != null)
        lList.Add(aAtt.Scale);
      foreach (var lScale in fRoot.CollectInputs().Select(a => a.Scale).Prepend(fDefaultScale))
        if (lScale != null && aAtt != null && aAtt.CanSetScale(lScale) && !lList.Any(s => s.EqualTo(lScale)))
          lList.Add(lScale);
      return lList;
    }

    #endregion

    #region Lookup

    public DexiAttribute AttributeByID(string aID) => fRoot.CollectInputs().FirstOrDefault(a => a.ID == aID);

    /// <summary>The aIdx-th attribute (from 0, in tree order) named aName.</summary>
    public DexiAttribute AttributeByName(string aName, int aIdx) =>
      fRoot.CollectInputs().Where(a => a.Name == aName).Skip(aIdx).FirstOrDefault();

    /// <summary>The names from a top-level attribute down, separated by '/'.</summary>
    public DexiAttribute AttributeByPath(string aPath) {
      DexiAttribute lAtt = fRoot;
      foreach (var lName in aPath.Split('/')) {
        lAtt = lAtt.AllInputs()?.FirstOrDefault(a => a.Name == lName);
        if (lAtt == null)
          break;
      }
      return lAtt;
    }

    /// <summary>The input indices from the root down, as ParentIndices gives them; null when out of range.</summary>
    public DexiAttribute AttributeByIndices(int[] aIndices) {
      if (aIndices == null || aIndices.Length == 0)
        return null;
      var lAtt = fRoot;
      foreach (var i in aIndices) {
        if (i < 0 || i >= lAtt.InpCount)
          return null;
        lAtt = lAtt[i];
      }
      return lAtt;
    }

    public DexiModelStatistics Statistics() {
      var lStat = new DexiModelStatistics();
      var lWidths = 0;
      var lRules = 0;
      foreach (var lAtt in fRoot.CollectInputs()) {
        lStat.Attributes++;
        lStat.Depth = Math.Max(lStat.Depth, lAtt.Level);
        if (lAtt.IsLinked)
          lStat.LinkedAttributes++;
        if (lAtt.IsBasic)
          lStat.BasicAttributes++;
        else {
          lStat.AggregateAttributes++;
          lWidths += lAtt.InpCount;
          lStat.MinWidth = Math.Min(lStat.MinWidth, lAtt.InpCount);
          lStat.MaxWidth = Math.Max(lStat.MaxWidth, lAtt.InpCount);
          if (lAtt.Funct is DexiTabularFunction lTab) {
            lStat.TabularFunctions++;
            lRules += lTab.Count;
            lStat.MinRules = Math.Min(lStat.MinRules, lTab.Count);
            lStat.MaxRules = Math.Max(lStat.MaxRules, lTab.Count);
          }
          else if (lAtt.Funct is DexiDiscretizeFunction)
            lStat.DiscretizeFunctions++;
          else
            lStat.UndefFunctions++;
        }
        if (lAtt.Scale == null)
          lStat.UndefScales++;
        else if (lAtt.Scale.IsContinuous)
          lStat.ContScales++;
        else
          lStat.DiscrScales++;
      }
      lStat.Scales = lStat.DiscrScales + lStat.ContScales;
      lStat.Functions = lStat.TabularFunctions + lStat.DiscretizeFunctions;
      lStat.Alternatives = AltCount;
      if (lStat.AggregateAttributes > 0)
        lStat.Width = (double)lWidths / lStat.AggregateAttributes;
      if (lStat.TabularFunctions > 0)
        lStat.Rules = (double)lRules / lStat.TabularFunctions;
      return lStat;
    }

    #endregion

    #region Undo

    /// <summary>The tree (recursively), settings, chart parameters, default scale, alternative names and reports.</summary>
    public override void CollectUndoableObjects(List<IUndoable> aList) {
      base.CollectUndoableObjects(aList);
      UndoUtils.IncludeRecursive(aList, fRoot);
      UndoUtils.IncludeRecursive(aList, fSettings);
      UndoUtils.IncludeRecursive(aList, fChartParameters);
      UndoUtils.IncludeRecursive(aList, fDefaultScale);
      UndoUtils.IncludeRecursive(aList, fAltNames as IEnumerable<object>);
      UndoUtils.IncludeRecursive(aList, fReports as IEnumerable<object>);
    }

    public override bool EqualStateAs(IUndoable aObj) =>
      aObj is DexiModel lModel && base.EqualStateAs(lModel) && fRoot == lModel.fRoot && fSettings == lModel.fSettings
      && fChartParameters == lModel.fChartParameters && fDefaultScale == lModel.fDefaultScale
      && Utils.EqualLists(fAltNames, lModel.fAltNames) && Utils.EqualLists(fReports, lModel.fReports)
      && Utils.EqualLists(fInputAttributeOrder, lModel.fInputAttributeOrder);

    public override IUndoable GetUndoState() => new DexiModel(this);

    public override void SetUndoState(IUndoable aState) {
      base.SetUndoState(aState);
      AssignState((DexiModel)aState);
    }

    #endregion

    public override DexiObject.MetaClass GetMetaClass() => MetaClass.Instance;

    public new class MetaClass : DexiObject.MetaClass {
      public static new readonly MetaClass Instance = new MetaClass();
      protected MetaClass() { }
      public override Type ActualType() => typeof(DexiModel);
      public new object @new() => new DexiModel();
    }
  }
}
