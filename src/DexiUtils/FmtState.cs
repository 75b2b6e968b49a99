namespace DexiUtils {

/// <summary>
/// Process state.
/// </summary>
public enum FmtState {
/// <summary>Idle state.</summary>
Idle,
/// <summary>Process started, boxes are being inserted.</summary>
Making,
/// <summary>Boxes inserted, formatting...</summary>
Formatting,
/// <summary>Boxes distributed in pages, pagination.</summary>
Paginating,
/// <summary>Now print each page.</summary>
Rendering
} // FmtState

}
