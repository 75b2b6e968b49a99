using System;

namespace DexiUtils
{
  /// <summary>
  /// Platform-neutral colour, stored as an unsigned ARGB value; ColorData adds the GDI+ side.
  /// </summary>
  public class ColorInfo
  {
    private uint fARGB;

    public ColorInfo(uint aARGB)
    {
      fARGB = aARGB;
    }

    /// <summary>
    /// Hexadecimal RGB such as "FF0000" gets an opaque alpha; eight digits are taken as AARRGGBB.
    /// </summary>
    public ColorInfo(string aHex)
    {
      fARGB = Convert.ToUInt32(aHex, 16);
      if (aHex.Length <= 6)
        fARGB |= 0xFF000000;
    }

    public ColorInfo(ColorInfo aColor) : this(aColor.fARGB)
    {
    }

    public uint ARGB
    {
      get { return fARGB; }
      set { fARGB = value; }
    }
  }
}
