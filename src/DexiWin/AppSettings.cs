using System.Drawing;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace DexiWin {
  /// <summary>
  /// Application-wide user interface settings, kept for the running session.
  /// </summary>
  public static class AppSettings {
    /// <summary>Set after image reports failed: report tabs are then shown as HTML.</summary>
    public static bool ForcedHtmlReports { get; set; } = false;
    /// <summary>True: reports use the page's own borders; false: DefaultReportBorder.</summary>
    public static bool UseReportBorders { get; set; } = false;
    /// <summary>Report page borders in hundredths of an inch.</summary>
    public static Margins DefaultReportBorder { get; set; } = new Margins(50, 50, 50, 50);
    public static Color SelectedColor { get; set; } = Color.FromArgb(255, 255, 192);
    public static Pen EditPen { get; set; } = new Pen(Color.Blue, 2);
    public static FormWindowState FunctChartWindowState { get; set; } = FormWindowState.Normal;
  }
}
