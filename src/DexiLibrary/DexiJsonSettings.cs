/*
 * Holds the options of a JSON export of the model and takes part in undo: GetUndoState snapshots
 * every option into a new instance through the copy constructor, SetUndoState copies a snapshot
 * back with Assign, and EqualStateAs compares all fifteen options. The parameterless constructor
 * leaves the nullable options null and the three flag masks at zero, while SetDefaults fills them
 * all. The Add and Includes helpers set and test bits of the flag masks.
 */
using System.Collections.Generic;
using DexiUtils;

namespace DexiLibrary
{
  /// <summary>
  /// What a JSON export of the model holds and how it writes values. A null option means "not
  /// set": readers of the settings fall back to their own defaults.
  /// </summary>
  public class DexiJsonSettings : IUndoable
  {
    /// <summary>
    /// Leaves every option unset: the nullable ones are null and the three masks are zero, so no
    /// attribute type or element is included until they are set.
    /// </summary>
    public DexiJsonSettings() { }

    /// <summary>A copy of aSettings; a null source gives the defaults.</summary>
    public DexiJsonSettings(DexiJsonSettings aSettings)
    {
      if (aSettings == null)
        SetDefaults();
      else
        Assign(aSettings);
    }

    public bool? IncludeModel { get; set; }
    public bool? IncludeAlternatives { get; set; }
    public bool? IncludeTimeInfo { get; set; }
    public bool? JsonIndent { get; set; }
    public bool? UseDexiStringValues { get; set; }
    public DexiJsonStructureFormat? StructureFormat { get; set; }
    public ValueStringType? ValueFormat { get; set; }
    public DexiJsonDistributionFormat? DistributionFormat { get; set; }
    public DexiJsonInputs? ModelInputs { get; set; }
    public DexiJsonInputs? AlternativeInputs { get; set; }
    public int? FloatDecimals { get; set; }
    public int? MembershipDecimals { get; set; }
    /// <summary>
    /// Unlike the options above, the three masks are not nullable, so they cannot be "not set";
    /// their flags combine with |.
    /// </summary>
    public DexiJsonAttributeType AttributeTypes { get; set; }
    public DexiJsonAttributeElement ModelElements { get; set; }
    public DexiJsonAttributeElement AlternativeElements { get; set; }

    public void SetDefaults()
    {
      IncludeModel = true;
      IncludeAlternatives = true;
      IncludeTimeInfo = false;
      JsonIndent = true;
      UseDexiStringValues = false;
      StructureFormat = DexiJsonStructureFormat.Flat;
      ValueFormat = ValueStringType.Text;
      DistributionFormat = DexiJsonDistributionFormat.Dict;
      ModelInputs = DexiJsonInputs.None;
      AlternativeInputs = DexiJsonInputs.None;
      FloatDecimals = -1;
      MembershipDecimals = -1;
      AttributeTypes = DexiJsonAttributeType.Basic | DexiJsonAttributeType.Aggregate;
      ModelElements = DexiJsonAttributeElement.Name | DexiJsonAttributeElement.Description | DexiJsonAttributeElement.Id |
        DexiJsonAttributeElement.Type | DexiJsonAttributeElement.Scale | DexiJsonAttributeElement.Funct;
      AlternativeElements = DexiJsonAttributeElement.Name | DexiJsonAttributeElement.Id | DexiJsonAttributeElement.AsValue;
    }

    public void Assign(DexiJsonSettings aSettings)
    {
      IncludeModel = aSettings.IncludeModel;
      IncludeAlternatives = aSettings.IncludeAlternatives;
      IncludeTimeInfo = aSettings.IncludeTimeInfo;
      JsonIndent = aSettings.JsonIndent;
      UseDexiStringValues = aSettings.UseDexiStringValues;
      StructureFormat = aSettings.StructureFormat;
      ValueFormat = aSettings.ValueFormat;
      DistributionFormat = aSettings.DistributionFormat;
      ModelInputs = aSettings.ModelInputs;
      AlternativeInputs = aSettings.AlternativeInputs;
      FloatDecimals = aSettings.FloatDecimals;
      MembershipDecimals = aSettings.MembershipDecimals;
      AttributeTypes = aSettings.AttributeTypes;
      ModelElements = aSettings.ModelElements;
      AlternativeElements = aSettings.AlternativeElements;
    }

    /// <summary>
    /// Adding a type that is already in the mask changes nothing.
    /// </summary>
    public void AddType(DexiJsonAttributeType aType)
    {
      AttributeTypes |= aType;
    }

    public bool IncludesAttributeType(DexiJsonAttributeType aType)
    {
      return (AttributeTypes & aType) != 0;
    }

    /// <summary>
    /// Works on the mask passed in and returns the result without storing it, so the caller must
    /// assign it back, as in ModelElements = AddElement(ModelElements, aElement).
    /// </summary>
    public DexiJsonAttributeElement AddElement(DexiJsonAttributeElement aElements, DexiJsonAttributeElement aElement)
    {
      return aElements | aElement;
    }

    /// <summary>
    /// True when aElement shares any bit with aElements; with a combined aElement, one matching
    /// flag is enough.
    /// </summary>
    public bool IncludesElement(DexiJsonAttributeElement aElements, DexiJsonAttributeElement aElement)
    {
      return (aElements & aElement) != 0;
    }

    public void CollectUndoableObjects(List<IUndoable> aList)
    {
      UndoUtils.Include(aList, this);
    }

    /// <summary>
    /// Nullable comparisons treat two nulls as equal and a null as unequal to any value. A new
    /// option must be added here, in Assign and in SetDefaults, or undo will miss changes to it.
    /// </summary>
    public bool EqualStateAs(IUndoable aObj)
    {
      return aObj is DexiJsonSettings s &&
        IncludeModel == s.IncludeModel && IncludeAlternatives == s.IncludeAlternatives && IncludeTimeInfo == s.IncludeTimeInfo &&
        JsonIndent == s.JsonIndent && UseDexiStringValues == s.UseDexiStringValues && StructureFormat == s.StructureFormat &&
        ValueFormat == s.ValueFormat && DistributionFormat == s.DistributionFormat && ModelInputs == s.ModelInputs &&
        AlternativeInputs == s.AlternativeInputs && FloatDecimals == s.FloatDecimals && MembershipDecimals == s.MembershipDecimals &&
        AttributeTypes == s.AttributeTypes && ModelElements == s.ModelElements && AlternativeElements == s.AlternativeElements;
    }

    public IUndoable GetUndoState()
    {
      return new DexiJsonSettings(this);
    }

    /// <summary>
    /// Assign replaces every option, nulls included, so the saved state comes back whole.
    /// </summary>
    public void SetUndoState(IUndoable aState)
    {
      Assign((DexiJsonSettings)aState);
    }
  }
}
