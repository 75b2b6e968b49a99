using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using DexiUtils;

namespace DexiLibrary
{
  /// <summary>
  /// Value of an attribute: undefined, an integer value (indices of scale values: single,
  /// interval, set or distribution) or a float value (single or interval on a continuous scale).
  /// The defaults here work from AsIntSet, which the subclasses give; floats override the bounds.
  /// Values are IUndoable because scale edits change them in place (DexiIntValue).
  /// </summary>
  public abstract class DexiValue : IUndoable
  {
    /// <summary>Copies the state of aValue, a value of the same class, into this one.</summary>
    protected abstract void Assign(DexiValue aValue);

    protected DexiValue Copy()
    {
      var lCopy = (DexiValue)MemberwiseClone();
      lCopy.Assign(this);
      return lCopy;
    }

    /// <summary>A defined value that holds no scale value, e.g. an empty set.</summary>
    public virtual bool IsEmpty => false;
    public virtual bool IsInteger => false;
    public virtual bool IsFloat => false;
    /// <summary>Holds exactly one value, whatever its kind.</summary>
    public virtual bool IsSingle => false;
    /// <summary>A crisp set: integer values, except distributions with grades other than 0 or 1.</summary>
    public virtual bool IsSet => false;
    public virtual bool IsDistribution => false;

    /// <summary>The median of the set; throws EConvertError on an empty one.</summary>
    public virtual int AsInteger => Values.IntSingle(AsIntSet);
    public virtual double AsFloat => Values.IntSetMedium(AsIntSet);
    /// <summary>A fresh sorted array of the values (with a grade above 0 for distributions).</summary>
    public virtual int[] AsIntSet => Values.EmptySet();
    public virtual Distribution AsDistribution => Values.Distr(AsIntSet);

    /// <summary>An empty value has LowInt int.MaxValue and HighInt int.MinValue.</summary>
    public virtual int LowInt => Values.MinValue(AsIntSet);
    public virtual int HighInt => Values.MaxValue(AsIntSet);
    public virtual double LowFloat => LowInt;
    public virtual double HighFloat => HighInt;

    /// <summary>True when all values lie within the bounds, and for empty and undefined values.</summary>
    public virtual bool InBounds(int aLow, int aHigh) => LowInt >= aLow && HighInt <= aHigh;
    public virtual bool InBounds(double aLow, double aHigh) => LowFloat >= aLow && HighFloat <= aHigh;

    /// <summary>Forces the value into the bounds, in place (see Values.IntoBounds).</summary>
    public virtual void IntoBounds(int aLow, int aHigh) { }
    public virtual void IntoBounds(double aLow, double aHigh) { }

    /// <summary>
    /// Lower: this value is worse than aValue. Two undefined values are Equal, one undefined
    /// value gives No.
    /// </summary>
    public virtual PrefCompare CompareWith(DexiValue aValue, DexiValueMethod aMethod)
    {
      if (ValueIsUndefined(this) || ValueIsUndefined(aValue))
        return ValueIsUndefined(this) && ValueIsUndefined(aValue) ? PrefCompare.Equal : PrefCompare.No;
      if (IsFloat || aValue.IsFloat)
        return aMethod == DexiValueMethod.Single ? Values.IntToPrefCompare(Utils.Compare(AsFloat, aValue.AsFloat))
          : Values.CompareFltInterval(LowFloat, HighFloat, aValue.LowFloat, aValue.HighFloat);
      switch (aMethod)
      {
        case DexiValueMethod.Single:
          return Values.IntToPrefCompare(Utils.Compare(AsInteger, aValue.AsInteger));
        case DexiValueMethod.Interval:
          return Values.CompareIntInterval(LowInt, HighInt, aValue.LowInt, aValue.HighInt);
        case DexiValueMethod.Distr:
          return Values.CompareDistr(AsDistribution, aValue.AsDistribution);
        case DexiValueMethod.dvmNormalized:
          return Values.CompareDistr(Values.Normed(AsDistribution, Normalization.normProb),
            Values.Normed(aValue.AsDistribution, Normalization.normProb));
        case DexiValueMethod.dvmOriginal:
          if (IsDistribution || aValue.IsDistribution)
            goto case DexiValueMethod.Distr;
          break;
      }
      return Values.CompareIntSet(AsIntSet, aValue.AsIntSet);
    }

    /// <summary>Null and DexiUndefinedValue are undefined; an empty set is defined.</summary>
    public static bool ValueIsUndefined(DexiValue aValue) => aValue == null || aValue is DexiUndefinedValue;
    public static bool ValueIsDefined(DexiValue aValue) => !ValueIsUndefined(aValue);

    /// <summary>
    /// Equal by meaning rather than kind: integer values by their distributions (so {1;2} equals
    /// 1:2), float values by their bounds; an integer value never equals a float one.
    /// </summary>
    public static bool ValuesAreEqual(DexiValue aValue1, DexiValue aValue2)
    {
      if (ValueIsUndefined(aValue1) || ValueIsUndefined(aValue2))
        return ValueIsUndefined(aValue1) && ValueIsUndefined(aValue2);
      if (aValue1.IsFloat || aValue2.IsFloat)
        return aValue1.IsFloat == aValue2.IsFloat && Utils.FloatEq(aValue1.LowFloat, aValue2.LowFloat) &&
          Utils.FloatEq(aValue1.HighFloat, aValue2.HighFloat);
      return Values.DistrEq(aValue1.AsDistribution, aValue2.AsDistribution);
    }

