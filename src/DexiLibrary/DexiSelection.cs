using System.Collections.Generic;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// A selection of attributes and alternatives, the base of report and chart parameters. A null
  /// list or set means "all" (nothing narrowed down); an empty one means "none". AttCount and
  /// AltCount are negative for "all".
  /// </summary>
  public class DexiSelection : IUndoable {
    protected List<DexiAttribute> fSelectedAttributes;
    protected SetOfInt fSelectedAlternatives;

    public DexiSelection() {
    }

    public DexiSelection(DexiSelection aSelection) {
      AssignSelection(aSelection);
    }

    public List<DexiAttribute> SelectedAttributes => fSelectedAttributes;
    public SetOfInt SelectedAlternatives => fSelectedAlternatives;
    public int AttCount => fSelectedAttributes?.Count ?? -1;
    public int AltCount => fSelectedAlternatives?.Count ?? -1;

    public bool IsSelected(int aAlt) => fSelectedAlternatives == null || fSelectedAlternatives.Contains(aAlt);
    public bool IsSelected(DexiAttribute aAtt) => fSelectedAttributes == null || fSelectedAttributes.Contains(aAtt);
    public bool IsExplicitlySelected(DexiAttribute aAtt) => fSelectedAttributes != null && fSelectedAttributes.Contains(aAtt);

    /// <summary>
    /// Selecting into the implicit "all" state starts an explicit list, so the attribute is
    /// then the only one selected; attributes keep the order in which they were selected.
    /// </summary>
    public void SelectAttribute(DexiAttribute aAtt) {
      if (fSelectedAttributes == null)
        fSelectedAttributes = new List<DexiAttribute>();
      if (!fSelectedAttributes.Contains(aAtt))
        fSelectedAttributes.Add(aAtt);
    }

    public void SelectAttributes(IEnumerable<DexiAttribute> aAtts) {
      if (aAtts != null)
        foreach (var att in aAtts)
          SelectAttribute(att);
    }

    /// <summary>Nothing changes in the implicit "all" state, which has no list to remove from.</summary>
    public void UnSelectAttribute(DexiAttribute aAtt) {
      fSelectedAttributes?.Remove(aAtt);
    }

    public void UnSelectAttributes(IEnumerable<DexiAttribute> aAtts) {
      if (aAtts != null)
        foreach (var att in aAtts)
          UnSelectAttribute(att);
    }

    public void SelectAllAttributes() {
      fSelectedAttributes = null;
    }

    public void UnSelectAllAttributes() {
      fSelectedAttributes = new List<DexiAttribute>();
    }

    public void SelectAllAttributesExplicitly(IEnumerable<DexiAttribute> aAtts) {
      fSelectedAttributes = aAtts == null ? new List<DexiAttribute>() : aAtts.ToList();
    }

    public void SelectAlternative(int aAlt) {
      fSelectedAlternatives?.Include(aAlt);
    }

    /// <summary>
    /// In the implicit "all" state, a known aAltCount first makes the selection explicit
    /// (0..aAltCount-1); without it nothing changes.
    /// </summary>
    public void UnSelectAlternative(int aAlt, int aAltCount = -1) {
      if (fSelectedAlternatives == null && aAltCount >= 0)
        fSelectedAlternatives = new SetOfInt(0, aAltCount - 1);
      fSelectedAlternatives?.Exclude(aAlt);
    }

    public void SelectAllAlternatives() {
      fSelectedAlternatives = null;
    }

    public void UnSelectAllAlternatives() {
      fSelectedAlternatives = new SetOfInt();
    }

    public void SelectAllAlternativesExplicitly(int aAltCount) {
      fSelectedAlternatives = new SetOfInt(0, aAltCount - 1);
    }

    /// <summary>Copies aSelection's attribute list and alternative set (not shared).</summary>
    public void AssignSelection(DexiSelection aSelection) {
      fSelectedAttributes = aSelection?.fSelectedAttributes?.ToList();
      fSelectedAlternatives = SetOfInt.CopySet(aSelection?.fSelectedAlternatives);
    }

    // Alternative edits in the model: the explicit set follows the alternatives' new indices.

    /// <summary>A new alternative at aAlt is selected too; the others shift.</summary>
    public virtual void AddAlternative(int aAlt) {
      fSelectedAlternatives?.IncludeIndex(aAlt);
    }

    public virtual void DeleteAlternative(int aAlt) {
      fSelectedAlternatives?.ExcludeIndex(aAlt);
    }

    public virtual void MoveAlternative(int aFrom, int aTo) {
      fSelectedAlternatives?.Move(aFrom, aTo);
    }

    public virtual void MoveAlternativePrev(int aAlt) {
      fSelectedAlternatives?.Move(aAlt, aAlt - 1);
    }

    public virtual void MoveAlternativeNext(int aAlt) {
      fSelectedAlternatives?.Move(aAlt, aAlt + 1);
    }

    public virtual void ExchangeAlternatives(int aIdx1, int aIdx2) {
      fSelectedAlternatives?.Exchange(aIdx1, aIdx2);
    }

    // IUndoable: the state is the selection itself.

    public virtual void CollectUndoableObjects(List<IUndoable> aList) {
    }

    public virtual bool EqualStateAs(IUndoable aObj) {
      var lSel = aObj as DexiSelection;
      return lSel != null && SetOfInt.EqualSets(fSelectedAlternatives, lSel.fSelectedAlternatives) &&
        (fSelectedAttributes == null ? lSel.fSelectedAttributes == null :
          lSel.fSelectedAttributes != null && fSelectedAttributes.SequenceEqual(lSel.fSelectedAttributes));
    }

    public virtual IUndoable GetUndoState() {
      return new DexiSelection(this);
    }

    public virtual void SetUndoState(IUndoable aState) {
      AssignSelection(aState as DexiSelection);
    }
  }
}
