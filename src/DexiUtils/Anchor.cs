/*
 * Holds a two-axis anchor: an X and a Y offset, each measured in its own AnchorUnit. It also
 * converts one such offset into a position between two coordinates.
 */
namespace DexiUtils
{
	public class Anchor
	{
		private int fX;
		private int fY;
		private AnchorUnit fUnitX;
		private AnchorUnit fUnitY;

		public Anchor(int aX, AnchorUnit aUnitX, int aY, AnchorUnit aUnitY)
		{
			fX = aX;
			fY = aY;
			fUnitX = aUnitX;
			fUnitY = aUnitY;
		}

		public Anchor(Anchor aAnchor) : this(aAnchor.fX, aAnchor.fUnitX, aAnchor.fY, aAnchor.fUnitY)
		{
		}

		/// <summary>
		/// Measures A from X0, or from X1 when aReverse is set. Pixel adds or subtracts A directly.
		/// Any other unit treats A as a percentage of X1 - X0 and rounds the result. With X0=100,
		/// X1=300, A=25, forward gives 150 and reverse gives 250; in pixels, reverse gives 275.
		/// </summary>
		public static int AnchorPos(int X0, int X1, int A, AnchorUnit UnitA, bool aReverse)
		{
			if (!aReverse)
			{
				if (UnitA == AnchorUnit.Pixel)
					return X0 + A;
				return X0 + (int)RemObjects.Elements.RTL.Math.Round((X1 - X0) * A / 100d);
			}
			if (UnitA == AnchorUnit.Pixel)
				return X1 - A;
			return X0 + (int)RemObjects.Elements.RTL.Math.Round((X1 - X0) * (100 - A) / 100d);
		}

		public int X
		{
			get { return fX; }
			set { fX = value; }
		}

		public int Y
		{
			get { return fY; }
			set { fY = value; }
		}

		public AnchorUnit UnitX
		{
			get { return fUnitX; }
			set { fUnitX = value; }
		}

		public AnchorUnit UnitY
		{
			get { return fUnitY; }
			set { fUnitY = value; }
		}
	}
}
