using System.Collections.Generic;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>The points of a scatter chart; alternatives with equal values share one point.</summary>
  public class ScatterPoints {
    public List<ScatterPoint> PointList { get; } = new List<ScatterPoint>();

    public void IncludePoint(double aValueX, double aValueY, int aAlt, int aPointIdx) {
      var lPoint = PointList.Find(p => Utils.FloatEq(p.ValueX, aValueX) && Utils.FloatEq(p.ValueY, aValueY));
      if (lPoint == null) {
        lPoint = new ScatterPoint(aValueX, aValueY);
        PointList.Add(lPoint);
      }
      lPoint.Alternatives.Add(new ScatterAlternative(aAlt, aPointIdx));
    }
  }
}
