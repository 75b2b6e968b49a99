using System;
using System.Diagnostics;
using System.IO;
using DexiLibrary;
using DexiUtils;

namespace DexiWin {
  /// <summary>
  /// Shows HTML reports in the system browser through a temporary file.
  /// </summary>
  public static class BrowserManager {
    public static void OpenInBrowser(string aHtml) {
      string lFileName = Path.Combine(Path.GetTempPath(), "DexiReport" + DateTime.Now.Ticks + ".html");
      File.WriteAllText(lFileName, aHtml, System.Text.Encoding.UTF8);
      try {
        Process.Start(new ProcessStartInfo(lFileName) { UseShellExecute = true });
      }
      catch (System.ComponentModel.Win32Exception e) {
        // No program is registered to open the file (e.g. no browser installed).
        System.Windows.Forms.MessageBox.Show(String.Format("The report could not be opened in a browser ({0}).\nIt is saved in file {1}.", e.Message, lFileName),
          "Open in browser", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
      }
    }

    /// <summary>
    /// The report's HTML, with the font chosen in its parameters or manager form (the manager's
    /// wins when both changed it), as CtrlFormBrowse makes it.
    /// </summary>
    public static string ReportHtml(DexiReport aReport, FormReportParameters aParamForm, FormReportManager aManagerForm) {
      var lParams = new DexiHtmlParameters(aReport.Model);
      System.Drawing.Font lFont = null;
      if (aParamForm != null && aParamForm.ChangedFont)
        lFont = aParamForm.SelectedFont;
      if (aManagerForm != null && aManagerForm.ChangedFont)
        lFont = aManagerForm.SelectedFont;
      if (lFont != null) {
        lParams.FontName = lFont.Name;
        lParams.FontSize = (int)lFont.Size;
      }
      using (var lWriter = new RptHtmlWriter(aReport.Report, lParams))
        return lWriter.AsString;
    }

    public static void BrowseReport(DexiReport aReport, FormReportParameters aParamForm, FormReportManager aManagerForm) {
      OpenInBrowser(ReportHtml(aReport, aParamForm, aManagerForm));
    }
  }
}
