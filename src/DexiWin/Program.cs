using System;
using System.Windows.Forms;

namespace DexiWin {
  static class Program {
    /// <summary>
    /// Starts the main window; a model file named on the command line is opened in it.
    /// </summary>
    [STAThread]
    static void Main(string[] args) {
      Application.EnableVisualStyles();
      Application.SetCompatibleTextRenderingDefault(false);
      var form = new MainForm();
      if (args.Length > 0)
        form.Shown += (s, e) => form.OpenFile(args[0]);
      Application.Run(form);
    }
  }
}
