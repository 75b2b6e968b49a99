/*
 * Drives the real main window in-process. Each test gets a fresh, shown MainForm and a unique temp
 * folder, builds a small model file there, then acts through public methods, menu clicks and
 * private fields read by reflection. Model windows are FormModel MDI children, and the merged
 * menus are checked by item text and position. Dispose clears the modified flag of every open
 * model before closing the main window, so closing asks no save question. It then removes the
 * folder.
 */
using System;
using System.IO;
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
  /// The main window as Main starts it: model windows opened from files and from File/New, saving,
  /// the Edit menu's Undo and Redo, settings, system status, menu merging and the save question.
  /// </summary>
  [Collection("WinForms")]
  public class WinShellTests : IDisposable
  {
    private readonly MainForm fMain;
    private readonly string fDir;

    public WinShellTests()
    {
      // A Guid formatted without dashes makes the folder name unique per test instance.
      fDir = Path.Combine(Path.GetTempPath(), "WinShellTests" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(fDir);
      fMain = new MainForm();
      fMain.Show();
    }

    public void Dispose()
    {
      foreach (var f in fMain.MdiChildren.OfType<FormModel>())
        f.Model.Modified = false;
      fMain.Close();
      fMain.Dispose();
      // The recursive delete also removes the model files the test saved there.
      Directory.Delete(fDir, true);
    }

    // Car -> Price, Comfort -> Seats
    private string CarFile()
    {
      var model = new DexiModel { Name = "Cars" };
      var car = model.First;
      car.Name = "Car";
      // Only the root gets a scale; the save test reads it back after reopening.
      car.Scale = new DexiDiscreteScale(new[] { "bad", "good" });
      model.AddInputTo(car).Name = "Price";
      var comfort = model.AddInputTo(car);
      comfort.Name = "Comfort";
      model.AddInputTo(comfort).Name = "Seats";
      // Every call writes the same path, so a second call in one test overwrites the file.
      var file = Path.Combine(fDir, "car.dxi");
      model.SaveToFile(file);
      return file;
    }

    /// <summary>
    /// Reads a private instance field by name; a wrong name makes GetField return null, and the
    /// call then throws.
    /// </summary>
    private static T Field<T>(object aObj, string aName) =>
      (T)aObj.GetType().GetField(aName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aObj);

    /// <summary>
    /// Lists attribute names in the row order of the model control's tree view.
    /// </summary>
    private static string[] Rows(FormModel aForm) =>
      Field<TreeListView>(aForm.ModelControl, "TreeViewModel").Items.Cast<OLVListItem>()
        .Select(i => ((DexiAttribute)i.RowObject).Name).ToArray();

    private MenuStrip MainMenu => fMain.Controls.OfType<MenuStrip>().First();

    /// <summary>
    /// Menu and item texts are matched with their ampersands; First throws if either is missing.
    /// </summary>
    private ToolStripMenuItem MenuItem(string aMenu, string aItem) =>
      ((ToolStripMenuItem)MainMenu.Items.Cast<ToolStripItem>().First(i => i.Text == aMenu)).DropDownItems
        .OfType<ToolStripMenuItem>().First(i => i.Text == aItem);

    private static string[] Texts(ToolStripItemCollection aItems) => aItems.Cast<ToolStripItem>().Select(i => i.Text).ToArray();

    [Fact]
    public void OpeningAModelFileShowsItsTree()
    {
      var f = fMain.OpenFile(CarFile());
      Assert.Same(f, fMain.ActiveMdiChild);
      Assert.Equal("Cars", f.Model.Name);
      Assert.Equal(new[] { "Car", "Price", "Comfort", "Seats" }, Rows(f));
    }

    [Fact]
    public void NewOpensAModelWindowWithOneAttribute()
    {
      MenuItem("&File", "&New").PerformClick();
      var f = (FormModel)fMain.ActiveMdiChild;
      Assert.Single(Rows(f));
      // A model made by File/New starts unmodified, so closing it asks nothing.
      Assert.False(f.Model.Modified);
    }

    [Fact]
    public void SaveThenOpenGivesTheSameModel()
    {
      var file = CarFile();
      var f = fMain.OpenFile(file);
      var price = f.Model.First[0];
      price.Name = "Cost";
      // The rename is made straight on the attribute, so the test marks the model modified and
      // records an undo state itself before saving.
      f.Model.Modify();
      f.SaveState();
      MenuItem("&File", "&Save").PerformClick();
      Assert.False(f.Model.Modified);
      f.Close();
      // Saving cleared the flag, so closing the only window asks nothing and leaves none open.
      Assert.Empty(fMain.MdiChildren);

      var g = fMain.OpenFile(file);
      Assert.Equal(new[] { "Car", "Cost", "Comfort", "Seats" }, Rows(g));
      // Reopening the file checks that the rename and the root's scale both survived.
      Assert.Equal("bad; good", g.Model.First.Scale.ScaleText);
    }

    [Fact]
    public void UndoAndRedoFromTheEditMenu()
    {
      var f = fMain.OpenFile(CarFile());
      var tree = Field<TreeListView>(f.ModelControl, "TreeViewModel");
      tree.Focus();
      tree.SelectObject(f.Model.First[0]);
      // SelectionChanged is called by hand after selecting Price. The private add-child handler is
      // then invoked with a null sender, adding one input under Price.
      f.ModelControl.SelectionChanged();
      typeof(CtrlFormModel).GetMethod("ItemToolAddChild_Click", BindingFlags.NonPublic | BindingFlags.Instance)
        .Invoke(f.ModelControl, new object[] { null, EventArgs.Empty });
      Assert.Equal(1, f.Model.First[0].InpCount);
      var undo = MenuItem("&Edit", "&Undo");
      var redo = MenuItem("&Edit", "&Redo");
      Assert.True(undo.Enabled);

      undo.PerformClick();
      Assert.Equal(0, f.Model.First[0].InpCount);
      Assert.Equal(new[] { "Car", "Price", "Comfort", "Seats" }, Rows(f));
      Assert.True(redo.Enabled);

      redo.PerformClick();
      Assert.Equal(1, f.Model.First[0].InpCount);
      // Redo brings back the added input, so the tree shows five rows again.
      Assert.Equal(5, Rows(f).Length);
      undo.PerformClick();
      Assert.Equal(0, f.Model.First[0].InpCount);
    }

    [Fact]
    public void SettingsAreAppliedAndUndoable()
    {
      var f = fMain.OpenFile(CarFile());
      // The report tab is laid out (as the running program does) before settings remake it.
      Application.DoEvents();
      var old = f.Model.Settings;
      using (var s = new FormSettings())
      {
        s.SetForm(f.Model);
        s.Settings.ModelProtect = true;
        // ApplySettings installs the edited settings and marks the model modified.
        MainForm.ApplySettings(f, s.Settings, s.ChartParameters);
      }
      Assert.True(f.Model.Settings.ModelProtect);
      Assert.True(f.Model.Modified);
      f.Undo();
      // Undo must bring back the very same settings object, not an equal copy.
      Assert.Same(old, f.Model.Settings);
    }

    [Fact]
    public void SystemStatusShowsTheActiveModelsUndoCount()
    {
      var f = fMain.OpenFile(CarFile());
      f.Model.Name = "Other";
      // One SaveState after the rename gives the undo count of one that the status form shows.
      f.SaveState();
      using (var s = new FormSystem())
      {
        s.UpdateForm();
        Assert.Equal("1", Field<Label>(s, "LblNumUndo").Text);
      }
    }

    [Fact]
    public void MergingKeepsFileAndEditWithTheTabsViewAtTwo()
    {
      var f = fMain.OpenFile(CarFile());
      // With a model open, the model control's View menu sits at index 2 of the main menu.
      Assert.Equal(new[] { "&File", "&Edit", "&View", "&Window", "&Help" }, Texts(MainMenu.Items));
      Assert.Same(Field<ToolStripMenuItem>(f.ModelControl, "ItemMenuView"), MainMenu.Items[2]);
      var file = (ToolStripMenuItem)MainMenu.Items[0];
      var edit = (ToolStripMenuItem)MainMenu.Items[1];
      // Take limits the check to the leading items; merged items follow them.
      Assert.Equal(new[] { "&New", "&Open...", "&Save", "Save &as...", "&Close" }, Texts(file.DropDownItems).Take(5));
      Assert.Equal(new[] { "&Undo", "&Redo" }, Texts(edit.DropDownItems).Take(2));
      // More than Undo and Redo shows the model control added its own Edit items.
      Assert.True(edit.DropDownItems.Count > 2);

      // The Charts tab brings its own File items at 7 and 8 and no View.
      f.OpenTab(f.ChartControl);
      Assert.Equal(new[] { "&File", "&Edit", "&Window", "&Help" }, Texts(MainMenu.Items));
      // Item 6 is still Settings, while the chart's Save item lands at index 8.
      Assert.Same(Field<ToolStripMenuItem>(f.ChartControl, "ItemMenuSave"), file.DropDownItems[8]);
      Assert.Equal("Se&ttings...", file.DropDownItems[6].Text);

      // Closing the last model window gives its items back; a new one merges the same again.
      f.OpenTab(f.ModelControl);
      // Snapshot of the merged Edit items, compared after reopening a model.
      var items = Texts(edit.DropDownItems);
      f.Close();
      // Only Undo and Redo remain once the last model window is gone.
      Assert.Equal(new[] { "&Undo", "&Redo" }, Texts(edit.DropDownItems));
      fMain.OpenFile(CarFile());
      Assert.Equal(items, Texts(edit.DropDownItems));
    }

    [Fact]
    public void TwoModelsMergeTheActiveOne()
    {
      var f1 = fMain.OpenFile(CarFile());
      var f2 = fMain.OpenModel(new DexiModel { Name = "Second" });
      Assert.Equal(2, fMain.MdiChildren.Length);
      // The newest window is active, so its View menu is the merged one.
      Assert.Same(Field<ToolStripMenuItem>(f2.ModelControl, "ItemMenuView"), MainMenu.Items[2]);

      f1.Activate();
      Assert.Same(f1, fMain.ActiveMdiChild);
      Assert.Same(Field<ToolStripMenuItem>(f1.ModelControl, "ItemMenuView"), MainMenu.Items[2]);

      f1.Close();
      // Closing the active window leaves the other one active and merged.
      Assert.Same(Field<ToolStripMenuItem>(f2.ModelControl, "ItemMenuView"), MainMenu.Items[2]);
    }

    [Fact]
    public void AModifiedModelAsksToBeSaved()
    {
      var file = CarFile();
      var f = fMain.OpenFile(file);
      // SaveQuestion returns null for an unmodified model, and otherwise a text naming the file.
      Assert.Null(f.SaveQuestion());
      f.Model.First.Name = "Vehicle";
      f.Model.Modify();
      Assert.Contains(file, f.SaveQuestion());

      // Cancel keeps the window and its changes. No allows closing without writing, so the file
      // still holds Car. Yes saves and clears the flag.
      Assert.False(f.AnswerSave(DialogResult.Cancel));
      Assert.True(f.Model.Modified);
      Assert.True(f.AnswerSave(DialogResult.No));
      Assert.Equal("Car", DexiModel.LoadFromFile(file).First.Name);
      Assert.True(f.AnswerSave(DialogResult.Yes));
      Assert.False(f.Model.Modified);
      Assert.Equal("Vehicle", DexiModel.LoadFromFile(file).First.Name);

      // Unmodified, it closes without asking.
      f.Close();
      // Saving cleared the flag, so Close disposes the window with no prompt.
      Assert.True(f.IsDisposed);
    }
  }
}
