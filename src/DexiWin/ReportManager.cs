using System.Drawing;
using System.Windows.Forms;
using DexiLibrary;
using DexiUtils;

namespace DexiWin {
  /// <summary>
  /// Opens single reports in their own windows; report fonts.
  /// </summary>
  public static class ReportManager {
    /// <summary>
    /// Shows aReport in a window of its own, as an image or HTML report like the model's report
    /// tabs, with its parameters form behind "Report parameters".
    /// </summary>
    public static Form OpenReport(DexiReport aReport) {
      var lForm = new Form { Text = aReport.Title, ShowIcon = false, ShowInTaskbar = false, Size = new Size(900, 700) };
      var lParamForm = new FormReportParameters();
      lParamForm.SetForm(aReport);
      var lSettings = aReport.Model?.Settings;
      CtrlForm lCtrl;
      if ((lSettings != null && lSettings.RptHtml) || AppSettings.ForcedHtmlReports)
        lCtrl = new CtrlFormBrowse { FormMode = true };
      else
        lCtrl = new CtrlFormReport { FormMode = true };
      var lReportCtrl = (ITabReportCtrlForm)lCtrl;
      lReportCtrl.ParamForm = lParamForm;
      lForm.Controls.Add(lCtrl);
      lReportCtrl.Report = aReport;
      lReportCtrl.Init();
      lForm.Show(AppData.AppForm);
      return lForm;
    }

    /// <summary>
    /// The font a report format names; an unset one is the model settings' report font (or the
    /// default report font).
    /// </summary>
    public static Font ReportFont(DexiReportFormat aFormat, DexiSettings aSettings = null) {
      if (!string.IsNullOrEmpty(aFormat?.FontName) && aFormat.FontSize > 0)
        return new Font(aFormat.FontName, (float)aFormat.FontSize);
      return new FontData(aSettings?.ReportFontInfo ?? FontInfo.DefaultFont()).NewFont();
    }
  }
}
