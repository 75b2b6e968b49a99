namespace DexiUtils {

/// <summary>
/// Used to debug the quartet puzzle algorithm.
/// </summary>
/// <param name="Msg">Debug message.</param>
public delegate void QPDebug(string Msg);

}
