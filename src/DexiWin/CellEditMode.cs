namespace DexiWin {
/// <summary>
/// Mode for rule table cell edit date. Specifies the widget to display value of rule table cell.
/// </summary>
public enum CellEditMode { 
/// <summary>Undefined</summary>
None, 
/// <summary>Combo box with discrete values</summary>
Discrete, 
/// <summary>Combo box with continuous values</summary>
Continuous, 
/// <summary>Text box with a value</summary>
Edit 
} // CellEditMode

}