    public virtual void CollectUndoableObjects(List<IUndoable> aList) { }

    public virtual bool EqualStateAs(IUndoable aObj) => aObj?.GetType() == GetType() && ValuesAreEqual(this, (DexiValue)aObj);

    public virtual IUndoable GetUndoState() => Copy();

    public virtual void SetUndoState(IUndoable aState)
    {
      Assign((DexiValue)aState);
    }

    /// <summary>
    /// Class methods of values. The string forms, read back by FromString: "" null, "*" undefined,
    /// "2" single, "1:3" interval, "{1;3}" set ("{}" empty), "[0;0.5;0.5]" distribution from index
    /// 0 ("2[0.5;0.5]" from index 2); floats "2.5" and "1.5:3".
    /// </summary>
    public class MetaClass
    {
      public static readonly MetaClass Instance = new MetaClass();

      protected MetaClass() { }

      /// <summary>A deep copy; null gives null.</summary>
      public virtual DexiValue CopyValue(DexiValue aValue) => aValue?.Copy();

      public virtual bool ValueIsDefined(DexiValue aValue) => DexiValue.ValueIsDefined(aValue);
      public virtual bool ValueIsUndefined(DexiValue aValue) => DexiValue.ValueIsUndefined(aValue);
      public virtual bool ValuesAreEqual(DexiValue aValue1, DexiValue aValue2) => DexiValue.ValuesAreEqual(aValue1, aValue2);

      public virtual PrefCompare CompareValues(DexiValue aValue1, DexiValue aValue2, DexiValueMethod aMethod) =>
        aValue1 != null ? aValue1.CompareWith(aValue2, aMethod) : DexiValue.ValueIsUndefined(aValue2) ? PrefCompare.Equal : PrefCompare.No;

      /// <summary>aInvariant: a dot as decimal separator; aDecimals -1: all significant digits.</summary>
      public virtual string ToString(DexiValue aValue, bool aInvariant, int aDecimals)
      {
        string Flt(double aFlt) => aDecimals < 0 ? Utils.FltToStr(aFlt, aInvariant) : Utils.FltToStr(aFlt, aDecimals, aInvariant);
        switch (aValue)
        {
          case null:
            return "";
          case DexiUndefinedValue _:
            return "*";
          case DexiIntSingle _:
            return Utils.IntToStr(aValue.AsInteger);
          case DexiIntInterval _:
            return Utils.IntToStr(aValue.LowInt) + ":" + Utils.IntToStr(aValue.HighInt);
          case DexiIntSet _:
            return "{" + Values.IntSetToStr(aValue.AsIntSet) + "}";
          case DexiDistribution _:
            var lDistr = aValue.AsDistribution;
            var lBase = Values.DistrLowIndex(lDistr);
            return (lBase == 0 ? "" : Utils.IntToStr(lBase)) + "[" +
              string.Join(";", Enumerable.Range(lBase, Values.DistrLength(lDistr)).Select(i => Flt(Values.GetDistribution(lDistr, i)))) + "]";
          case DexiFltSingle _:
            return Flt(aValue.AsFloat);
          default:
            return Flt(aValue.LowFloat) + ":" + Flt(aValue.HighFloat);
        }
      }

      /// <summary>
      /// Reads what ToString writes. aFloat tells whether singles and intervals are float
      /// (null: float unless they read as integers).
      /// </summary>
      protected virtual DexiValue Parse(string aStr, bool aInvariant, bool? aFloat)
      {
        var s = (aStr ?? "").Trim();
        if (s == "")
          return null;
        if (s == "*")
          return new DexiUndefinedValue();
        if (s.StartsWith("{"))
          return new DexiIntSet(Values.StrToIntSet(s.Trim('{', '}')));
        if (s.EndsWith("]"))
        {
          var lBase = Utils.LeftOf(s, "[").Trim();
          return new DexiDistribution(lBase == "" ? 0 : Utils.StrToInt(lBase),
            Utils.StrToFltArray(Utils.RightOf(s, "[").TrimEnd(']'), aInvariant));
        }
        // LeftOf and RightOf give all of s when there is no ':'.
        var lLow = Utils.LeftOf(s, ":");
        var lHigh = Utils.RightOf(s, ":");
        bool IsInt(string aPart) => int.TryParse(aPart.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out _);
        var lFloat = aFloat ?? !(IsInt(lLow) && IsInt(lHigh));
        if (s.Contains(":"))
          return lFloat ? new DexiFltInterval(Utils.StrToFlt(lLow, aInvariant), Utils.StrToFlt(lHigh, aInvariant))
            : (DexiValue)new DexiIntInterval(Utils.StrToInt(lLow), Utils.StrToInt(lHigh));
        return lFloat ? new DexiFltSingle(Utils.StrToFlt(s, aInvariant)) : (DexiValue)new DexiIntSingle(Utils.StrToInt(s));
      }

      public virtual DexiValue FromString(string aStr, bool aInvariant) => Parse(aStr, aInvariant, null);
      public virtual DexiValue FromIntString(string aStr, bool aInvariant) => Parse(aStr, aInvariant, false);
      public virtual DexiValue FromFltString(string aStr, bool aInvariant) => Parse(aStr, aInvariant, true);
    }
  }
}
