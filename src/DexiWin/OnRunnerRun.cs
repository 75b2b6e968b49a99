namespace DexiWin {

/// <summary>
/// Notification before the script runner is started.
/// </summary>
public delegate void OnRunnerRun();

} // DexiWin
