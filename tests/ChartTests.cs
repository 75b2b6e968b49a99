/*
 * Checks three things about charts: each chart kind draws something visible, the alternative
 * selection follows edits to the model's alternatives, and value ranges get readable ticks. Model
 * builds a fresh car model for each test, with two discrete inputs, one continuous input and three
 * alternatives. MakeChart turns the selected attribute count into a chart class. DrawnPixels
 * samples the rendered bitmap so a drawn chart can be told apart from a blank one. No state is
 * shared between tests.
 */
using System.Drawing;
using System.Linq;
using DexiLibrary;
using Xunit;

namespace DexiTests
{
  public class ChartTests
  {
    // A model with three basic inputs of the first attribute (two discrete, one continuous) and
    // three alternatives with single, set, distribution and float values.
    private static DexiModel Model(out DexiAttribute aPrice, out DexiAttribute aQuality, out DexiAttribute aSize)
    {
      var lModel = new DexiModel();
      lModel.First.Name = "Car";
      aPrice = lModel.AddInputTo(lModel.First);
      aPrice.Name = "Price";
      aPrice.Scale = new DexiDiscreteScale(new[] { "high", "medium", "low" });
      aQuality = lModel.AddInputTo(lModel.First);
      aQuality.Name = "Quality";
      aQuality.Scale = new DexiDiscreteScale(new[] { "bad", "acceptable", "good", "excellent" });
      aSize = lModel.AddInputTo(lModel.First);
      aSize.Name = "Size";
      aSize.Scale = new DexiContinuousScale();
      // Alternatives are added before any value is set, because the indexer below addresses them
      // by position 0 to 2.
      foreach (var lName in new[] { "Car A", "Car B", "Car C" })
        lModel.AddAlternative(lName);
      lModel[0, aPrice] = new DexiIntSingle(0);
      lModel[1, aPrice] = new DexiIntSet(new[] { 1, 2 });
      lModel[2, aPrice] = new DexiIntSingle(2);
      lModel[0, aQuality] = new DexiIntSingle(3);
      lModel[1, aQuality] = new DexiDistribution(1, new[] { 0.25, 0.75 });
      lModel[2, aQuality] = new DexiIntSingle(0);
      lModel[0, aSize] = new DexiFltSingle(3.2);
      lModel[1, aSize] = new DexiFltInterval(7.5, 9);
      lModel[2, aSize] = new DexiFltSingle(12);
      return lModel;
    }

    // The chart kind as CtrlFormCharts.MakeChart chooses it from the attribute count and type.
    private static DexiEvalChart MakeChart(DexiModel aModel, DexiChartParameters aParameters, int aWidth, int aHeight)
    {
      // One selected attribute gives a bar chart and two give a scatter chart; only with three or
      // more does MultiChartType decide, and any type other than the two radar kinds falls to the
      // abacon chart.
      if (aParameters.AttCount == 1)
        return new DexiBarChart(aWidth, aHeight, aModel, aParameters);
      if (aParameters.AttCount == 2)
        return new DexiScatterChart(aWidth, aHeight, aModel, aParameters);
      switch (aParameters.MultiChartType)
      {
        case DexiMultiAttChartType.Radar: return new DexiRadarChart(aWidth, aHeight, aModel, aParameters, null, null);
        case DexiMultiAttChartType.RadarGrid: return new DexiRadarGrid(aWidth, aHeight, aModel, aParameters);
        default: return new DexiAbaconChart(aWidth, aHeight, aModel, aParameters);
      }
    }

