namespace DexiLibrary {
  /// <summary>
  /// One alternative on a scatter point; PointIndex numbers the alternative's value combinations,
  /// and 0 is the one that carries its label.
  /// </summary>
  public class ScatterAlternative {
    public ScatterAlternative(int aAlternative, int aPointIndex) {
      Alternative = aAlternative;
      PointIndex = aPointIndex;
    }

    public int Alternative { get; }
    public int PointIndex { get; }
  }
}
