using System.Collections.Generic;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// Evaluation of the model's alternatives and the analyses built on it.
  /// </summary>
  public partial class DexiModel {
    /// <summary>What the last Evaluate saw (see EvaluationState); null before any.</summary>
    private List<object> fEvaluatedState;

    /// <summary>
    /// Everything the results depend on: the evaluation settings, and per attribute its link,
    /// scale and function state and all alternatives' values (computed ones included, so that
    /// edited results count as changes too).
    /// </summary>
    private List<object> EvaluationState(EvaluationType aType) {
      var lState = new List<object> { aType, Settings.ExpandUndef, Settings.ExpandEmpty, Settings.CheckBounds, AltCount };
      foreach (var lAtt in Root.CollectInputs()) {
        lState.AddRange(new object[] { lAtt, lAtt.Link, lAtt.Scale, lAtt.Funct?.GetUndoState() });
        for (var i = 0; i < AltCount; i++)
          lState.Add(DexiValue.MetaClass.Instance.CopyValue(this[i, lAtt]));
      }
      return lState;
    }

    private static bool SameState(object aOld, object aNew) =>
      aOld is DexiFunction lFunct ? aNew is IUndoable lNew && lFunct.EqualStateAs(lNew) :
      aOld is DexiValue || aNew is DexiValue ? DexiValue.ValuesAreEqual(aOld as DexiValue, aNew as DexiValue) :
      Equals(aOld, aNew);

    /// <summary>True when something the results depend on has changed since the last Evaluate.</summary>
    public bool NeedsEvaluation {
      get {
        var lState = EvaluationState(Settings.EvalType);
        return fEvaluatedState == null || fEvaluatedState.Count != lState.Count ||
          fEvaluatedState.Where((s, i) => !SameState(s, lState[i])).Any();
      }
    }

    /// <summary>Evaluates all alternatives; Custom stands for Settings.EvalType.</summary>
    public void Evaluate(EvaluationType aType) {
      var lType = aType == EvaluationType.Custom ? Settings.EvalType : aType;
      new DexiEvaluator(this) { EvalType = lType }.Evaluate(this);
      fEvaluatedState = EvaluationState(lType);
    }

    /// <summary>
    /// For each basic attribute of aRoot's subtree (links followed) with a discrete scale, the value
    /// of aRoot when alternative aAlt's value of that attribute is moved by aSteps on its scale,
    /// the rest unchanged. Attributes whose value is undefined or would leave the scale get no
    /// value.
    /// </summary>
    public IDexiAlternative PlusMinus(int aAlt, int aSteps, DexiAttribute aRoot) {
      var lRoot = aRoot ?? Root;
      var lAlt = get_Alternative(aAlt);
      var lResult = new DexiAlternative(lAlt.Name, lAlt.Description);
      var lEvaluator = new DexiEvaluator(this);
      foreach (var lAtt in lRoot.CollectBasicForEvaluation()) {
        var lValue = lAlt[lAtt];
        if (lAtt.Scale == null || !lAtt.Scale.IsDiscrete || !DexiValue.ValueIsDefined(lValue) || lValue.IsEmpty ||
            lValue.LowInt + aSteps < lAtt.Scale.LowInt || lValue.HighInt + aSteps > lAtt.Scale.HighInt)
          continue;
        var lDistr = lValue.AsDistribution;
        var lLow = Values.DistrLowIndex(lDistr);
        var lCopy = lAlt.Copy();
        lCopy[lAtt] = new DexiDistribution(lLow + aSteps,
          Enumerable.Range(lLow, Values.DistrLength(lDistr)).Select(v => Values.GetDistribution(lDistr, v)).ToArray());
        lEvaluator.Evaluate(lCopy, lRoot);
        lResult[lAtt] = lCopy[lRoot];
      }
      return lResult;
    }

    /// <summary>
    /// For every attribute of the model: Here compares aAlt1's value with aAlt2's (Lower: aAlt1 is
    /// worse) on the attribute's scale, Below joins the comparisons of all attributes beneath it
    /// (Equal, one direction, or No when they disagree or cannot be compared); for a basic
    /// attribute Below is its Here.
    /// </summary>
    public Dictionary<DexiAttribute, DeepComparison> DeepCompare(IDexiAlternative aAlt1, IDexiAlternative aAlt2) {
      var lResult = new Dictionary<DexiAttribute, DeepComparison>();
      PrefCompare Compare(DexiAttribute aAtt) {
        var lScale = aAtt.Scale;
        var lHere = DexiScale.CompareValues(aAlt1[aAtt], aAlt2[aAtt], lScale,
          lScale == null || lScale.IsDiscrete ? DexiValueMethod.dvmNormalized : DexiValueMethod.dvmOriginal);
        var lBelow = aAtt.IsBasic ? lHere : PrefCompare.Equal;
        for (var i = 0; i < aAtt.InpCount; i++)
          lBelow = Values.PrefCompareUpdate(lBelow, Compare(aAtt[i]));
        lResult[aAtt] = new DeepComparison(lHere, lBelow);
        return Values.PrefCompareUpdate(lHere, lBelow);
      }
      for (var i = 0; i < Root.InpCount; i++)
        Compare(Root[i]);
      return lResult;
    }
  }
}
