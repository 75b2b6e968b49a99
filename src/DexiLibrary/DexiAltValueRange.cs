using System;
using System.Linq;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// The value axis of one attribute in a chart. A discrete scale gives one tick per value, named
  /// by the value. A continuous scale gives "nice" ticks (1, 2 or 5 times a power of ten) whose
  /// range covers all the alternatives' values. Not Defined when there is no scale or no range.
  /// </summary>
  public class DexiAltValueRange {
    private const int MaxTicks = 6;

    private readonly DexiAttribute fAttribute;
    private readonly IDexiAlternatives fAlternatives;

    public DexiAltValueRange(DexiAttribute aAttribute, IDexiAlternatives aAlternatives) {
      fAttribute = aAttribute;
      fAlternatives = aAlternatives;
      Reset();
    }

    public bool Defined { get; private set; }
    public double MinValue { get; private set; }
    public double MaxValue { get; private set; }
    public double TickSpacing { get; private set; }
    public int TickCount => Ticks?.Length ?? 0;
    public string[] Ticks { get; private set; }

    /// <summary>Recomputes the range from the scale and the current values.</summary>
    public void Reset() {
      Defined = false;
      MinValue = MaxValue = TickSpacing = 0;
      Ticks = new string[0];
      var lScale = fAttribute?.Scale;
      if (lScale is DexiDiscreteScale lDiscrete) {
        if (lDiscrete.Count < 2)
          return;
        MinValue = lDiscrete.LowInt;
        MaxValue = lDiscrete.HighInt;
        TickSpacing = 1;
        Ticks = Enumerable.Range(0, lDiscrete.Count).Select(i => lDiscrete[i]).ToArray();
        Defined = true;
      }
      else if (lScale != null && lScale.IsContinuous)
        SetContinuous();
    }

    protected void SetContinuous() {
      double lMin = double.PositiveInfinity, lMax = double.NegativeInfinity;
      for (int i = 0; i < (fAlternatives?.AltCount ?? 0); i++) {
        var lValue = fAlternatives[i, fAttribute];
        if (!DexiValue.ValueIsDefined(lValue) || !lValue.IsFloat)
          continue;
        lMin = Math.Min(lMin, lValue.LowFloat);
        lMax = Math.Max(lMax, lValue.HighFloat);
      }
      if (double.IsInfinity(lMin) || double.IsInfinity(lMax) || double.IsNaN(lMin) || double.IsNaN(lMax))
        return;
      if (Utils.FloatEq(lMin, lMax)) {
        // A single value gets a range around it: 5 gives 4..6, 0 gives -1..1.
        double lDelta = lMin == 0 ? 1 : Math.Abs(lMin) * 0.2;
        lMin -= lDelta;
        lMax += lDelta;
      }
      double lSpacing = NiceNumber((lMax - lMin) / (MaxTicks - 1));
      // Tolerances keep a value lying on a tick (up to rounding) from adding another tick.
      MinValue = Math.Floor(lMin / lSpacing + 1e-9) * lSpacing;
      MaxValue = Math.Ceiling(lMax / lSpacing - 1e-9) * lSpacing;
      TickSpacing = lSpacing;
      int lCount = (int)Math.Round((MaxValue - MinValue) / lSpacing) + 1;
      int lDecimals = Math.Max(0, (int)-Math.Floor(Math.Log10(lSpacing) + 1e-9));
      Ticks = Enumerable.Range(0, lCount).Select(i => Utils.FltToStr(MinValue + i * lSpacing, lDecimals, false)).ToArray();
      Defined = true;
    }

    /// <summary>The smallest of 1, 2, 5 or 10 times a power of ten that is at least aValue.</summary>
    private static double NiceNumber(double aValue) {
      double lPower = Math.Pow(10, Math.Floor(Math.Log10(aValue)));
      double lFraction = aValue / lPower;
      double lNice = lFraction <= 1 + 1e-9 ? 1 : lFraction <= 2 + 1e-9 ? 2 : lFraction <= 5 + 1e-9 ? 5 : 10;
      return lNice * lPower;
    }
  }
}
