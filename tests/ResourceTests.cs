using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DexiWin;
using Xunit;

namespace DexiTests
{
  public class ResourceTests
  {
    [Fact]
    public void EveryResourceImageIsThere()
    {
      var lMissing = typeof(DEXiWin.Properties.Resources).GetProperties(BindingFlags.Public | BindingFlags.Static)
        .Where(p => p.PropertyType == typeof(Bitmap) && !(p.GetValue(null) is Bitmap))
        .Select(p => p.Name).ToList();
      Assert.Empty(lMissing);
    }

    [Fact]
    public void DesignersReadTheirResourcesAndImageStreams()
    {
      // Each reads its images through ComponentResourceManager(typeof(X)); CtrlDimItem and
      // FormReportManager also name every image of an ImageList stream, which throws on a short list.
      foreach (var lMake in new Func<Control>[] { () => new CtrlDimItem(), () => new FormReportManager(),
        () => new CtrlFormModel(), () => new CtrlFormBrowse(), () => new CtrlFormCharts(), () => new CtrlFormReport() })
        using (var lControl = lMake())
          Assert.NotNull(lControl);
    }
  }
}
