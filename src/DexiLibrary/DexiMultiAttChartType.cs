namespace DexiLibrary {

/// <summary>
/// Type of multi-attribute chart.
/// </summary>
public enum DexiMultiAttChartType {
/// <summary>
/// Radar chart, characteristic curves of alternatives in attribute 
/// dimensions with background grid, scales in attribute coordinates.
/// No shading.
/// </summary>
Radar, 
/// <summary>
///  Radar chart, characteristic curves of alternatives in attribute 
/// dimensions with background grid, scales in chart coordinates.
/// Solid shading for selected alternative.
/// </summary>
RadarGrid, 
/// <summary>
/// Chart with linear distribution of attributes, scales of attributes, bars of alternative values.
/// </summary>
Linear 
} // DexiMultiAttChartType

} // DexiLibrary
