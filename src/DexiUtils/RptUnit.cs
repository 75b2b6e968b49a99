namespace DexiUtils {

/// <summary>
/// Unit of measurement for a box size.
/// </summary>
public enum RptUnit
{
/// <summary>User distance measurement unit</summary>
Measure, 
/// <summary>Native units - such layout unit</summary>
Native, 
/// <summary>Number of lines</summary>
Line,
/// <summary>Millimeters</summary>
MM, 
/// <summary>Inches</summary>
Inch, 
/// <summary>Pixels</summary>
Pixel, 
/// <summary>Typographical point 1/72 inch</summary>
Pt, 
/// <summary>Number of digits</summary>
NumChar, 
/// <summary>Width of the 'M' character, dependent on font</summary>
Em
} // RptUnit
}
