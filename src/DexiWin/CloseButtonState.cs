namespace DexiWin {
/// <summary>
/// State of a closing button
/// </summary>
internal enum CloseButtonState { 
/// <summary>Basic state</summary>
Normal, 
/// <summary>Hovering over the button</summary>
Hover, 
/// <summary>Button has been pressed</summary>
Press }
}
