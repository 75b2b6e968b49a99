namespace DexiUtils
{
  /// <summary>
  /// A rectangle in the formatter's units. Right and Bottom are inclusive, as in FmtBox.
  /// </summary>
  public class FmtRectangle
  {
    public FmtRectangle(int aLeft, int aTop, int aWidth, int aHeight)
    {
      Left = aLeft;
      Top = aTop;
      Width = aWidth;
      Height = aHeight;
    }

    public int Left { get; set; }
    public int Top { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
    public int Right => Left + Width - 1;
    public int Bottom => Top + Height - 1;

    public FmtRectangle Copy()
    {
      return new FmtRectangle(Left, Top, Width, Height);
    }

    public override string ToString()
    {
      return string.Format("[{0}, {1}, {2}, {3}]", Left, Top, Width, Height);
    }
  }
}
