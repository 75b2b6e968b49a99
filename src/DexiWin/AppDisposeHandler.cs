namespace DexiWin {
  /// <summary>
  /// Disposal that tab controls defer until one of them is disposed (CtrlForm.Dispose). Nothing
  /// in this version defers its disposal, so there is nothing left to dispose.
  /// </summary>
  public static class AppDisposeHandler {
    public static void DisposeUndisposed() {
    }
  }
}