    [Theory]
    [InlineData(1, DexiMultiAttChartType.Radar, typeof(DexiBarChart))]
    [InlineData(2, DexiMultiAttChartType.Radar, typeof(DexiScatterChart))]
    [InlineData(3, DexiMultiAttChartType.Radar, typeof(DexiRadarChart))]
    [InlineData(3, DexiMultiAttChartType.RadarGrid, typeof(DexiRadarGrid))]
    [InlineData(3, DexiMultiAttChartType.Linear, typeof(DexiAbaconChart))]
    public void DrawsEachChartKind(int aAttCount, DexiMultiAttChartType aType, System.Type aChartType)
    {
      // The attributes are taken in the order Quality, Size, Price, so the bar case uses a
      // discrete attribute and the scatter case pairs a discrete one with a continuous one.
      var lModel = Model(out var lPrice, out var lQuality, out var lSize);
      var lParameters = lModel.ChartParameters;
      lParameters.MultiChartType = aType;
      // The model's chart parameters may already hold a selection, so it is cleared first;
      // AttCount then equals aAttCount.
      lParameters.UnSelectAllAttributes();
      foreach (var lAtt in new[] { lQuality, lSize, lPrice }.Take(aAttCount))
        lParameters.SelectAttribute(lAtt);
      var lChart = MakeChart(lModel, lParameters, 400, 300);
      Assert.IsType(aChartType, lChart);

      // DrawnPixels samples every second pixel in each direction, so 400 by 300 gives 200 × 150 =
      // 30000 samples and 300 is 1% of them.
      using (var lBitmap = lChart.MakeBitmap())
      {
        Assert.Equal(new Size(400, 300), lBitmap.Size);
        // At least 1% of the (sampled) pixels differ from the background.
        Assert.True(DrawnPixels(lBitmap) > 300, "almost blank chart");
      }
    }

    /// <summary>
    /// Takes the top-left pixel as the background colour and counts the sampled pixels whose ARGB
    /// value differs from it. The count is only meaningful if that corner is left unpainted.
    /// </summary>
    private static int DrawnPixels(Bitmap aBitmap)
    {
      var lBackground = aBitmap.GetPixel(0, 0).ToArgb();
      int lDrawn = 0;
      for (int x = 0; x < aBitmap.Width; x += 2)
        for (int y = 0; y < aBitmap.Height; y += 2)
          if (aBitmap.GetPixel(x, y).ToArgb() != lBackground)
            lDrawn++;
      return lDrawn;
    }

    [Fact]
    public void DrawsFunctionChart()
    {
      var lModel = Model(out var lPrice, out var lQuality, out var lSize);
      var lCar = lModel.First;
      // Removing Size leaves Car with two discrete inputs, Price with 3 values and Quality with 4,
      // so the table has 12 rules and the 3D chart has the dimension {3, 4} checked below.
      lModel.DeleteSubtree(lSize);
      lCar.Scale = new DexiDiscreteScale(new[] { "unacc", "acc", "good" });
      var lFunct = new DexiTabularFunction(lCar);
      lCar.Funct = lFunct;
      for (int r = 0; r < lFunct.Count; r++)
      {
        // Rule value is min(2, (price + quality) / 2) with integer division. For example, price 1
        // and quality 2 give 3 / 2 = 1, and price 2 and quality 3 give 5 / 2 = 2, which keeps
        // every rule inside Car's three-value scale.
        lFunct.set_RuleValue(r, new DexiIntSingle(System.Math.Min(2, (lFunct.ArgValues[r][0] + lFunct.ArgValues[r][1]) / 2)));
        lFunct.set_RuleEntered(r, true);
      }
      var lParameters = new DexiFunct3DChartParameters(lFunct);
      Assert.Equal(new[] { 3, 4 }, lParameters.Dimension);
      var lChart = new DexiFunct3DChart(500, 400, lModel, lCar, lFunct, lParameters);
      using (var lBitmap = lChart.MakeBitmap())
      {
        Assert.Equal(new Size(500, 400), lBitmap.Size);
        // 500 by 400 sampled at every second pixel gives 250 × 200 = 50000 samples, and 500 is 1%
        // of them.
        Assert.True(DrawnPixels(lBitmap) > 500, "almost blank chart");
      }
    }

