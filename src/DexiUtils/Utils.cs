using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace DexiUtils
{
  /// <summary>
  /// General helpers on arrays, lists, indices, numbers and strings. Arrays and lists are
  /// null-safe where callers rely on it; number strings are invariant (dot) unless told otherwise.
  /// </summary>
  public static class Utils
  {
    // separator of the elements in array strings, such as "1;3;4"
    private const char ArraySeparator = ';';

    private const double FloatEps = 1E-12;
    private static readonly Random fRandom = new Random();

    private static CultureInfo Culture(bool aInvariant)
    {
      return aInvariant ? CultureInfo.InvariantCulture : CultureInfo.CurrentCulture;
    }

    // Arrays --

    public static int[] NewIntArray(int aLen, int aValue)
    {
      var result = new int[aLen];
      for (int i = 0; i < aLen; i++)
        result[i] = aValue;
      return result;
    }

    public static double[] NewFltArray(int aLen, double aValue)
    {
      var result = new double[aLen];
      for (int i = 0; i < aLen; i++)
        result[i] = aValue;
      return result;
    }

    public static double[][] NewFltMatrix(int aRows, int aCols, double aValue)
    {
      var result = new double[aRows][];
      for (int i = 0; i < aRows; i++)
        result[i] = NewFltArray(aCols, aValue);
      return result;
    }

    /// <summary>
    /// Copies aLen elements from aFrom on; aLen -1 means up to the end. A longer aLen pads with
    /// zeros. A null array gives null for aLen -1, and otherwise counts as empty.
    /// </summary>
    public static int[] CopyIntArray(this int[] aArr, int aFrom = 0, int aLen = -1)
    {
      return CopyArray(aArr, aFrom, aLen);
    }

    public static double[] CopyFltArray(this double[] aArr, int aFrom = 0, int aLen = -1)
    {
      return CopyArray(aArr, aFrom, aLen);
    }

    private static T[] CopyArray<T>(T[] aArr, int aFrom, int aLen)
    {
      if (aArr == null && aLen < 0)
        return null;
      int avail = Math.Max(0, (aArr?.Length ?? 0) - aFrom);
      var result = new T[aLen < 0 ? avail : aLen];
      if (avail > 0)
        Array.Copy(aArr, aFrom, result, 0, Math.Min(avail, result.Length));
      return result;
    }

    public static int[] ConcatenateIntArrays(int[] aArr1, int[] aArr2)
    {
      return (aArr1 ?? new int[0]).Concat(aArr2 ?? new int[0]).ToArray();
    }

    /// <summary>Index of the first aValue in aArr, or -1.</summary>
    public static int IntArrayIndex(int[] aArr, int aValue)
    {
      return aArr == null ? -1 : Array.IndexOf(aArr, aValue);
    }

    public static int[] IntArrayDelete(int[] aArr, int aIdx)
    {
      var result = new int[aArr.Length - 1];
      Array.Copy(aArr, 0, result, 0, aIdx);
      Array.Copy(aArr, aIdx + 1, result, aIdx, aArr.Length - aIdx - 1);
      return result;
    }

    /// <summary>Element-wise equality; null equals an empty array.</summary>
    public static bool IntArrayEq(int[] aArr1, int[] aArr2)
    {
      return (aArr1 ?? new int[0]).SequenceEqual(aArr2 ?? new int[0]);
    }

    public static double[] IntToFltArray(int[] aArr)
    {
      return aArr?.Select(x => (double)x).ToArray();
    }

    public static double[] RemoveNaN(double[] aArr)
    {
      return aArr?.Where(x => !double.IsNaN(x)).ToArray();
    }

    /// <summary>Index of the last element; -1 for null or empty.</summary>
    public static int UpperBound(Array aArr)
    {
      return aArr == null ? -1 : aArr.Length - 1;
    }

    /// <summary>aLen numbers aFrom, aFrom+aStep, ...</summary>
    public static int[] RangeArray(int aLen, int aFrom = 0, int aStep = 1)
    {
      var result = new int[aLen];
      for (int i = 0; i < aLen; i++)
        result[i] = aFrom + i * aStep;
      return result;
    }

    // Index bookkeeping: where index aIdx ends up after an operation on a list --

    /// <summary>Item aFrom is moved to position aTo.</summary>
    public static int MoveIndex(int aIdx, int aFrom, int aTo)
    {
      if (aIdx == aFrom)
        return aTo;
      if (aFrom < aTo && aFrom < aIdx && aIdx <= aTo)
        return aIdx - 1;
      if (aTo < aFrom && aTo <= aIdx && aIdx < aFrom)
        return aIdx + 1;
      return aIdx;
    }

    /// <summary>An item is inserted at aAt.</summary>
    public static int InsertIndex(int aIdx, int aAt)
    {
      return aIdx >= aAt ? aIdx + 1 : aIdx;
    }

    /// <summary>Item aAt is deleted.</summary>
    public static int DeleteIndex(int aIdx, int aAt)
    {
      return aIdx > aAt ? aIdx - 1 : aIdx;
    }

    /// <summary>Items aIdx1 and aIdx2 exchange places.</summary>
    public static int ExchangeIndex(int aIdx, int aIdx1, int aIdx2)
    {
      return aIdx == aIdx1 ? aIdx2 : aIdx == aIdx2 ? aIdx1 : aIdx;
    }

    /// <summary>Item aFrom is merged into aTo and then deleted.</summary>
    public static int MergeIndex(int aIdx, int aFrom, int aTo)
    {
      return DeleteIndex(aIdx == aFrom ? aTo : aIdx, aFrom);
    }

    /// <summary>The range aLow..aHigh is reversed.</summary>
    public static int ReverseIndex(int aIdx, int aLow, int aHigh)
    {
      return aLow + aHigh - aIdx;
    }

    // Swapping and lists --

    public static void Swap<T>(ref T a1, ref T a2)
    {
      T t = a1;
      a1 = a2;
      a2 = t;
    }

    public static void SwapInt(ref int a1, ref int a2)
    {
      Swap(ref a1, ref a2);
    }

    public static void SwapFlt(ref double a1, ref double a2)
    {
      Swap(ref a1, ref a2);
    }

    public static void MoveList<T>(List<T> aList, int aFrom, int aTo)
    {
      T item = aList[aFrom];
      aList.RemoveAt(aFrom);
      aList.Insert(aTo, item);
    }

    public static void ExchangeList<T>(List<T> aList, int aIdx1, int aIdx2)
    {
      T item = aList[aIdx1];
      aList[aIdx1] = aList[aIdx2];
      aList[aIdx2] = item;
    }

    /// <summary>A new list with the same items (shallow copy); null for null.</summary>
    public static List<T> CopyList<T>(List<T> aList)
    {
      return aList == null ? null : new List<T>(aList);
    }

    public static int ListCount<T>(List<T> aList)
    {
      return aList == null ? 0 : aList.Count;
    }

    /// <summary>Item-wise Equals; null equals an empty list.</summary>
    public static bool EqualLists<T>(List<T> aList1, List<T> aList2)
    {
      if (ListCount(aList1) != ListCount(aList2))
        return false;
      for (int i = 0; i < ListCount(aList1); i++)
        if (!Equals(aList1[i], aList2[i]))
          return false;
      return true;
    }

    // Numbers --

    /// <summary>
    /// Equality up to aEps; infinities equal only themselves.
    /// </summary>
    public static bool FloatEq(double a1, double a2, double aEps)
    {
      return a1 == a2 || Math.Abs(a1 - a2) <= aEps;
    }

    public static bool FloatEq(double a1, double a2)
    {
      return FloatEq(a1, a2, FloatEps);
    }

    public static bool FloatZero(double a)
    {
      return FloatEq(a, 0.0);
    }

    public static int Compare(int a1, int a2)
    {
      return a1 < a2 ? -1 : a1 > a2 ? 1 : 0;
    }

    /// <summary>-1, 0 or 1; numbers equal by FloatEq compare as 0.</summary>
    public static int Compare(double a1, double a2)
    {
      return FloatEq(a1, a2) ? 0 : a1 < a2 ? -1 : 1;
    }

    /// <summary>Smallest integer not below a: 37.8 gives 38.</summary>
    public static int RoundUp(double a)
    {
      return (int)Math.Ceiling(a);
    }

    /// <summary>
    /// Maps aX linearly so that aX0 goes to aY0 and aX1 to aY1. An empty source range (aX0 = aX1)
    /// maps to the middle of the target.
    /// </summary>
    public static double LinMap(double aX, double aX0, double aX1, double aY0, double aY1)
    {
      if (aX0 == aX1)
        return (aY0 + aY1) / 2;
      return aY0 + (aX - aX0) * (aY1 - aY0) / (aX1 - aX0);
    }

    /// <summary>A random integer from aLow to aHigh, both included.</summary>
    public static int NextIntRandom(int aLow, int aHigh)
    {
      return fRandom.Next(aLow, aHigh + 1);
    }

    // Strings and numbers --

    public static string IntToStr(int aInt)
    {
      return aInt.ToString(CultureInfo.InvariantCulture);
    }

    public static int StrToInt(string s)
    {
      return int.Parse(s.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture);
    }

    /// <summary>aInvariant: a dot as decimal separator; otherwise the current culture.</summary>
    public static double StrToFlt(string s, bool aInvariant = true)
    {
      return double.Parse(s.Trim(), NumberStyles.Float, Culture(aInvariant));
    }

    /// <summary>All significant digits.</summary>
    public static string FltToStr(double aFlt, bool aInvariant)
    {
      return aFlt.ToString(Culture(aInvariant));
    }

    /// <summary>Exactly aDec decimals.</summary>
    public static string FltToStr(double aFlt, int aDec, bool aInvariant = true)
    {
      return aFlt.ToString("F" + Math.Max(0, aDec), Culture(aInvariant));
    }

    public static string FloatToStr(double aFlt)
    {
      return FltToStr(aFlt, true);
    }

    private static string[] SplitArray(string s)
    {
      return (s ?? "").Split(ArraySeparator).Select(x => x.Trim()).Where(x => x != "").ToArray();
    }

    public static string IntArrayToStr(int[] aArr)
    {
      return aArr == null ? "" : string.Join(ArraySeparator.ToString(), aArr.Select(IntToStr));
    }

    /// <summary>Reads what IntArrayToStr writes; null or blank gives an empty array.</summary>
    public static int[] StrToIntArray(string s)
    {
      return SplitArray(s).Select(StrToInt).ToArray();
    }

    public static string FltArrayToStr(double[] aArr, int aDec)
    {
      return aArr == null ? "" : string.Join(ArraySeparator.ToString(), aArr.Select(x => FltToStr(x, aDec)));
    }

    public static double[] StrToFltArray(string s, bool aInvariant = true)
    {
      return SplitArray(s).Select(x => StrToFlt(x, aInvariant)).ToArray();
    }

    // Strings --

    /// <summary>The part before the first aDelim, or all of s when there is none.</summary>
    public static string LeftOf(string s, string aDelim)
    {
      int i = s.IndexOf(aDelim, StringComparison.Ordinal);
      return i < 0 ? s : s.Substring(0, i);
    }

    /// <summary>The part after the first aDelim, or all of s when there is none.</summary>
    public static string RightOf(string s, string aDelim)
    {
      int i = s.IndexOf(aDelim, StringComparison.Ordinal);
      return i < 0 ? s : s.Substring(i + aDelim.Length);
    }

    public static string AppendStr(string s, string aAdd, string aDelim)
    {
      return string.IsNullOrEmpty(s) ? aAdd : s + aDelim + aAdd;
    }

    public static string ChStr(int aCount, char aChar)
    {
      return new string(aChar, Math.Max(0, aCount));
    }

    public static string ChString(int aCount, string s)
    {
      var sb = new StringBuilder();
      for (int i = 0; i < aCount; i++)
        sb.Append(s);
      return sb.ToString();
    }

    /// <summary>
    /// Encloses s in aQuote, doubling the quotes inside (CSV style). aNeedQuote lists the
    /// characters that call for quoting; when it is empty, s is always quoted.
    /// </summary>
    public static string QuoteStr(string s, char aQuote, string aNeedQuote)
    {
      s = s ?? "";
      if (!string.IsNullOrEmpty(aNeedQuote) && s.IndexOfAny((aNeedQuote + aQuote).ToCharArray()) < 0)
        return s;
      string q = aQuote.ToString();
      return q + s.Replace(q, q + q) + q;
    }

    /// <summary>Lines of s, split at CR LF, CR or LF; empty lines are kept. Null or "" gives null.</summary>
    public static List<string> BreakToLines(string s)
    {
      if (string.IsNullOrEmpty(s))
        return null;
      return s.Split(new[] { "\r\n", "\r", "\n" }, StringSplitOptions.None).ToList();
    }

    /// <summary>
    /// Words of s, separated by spaces, tabs and line breaks (a non-breaking space does not
    /// separate). Null gives null.
    /// </summary>
    public static List<string> BreakToWords(string s)
    {
      return s?.Split(new[] { ' ', '\t', '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries).ToList();
    }

    public static string HtmlString(string s)
    {
      return System.Net.WebUtility.HtmlEncode(s);
    }

    /// <summary>s escaped for a JSON string, without the enclosing quotes; null gives "".</summary>
    public static string JsonString(string s)
    {
      var sb = new StringBuilder();
      foreach (char c in s ?? "")
        switch (c)
        {
          case '"': sb.Append("\\\""); break;
          case '\\': sb.Append("\\\\"); break;
          case '\n': sb.Append("\\n"); break;
          case '\r': sb.Append("\\r"); break;
          case '\t': sb.Append("\\t"); break;
          case '\b': sb.Append("\\b"); break;
          case '\f': sb.Append("\\f"); break;
          default:
            if (c < ' ')
              sb.AppendFormat("\\u{0:x4}", (int)c);
            else
              sb.Append(c);
            break;
        }
      return sb.ToString();
    }

    // Objects --

    public static bool BothNil(object a1, object a2)
    {
      return a1 == null && a2 == null;
    }

    public static bool BothNonNil(object a1, object a2)
    {
      return a1 != null && a2 != null;
    }
  }
}
