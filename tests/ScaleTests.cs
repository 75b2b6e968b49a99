/*
 * Tests discrete and continuous scales on their own. They cover inserting, deleting and reversing
 * values, made on the scale and repeated on an attribute so its alternative values follow. They
 * also cover EqualTo against EqualStateAs. Finally they check how DexiScaleStrings splits values
 * and whole scales into pieces tagged -1, 0 or 1 for bad, neutral or good.
 */
using System.Linq;
using DexiLibrary;
using DexiUtils;
using Xunit;

namespace DexiTests
{
  public class ScaleTests
  {
    // low is bad, high is good on an ascending scale.
    private static DexiDiscreteScale LowMedHigh() =>
      new DexiDiscreteScale(new[] { "low", "med", "high" }) { Bad = 0, Good = 2 };

    /// <summary>
    /// Joins the scale names of the set of value indices held by alternative aAlt.
    /// </summary>
    private static string Names(DexiAttribute aAtt, int aAlt) =>
      string.Join(",", aAtt.get_AltValue(aAlt).AsIntSet.Select(i => ((DexiDiscreteScale)aAtt.Scale)[i]));

    // "piece/tag" for each piece of a composite string.
    private static string Tagged(CompositeString aStr) =>
      string.Join(" ", Enumerable.Range(0, aStr.Count).Select(i => aStr[i].Str + "/" + aStr[i].Tag));

    [Fact]
    public void ValueEditsAndReverseKeepAlternativeValuesAndCategories()
    {
      var lScale = LowMedHigh();
      var lAtt = new DexiAttribute("A") { Scale = lScale };
      // Alternative 0 holds med and alternative 1 holds the set {low, high}.
      lAtt.AddAltValue(new DexiIntSingle(1));
      lAtt.AddAltValue(new DexiIntSet(new[] { 0, 2 }));

      // The scale edit and the attribute edit are separate calls made at the same index. After
      // inserting at 1 the scale is low, new, med, high: bad stays at 0 and good moves to 3.
      lScale.InsertValue(1, "new");
      lAtt.InsertScaleValue(1);
      Assert.Equal("med", Names(lAtt, 0));
      Assert.Equal("low,high", Names(lAtt, 1));
      Assert.Equal(new[] { -1, 0, 0, 1 }, Enumerable.Range(0, 4).Select(i => lScale.Category(i)));

      // Deleting the only bad value leaves no bad zone.
      lScale.DeleteValue(0);
      lAtt.DeleteScaleValue(0);
      Assert.Equal("high", Names(lAtt, 1));
      Assert.Equal(new[] { 0, 0, 1 }, Enumerable.Range(0, 3).Select(i => lScale.Category(i)));

      // Reversing the scale new, med, high gives high, med, new, flips ascending to descending and
      // moves good to index 0. Alternative 1 follows high from 2 to 0, and med stays at 1.
      lScale.Reverse();
      lAtt.ReverseAltValues();
      Assert.Equal(new[] { "high", "med", "new" }, lScale.NameList());
      Assert.Equal(DexiOrder.Descending, lScale.Order);
      Assert.Equal("med", Names(lAtt, 0));
      Assert.Equal("high", Names(lAtt, 1));
      Assert.Equal(new[] { 1, 0, 0 }, Enumerable.Range(0, 3).Select(i => lScale.Category(i)));
    }

    [Fact]
    public void EqualToComparesStructureButNotNames()
    {
      var lScale = LowMedHigh();
      var lCopy = (DexiDiscreteScale)lScale.CopyScale();
      lCopy.Name = "other";
      // The name does not count for EqualTo, but a different name makes EqualStateAs false.
      Assert.True(lScale.EqualTo(lCopy));
      Assert.False(lScale.EqualStateAs(lCopy));

      lCopy = (DexiDiscreteScale)lScale.CopyScale();
      lCopy[1] = "medium";
      Assert.False(lScale.EqualTo(lCopy));
      lCopy = (DexiDiscreteScale)lScale.CopyScale();
      lCopy.ScaleValues[1].Color = new ColorInfo(0xFF0000FF);
      Assert.False(lScale.EqualTo(lCopy));
      lCopy = (DexiDiscreteScale)lScale.CopyScale();
      lCopy.Good = 1;
      Assert.False(lScale.EqualTo(lCopy));
      Assert.False(new DexiContinuousScale().EqualTo(new DexiDiscreteScale()));
    }

    [Fact]
    public void CompositeStringsTagValuesByCategory()
    {
      var lStrings = new DexiScaleStrings(true, ValueStringType.Text, -1);
      var lScale = LowMedHigh();
      // Separators are tagged 0. The set joins low and high with " ; ", and the interval joins
      // them with ":".
      Assert.Equal("low/-1 ; /0 high/1", Tagged(lStrings.ValueOnScaleComposite(new DexiIntSet(new[] { 0, 2 }), lScale)));
      Assert.Equal("low/-1 :/0 high/1", Tagged(lStrings.ValueOnScaleComposite(new DexiIntInterval(0, 2), lScale)));
      // The distribution lists each value with a nonzero grade. The grade is shown with two
      // decimals and carries its value's tag.
      Assert.Equal("med/0 /0.40/0 ; /0 high/1 /0.60/1",
        Tagged(lStrings.ValueOnScaleComposite(new DexiDistribution(1, new[] { 0.4, 0.6 }), lScale)));
      Assert.Equal("*/0", Tagged(lStrings.ValueOnScaleComposite(new DexiUndefinedValue(), lScale)));
      Assert.Equal("low/-1 ; /0 med/0 ; /0 high/1", Tagged(lStrings.ScaleComposite(lScale, true)));

      // Unordered scales have no bad or good values.
      lScale.Order = DexiOrder.None;
      Assert.Equal("high/0", Tagged(lStrings.ValueOnScaleComposite(2, lScale)));

      var lCont = new DexiContinuousScale { Bad = 2, Good = 5, ScaleUnit = "kg" };
      // 1.5 is below bad 2, so it is tagged -1. In the interval, 3 lies between the thresholds and
      // is tagged 0, while 6 is above good 5 and is tagged 1.
      Assert.Equal("1.50/-1", Tagged(lStrings.ValueOnScaleComposite(1.5, lCont)));
      Assert.Equal("3.00/0 :/0 6.00/1", Tagged(lStrings.ValueOnScaleComposite(new DexiFltInterval(3, 6), lCont)));
      Assert.Equal("</0 2.00/-1 :/0 5.00/1 >/0  kg/0", Tagged(lStrings.ScaleComposite(lCont, false)));
      // Each value shows its signed offset as a separate piece, tagged like the value it follows.
      Assert.Equal("med/0 +0.25/0 ; /0 high/1 -0.10/1",
        Tagged(lStrings.ValueOnScaleComposite(new[] { Values.IntOff(1, 0.25), Values.IntOff(2, -0.1) }, LowMedHigh())));
    }
  }
}
