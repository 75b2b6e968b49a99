using System.Collections.Generic;

namespace DexiLibrary
{
  /// <summary>An object paired with a text about it.</summary>
  public class DexiStringItem<T>
  {
    public DexiStringItem(T aObj, string aStr)
    {
      Obj = aObj;
      Str = aStr;
    }

    public T Obj { get; set; }
    public string Str { get; set; }
  }

  /// <summary>A list of objects, each with a text, such as the functions an edit would affect.</summary>
  public class DexiStrings<T> : List<DexiStringItem<T>>
  {
    public void Add(T aObj, string aStr)
    {
      Add(new DexiStringItem<T>(aObj, aStr));
    }
  }

  public class DexiObjectStrings : DexiStrings<DexiObject>
  {
  }
}
