using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// A helper for specifying how deep the comparison should be done.
  /// </summary>
  public class DeepComparison {
    /// <summary>
    /// The comparison level for this node; fBelow is the level for nodes beneath it.
    /// </summary>
    private PrefCompare fHere;
    private PrefCompare fBelow;
    /// <summary>
    /// Both levels default to PrefCompare.No.
    /// </summary>
    public DeepComparison(PrefCompare aHere = PrefCompare.No, PrefCompare aBelow = PrefCompare.No) {
      fHere = aHere;
      fBelow = aBelow;
    }

    /// <summary>
    /// not compare, default, do compare, or choose
    /// </summary>
    public PrefCompare Here {
      get { return fHere; }
      set { fHere = value; }
    }
    /// <summary>
    /// not compare, default, do compare, or choose
    /// </summary>
    public PrefCompare Below {
      get { return fBelow; }
      set { fBelow = value; }
    }
  } // DeepComparison

} // namespace DexiLibrary
