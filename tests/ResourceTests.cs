/*
 * Uses reflection to read every public static Bitmap property of the program's resources and
 * fails, naming them, when any returns no bitmap.
 */
using System.Drawing;
using System.Linq;
using System.Reflection;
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
  }
}
