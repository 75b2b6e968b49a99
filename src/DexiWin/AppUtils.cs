using System.Globalization;
using System.Windows.Forms;
using BrightIdeasSoftware;
using DexiLibrary;

namespace DexiWin {
  /// <summary>
  /// Small helpers used throughout the forms.
  /// </summary>
  public static class AppUtils {
    /// <summary>Enables or disables controls and tool strip items; other objects and nulls are skipped.</summary>
    public static void Enable(bool aEnable, params object[] aObjects) {
      foreach (var o in aObjects) {
        if (o is Control c)
          c.Enabled = aEnable;
        else if (o is ToolStripItem t)
          t.Enabled = aEnable;
      }
    }

    /// <summary>Shows or hides controls, tool strip items and list columns; nulls are skipped.</summary>
    public static void Show(bool aShow, params object[] aObjects) {
      foreach (var o in aObjects) {
        if (o is Control c)
          c.Visible = aShow;
        else if (o is ToolStripItem t)
          t.Visible = aShow;
        else if (o is OLVColumn col)
          col.IsVisible = aShow;
      }
    }

    /// <summary>The model window that hosts aControl; null when it is not in one.</summary>
    public static FormModel ModelForm(Control aControl) => aControl?.FindForm() as FormModel;

    /// <summary>The model window opened on aModel; null when there is none.</summary>
    public static FormModel ModelForm(DexiModel aModel) => AppData.ModelForm(aModel);

    /// <summary>The tab page of aModel's window that shows the report group aReport.</summary>
    public static TabPage ReportTabPage(DexiModel aModel, DexiReportGroup aReport) {
      var pages = ModelForm(aModel)?.TabPages;
      if (pages != null)
        foreach (var p in pages)
          if (p.Controls.Count > 0 && p.Controls[0] is ITabReportCtrlForm r && r.Report == aReport)
            return p;
      return null;
    }

    public static void UpdateModelForm(Control aControl) {
      ModelForm(aControl)?.UpdateForm();
    }

    /// <summary>A number typed by the user, with either a decimal point or comma; null when it is not a number.</summary>
    public static double? EditedFloatNumber(string aText) {
      double d;
      if (double.TryParse(aText?.Trim().Replace(',', '.'), NumberStyles.Float, CultureInfo.InvariantCulture, out d))
        return d;
      return null;
    }
  }
}
