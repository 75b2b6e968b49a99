using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DexiLibrary;
using DexiUtils;
using DexiWin;
using Xunit;

namespace DexiTests
{
  /// <summary>
  /// Report tabs, the report manager and parameters, the Charts tab and the Tree tab of a model
  /// window opened by the main window.
  /// </summary>
  [Collection("WinForms")]
  public class ReportTabTests : IDisposable
  {
    private readonly MainForm fMain;
    private readonly FormModel fForm;
    /// <summary>
    /// A GUID in the name gives each test instance its own folder for saved reports and page
    /// images.
    /// </summary>
    private readonly string fDir;

    public ReportTabTests()
    {
      fDir = Path.Combine(Path.GetTempPath(), "ReportTabTests" + Guid.NewGuid().ToString("N"));
      Directory.CreateDirectory(fDir);
      fMain = new MainForm();
      fMain.Show();
      fForm = fMain.OpenModel(CarModel());
    }

    public void Dispose()
    {
      // Tests edit the model, so Modified is cleared before the main window is closed, which makes
      // the close see the model as unchanged.
      fForm.Model.Modified = false;
      fMain.Close();
      fMain.Dispose();
      // The delete is recursive, so it also removes the HTML, text and PNG files that the save
      // test writes.
      Directory.Delete(fDir, true);
    }

    /// <summary>
    /// Holds the attribute names in the order CarModel adds them. This is also the depth-first
    /// order that the tree tab test reads back.
    /// </summary>
    private static readonly string[] Names = { "CAR", "PRICE", "TECH", "SAFETY", "COMFORT" };

    // CAR (PRICE, TECH (SAFETY, COMFORT)), two cars; TECH = SAFETY, CAR (no/yes) = PRICE and TECH.
    private static DexiModel CarModel()
    {
      var model = new DexiModel { Name = "CarModel" };
      // model.First becomes CAR. Entries 1 and 2 (PRICE and TECH) are inputs of CAR, and entries 3
      // and 4 (SAFETY and COMFORT) are inputs of TECH at atts[2].
      var atts = new List<DexiAttribute> { model.First };
      atts.Add(model.AddInputTo(atts[0]));
      atts.Add(model.AddInputTo(atts[0]));
      atts.Add(model.AddInputTo(atts[2]));
      atts.Add(model.AddInputTo(atts[2]));
      for (int i = 0; i < atts.Count; i++)
      {
        atts[i].Name = Names[i];
        atts[i].Scale = new DexiDiscreteScale(new[] { "bad", "good" });
      }
      // CAR is rescaled after the loop, so it alone has the scale no/yes.
      atts[0].Scale = new DexiDiscreteScale(new[] { "no", "yes" });
      // Over SAFETY × COMFORT, the values 0, 0, 1, 1 make TECH equal SAFETY.
      TestModels.Table(atts[2], 0, 0, 1, 1);
      // CAR is yes only when PRICE and TECH are both good. For Sedan, PRICE 1 and SAFETY 1 give
      // TECH 1 and CAR yes. For Van, PRICE 0 gives no. That is the "yes ... no" order that later
      // tests match.
      TestModels.Table(atts[0], 0, 0, 0, 1);
      model.AddAlternative("Sedan");
      model.AddAlternative("Van");
      model[0, atts[1]] = new DexiIntSingle(1);
      model[0, atts[3]] = new DexiIntSingle(1);
      model[1, atts[1]] = new DexiIntSingle(0);
      model[1, atts[3]] = new DexiIntSingle(1);
      // The first report, as a model read from a file has it.
      model.Reports[0].AddReport(model.NewAttributeTreeReport());
      model.Reports[0].AddReport(model.NewEvaluationReport());
      return model;
    }

