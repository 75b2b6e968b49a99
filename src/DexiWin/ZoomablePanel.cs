/*
 * Panel that ignores the mouse wheel while Control is held and otherwise scrolls normally.
 */
using System.Windows.Forms;

namespace DexiWin
{
  public class ZoomablePanel : Panel
  {
    protected override void OnMouseWheel(MouseEventArgs e)
    {
      if ((Control.ModifierKeys & Keys.Control) != 0)
      {
      }
      else
      {
        base.OnMouseWheel(e);
      }
    }
  }
}
