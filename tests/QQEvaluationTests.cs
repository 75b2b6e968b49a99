using System.Linq;
using DexiLibrary;
using DexiUtils;
using Xunit;

namespace DexiTests
{
  public class QQEvaluationTests
  {
    private static DexiAttribute Att(string aName, int aCount) =>
      new DexiAttribute(aName) { Scale = new DexiDiscreteScale(Enumerable.Range(0, aCount).Select(v => aName + v).ToArray()) };

    // A table on aOut over aInputs with the given single rule values.
    private static DexiTabularFunction Table(DexiAttribute aOut, DexiAttribute[] aInputs, params int[] aValues)
    {
      foreach (var lInp in aInputs)
        aOut.AddInput(lInp);
      var lFunct = new DexiTabularFunction(aOut);
      aOut.Funct = lFunct;
      for (var r = 0; r < aValues.Length; r++)
        lFunct.set_RuleValue(r, new DexiIntSingle(aValues[r]));
      return lFunct;
    }

    [Fact]
    public void QQ1RegressionReproducesALinearTableAndPlacesRulesWithinTheirClass()
    {
      // Y = A + B, A and B with three values, Y with five.
      var lFunct = Table(Att("Y", 5), new[] { Att("A", 3), Att("B", 3) }, 0, 1, 2, 1, 2, 3, 2, 3, 4);
      var lModel = new DexiQQ1Model(lFunct);
      for (var r = 0; r < lFunct.Count; r++)
      {
        var lArgs = lFunct.ArgValues[r];
        Assert.Equal(lArgs.Sum(), lModel.Regression(lArgs), 9);
        var lQQ = lModel.Evaluate(lArgs);
        var lClass = lFunct.GetRuleValLow(r);
        Assert.InRange(lQQ[lClass], lClass - 0.5, lClass + 0.5);
        Assert.Equal(1, lQQ.Count(q => !double.IsNaN(q)));
      }
      Assert.Equal(2.75, lModel.Regression(new[] { 1.25, 1.5 }), 9);
      // Within class 2, the better half of the cell of (1, 1) scores higher than the worse.
      Assert.True(lModel.Evaluate(new[] { 1.25, 1.25 }, 2) > lModel.Evaluate(new[] { 0.75, 0.75 }, 2));
    }

    [Fact]
    public void MultilinearInterpolationMatchesTheTableAndInterpolatesWithDerivatives()
    {
      // A with three values, B with two; rules (0,0) (0,1) (1,0) (1,1) (2,0) (2,1).
      var lFunct = Table(Att("Y", 3), new[] { Att("A", 3), Att("B", 2) }, 0, 1, 0, 2, 2, 2);
      var lModel = new DexiMultilinearModel(lFunct);
      for (var r = 0; r < lFunct.Count; r++)
        Assert.Equal(lFunct.GetRuleValLow(r), lModel.Evaluate(Utils.IntToFltArray(lFunct.ArgValues[r])), 9);
      Assert.Equal((0 + 2 + 2 + 2) / 4.0, lModel.Evaluate(new[] { 1.5, 0.5 }), 9);
      Assert.Equal(1.5, lModel.Evaluate(new[] { 0.5, 1.0 }), 9);
      // At an inner value of A the mean of the slopes on both sides (0 and 2); at B's ends the one cell's.
      Assert.Equal(new[] { 1.0, 2.0 }, lModel.Derivatives(new[] { 1.0, 0.0 }));
      Assert.Equal(new[] { 0.5, 1.5 }, lModel.Derivatives(new[] { 0.5, 0.5 }));
    }

    [Fact]
    public void DualQPSolvesWithEqualityAndInequalityConstraints()
    {
      // min (x1-1)^2 + (x2-2.5)^2 = 1/2 x'Hx + c'x + 7.25 with x1 + x2 = 2, x1 >= 0.5, x2 <= 3.
      var H = new[] { new[] { 2.0, 0 }, new[] { 0, 2.0 } };
      var A = new[] { new[] { 1.0, 0 }, new[] { 0, -1.0 } };
      var Aeq = new[] { new[] { 1.0 }, new[] { 1.0 } };
      DualQP.DualOpt(H, A, Aeq, new[] { -2.0, -5 }, new[] { -0.5, 3 }, new[] { -2.0 },
        out var lCost, out var x, out var lMult, out var lActive, out _);
      Assert.Equal(0.5, x[0], 9);
      Assert.Equal(1.5, x[1], 9);
      Assert.Equal(-6, lCost, 9);
      Assert.Equal(new[] { 0, 1 }, lActive.OrderBy(i => i));
      Assert.Equal(new[] { -2.0, 1, 0 }, lMult.Select(m => System.Math.Round(m, 9)));

      // min |x|^2/2 with x1 >= 2 (taken first, as the most violated) and 0.5 x1 >= 1.5, which
      // makes the first inactive again.
      DualQP.DualOpt(new[] { new[] { 1.0, 0 }, new[] { 0, 1.0 } }, new[] { new[] { 1.0, 0.5 }, new[] { 0, 0.0 } }, null,
        new[] { 0.0, 0 }, new[] { -2.0, -1.5 }, null, out _, out x, out lMult, out lActive, out _);
      Assert.Equal(new[] { 3.0, 0 }, x.Select(v => System.Math.Round(v, 9)));
      Assert.Equal(new[] { 1 }, lActive);
      Assert.Equal(6, lMult[1], 9);
    }

