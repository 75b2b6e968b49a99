namespace DexiWin;

using System.Drawing;
using BrightIdeasSoftware;
using DexiUtils;
using DexiLibrary;

/// <summary>
/// Draws a function cell: the function of the row's attribute as its FunctString (entered items and
/// defined percentage), in the neutral colour and style of the settings; nothing without a function.
/// </summary>
public class CompositeModelFunctRenderer : BaseRenderer
{
  public DexiSettings Settings { get; set; }

  public override void Render(Graphics g, Rectangle r)
  {
    var cs = new CompositeString();
    var f = (RowObject as DexiAttribute)?.Funct;
    if (f != null)
      cs.Add(f.FunctString);
    CompositeModelScaleRenderer.DrawComposite(this, Settings, g, r, cs);
  }
}
