using System.Linq;

namespace DexiLibrary {
  /// <summary>
  /// Restructuring of decision tables. Both edits make a new subtree and leave placing it to the
  /// caller: a flattened table replaces the subtree or goes beside it, a decomposed one goes
  /// beside the original. Their inputs are basic copies (name, description, scale, values) of the
  /// attributes they stand for, which LinkAttributes then links to those by name.
  /// </summary>
  public partial class DexiModel {

    /// <summary>An attribute like aAtt (name, description, scale and values) without inputs.</summary>
    private static DexiAttribute BasicCopy(DexiAttribute aAtt) {
      var lAtt = new DexiAttribute(aAtt.Name, aAtt.Description);
      lAtt.Scale = aAtt.Scale?.CopyScale() as DexiScale;
      lAtt.CopyAltValuesFrom(aAtt);
      return lAtt;
    }

    /// <summary>
    /// aAtt (not the invisible root) must have a discrete scale and subordinate tables (an
    /// aggregate input), and its basic attributes, as evaluation takes them, discrete scales. In
    /// place, its subtree goes, so no attribute outside may be linked to an aggregate inside (the
    /// basic ones come back as the new inputs).
    /// </summary>
    public bool CanFlattenTables(DexiAttribute aAtt, bool aInPlace) {
      if (aAtt?.Parent == null || !DexiScale.ScaleIsDiscrete(aAtt.Scale) || aAtt.CollectAggregate().Count == 0
        || DexiAttribute.SpaceSizeOf(aAtt.CollectBasicForEvaluation()) <= 0)
        return false;
      if (!aInPlace)
        return true;
      var lInside = aAtt.CollectInputs();
      return !fRoot.CollectInputs().Any(a => a.Link != null && a.Link.IsAggregate && lInside.Contains(a.Link) && !lInside.Contains(a));
    }

    /// <summary>
    /// A new attribute like aAtt whose one table, over the basic attributes of aAtt's subtree,
    /// gives for every combination of their values what the subtree evaluates to (null when it
    /// cannot be flattened). In place it keeps aAtt's ID, as it replaces aAtt.
    /// </summary>
    public DexiAttribute FlattenTables(DexiAttribute aAtt, bool aInPlace) {
      if (!CanFlattenTables(aAtt, aInPlace))
        return null;
      var lEval = new DexiSamplingEvaluator(this, new DexiSampler(aAtt.CollectBasicForExpansion()), aAtt);
      var lAtt = BasicCopy(aAtt);
      if (aInPlace)
        lAtt.ID = aAtt.ID;
      foreach (var lInp in lEval.Inputs)
        lAtt.AddInput(BasicCopy(lInp));
      var lFunct = new DexiTabularFunction(lAtt);
      for (var r = 0; r < lFunct.Count; r++) {
        var lValue = lEval.EvaluateSample(lFunct.get_ArgValues(r))[aAtt];
        lFunct.set_RuleValue(r, lValue);
        lFunct.set_RuleEntered(r, DexiValue.ValueIsDefined(lValue));
      }
      lAtt.Funct = lFunct;
      return lAtt;
    }

    /// <summary>
    /// A new attribute like aAtt whose table is aAtt's split on the decomposer's argument pair:
    /// in place of the first of the pair it takes a new attribute over the pair, whose table maps
    /// each value pair to its class (values "1".."n", unordered); the second of the pair goes.
    /// The two tables composed give aAtt's table.
    /// </summary>
    public DexiAttribute DecomposeTable(DexiAttribute aAtt, DexMatrixDecomposer aDecomposer) {
      if (!(aAtt?.Funct is DexiTabularFunction lFunct) || aDecomposer == null)
        return null;
      int lArg1 = aDecomposer.Matrix.Arg1, lArg2 = aDecomposer.Matrix.Arg2;
      var lMid = new DexiAttribute(aAtt[lArg1].Name + "_" + aAtt[lArg2].Name);
      lMid.Scale = new DexiDiscreteScale(Enumerable.Range(1, aDecomposer.Count).Select(i => i.ToString()).ToArray()) { Order = DexiOrder.None };
      lMid.CleanAltValues(AltCount);
      lMid.AddInput(BasicCopy(aAtt[lArg1]));
      lMid.AddInput(BasicCopy(aAtt[lArg2]));
      var lMidFunct = new DexiTabularFunction(lMid);
      for (var r = 0; r < lMidFunct.Count; r++) {
        lMidFunct.set_RuleValue(r, new DexiIntSingle(aDecomposer.ClassOf(lMidFunct.get_ArgValues(r))));
        lMidFunct.set_RuleEntered(r, true);
      }
      lMid.Funct = lMidFunct;

      var lAtt = BasicCopy(aAtt);
      // New input j stands for old input lMap[j]; the new attribute stands for lArg1.
      var lMap = Enumerable.Range(0, aAtt.InpCount).Where(i => i != lArg2).ToArray();
      foreach (var i in lMap)
        lAtt.AddInput(i == lArg1 ? lMid : BasicCopy(aAtt[i]));
      var lMidIdx = lAtt.InpIndex(lMid);
      var lNew = new DexiTabularFunction(lAtt);
      for (var r = 0; r < lNew.Count; r++) {
        var lArgs = lNew.get_ArgValues(r);
        var lOld = new int[aAtt.InpCount];
        for (var j = 0; j < lMap.Length; j++)
          lOld[lMap[j]] = lArgs[j];
        var lPair = aDecomposer.Decomposition[lArgs[lMidIdx]][0];
        lOld[lArg1] = lPair[0];
        lOld[lArg2] = lPair[1];
        var lValue = lFunct.get_RuleValue(lFunct.IndexOfRule(lOld));
        lNew.set_RuleValue(r, lValue);
        lNew.set_RuleEntered(r, DexiValue.ValueIsDefined(lValue));
      }
      lAtt.Funct = lNew;
      return lAtt;
    }
  }
}
