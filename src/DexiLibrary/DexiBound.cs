namespace DexiLibrary {

/// <summary>
/// A bound between two intervals of a discretization, with the side a value exactly on the bound
/// goes to: Down to the interval below, Up to the interval above.
/// </summary>
public struct DexiBound {
    public double Bound;
    public DexiBoundAssociation Association;

    public DexiBound(double aBound, DexiBoundAssociation aAssociation) {
        Bound = aBound;
        Association = aAssociation;
    }
} // DexiBound

} // DexiLibrary
