/*
 * Holds four pixel margins that a chart such as WinChart keeps around its drawing.
 */
namespace DexiUtils
{
  /// <summary>
  /// Image margins in pixels.
  /// </summary>
  public class ImgBorder
  {
    private int fLeft;
    private int fRight;
    private int fTop;
    private int fBottom;

    /// <summary>
    /// Arguments come in the order left, right, top, bottom, not clockwise.
    /// </summary>
    public ImgBorder(int aLeft, int aRight, int aTop, int aBottom)
    {
      fLeft = aLeft;
      fRight = aRight;
      fTop = aTop;
      fBottom = aBottom;
    }

    /// <summary>
    /// Copies the four fields, so changing the copy leaves aBorder unchanged.
    /// </summary>
    public ImgBorder(ImgBorder aBorder) : this(aBorder.fLeft, aBorder.fRight, aBorder.fTop, aBorder.fBottom)
    {
    }

    public int Left
    {
      get { return fLeft; }
      set { fLeft = value; }
    }

    public int Right
    {
      get { return fRight; }
      set { fRight = value; }
    }

    public int Top
    {
      get { return fTop; }
      set { fTop = value; }
    }

    public int Bottom
    {
      get { return fBottom; }
      set { fBottom = value; }
    }
  }
}
