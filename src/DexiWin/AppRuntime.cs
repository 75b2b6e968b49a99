using System;

namespace DexiWin {
  /// <summary>
  /// The runtime the program runs on. Mono's System.Drawing records nothing into a Metafile, so
  /// report pages and charts shown on screen are drawn as bitmaps there.
  /// </summary>
  public static class AppRuntime {
    public static bool IsMono { get; } = Type.GetType("Mono.Runtime") != null;
  }
}
