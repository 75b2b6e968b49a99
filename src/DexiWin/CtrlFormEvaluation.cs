using System;
using System.Linq;
using System.Windows.Forms;

using DexiLibrary;
using DexiUtils;
using Res = DEXiWin.Properties.Resources;

namespace DexiWin
{
  /// <summary>
  /// The Evaluation tab: the values of the shown alternatives over the whole attribute tree,
  /// evaluated bottom-up whenever the model has changed since the last evaluation. From here the
  /// analyses start on the current alternative (the main one) and the shown ones: each makes its
  /// report, whose parameters the user confirms, and opens it in its own window.
  /// </summary>
  public class CtrlFormEvaluation : CtrlFormAltTree
  {
    private readonly ToolStripMenuItem ItemMenuAnalysis = new ToolStripMenuItem("&Analysis") { MergeAction = MergeAction.Insert, MergeIndex = 3 };
    private readonly ToolStripItem[] ItemCompare, ItemSelective, ItemPlusMinus, ItemTarget, ItemQQ;

    public CtrlFormEvaluation()
      : base()
    {
      Name = "CtrlFormEvaluation";
      FormMenu.Items.Add(ItemMenuAnalysis);
      ItemCompare = AddCommand(ItemMenuAnalysis, "&Compare alternatives...", Res.ImgCompare, (s, e) => RunAnalysis("COMPARE"));
      ItemSelective = AddCommand(ItemMenuAnalysis, "&Selective explanation...", Res.ImgSelExpl, (s, e) => RunAnalysis("SELECTIVE"));
      ItemPlusMinus = AddCommand(ItemMenuAnalysis, "&Plus-minus analysis...", Res.ImgPlusMinus, (s, e) => RunAnalysis("PLUS/MINUS"));
      ItemTarget = AddCommand(ItemMenuAnalysis, "&Target analysis...", Res.ImgGenerate, (s, e) => RunAnalysis("TARGET"));
      ItemQQ = AddCommand(ItemMenuAnalysis, "&QQ evaluation...", Res.ImgEvaluationQQ, (s, e) => RunAnalysis("TREEEVALQQ"));
      AddViewButtons();
      // The tab's Edit menu has nothing of its own.
      FormMenu.Items.Remove(ItemMenuEdit);
    }

    protected override SetOfInt Visibility => AppUtils.ModelForm(this)?.AltVisibility?.EvaluationVisibility;

    protected override DexiValue CellValue(DexiAttribute aAtt, int aAlt) => Model[aAlt, aAtt];

    /// <summary>Evaluates the alternatives when something they depend on has changed, then redraws.</summary>
    public override void DataChanged()
    {
      if (Model != null && Model.NeedsEvaluation)
        Model.Evaluate(EvaluationType.Custom);
      base.DataChanged();
    }

    /// <summary>
    /// The root of a plus-minus or target analysis: the selected attribute, or else the first
    /// top-level one, if it is an aggregate with a discrete scale of two or more values.
    /// </summary>
    protected DexiAttribute AnalysisRoot()
    {
      foreach (var lAtt in new[] { SelectedAttribute, Model.First })
        if (lAtt != null && lAtt.IsAggregate && DexiTargetReport.ValidAttribute(lAtt))
          return lAtt;
      return null;
    }

    protected override void UpdateCommands()
    {
      int lAlt = CurrentAlternative;
      bool lRoot = AnalysisRoot() != null;
      AppUtils.Enable(lAlt >= 0 && ShownAlternatives.Length > 1, ItemCompare);
      AppUtils.Enable(lAlt >= 0, ItemSelective);
      AppUtils.Enable(lAlt >= 0, ItemQQ);
      AppUtils.Enable(lAlt >= 0 && lRoot, ItemPlusMinus);
      AppUtils.Enable(lAlt >= 0 && lRoot, ItemTarget);
    }

    /// <summary>
    /// A report of analysis aType (COMPARE, SELECTIVE, PLUS/MINUS, TARGET or TREEEVALQQ) on the
    /// current alternative and the shown ones; null when it can't be made here.
    /// </summary>
    public DexiReport NewAnalysisReport(string aType)
    {
      int lAlt = CurrentAlternative;
      if (Model == null || lAlt < 0)
        return null;
      bool lRooted = aType == "PLUS/MINUS" || aType == "TARGET";
      var lRoot = lRooted ? AnalysisRoot() : null;
      if (lRooted && lRoot == null)
        return null;
      var lParameters = new DexiReportParameters(Model, lRoot, lAlt);
      lParameters.UnSelectAllAlternatives();
      foreach (var i in ShownAlternatives)
        lParameters.SelectAlternative(i);
      var lReport = DexiReport.NewReport(aType, lParameters, Model.ChartParameters, new DexiReportFormat(Model));
      if (lReport != null)
        lReport.Title = aType == "COMPARE" ? "Compare alternatives" : aType == "SELECTIVE" ? "Selective explanation"
          : aType == "PLUS/MINUS" ? "Plus-minus analysis" : aType == "TARGET" ? "Target analysis" : "QQ evaluation";
      return lReport;
    }

    /// <summary>Makes the report, lets the user set its parameters, and opens it in its own window.</summary>
    protected void RunAnalysis(string aType)
    {
      if (!Visible)
        return;
      if (Model.NeedsEvaluation)
        DataChanged();
      var lReport = NewAnalysisReport(aType);
      if (lReport == null)
        return;
      using (var f = new FormReportParameters())
      {
        f.SetForm(lReport);
        if (f.ShowDialog() != DialogResult.OK)
          return;
        lReport.Parameters = f.Parameters;
        lReport.Format = f.Format;
        lReport.Title = f.ReportTitle;
      }
      ReportManager.OpenReport(lReport);
    }
  }
}
