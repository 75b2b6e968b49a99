using DexiUtils;

namespace DexiLibrary {

    /// <summary>Helpers for QQ offsets.</summary>
    public static class Offsets {

        /// <summary>One number per class, NaN until set.</summary>
        public static double[] NewClassOffsets(int aCount) => Utils.NewFltArray(aCount, double.NaN);
    }
}
