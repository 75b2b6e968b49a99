using System.Collections.Generic;
using System.Linq;
using DexiLibrary;
using DexiUtils;
using Xunit;

namespace DexiTests
{
  public class ModelTests
  {
    private static DexiDiscreteScale Scale(params string[] aValues) => new DexiDiscreteScale(aValues);

    // Y = A + B (A, B: bad/good; Y: low/med/high), built through the model as the model tab does,
    // with three alternatives: a0 (0,0), a1 (1,0), a2 (1,1).
    private static DexiModel SmallModel(out DexiAttribute aY, out DexiAttribute aA, out DexiAttribute aB)
    {
      var lModel = new DexiModel();
      aY = lModel.First;
      aY.Name = "Y";
      aY.Scale = Scale("low", "med", "high");
      aA = lModel.AddInputTo(aY);
      aA.Name = "A";
      aA.Scale = Scale("bad", "good");
      aB = lModel.AddSibling(aA);
      aB.Name = "B";
      aB.Scale = Scale("bad", "good");
      var lFunct = new DexiTabularFunction(aY);
      aY.Funct = lFunct;
      int[] lRules = { 0, 1, 1, 2 };
      for (var r = 0; r < lRules.Length; r++)
      {
        lFunct.set_RuleValue(r, new DexiIntSingle(lRules[r]));
        lFunct.set_RuleEntered(r, true);
      }
      for (var i = 0; i < 3; i++)
      {
        lModel.AddAlternative("a" + i);
        lModel[i, aA] = new DexiIntSingle(i > 0 ? 1 : 0);
        lModel[i, aB] = new DexiIntSingle(i > 1 ? 1 : 0);
      }
      return lModel;
    }

    private static int[] Values(DexiModel aModel, DexiAttribute aAtt) =>
      Enumerable.Range(0, aModel.AltCount).Select(i => aModel[i, aAtt].AsInteger).ToArray();

    private static string[] Names(DexiModel aModel) => aModel.AltNames.Select(n => n.Name).ToArray();

    [Fact]
    public void BuildsAModelAndEditsAlternatives()
    {
      var lModel = SmallModel(out var lY, out var lA, out var lB);
      Assert.Equal(new[] { lA, lB }, lModel.Root.CollectBasic());
      Assert.Equal(4.0, lModel.Statistics().Rules);
      Assert.Same(lB, lModel.AttributeByPath("Y/B"));
      Assert.Same(lB, lModel.AttributeByIndices(lB.ParentIndices()));

      // The view reads the model; a duplicate is a copy inserted after its source.
      var lDup = lModel.DuplicateAlternative(1);
      Assert.Equal("a1", lDup.Name);
      Assert.Equal(new[] { "a0", "a1", "a1", "a2" }, Names(lModel));
      lModel[2, lA] = new DexiIntSingle(0);
      Assert.Equal(new[] { 0, 1, 0, 1 }, Values(lModel, lA));

      lModel.MoveAlternative(3, 0);
      lModel.MoveAlternativeNext(1);
      Assert.Equal(new[] { "a2", "a1", "a0", "a1" }, Names(lModel));
      Assert.Equal(new[] { 1, 1, 0, 0 }, Values(lModel, lA));
      Assert.Equal(new[] { 1, 0, 0, 0 }, Values(lModel, lB));

      // A removed alternative comes back detached, and inserting it restores it.
      var lRemoved = lModel.RemoveAlternative(0);
      Assert.Equal(new[] { "a1", "a0", "a1" }, Names(lModel));
      Assert.Equal(0, lModel.InsertAlternative(0, lRemoved));
      Assert.Equal(new[] { 1, 0, 0, 0 }, Values(lModel, lB));
    }

    [Fact]
    public void DeletingAnAlternativeKeepsValuesAndSelectionsInStep()
    {
      var lModel = SmallModel(out _, out var lA, out var lB);
      var lGroup = lModel.Reports[0];
      lGroup.Parameters.Alternative = 2;
      lGroup.Parameters.UnSelectAlternative(1, 3);
      lModel.ChartParameters.UnSelectAlternative(0, 3);
      var lOnA1 = new DexiReportGroup(new DexiReportParameters(lModel, null, 1));
      var lOnA2 = new DexiReportGroup(new DexiReportParameters(lModel, null, 2));
      lGroup.AddReport(lOnA1);
      lGroup.AddReport(lOnA2);

      lModel.DeleteAlternative(1);
      Assert.Equal(new[] { "a0", "a2" }, Names(lModel));
      Assert.Equal(new[] { 0, 1 }, Values(lModel, lA));
      Assert.Equal(new[] { 0, 1 }, Values(lModel, lB));
      Assert.Equal(1, lGroup.Parameters.Alternative);
      Assert.Equal(new[] { 0, 1 }, lGroup.Parameters.SelectedAlternatives.Ints);
      Assert.Equal(new[] { 1 }, lModel.ChartParameters.SelectedAlternatives.Ints);
      // A report made for the deleted alternative goes; the other follows its alternative.
      Assert.Equal(new DexiReport[] { lOnA2 }, lGroup.Reports);
      Assert.Equal(1, lOnA2.Parameters.Alternative);

      // Inserting shifts them back; an unselected alternative is left out of an export.
      lModel.InsertAlternative(0, "new");
      Assert.Equal(2, lGroup.Parameters.Alternative);
      Assert.Null(lModel[0, lA]);
      lModel.Selected[1] = false;
      Assert.Equal(new[] { 1 }, lModel.AltExclude);
    }

