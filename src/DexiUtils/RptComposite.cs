namespace DexiUtils
{
  /// <summary>
  /// Text made of tagged pieces, each shown in the font and colour its tag selects.
  /// </summary>
  public class RptComposite : RptElement
  {
    private CompositeString fComposite;

    public RptComposite(CompositeString aComposite)
    {
      fComposite = aComposite;
    }

    public override string Text
    {
      get { return fComposite == null ? null : fComposite.AsString; }
    }

    public CompositeString Composite
    {
      get { return fComposite; }
    }
  }
}
