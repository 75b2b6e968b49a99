namespace DexiUtils
{
  public class RptImage : RptElement
  {
    private IRptImage fImage;
    private bool fAutoScale;
    private double fScaled = 1.0;
    private string fText;

    /// <summary>
    /// With aAutoScale the image is shrunk to the free width when formatted; aText is a
    /// description for writers that cannot show images.
    /// </summary>
    public RptImage(IRptImage aImage, bool aAutoScale = false, string aText = null)
    {
      fImage = aImage;
      fAutoScale = aAutoScale;
      fText = aText;
    }

    public override string Text
    {
      get { return fText; }
    }

    public IRptImage Image
    {
      get { return fImage; }
    }

    public bool AutoScale
    {
      get { return fAutoScale; }
      set { fAutoScale = value; }
    }

    /// <summary>
    /// Scale factor applied when formatting; 1.0 is the image's own size.
    /// </summary>
    public double Scaled
    {
      get { return fScaled; }
      set { fScaled = value; }
    }
  }
}
