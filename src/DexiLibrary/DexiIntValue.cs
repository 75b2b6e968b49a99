using System;

namespace DexiLibrary
{
  /// <summary>
  /// A value made of indices of scale values. Insert, Delete, Duplicate, Move and Reverse follow
  /// the same edit of the scale's values, in place, so the value keeps meaning the same values.
  /// </summary>
  public abstract class DexiIntValue : DexiValue
  {
    public override bool IsInteger => true;
    public override bool IsEmpty => AsIntSet.Length == 0;
    public override bool IsSingle => AsIntSet.Length == 1;
    public override bool IsSet => true;

    /// <summary>Integer values take the integers within the float bounds.</summary>
    public override void IntoBounds(double aLow, double aHigh)
    {
      IntoBounds((int)Math.Ceiling(aLow), (int)Math.Floor(aHigh));
    }

    /// <summary>A value was inserted at aIdx: the values from aIdx up move one up.</summary>
    public abstract void Insert(int aIdx);
    /// <summary>Value aIdx was deleted: the values above it move one down.</summary>
    public abstract void Delete(int aIdx);
    /// <summary>Value aIdx was copied to aIdx+1: the values above move up, aIdx takes its copy too.</summary>
    public abstract void Duplicate(int aIdx);
    /// <summary>Value aFrom was moved to position aTo.</summary>
    public abstract void Move(int aFrom, int aTo);
    /// <summary>The values aLow..aHigh were reversed, so aLow becomes aHigh.</summary>
    public abstract void Reverse(int aLow, int aHigh);
  }
}
