using System.Drawing;
using DexiLibrary;

namespace DexiWin {
  /// <summary>
  /// Window settings remembered for a model: main window size and state, the Model tab's visible
  /// elements and column widths.
  /// </summary>
  public class AppSettingsModel {
    public bool MainFormMaximized { get; set; }
    public Size MainFormSize { get; set; }
    public string ModelFormVisibleElements { get; set; }
    public int[] ModelFormColumnWidths { get; set; }
  }

  public static class DexiModelExtend {
    /// <summary>
    /// The window settings stored with aModel. Model files carry none, so this is null and the
    /// windows keep their current layout.
    /// </summary>
    public static AppSettingsModel AppSettings(this DexiModel aModel) => null;
  }
}
