namespace DexiLibrary {

    /// <summary>
    /// A numeric (qualitative-quantitative) model of a tabular function: for an argument vector
    /// and an output value (class) c it gives a number near c, within c-0.5..c+0.5, that tells
    /// where in class c the arguments fall. Real arguments are value indices with offsets. NaN
    /// where the rule of the arguments does not hold the class.
    /// </summary>
    public abstract class DexiQModel {
        private DexiTabularFunction fFunct;

        public DexiQModel(DexiTabularFunction aFunct) {
            fFunct = aFunct;
        }

        public DexiTabularFunction Funct => fFunct;
        public int ArgCount => fFunct.ArgCount;

        /// <summary>Number of values of the output scale.</summary>
        public int ClassCount => fFunct.Attribute?.Scale?.Count ?? 0;

        public abstract double Evaluate(int[] aArgs, int aClass);
        public abstract double Evaluate(double[] aArgs, int aClass);

        /// <summary>One number per class, NaN for the classes the rule does not hold.</summary>
        public abstract double[] Evaluate(int[] aArgs);
        public abstract double[] Evaluate(double[] aArgs);
    }
}
