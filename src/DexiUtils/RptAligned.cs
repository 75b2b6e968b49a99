namespace DexiUtils
{
  /// <summary>
  /// Something placed with an internal alignment (of its content) and an external one (of itself
  /// within its parent). Both start as First/First.
  /// </summary>
  public class RptAligned
  {
    public RptAligned()
    {
      IntAlign = new RptAlignment();
      ExtAlign = new RptAlignment();
    }

    public RptAlignment IntAlign { get; set; }
    public RptAlignment ExtAlign { get; set; }

    public RptAlign HIntAlign
    {
      get { return IntAlign.Horizontal; }
      set { IntAlign.Horizontal = value; }
    }

    public RptAlign VIntAlign
    {
      get { return IntAlign.Vertical; }
      set { IntAlign.Vertical = value; }
    }

    public RptAlign HExtAlign
    {
      get { return ExtAlign.Horizontal; }
      set { ExtAlign.Horizontal = value; }
    }

    public RptAlign VExtAlign
    {
      get { return ExtAlign.Vertical; }
      set { ExtAlign.Vertical = value; }
    }
  }
}
