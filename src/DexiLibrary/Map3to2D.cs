using System;

namespace DexiLibrary {
  /// <summary>
  /// Parallel projection of 3-D points (x, y in the ground plane, z up) onto a plane: a rotation
  /// by the horizontal angle (degrees) around the vertical axis, then a tilt by the vertical
  /// angle towards the viewer (0 looks from the side, 90 from above). ProjX grows with x and
  /// falls with y; ProjY grows with z and with depth.
  /// </summary>
  public class Map3to2D {
    public const double DefHorizontal = 30;
    public const double DefVertical = 25;

    private readonly double fDefHorizontal;
    private readonly double fDefVertical;
    private double fCosH, fSinH, fCosV, fSinV;

    public Map3to2D() : this(DefHorizontal, DefVertical) {
    }

    public Map3to2D(double aDefHorizontal, double aDefVertical) {
      fDefHorizontal = aDefHorizontal;
      fDefVertical = aDefVertical;
      // Set without the virtual setters, which subclasses extend with state not yet built here.
      Rotate(aDefHorizontal, out fCosH, out fSinH);
      Rotate(aDefVertical, out fCosV, out fSinV);
    }

    private static void Rotate(double aDegrees, out double aCos, out double aSin) {
      aCos = Math.Cos(aDegrees * Math.PI / 180);
      aSin = Math.Sin(aDegrees * Math.PI / 180);
    }

    protected virtual void SetHorizontalRotation(double aDegrees) {
      Rotate(aDegrees, out fCosH, out fSinH);
    }

    protected virtual void SetVerticalRotation(double aDegrees) {
      Rotate(aDegrees, out fCosV, out fSinV);
    }

    public virtual void SetRotation(double aHorizontal, double aVertical) {
      SetHorizontalRotation(aHorizontal);
      SetVerticalRotation(aVertical);
    }

    /// <summary>Back to the rotation given at construction.</summary>
    public virtual void ResetRotation() {
      SetRotation(fDefHorizontal, fDefVertical);
    }

    protected double ProjX(double x, double y, double z) {
      return x * fCosH - y * fSinH;
    }

    protected double ProjY(double x, double y, double z) {
      return z * fCosV + (x * fSinH + y * fCosH) * fSinV;
    }
  }
}
