namespace DexiLibrary {

/// <summary>
/// Callback method to display a multidimensional function in 3D coordinates.
/// </summary>
/// <param name="aArgs">Keys to function lookup table.</param>
/// <returns>The corresponding function value looked up in a output scale.</returns>
public delegate double FunctToDraw3D(double[] aArgs);

} // DexiLibrary
