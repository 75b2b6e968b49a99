using DexiLibrary;

namespace DexiTests
{
  /// <summary>Building blocks of the small models the tests make.</summary>
  internal static class TestModels
  {
    /// <summary>Names the attribute and gives it an ordered scale, worst value bad, best good.</summary>
    public static DexiAttribute Named(DexiAttribute aAtt, string aName, params string[] aValues)
    {
      aAtt.Name = aName;
      aAtt.Scale = new DexiDiscreteScale(aValues) { Bad = 0, Good = aValues.Length - 1 };
      return aAtt;
    }

    /// <summary>A decision table with every rule's value entered, in rule order.</summary>
    public static void Table(DexiAttribute aAtt, params int[] aValues)
    {
      var lFunct = new DexiTabularFunction(aAtt);
      aAtt.Funct = lFunct;
      for (var r = 0; r < aValues.Length; r++)
      {
        lFunct.set_RuleValue(r, new DexiIntSingle(aValues[r]));
        lFunct.set_RuleEntered(r, true);
      }
    }
  }
}