    // Y (3 values) over A and B (3 values each), monotone; alternatives as (A, B).
    private static DexiModel QQModel(out DexiAttribute aY, params (DexiValue, DexiValue)[] aAlts)
    {
      var lModel = new DexiModel();
      DexiAttribute Add(DexiAttribute aParent, string aName)
      {
        var lAtt = lModel.AddInputTo(aParent);
        lAtt.Name = aName;
        lAtt.Scale = new DexiDiscreteScale(new[] { aName + "0", aName + "1", aName + "2" });
        return lAtt;
      }
      aY = Add(lModel.Root, "Y");
      var lA = Add(aY, "A");
      var lB = Add(aY, "B");
      var lFunct = new DexiTabularFunction(aY);
      aY.Funct = lFunct;
      var lValues = new[] { 0, 0, 1, 0, 1, 2, 1, 2, 2 };
      for (var r = 0; r < lValues.Length; r++)
      {
        lFunct.set_RuleValue(r, new DexiIntSingle(lValues[r]));
        lFunct.set_RuleEntered(r, true);
      }
      foreach (var (lValA, lValB) in aAlts)
      {
        var lAlt = lModel.AddAlternative();
        lModel[lAlt, lA] = lValA;
        lModel[lAlt, lB] = lValB;
      }
      return lModel;
    }

    private static DexiIntSingle S(int aVal) => new DexiIntSingle(aVal);

    // IntOffset's fields are internal to the library: the class and offset from Int + Off.
    private static int Int(IntOffset aOff) => (int)System.Math.Round(Values.FltSingle(aOff));
    private static double Off(IntOffset aOff) => Values.FltSingle(aOff) - Int(aOff);

    [Fact]
    public void QQ2EvaluationGivesOffsetsWithinTheQualitativeClasses()
    {
      var lModel = QQModel(out var lY, (S(2), S(1)), (S(2), S(2)), (S(1), S(1)), (new DexiIntSet(new[] { 0, 1 }), S(1)));
      var lQQ = lModel.EvaluateWithOffsets(new[] { 0, 1, 2, 3, -1 }, true);
      lModel.Evaluate(EvaluationType.AsSet);
      Assert.Equal(5, lQQ.Count);
      for (var i = 0; i < 4; i++)
      {
        var lOffs = lQQ[i].AsIntOffsets(lY);
        Assert.Equal(lModel[i, lY].AsIntSet, lOffs.Select(Int));
        Assert.All(lOffs, o => Assert.InRange(Off(o), -0.4999, 0.4999));
        Assert.Equal(lModel[i, lY].AsIntSet, lQQ[i][lY].AsIntSet);
        Assert.All(lModel.Root.CollectBasic(), a => Assert.All(lQQ[i].AsIntOffsets(a), o => Assert.Equal(0, Off(o))));
      }
      // Both (2,1) and (2,2) are in class 2; the better one is placed higher.
      Assert.True(Off(lQQ[1].AsIntOffsets(lY)[0]) > Off(lQQ[0].AsIntOffsets(lY)[0]));
      Assert.Null(lQQ[4].AsIntOffsets(lY));
    }

    [Fact]
    public void QQEvaluationCanKeepTheStoredQualitativeValues()
    {
      var lModel = QQModel(out var lY, (S(2), S(1)));
      lModel[0, lY] = S(0);
      var lQQ = lModel.EvaluateWithOffsets(new[] { 0 }, false)[0];
      Assert.Equal(0, lQQ[lY].AsInteger);
      Assert.Equal(new[] { 2 }, lQQ.AsIntOffsets(lY).Select(Int));
    }
  }
}