    [Fact]
    public void SelectionFollowsAlternativeEdits()
    {
      var lModel = Model(out _, out _, out _);
      // A fourth alternative makes the model hold 4, so the selection starts as all of 0 to 3.
      lModel.AddAlternative("Car D");
      var lSelection = lModel.ChartParameters;
      Assert.Equal(-1, lSelection.AltCount); // all
      // Unselecting from "all" makes the selection explicit.
      lSelection.UnSelectAlternative(0, lModel.AltCount);
      lSelection.UnSelectAlternative(2);
      Assert.Equal(new[] { 1, 3 }, Sorted(lSelection));

      lModel.DeleteAlternative(0);          // 1, 3 -> 0, 2
      Assert.Equal(new[] { 0, 2 }, Sorted(lSelection));
      // The alternative at 2 moves to 0 and the old 0 and 1 shift up by one, so selected 0 becomes
      // 1 and selected 2 becomes 0.
      lModel.MoveAlternative(2, 0);         // 0, 2 -> 1, 0
      Assert.Equal(new[] { 0, 1 }, Sorted(lSelection));
      Assert.True(lSelection.IsSelected(0) && lSelection.IsSelected(1) && !lSelection.IsSelected(2));
      lModel.ExchangeAlternatives(1, 2);    // 0, 1 -> 0, 2
      Assert.Equal(new[] { 0, 2 }, Sorted(lSelection));
      lModel.InsertAlternative(1, "Car E"); // 0, 2 -> 0, 3 and the new 1
      Assert.Equal(new[] { 0, 1, 3 }, Sorted(lSelection));

      // After SelectAll the selection is back in the "all" mode, so SelectedAlternatives is null.
      // Index 3 still counts as selected even though only three alternatives remain after the
      // delete.
      lSelection.SelectAllAlternatives();
      lModel.DeleteAlternative(0);
      Assert.Null(lSelection.SelectedAlternatives);
      Assert.True(lSelection.IsSelected(3));
    }

    private static int[] Sorted(DexiSelection aSelection)
    {
      // Sorting makes the comparison independent of the order in which the set holds its members.
      var lInts = aSelection.SelectedAlternatives.Members;
      System.Array.Sort(lInts);
      return lInts;
    }

    [Fact]
    public void ValueRangeHasNiceTicksCoveringTheValues()
    {
      var lModel = Model(out var lPrice, out _, out var lSize);
      var lRange = new DexiAltValueRange(lSize, lModel);
      Assert.True(lRange.Defined);
      // 3.2 .. 12 in steps of 2.
      Assert.Equal(2, lRange.MinValue, 9);
      Assert.Equal(12, lRange.MaxValue, 9);
      Assert.Equal(2, lRange.TickSpacing, 9);
      Assert.Equal(new[] { "2", "4", "6", "8", "10", "12" }, lRange.Ticks);

      // Car C now lies below 2 and the largest value is 9, the top of Car B's interval. The range
      // widens down to 0 and narrows up to 10, so tick 12 drops out.
      lModel[2, lSize] = new DexiFltSingle(0.0125);
      // The range does not follow model edits by itself; Reset makes it recompute from the current
      // values.
      lRange.Reset();
      Assert.Equal(new[] { "0", "2", "4", "6", "8", "10" }, lRange.Ticks);

      // A discrete scale has one tick per value.
      var lDiscrete = new DexiAltValueRange(lPrice, lModel);
      Assert.Equal(new[] { "high", "medium", "low" }, lDiscrete.Ticks);
      Assert.Equal(0, lDiscrete.MinValue);
      Assert.Equal(2, lDiscrete.MaxValue);

      // Without any defined value the continuous range is undefined.
      for (int i = 0; i < lModel.AltCount; i++)
        lModel[i, lSize] = new DexiUndefinedValue();
      lRange.Reset();
      Assert.False(lRange.Defined);
      Assert.Equal(0, lRange.TickCount);
    }
  }
}
