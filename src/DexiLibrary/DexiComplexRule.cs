namespace DexiLibrary {

    /// <summary>
    /// A complex rule of a decision table: a box of input values, Low[i]..High[i] for input i,
    /// standing for all the elementary rules inside it. DexiTabularFunction.ComplexRules makes
    /// them per output class.
    /// </summary>
    public class DexiComplexRule {
        public int[] Low;
        public int[] High;

        public DexiComplexRule(int[] aLow, int[] aHigh) {
            Low = aLow;
            High = aHigh;
        }
    }
}
