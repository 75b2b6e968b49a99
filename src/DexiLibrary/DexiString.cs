namespace DexiLibrary {
  /// <summary>Fixed strings of the software.</summary>
  public static class DexiString {
    /// <summary>The software name written in report headers.</summary>
    public const string DexSoftware = "DexiWin";
  }
}