    /// <summary>
    /// Reads a non-public instance field by name. A wrong name makes GetField return null, so the
    /// test fails with an exception instead of a false assertion.
    /// </summary>
    private static T Field<T>(object aObj, string aName) =>
      (T)aObj.GetType().GetField(aName, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(aObj);

    /// <summary>
    /// Calls a private event handler with the object itself as sender and EventArgs.Empty, the way
    /// a click or focus event would reach it.
    /// </summary>
    private static void Call(object aObj, string aHandler) =>
      aObj.GetType().GetMethod(aHandler, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(aObj, new object[] { aObj, EventArgs.Empty });

    /// <summary>Shows the tab of aCtrl and formats queued reports as the main window does when idle.</summary>
    private static void Show(FormModel aForm, CtrlForm aCtrl)
    {
      aForm.OpenTab(aCtrl);
      Drain();
    }

    /// <summary>
    /// DoEvents handles pending window messages first. Then every queued control that is not
    /// disposed is formatted. Count is checked again on each pass, so work queued during formatting
    /// also runs before the loop ends.
    /// </summary>
    private static void Drain()
    {
      Application.DoEvents();
      while (AppData.ToDoQueue.Count > 0)
      {
        var c = AppData.ToDoQueue.Dequeue();
        if (!c.IsDisposed)
          c.DoFormat();
      }
    }

    private CtrlFormReport FirstReport()
    {
      // ReportControls[0] is the tab of the model's first report, the group that CarModel fills
      // with a tree report and an evaluation report.
      var ctrl = (CtrlFormReport)fForm.ReportControls[0];
      Show(fForm, ctrl);
      return ctrl;
    }

    private static bool HasInk(Bitmap aBitmap)
    {
      // Samples every second pixel in each direction and returns on the first one that is neither
      // white nor fully transparent. A blank page gives false.
      for (int x = 0; x < aBitmap.Width; x += 2)
        for (int y = 0; y < aBitmap.Height; y += 2)
          if (aBitmap.GetPixel(x, y).ToArgb() != Color.White.ToArgb() && aBitmap.GetPixel(x, y).A > 0)
            return true;
      return false;
    }

    [Fact]
    public void FirstReportTabFormatsTheModelIntoPages()
    {
      var ctrl = FirstReport();
      Assert.True(ctrl.PageCount > 0);
      // Index 0 is the first formatted page. The Mono check below compares it against whether the
      // Mono.Runtime type exists.
      var formatter = Field<RptImageFormatter>(ctrl, "fFormatter");
      // Under Mono the pages are bitmaps, since a metafile would record nothing.
      Assert.Equal(Type.GetType("Mono.Runtime") == null, formatter[0].IsMetafile);
      using (var page = formatter.GetImageAsBitmap(0))
        Assert.True(HasInk(page));
    }

    [Fact]
    public void AShownReportKeepsItsPagesWhenFocusLeavesIt()
    {
      var ctrl = FirstReport();
      int pages = ctrl.PageCount;
      // As focus moving to the page box on the main tool bar.
      Call(ctrl, "CtrlFormReport_Leave");
      Assert.Equal(pages, ctrl.PageCount);
      Assert.True(pages > 0);
    }

    [Fact]
    public void ALandscapeReportIsPrintedOnLandscapePages()
    {
      var ctrl = FirstReport();
      // Landscape is set on the control's own page settings. ForceRemake then reformats, so the
      // print document and the formatter's page lengths both pick up the wider page.
      Field<System.Drawing.Printing.PageSettings>(ctrl, "fPageSettings").Landscape = true;
      ctrl.ForceRemake();
      Assert.True(Field<RptPrintDocument>(ctrl, "fDocument").DefaultPageSettings.Landscape);
      var lPage = Field<RptImageFormatter>(ctrl, "fFormatter").PageLengths;
      Assert.True(lPage.Horizontal > lPage.Vertical);
    }

    [Fact]
    public void AddedReportTabClosesAndLeavesTheModel()
    {
      int lCount = fForm.Model.Reports.Count;
      // NewReport(null) appends a report to the model and opens its tab.
      fForm.NewReport(null);
      Assert.Equal(lCount + 1, fForm.Model.Reports.Count);
      var lFirst = fForm.ReportControls[0] as Control;
      (lFirst.Parent as ClosableTabPage).Close();
      Assert.Equal(lCount, fForm.Model.Reports.Count);
      // New settings go to the first report tab still open.
      fForm.ApplySettings(null);
      // After the close, ReportControls[0] is the remaining tab. ApplySettings must reach that tab
      // and not the disposed one.
      Assert.False((fForm.ReportControls[0] as Control).IsDisposed);
    }

    [Fact]
    public void EachReportKindAddedInTheManagerAppearsInTheGroup()
    {
      var ctrl = FirstReport();
      var manager = ctrl.ManagerForm;
      var group = (DexiReportGroup)ctrl.Report;
      // New reports are appended, so the ones added here are read back from index before onward.
      int before = group.RptCount;
      var handlers = new[] { "ItemToolAddModel_Click", "ItemToolAddStat_Click", "ItemToolAddAttTree_Click", "ItemToolAddAttInfo_Click",
        "ItemToolAddAttDescr_Click", "ItemToolAddScales_Click", "ItemToolAddFnc_Click", "ItemToolAddFncSum_Click",
        "ItemToolAddWeights_Click", "ItemToolAddAlt_Click", "ItemToolAddEval_Click", "ItemToolAddEvalTab_Click" };
      // Each toolbar handler adds one report. The attribute tree, description, scales and function
      // summary handlers all add reports of type TREEATT.
      foreach (var h in handlers)
        Call(manager, h);
      var types = group.Reports.Skip(before).Select(r => r.ReportType).ToArray();
      Assert.Equal(new[] { "MODEL", "STATISTICS", "TREEATT", "ATTRIBUTE", "TREEATT", "TREEATT", "FUNCTIONS", "TREEATT",
        "WEIGHTS", "ALTERNATIVES", "TREEEVAL", "TABEVAL" }, types);
      ctrl.ForceRemake();
      Assert.True(ctrl.PageCount > 0);
    }

    [Fact]
    public void SavingAReportAsHtmlAndTextWritesTheAttributesAndEvaluatedValues()
    {
      // The Evaluation tab has not been shown: the report tab evaluates the model itself.
      var ctrl = FirstReport();
      // Save filter 1 writes HTML and filter 2 writes text. Each file must name every attribute
      // and show CAR's values for Sedan and Van in that order.
      foreach (var (file, filter) in new[] { ("report.html", 1), ("report.txt", 2) })
      {
        ctrl.SaveReport(Path.Combine(fDir, file), filter);
        var text = File.ReadAllText(Path.Combine(fDir, file));
        foreach (var name in Names)
          Assert.Contains(name, text);
        // Tags are replaced with spaces, so the HTML and text outputs are matched by the same
        // pattern.
        Assert.Matches(@"CAR\W+yes\W+no", System.Text.RegularExpressions.Regex.Replace(text, "<[^>]+>", " "));
      }
      // Filter 3 writes one PNG per page, and the # in the name becomes the page number starting
      // at 1.
      ctrl.SaveReport(Path.Combine(fDir, "page_#.png"), 3);
      Assert.True(File.Exists(Path.Combine(fDir, "page_1.png")));
    }

    [Fact]
    public void AnHtmlReportTabFollowsSettingsAndDataChanges()
    {
      var settings = new DexiSettings(fForm.Model.Settings) { RptHtml = true };
      // With RptHtml set, the first report tab becomes a browser control (CtrlFormBrowse) rather
      // than a paged report.
      MainForm.ApplySettings(fForm, settings, fForm.Model.ChartParameters);
      var ctrl = (CtrlFormBrowse)fForm.ReportControls[0];
      Show(fForm, ctrl);
      string Text() => System.Text.RegularExpressions.Regex.Replace(ctrl.Html, "<[^>]+>", " ");
      Assert.Matches(@"CAR\W+yes\W+no", Text());

      // Setting Van's PRICE (First[0], the first input of CAR) to good makes Van's CAR yes.
      // SignalDataChanged is what makes the tab rewrite its HTML.
      fForm.Model[1, fForm.Model.First[0]] = new DexiIntSingle(1);
      fForm.SignalDataChanged();
      Assert.Matches(@"CAR\W+yes\W+yes", Text());

      MainForm.ApplySettings(fForm, new DexiSettings(settings) { TreePattern = RptTreePattern.AllDots }, fForm.Model.ChartParameters);
      // The AllDots tree pattern writes dots separated by the non-breaking space entity.
      Assert.Contains(".&#160;.&#160;", ctrl.Html);
    }

    [Fact]
    public void ChartsTabDrawsABarChartForTwoAlternatives()
    {
      var charts = fForm.ChartControl;
      Show(fForm, charts);
      // Select > Roots: the single root, so one attribute and a bar chart of both cars.
      Call(charts, "MenuSelectRoots_Click");
      Assert.IsType<DexiBarChart>(Field<DexiEvalChart>(charts, "fChart"));
      Assert.Equal(2, Field<List<AlternativeObject>>(charts, "fAltList").Count);
      var picture = Field<PictureBox>(charts, "ChartPicture");
      Assert.True(picture.Visible);
      using (var bitmap = new Bitmap(picture.Image))
        Assert.True(HasInk(bitmap));
    }

    [Fact]
    public void TreeTabLaysOutEveryAttribute()
    {
      fForm.OpenTreeGraphic();
      Application.DoEvents();
      var tree = fForm.TreeControl;
      var drawing = tree.Drawing;
      var nodes = new List<WinTreeDrawNode>();
      // Walks WinRoot's children depth-first, each node before its subnodes, which yields the same
      // order as Names.
      void Collect(WinTreeDrawNode n) { nodes.Add(n); for (int i = 0; i < n.Count; i++) Collect(n[i]); }
      for (int i = 0; i < drawing.WinRoot.Count; i++)
        Collect(drawing.WinRoot[i]);
      Assert.Equal(Names, nodes.Select(n => n.Text).ToArray());
      Assert.Equal(new[] { "root", "discrete", "aggregate", "discrete", "discrete" }, nodes.Select(n => n.NodeClass).ToArray());
      var picture = Field<PictureBox>(tree, "TreePicture");
      // The picture's image is drawn at the drawing's box size. At ActualSize with Zoom 2, the
      // picture control doubles in both directions.
      Assert.Equal(new Size(drawing.BoxWidth, drawing.BoxHeight), picture.Image.Size);
      tree.ZoomMode = PreviewZoomMode.ActualSize;
      tree.Zoom = 2;
      Assert.Equal(new Size(2 * drawing.BoxWidth, 2 * drawing.BoxHeight), picture.Size);
    }

    [Theory]
    [InlineData("MODEL", "PageFormat")]
    [InlineData("WEIGHTS", "PageParameters", "PageFormat")]
    [InlineData("TREEEVAL", "PageParameters", "PageAttributes", "PageAlternatives", "PageFormat")]
    [InlineData("COMPARE", "PageParameters", "PageAttributes", "PageAlternatives", "PageFormat")]
    [InlineData("PLUS/MINUS", "PageParameters", "PageAttributes", "PageFormat")]
    [InlineData("TARGET", "PageGenerator", "PageFormat")]
    [InlineData("CHART", "PageAttributes", "PageAlternatives", "PageFormat")]
    public void ReportParametersShowOnlyThePagesOfTheReportKind(string aType, params string[] aPages)
    {
      var model = fForm.Model;
      // Makes a bare report of the given kind from fresh parameters and a fresh format on the open
      // model.
      var report = DexiReport.NewReport(aType, new DexiReportParameters(model), null, new DexiReportFormat(model));
      using (var form = new FormReportParameters())
      {
        form.SetForm(report);
        var tabs = Field<TabControl>(form, "TabsReport");
        // The parameters dialog must keep exactly these tab pages, in this order, for the report
        // kind.
        Assert.Equal(aPages, tabs.TabPages.Cast<TabPage>().Select(p => p.Name).ToArray());
      }
    }

    [Fact]
    public void AReportOnASelectionOfAlternativesShowsOnlyThose()
    {
      var report = fForm.Model.NewEvaluationReport();
      using (var form = new FormReportParameters())
      {
        form.SetForm(report);
        // Select-all is turned off first, then every alternative is unchecked. Only index 1 (Van)
        // is checked again.
        Field<CheckBox>(form, "ChkSelectAllAlt").Checked = false;
        Call(form, "BtnUncheckAllAlt_Click");
        var altList = Field<ObjectListView>(form, "AltList");
        altList.BooleanCheckStatePutter(Field<List<AlternativeObject>>(form, "fAltList")[1], true);
        // As the OK button of the parameters dialog is followed.
        report.Parameters = form.Parameters;
      }
      // OpenReport opens a separate window. The finally block closes it even when an assertion
      // fails.
      var window = ReportManager.OpenReport(report);
      try
      {
        Drain();
        var ctrl = window.Controls.OfType<CtrlFormReport>().Single();
        Assert.True(ctrl.PageCount > 0);
        // The HTML is built from the report and the tab's parameters. It must name only the
        // selected car.
        var html = BrowserManager.ReportHtml(report, ctrl.ParamForm, null);
        Assert.Contains("Van", html);
        Assert.DoesNotContain("Sedan", html);
      }
      finally
      {
        window.Close();
      }
    }
  }
}
