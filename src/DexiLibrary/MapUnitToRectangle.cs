/*
 * Projects 3D points into integer pixel positions inside a rectangle, so that the unit cube from
 * (0,0,0) to (1,1,1) fits it for the current rotation. The base class supplies the projection
 * through ProjX and ProjY. Every rotation change and every rectangle assignment calls ReMap, which
 * recomputes the projected bounds of the cube's corners. RectX and RectY then rescale a projected
 * coordinate from those bounds onto the rectangle.
 */
using DexiUtils;
using RemObjects.Elements.RTL;


namespace DexiLibrary
{
  public class MapUnitToRectangle: Map3to2D
  {
    System.Drawing.Rectangle fRect;
    /// <summary>
    /// Projected extent of the unit cube under the current rotation. RectX and RectY read these
    /// bounds, so ReMap must refresh them after any change.
    /// </summary>
    double fMinX, fMaxX, fMinY, fMaxY;

    protected override void SetHorizontalRotation(double aDegrees)
    {
      base.SetHorizontalRotation(aDegrees);
      ReMap();
    }

    protected override void SetVerticalRotation(double aDegrees)
    {
      base.SetVerticalRotation(aDegrees);
      ReMap();
    }

    protected void ReMap()
    {
      // Starting at opposite infinities lets the first projected corner set both the minimum and
      // the maximum.
      fMinX = Consts.PositiveInfinity;
      fMinY = Consts.PositiveInfinity;
      fMaxX = Consts.NegativeInfinity;
      fMaxY = Consts.NegativeInfinity;
      // Loops over all eight corners of the cube; for example, i=1, j=0, k=1 is the corner
      // (1,0,1).
      for (var i = 0; i <= 1; i++)
        for (var j = 0; j <= 1; j++)
          for (var k = 0; k <= 1; k++)
          {
            IncludeVertex(i, j, k);
          }
    }

    protected void SetRectangle(System.Drawing.Rectangle aRect)
    {
      // ReMap does not read fRect, but calling it here keeps the bounds current once construction
      // finishes.
      fRect = aRect;
      ReMap();
    }

    public MapUnitToRectangle(System.Drawing.Rectangle aRect): base()
    {
      SetRectangle(aRect);
    }

    public MapUnitToRectangle(System.Drawing.Rectangle aRect, double aDefHorizontal, double aDefVertical): base(aDefHorizontal, aDefVertical)
    {
      SetRectangle(aRect);
    }

    public System.Drawing.Rectangle Rect
    {
      get
      {
        return fRect;
      }

      set
      {
        SetRectangle(value);
      }
    }

    public override void SetRotation(double aHorizontal, double aVertical)
    {
      base.SetRotation(aHorizontal, aVertical);
      ReMap();
    }

    public override void ResetRotation()
    {
      base.ResetRotation();
      ReMap();
    }

    public int RectX(double x, double y, double z)
    {
      // Passes the projected x and the cube's x bounds, maximum first, to LinMap with the
      // rectangle's left and right edges, then rounds the result to the nearest pixel.
      return (int)Math.Round(Utils.LinMap(ProjX(x, y, z), fMaxX, fMinX, fRect.Left, fRect.Right));
    }

    public int RectY(double x, double y, double z)
    {
      return (int)Math.Round(Utils.LinMap(ProjY(x, y, z), fMaxY, fMinY, fRect.Top, fRect.Bottom));
    }

    public ChartPoint RectProj(double x, double y, double z)
    {
      return new ChartPoint(RectX(x, y, z), RectY(x, y, z));
    }

    /// <summary>
    /// Widens the running bounds to cover one projected point.
    /// </summary>
    void IncludeVertex(double x, double y, double z)
    {
      double prjX;
      double prjY;
      prjX = ProjX(x, y, z);
      prjY = ProjY(x, y, z);
      fMinX = System.Math.Min(fMinX, prjX);
      fMaxX = System.Math.Max(fMaxX, prjX);
      fMinY = System.Math.Min(fMinY, prjY);
      fMaxY = System.Math.Max(fMaxY, prjY);
    }
  }
}
