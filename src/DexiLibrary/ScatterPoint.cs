using System.Collections.Generic;

namespace DexiLibrary {
  /// <summary>A point of a scatter chart and the alternatives that fall on it.</summary>
  public class ScatterPoint {
    public ScatterPoint(double aValueX, double aValueY) {
      ValueX = aValueX;
      ValueY = aValueY;
    }

    public double ValueX { get; }
    public double ValueY { get; }
    public List<ScatterAlternative> Alternatives { get; } = new List<ScatterAlternative>();
  }
}
