using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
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

        /// <summary>
        /// Writes a header of attribute names (the inputs, then the root) and one line per record
        /// of the sampling evaluator: the input values and the root's evaluated value, written as
        /// aValueType says. CSV separates by ',' when invariant, else by the culture's list
        /// separator. OnDataWrite follows the records it reports; a Cancel stops after the current
        /// one.
        /// </summary>
        public void SaveToFile(string aFileName, ValueStringType aValueType, bool aAsCsv, bool aInvariant)
        {
            var lSep = !aAsCsv ? "\t" : aInvariant ? "," : CultureInfo.CurrentCulture.TextInfo.ListSeparator;
            var lStrings = new DexiScaleStrings(aInvariant, aValueType, -1);
            var lAtts = new List<DexiAttribute>(fSamplingEvaluator.Inputs) { fSamplingEvaluator.Root };
            var lCount = fSamplingEvaluator.SampleSize;
            // Progress is reported about every percent: each report lets the program run its
            // window, which on Mono takes longer than writing many records.
            var lStep = Math.Max(1, lCount / 100);
            fCancelled = false;
            using (var lWriter = new StreamWriter(aFileName))
            {
                lWriter.WriteLine(String.Join(lSep, lAtts.Select(x => CsvQuoted(aAsCsv, x.Name))));
                var lIdx = 0;
                foreach (var lAlt in fSamplingEvaluator.Records())
                {
                    lWriter.WriteLine(String.Join(lSep, lAtts.Select(x => CsvQuoted(aAsCsv, lStrings.ValueOnScaleComposite(lAlt[x], x.Scale).AsString))));
                    if (lIdx % lStep == 0 || lIdx == lCount - 1)
                        fOnDataWrite?.Invoke(lIdx, lCount);
                    lIdx++;
                    if (fCancelled)
                        break;
                }
            }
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
        /// Wraps the string in double quotes only for CSV. Tab output is written as is.
        /// </summary>
        static string CsvQuoted(bool aAsCsv, string aStr)
        {
            return aAsCsv ? Utils.QuoteStr(aStr, '\"', "") : aStr;
        }
    }
}
