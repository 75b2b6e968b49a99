/*
 * Maps points of a 3D box, given by low/high ranges per axis, onto a 2D screen rectangle. ProjX
 * and ProjY from Map3to2D project a point. ReMap projects the eight corners of the box and keeps
 * their bounding box in fMinX..fMaxY, which RectX and RectY then map linearly onto fRect. Every
 * setter of the rectangle, the ranges or the rotation calls ReMap, so the bounding box follows the
 * current settings.
 */
using System;
using System.Linq;
using DexiUtils;
using System.Drawing;

namespace DexiLibrary
{
  public class MapRangeToRectangle: Map3to2D
  {
    private Rectangle fRect;
    /// <summary>
    /// Box ranges default to 0..1 on every axis. As field initializers they run before the base
    /// constructor, so they are already set if a rotation override calls ReMap during construction.
    /// </summary>
    protected double fLowX = 0;
    protected double fHighX = 1;
    protected double fLowY = 0;
    protected double fHighY = 1;
    protected double fLowZ = 0;
    protected double fHighZ = 1;
    /// <summary>
    /// Bounding box of the projected box corners, rebuilt by ReMap.
    /// </summary>
    protected double fMinX;
    protected double fMaxX;
    protected double fMinY;
    protected double fMaxY;

    public MapRangeToRectangle( Rectangle aRect)
    {
      SetRectangle( aRect);
    }
    
    public MapRangeToRectangle( Rectangle aRect, double aDefHorizontal, double aDefVertical) :  base( aDefHorizontal, aDefVertical)
    {
      SetRectangle( aRect);
    }

    protected override void SetHorizontalRotation( double aDegrees)
    {
      base.SetHorizontalRotation( aDegrees);
      ReMap();
    }

    protected override void SetVerticalRotation( double aDegrees)
    {
      base.SetVerticalRotation( aDegrees);
      ReMap();
    }

    public override void SetRotation( double aHorizontal, double aVertical) // degrees
    {
      base.SetRotation( aHorizontal, aVertical);
      ReMap();
    }

    public override void ResetRotation()
    {
      base.ResetRotation();
      ReMap();
    }

    private void Compute( double x, double y, double z)
    {
      double lX = ProjX( x, y, z);
      double lY = ProjY( x, y, z);
      fMinX = Math.Min( fMinX, lX);
      fMaxX = Math.Max( fMaxX, lX);
      fMinY = Math.Min( fMinY, lY);
      fMaxY = Math.Max( fMaxY, lY);
    }

    protected void ReMap()
    {
      // Starting from infinities lets the first corner set both bounds.
      fMinX = double.PositiveInfinity;
      fMinY = double.PositiveInfinity;
      fMaxX = double.NegativeInfinity;
      fMaxY = double.NegativeInfinity;
      foreach ( double x in new double[] { fLowX, fHighX})
        foreach ( double y in new double[] { fLowY, fHighY})
          foreach ( double z in new double[] { fLowZ, fHighZ})
            Compute( x, y, z);
    }
  
    public int RectX( double x, double y, double z)
    {
      double lX = ProjX( x, y, z);
      // The larger projected x maps to the left edge and the smaller to the right edge.
      int lMappedX = (int) Math.Round( Utils.LinMap( lX, fMaxX, fMinX, fRect.Left, fRect.Right));
      return lMappedX;
    }
    
    public int RectY( double x, double y, double z)
    {
      double lY = ProjY( x, y, z);
      // The larger projected y maps to Top, so increasing y goes up on screen: with fMinY -1,
      // fMaxY 1, Top 0 and Bottom 100, lY 0 gives 50.
      int lMappedY = (int) Math.Round( Utils.LinMap( lY, fMaxY, fMinY, fRect.Top, fRect.Bottom));
      return lMappedY;
    }
    
    public ChartPoint RectProj( double x, double y, double z)
    {
      // Each coordinate recomputes its own projection.
      ChartPoint result = new ChartPoint( RectX( x, y, z), RectY( x, y, z));
      return result;
    }

    public Rectangle Rect
    {
      get { return fRect; }
      set { SetRectangle( value); }
    }
    
    protected void SetRectangle( Rectangle aRect)
    {
      fRect = aRect;
      ReMap();
    }
    
    public void SetXRange( double aFrom, double aTo)
    {
      fLowX = aFrom;
      fHighX = aTo;
      ReMap();
    }    
    
    public void SetYRange( double aFrom, double aTo)
    {
      fLowY = aFrom;
      fHighY = aTo;
      ReMap();
    }    
    
    public void SetZRange( double aFrom, double aTo)
    {
      fLowZ = aFrom;
      fHighZ = aTo;
      ReMap();
    }    

    public double LowX
    {
      get { return fLowX; }
    }

    public double HighX
    {
      get { return fHighX; }
    }

    public double LowY
    {
      get { return fLowY; }
    }

    public double HighY
    {
      get { return fHighY; }
    }

    public double LowZ
    {
      get { return fLowZ; }
    }

    public double HighZ
    {
      get { return fHighZ; }
    }
  }
}
