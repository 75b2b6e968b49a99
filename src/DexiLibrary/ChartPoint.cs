using System;

namespace DexiLibrary {
  /// <summary>A point of a chart in (fractional) pixels.</summary>
  public struct ChartPoint {
    public ChartPoint(double x, double y) {
      X = x;
      Y = y;
    }

    public double X;
    public double Y;
    public int IntX => (int)Math.Round(X);
    public int IntY => (int)Math.Round(Y);
  }
}