    [Fact]
    public void EditsThatLoseAFunctionAreAnnounced()
    {
      var lModel = SmallModel(out var lY, out var lA, out var lB);
      Assert.Null(lModel.AddInputToDeletes(lA));
      Assert.Equal(new[] { "Y" }, lModel.AddSiblingDeletes(lA).Select(s => s.Str));
      Assert.Equal(new[] { "Y" }, lModel.EditScaleAffects(lA).Select(s => s.Str));
      Assert.Equal(new[] { "Y" }, lModel.ReverseScaleAffects(lY).Select(s => s.Str));
      // Duplicating has no warning, so it is refused where it would lose the table.
      Assert.False(lModel.CanDuplicateSubtree(lA));
      Assert.True(lModel.CanDuplicateSubtree(lY));

      var lC = lModel.AddSibling(lA);
      Assert.Null(lY.Funct);
      Assert.Equal(new[] { lA, lC, lB }, lY.AllInputs());
      // The new attribute has the default scale and an undefined value per alternative.
      Assert.True(lC.Scale.EqualTo(lModel.DefaultScale));
      Assert.Equal(3, lC.AltCount);

      // The last top-level attribute stays.
      Assert.True(lModel.CanDeleteBasic(lC));
      Assert.False(lModel.CanDeleteSubtree(lY));
      lModel.DeleteSubtree(lC);
      Assert.Equal(new[] { lA, lB }, lY.AllInputs());

      // A duplicate is a deep copy, its table bound to the copy.
      lY.Funct = new DexiTabularFunction(lY);
      lY.Funct.Name = "sum";
      var lCopy = lModel.DuplicateSubtree(lY);
      Assert.Equal(new[] { lY, lCopy }, lModel.Root.AllInputs());
      Assert.Same(lCopy, lCopy.Funct.Attribute);
      Assert.Equal("sum", lCopy.Funct.Name);
      Assert.Equal(new[] { 0, 1, 1 }, Values(lModel, lCopy[0]));
    }

    [Fact]
    public void MovesAndJoinsSubtrees()
    {
      var lModel = SmallModel(out var lY, out var lA, out var lB);
      var lFunct = (DexiTabularFunction)lY.Funct;
      lFunct.set_RuleValue(lFunct.IndexOfRule(new[] { 1, 0 }), new DexiIntSingle(0));
      // Moving up exchanges the table's arguments too.
      lModel.MovePrev(lB);
      Assert.Equal(new[] { lB, lA }, lY.AllInputs());
      Assert.Equal(0, lFunct.get_RuleValue(lFunct.IndexOfRule(new[] { 0, 1 })).AsInteger);

      var lZ = lModel.AddSibling(lY);
      lZ.Name = "Z";
      Assert.False(lModel.CanMoveSubtree(lY, lA));
      Assert.True(lModel.CanMoveSubtree(lA, lZ));
      Assert.Equal(new[] { "Y" }, lModel.MoveSubtreeDeletes(lA, lZ).Select(s => s.Str));
      lModel.MoveSubtree(lA, lZ);
      Assert.Same(lZ, lA.Parent);
      Assert.Equal(new[] { lB }, lY.AllInputs());
      Assert.Null(lY.Funct);

      // An attribute dropped onto one of the same name gives it its inputs and goes.
      var lZ2 = lModel.AddInputTo(lY);
      lZ2.Name = "Z";
      var lW = lModel.AddInputTo(lZ2);
      Assert.True(lModel.CanJoinAttributes(lZ2, lZ));
      lModel.JoinAttributes(lZ2, lZ);
      Assert.Equal(new[] { lA, lW }, lZ.AllInputs());
      Assert.Equal(new[] { lB }, lY.AllInputs());
    }

    [Fact]
    public void LinkingMakesSameNamedAttributesTakeTheirLink()
    {
      var lModel = SmallModel(out var lY, out var lA, out var lB);
      var lX = lModel.AddSibling(lY);
      lX.Name = "A";
      lX.Scale = Scale("no", "maybe", "yes");
      lModel[2, lX] = new DexiIntSingle(2);
      lModel.LinkAttributes();
      Assert.Null(lX.Link);

      lModel.Settings.Linking = true;
      lModel.LinkAttributes();
      // The first attribute of the name represents it; the other one takes its scale and values.
      Assert.Same(lA, lX.Link);
      Assert.Equal(2, lX.Scale.Count);
      Assert.Equal(Values(lModel, lA), Values(lModel, lX));
      Assert.Null(lA.Link);

      // An aggregate of the name is preferred, but a link into its own subtree is not made.
      lB.Name = "Y";
      lModel.LinkAttributes();
      Assert.Null(lB.Link);
      lModel.Settings.Linking = false;
      lModel.LinkAttributes();
      Assert.Null(lX.Link);
    }

    [Fact]
    public void UndoRestoresTreeAndAlternatives()
    {
      var lModel = SmallModel(out var lY, out var lA, out _);
      var lObjects = new List<IUndoable>();
      lModel.CollectUndoableObjects(lObjects);
      var lState = new UndoState(lObjects);
      lModel.DeleteAlternative(0);
      lModel.AddSibling(lY);
      lState.Apply();
      Assert.Equal(new[] { "a0", "a1", "a2" }, Names(lModel));
      Assert.Equal(new[] { 0, 1, 1 }, Values(lModel, lA));
      Assert.Equal(1, lModel.Root.InpCount);
    }
  }
}
