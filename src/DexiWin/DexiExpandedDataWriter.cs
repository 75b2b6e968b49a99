using DexiLibrary;
using DexiUtils;

namespace DexiWin
{
    public partial class DexiExpandedDataWriter
    {
        DexiSamplingEvaluator fSamplingEvaluator;
        bool fCancelled = false;
        OnDataWriteMethod fOnDataWrite = null;

        public DexiExpandedDataWriter(DexiSamplingEvaluator aSamplingEvaluator)
        {
            fSamplingEvaluator = aSamplingEvaluator;
        }

        /// <summary>
        /// Tab output is never quoted and always passes true for the invariant flag.
        /// </summary>
        public void SaveToTab(string aFileName, ValueStringType aValueType)
        {
            SaveToFile(aFileName, aValueType, false, true);
        }

        public void SaveToCsv(string aFileName, ValueStringType aValueType, bool aInvariant = true)
        {
            SaveToFile(aFileName, aValueType, true, aInvariant);
        }

        public void Cancel()
        {
            fCancelled = true;
        }

        public DexiSamplingEvaluator SamplingEvaluator { get { return fSamplingEvaluator; } }
        public OnDataWriteMethod OnDataWrite
        {
            get { return fOnDataWrite; }
            set { fOnDataWrite = value; }
        }

        /// <summary>
        /// Carries the CSV choice into wp by reference.
        /// </summary>
        struct fStruct        //local variables for a method
        {
            public bool aAsCsv;
        }

        /// <summary>
        /// Wraps the string in double quotes only for CSV. Tab output is written as is.
        /// </summary>
        static string wp(ref fStruct a, string aStr)
        {
            string R = a.aAsCsv ? Utils.QuoteStr(aStr, '\"', "") : aStr;
            return R;
        }
    }
}
