namespace DexiLibrary {
  /// <summary>
  /// The value(s) of one alternative on one attribute as chart coordinates, ascending: the float
  /// value(s) on a continuous scale, or the indices of the discrete values with membership above
  /// zero.
  /// </summary>
  public class AltValueInfo {
    public AltValueInfo(double[] aValues) {
      Values = aValues;
    }

    public double[] Values { get; }
    public int Count => Values?.Length ?? 0;
  }
}
