namespace DexiLibrary {

/// <summary>
/// Checks the attribute condition.
/// </summary>
/// <param name="aAtt">An attribute.</param>
/// <returns>True the attribute is found by this condition.</returns> 
public delegate bool AttributeCondition(DexiAttribute aAtt);

} // DexiLibrary
