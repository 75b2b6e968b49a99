/*
 * Opens a small model in the main form and drives the Model tab's attribute tree through the
 * private handlers its menus and buttons call, reached by reflection. Each handler call is
 * followed by SelectionChanged, and tests read back both the model and the visible rows of the
 * TreeListView. Car has a table, so deleting one of its inputs loses a function, while Extra's
 * subtree has none.
 */
using System;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DexiLibrary;
using DexiWin;
using Xunit;

namespace DexiTests
{
  /// <summary>
  /// The Model tab of a model window opened by the main form, as the program does it; the tests
  /// call the handlers that the menu items, buttons and keys call.
  /// </summary>
  [Collection("WinForms")]
  public class ModelTabTests : IDisposable
  {
    private readonly MainForm fMain;
    private readonly FormModel fForm;
    private readonly CtrlFormModel fCtrl;
    private readonly DexiModel fModel;
    private readonly TreeListView fTree;

    // Car (function) -> Price, Tech; Extra -> Group -> G1, G2; Extra -> Other -> Slot.
    public ModelTabTests()
    {
      fModel = new DexiModel();
      var car = fModel.First;
      car.Name = "Car";
      car.Scale = new DexiDiscreteScale(new[] { "low", "high" });
      Add(car, "Price", true);
      Add(car, "Tech", true);
      car.Funct = new DexiTabularFunction(car);
      var extra = fModel.AddSibling(car);
      extra.Name = "Extra";
      var group = Add(extra, "Group", false);
      Add(group, "G1", false);
      Add(group, "G2", false);
      Add(Add(extra, "Other", false), "Slot", false);
      fModel.LinkAttributes();

      fMain = new MainForm();
      fMain.Show();
      fForm = fMain.OpenModel(fModel);
      fCtrl = fForm.ModelControl;
      // The control keeps its tree in a private field, read once by reflection.
      fTree = (TreeListView)typeof(CtrlFormModel).GetField("TreeViewModel", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(fCtrl);
    }

    public void Dispose()
    {
      fModel.Modified = false;
      fForm.Dispose();
      fMain.Dispose();
    }

    private DexiAttribute Add(DexiAttribute aParent, string aName, bool aScale)
    {
      var a = fModel.AddInputTo(aParent);
      a.Name = aName;
      if (aScale)
        a.Scale = new DexiDiscreteScale(new[] { "bad", "good" });
      return a;
    }

    /// <summary>
    /// Finds the first attribute with the name in the order CollectInputs(true) gives; names are
    /// unique in this model.
    /// </summary>
    private DexiAttribute Att(string aName) => fModel.Root.CollectInputs(true).First(a => a.Name == aName);

    /// <summary>
    /// Only rows visible in the tree: children of a collapsed attribute are absent.
    /// </summary>
    private string[] Rows() => fTree.Items.Cast<OLVListItem>().Select(i => ((DexiAttribute)i.RowObject).Name).ToArray();

    private void Select(string aName)
    {
      fTree.Focus();
      fTree.SelectObject(Att(aName));
      fCtrl.SelectionChanged();
    }

    private object Call(string aMethod, params object[] aArgs)
    {
      // Finds a non-public instance method by name; through Click, handlers get a null sender and
      // EventArgs.Empty.
      var r = typeof(CtrlFormModel).GetMethod(aMethod, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(fCtrl, aArgs);
      fCtrl.SelectionChanged();
      return r;
    }

    private void Click(string aHandler) => Call(aHandler, null, EventArgs.Empty);

    [Fact]
    public void TreeListsTheAttributes()
    {
      Assert.Equal(new[] { "Car", "Price", "Tech", "Extra", "Group", "G1", "G2", "Other", "Slot" }, Rows());
      Assert.Same(fModel.First, fTree.SelectedObject);
    }

    [Fact]
    public void AddChildAddSiblingAndDeleteChangeTheModel()
    {
      Select("Slot");
      Click("ItemToolAddChild_Click");
      Assert.Equal(1, Att("Slot").InpCount);
      Assert.Contains(Att("Slot")[0], fTree.Items.Cast<OLVListItem>().Select(i => i.RowObject));

      Select("G1");
      // Adding an attribute with G1 selected adds a sibling: Group gets a third input and G1 stays
      // first.
      Click("ItemToolAddAttribute_Click");
      Assert.Equal(3, Att("Group").InpCount);
      Assert.Same(Att("G1"), Att("Group")[0]);

      Select("G1");
      Click("ItemToolDeleteAttribute_Click");
      Assert.Equal(2, Att("Group").InpCount);
      Assert.DoesNotContain("G1", Rows());
      Assert.True(fModel.Modified);

      // A subtree goes whole.
      Select("Group");
      // Deleting Group removes G2 with it, leaving Other as Extra's only input.
      Click("ItemToolDeleteAttribute_Click");
      Assert.Equal(new[] { "Other" }, Att("Extra").AllInputs().Select(a => a.Name));
      Assert.DoesNotContain("G2", Rows());
    }

    [Fact]
    public void CutThenPasteMovesASubtree()
    {
      Select("Group");
      Click("ItemToolCut_Click");
      Assert.Equal(new[] { "Other" }, Att("Extra").AllInputs().Select(a => a.Name));

      Select("Slot");
      // With Slot selected, pasting leaves Group under Other and Slot gone from the tree.
      Click("ItemToolPaste_Click");
      var group = Att("Group");
      Assert.Same(Att("Other"), group.Parent);
      Assert.Equal(new[] { "G1", "G2" }, group.AllInputs().Select(a => a.Name));
      Assert.DoesNotContain("Slot", Rows());
    }

    [Fact]
    public void SearchFindsTheNextAttribute()
    {
      // Only names are searched; in tree order the names holding g or G are Group, G1 and G2, so
      // from G2 the next match wraps to Group.
      AppData.SearchParams = new SearchParameters { SearchString = "g", SearchStringUpper = "G", SearchName = true };
      Select("Group");
      fCtrl.FindNext();
      Assert.Same(Att("G1"), fTree.SelectedObject);
      Select("G2");
      fCtrl.FindNext();
      // Wraps around past the end.
      Assert.Same(Att("Group"), fTree.SelectedObject);
    }

    [Fact]
    public void DeleteThatLosesAFunctionAsksFirst()
    {
      // A non-null answer is a question to ask: deleting Price would lose Car's table, while Group
      // has no function to lose; with Warnings off nothing is asked.
      Assert.NotNull(Call("DeleteQuestion", Att("Price"), false));
      Assert.Null(Call("DeleteQuestion", Att("G1"), false));
      Select("Tech");
      Assert.NotNull(Call("DeleteQuestion", Att("Tech"), true));
      fModel.Settings.Warnings = false;
      Assert.Null(Call("DeleteQuestion", Att("Price"), false));
    }

    [Fact]
    public void ExpandAndCollapseOneLevel()
    {
      fTree.CollapseAll();
      Assert.Equal(new[] { "Car", "Extra" }, Rows());
      // Each ExpandOneLevel opens one more level; two are enough for all nine rows, and
      // CollapseOneLevel closes the deepest level again.
      fTree.ExpandOneLevel();
      Assert.Equal(new[] { "Car", "Price", "Tech", "Extra", "Group", "Other" }, Rows());
      fTree.ExpandOneLevel();
      Assert.Equal(9, Rows().Length);
      fTree.CollapseOneLevel();
      Assert.Equal(new[] { "Car", "Price", "Tech", "Extra", "Group", "Other" }, Rows());
    }
  }
}
