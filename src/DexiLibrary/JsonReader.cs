/*
 * Reads alternatives and their attribute values from a JSON document into a DexiModel and reports
 * the outcome in a DexiJsonReaderResponse. LoadAlternativesFromString parses the text, checks for
 * a root object and an "alternatives" array, and loads the settings. It then hands each
 * alternative to LoadAlternative, which resolves each value entry to a basic attribute through
 * GetAttribute and decodes the value with LoadValue. The value format, structure and string mode
 * in fSettings control how values and nesting are read. Exceptions from any step become error
 * messages in the response. A plain statistics struct for model counts also sits here.
 */
using RemObjects.Elements.RTL;
using Utils = DexiUtils.Utils;

namespace DexiLibrary
{
  /// <summary>
  /// Typed access to the members of a parsed JSON object. A missing key, or a JSON null, reads
  /// as null.
  /// </summary>
  public class JsonReader
  {
    protected string ReadString(JsonObject aObj, string aKey)
    {
      return aObj[aKey]?.StringValue;
    }

    protected bool? ReadBool(JsonObject aObj, string aKey)
    {
      var node = aObj[aKey];
      // A boolean node is read through its numeric value, where nonzero means true. Any other node
      // type, including the string "true", gives null.
      return node is JsonBooleanValue ? node.FloatValue != 0 : (bool?)null;
    }

    /// <summary>
    /// Throws when the key holds something other than an array.
    /// </summary>
    protected JsonArray ReadArray(JsonObject aObj, string aKey)
    {
      var node = aObj[aKey];
      if (node == null || node is JsonNullValue)
        return null;
      if (!(node is JsonArray))
        throw new DexiJsonException(String.Format("Json array expected with key \"{0}\"", aKey));
      return node as JsonArray;
    }
  }

  public partial class DexiJsonReader : JsonReader
  {
    /// <summary>
    /// LoadSettings resets this to defaults on every load, so settings from an earlier document do
    /// not carry over.
    /// </summary>
    private DexiJsonSettings fSettings = new DexiJsonSettings();
    private DexiModel fModel;
    private DexiJsonReaderResponse fResponse;

    private struct AttributeIds
    {
      public string lLastId;
      public string lAnyId;
    }

    /// <summary>
    /// Records the most recently tried identifier and the first non-null one. Example: "path" "a/b"
    /// and "name" "x" both fail to match, giving lLastId "x" and lAnyId "a/b", so the error message
    /// quotes "a/b".
    /// </summary>
    private bool AssignId(ref AttributeIds aIds, string aId)
    {
      if (aId == null)
        return false;
      aIds.lLastId = aId;
      if (aIds.lAnyId == null)
        aIds.lAnyId = aId;
      return true;
    }

    /// <summary>
    /// The document's "settings" (as DexiJsonWriter writes them) over the defaults; a document
    /// without them is read with the defaults.
    /// </summary>
    protected void LoadSettings(JsonObject aObj)
    {
      fSettings.SetDefaults();
      var set = aObj["settings"] as JsonObject;
      if (set == null)
        return;
      DexiJsonStructureFormat structure;
      ValueStringType values;
      // A missing or unrecognised string makes TryParse fail, which keeps the default.
      if (System.Enum.TryParse(ReadString(set, "structure"), out structure))
        fSettings.StructureFormat = structure;
      if (System.Enum.TryParse(ReadString(set, "values"), out values))
        fSettings.ValueFormat = values;
      fSettings.UseDexiStringValues = ReadBool(set, "dexiStrings") ?? fSettings.UseDexiStringValues;
    }

    /// <summary>
    /// "distribution" holds a distribution (ReadDistr); "value" anything else: null for an
    /// undefined value, a DEXi string when the document says so, a number or [low, high] on a
    /// continuous scale, a single value or an array (set) on a discrete one. An entry with neither
    /// key leaves the attribute without a value. Values outside the scale are errors.
    /// </summary>
    protected void LoadValue(JsonObject aValObj, DexiAttribute aAtt, DexiAlternative aAlt)
    {
      var distr = aValObj["distribution"];
      var node = aValObj["value"];
      var meta = DexiValue.MetaClass.Instance;
      DexiValue val;
      // When both keys are present, "distribution" wins over "value".
      if (distr != null)
        val = ReadDistr(distr, aAtt);
      else if (node == null)
        return;
      else if (node is JsonNullValue)
        val = new DexiUndefinedValue();
      else if (fSettings.UseDexiStringValues == true)
        val = aAtt.IsContinuous ? meta.FromFltString(node.StringValue, true) : meta.FromIntString(node.StringValue, true);
      else if (aAtt.IsContinuous)
        val = node is JsonArray ? new DexiFltInterval(node[0].FloatValue, node[1].FloatValue) : (DexiValue)new DexiFltSingle(node.FloatValue);
      else
        val = node is JsonArray ? ReadSet(node, aAtt) : ReadSingle(node, aAtt);
      // Only discrete values are checked against the scale bounds; continuous values are stored
      // unchecked.
      if (val != null && !aAtt.IsContinuous && !DexiScale.ValueInScaleBounds(val, aAtt.Scale))
      {
        fResponse.AddError(String.Format("Value out of range for attribute \"{0}\"", aAtt.Name));
        val = null;
      }
      // A value that failed to decode leaves the attribute's earlier value in the alternative
      // untouched.
      if (val != null)
        aAlt[aAtt] = val;
    }

    protected DexiValue ReadSingle(JsonNode aNode, DexiAttribute aAtt)
    {
      DexiValue val = null;
      // In Text format the string is looked up as a category name; otherwise the node is an index.
      if (fSettings.ValueFormat == ValueStringType.Text)
      {
        var s = aNode.StringValue;
        var j = aAtt.Scale.IndexOfValue(s);
        if (j >= 0)
          val = new DexiIntSingle(j);
        else
          fResponse.AddError(String.Format("Undefined category for attribute \"{1}\": \"{0}\"", s, aAtt?.Name));
      }
      else
      {
        var i = aNode.IntegerValue;
        // One-based indices are shifted to zero-based, so 3 becomes category 2; Zero format uses
        // the number as given.
        if (fSettings.ValueFormat == ValueStringType.One)
          i--;
        val = new DexiIntSingle((int)i);
      }
      return val;
    }

    protected DexiValue ReadSet(JsonNode aNode, DexiAttribute aAtt)
    {
      DexiValue val = null;
      // A string is parsed straight into integers and skips ReadSingle, so no category-name lookup
      // or one-based shift is applied.
      if (aNode is JsonStringValue)
      {
        var s = aNode.StringValue;
        int[] iArr = Utils.StrToIntArray(s);
        val = new DexiIntSet(iArr);
      }
      else if (aNode is JsonArray)
      {
        var iArr = Utils.NewIntArray(aNode.Count, 0);
        for (int i = 0; i < iArr.Length; i++)
        {
          var curVal = ReadSingle(aNode[i], aAtt);
          // A single bad element discards the whole set; ReadSingle has already logged the error.
          if (curVal == null)
            return null;
          iArr[i] = curVal.AsInteger;
        }
        val = new DexiIntSet(iArr);
      }
      else
        fResponse.AddError(String.Format("Array expected for set-type values of attribute \"{0}\"", aAtt?.Name));
      return val;
    }

    protected DexiValue ReadDistr(JsonNode aNode, DexiAttribute aAtt)
    {
      DexiValue val = null;
      // The string and array forms give memberships by position starting at category 0.
      if (aNode is JsonStringValue)
      {
        var s = aNode.StringValue;
        double[] fArr = Utils.StrToFltArray(s, true);
        val = new DexiDistribution(0, fArr);
      }
      else if (aNode is JsonArray)
      {
        var fArr = Utils.NewFltArray(aNode.Count, 0);
        for (int i = 0; i < fArr.Length; i++)
        {
          JsonNode curVal = aNode[i];
          fArr[i] = curVal.FloatValue;
        }
        val = new DexiDistribution(0, fArr);
      }
      else if (aNode is JsonObject)
      {
        var _obj = aNode as JsonObject;
        // In the object form, categories not named as keys keep membership 0.
        var fArr = Utils.NewFltArray(aAtt.Scale.Count, 0);
        foreach (var n in _obj.Keys)
        {
          int? index = null;
          // Keys are mapped according to ValueFormat. Example: in One format, {"2": 0.5} on a
          // three-value scale gives [0, 0.5, 0]. With any other format the index stays null and
          // the range test fails.
          if (fSettings.ValueFormat == ValueStringType.Zero)
            index = Utils.StrToInt(n);
          else if (fSettings.ValueFormat == ValueStringType.One)
            index = Utils.StrToInt(n) - 1;
          else if (fSettings.ValueFormat == ValueStringType.Text)
            index = aAtt.Scale.IndexOfValue(n);
          // An out-of-range or unknown key rejects the whole distribution.
          if (index >= 0 && index < aAtt.Scale.Count)
            fArr[index.Value] = _obj[n].FloatValue;
          else
          {
            fResponse.AddError(String.Format("Value {1} is out of range for attribute \"{0}\"", aAtt?.Name, n));
            return null;
          }
        }
        val = new DexiDistribution(0, fArr);
      }
      else
        fResponse.AddError(String.Format("Value distribution expected at attribute \"{0}\"", aAtt?.Name));
      return val;
    }

    /// <summary>
    /// Identifiers are tried in the order id, path, name, indices, and the first one that resolves
    /// stops the search.
    /// </summary>
    protected DexiAttribute GetAttribute(JsonObject aValObj)
    {
      var ids = default(AttributeIds);
      DexiAttribute att = null;
      ids.lAnyId = null;
      // attribute is specified by any identifier
      if (AssignId(ref ids, ReadString(aValObj, "id")))
        att = fModel.AttributeByID(ids.lLastId);
      if (att == null && AssignId(ref ids, ReadString(aValObj, "path")))
        att = fModel.AttributeByPath(ids.lLastId);
      if (att == null && AssignId(ref ids, ReadString(aValObj, "name")))
        att = fModel.AttributeByName(ids.lLastId, 0);
      if (att == null && AssignId(ref ids, ReadString(aValObj, "indices")))
        att = fModel.AttributeByIndices(Utils.StrToIntArray(ids.lLastId));
      if (att == null)
        fResponse.AddError(String.Format("Attribute not found: \"{0}\"", ids.lAnyId));
      // A non-basic attribute is dropped without any further error message, so its value is not
      // loaded.
      if (!DexiAttribute.MetaClass.Instance.AttributeIsBasic(att))
        att = null;
      // Marks the attribute as seen for this alternative so the response can report missing and
      // duplicate inputs.
      fResponse.ResolveAttribute(att);
      return att;
    }

    protected void LoadAttribute(JsonObject aValObj, DexiAlternative aAlt)
    {
      var att = GetAttribute(aValObj);
      if (att != null)
        LoadValue(aValObj, att, aAlt);
      // In Recursive structure, nested "inputs" are read even when the entry's own attribute was
      // not found.
      if (fSettings.StructureFormat == DexiJsonStructureFormat.Recursive)
      {
        var arr = ReadArray(aValObj, "inputs");
        if (arr != null)
          foreach (var i in arr)
          {
            if (!(i is JsonObject))
              throw new System.Exception(String.Format("Json object expected with key \"{0}\"", "inputs"));
            LoadAttribute(i as JsonObject, aAlt);
          }
      }
    }

    protected void LoadAlternative(JsonObject aAltObj)
    {
      var name = ReadString(aAltObj, "name");
      var desc = ReadString(aAltObj, "description");
      // Opened before the try block and closed in finally, so the missing and duplicate warnings
      // are still issued when an exception propagates out of value loading.
      fResponse.OpenAlternative(name, fModel);
      try
      {
        var alt = new DexiAlternative(name, desc);
        var arr = ReadArray(aAltObj, "values");
        if (arr != null)
        {
          foreach (var i in arr)
          {
            if (!(i is JsonObject))
              throw new System.Exception(String.Format("Json object expected with key \"{0}\"", "values"));
            LoadAttribute(i as JsonObject, alt);
          }
          // An alternative is added only when it has a "values" array, and only if no exception
          // was thrown while loading it.
          fResponse.AddAlternative(alt);
        }
      }
      finally
      {
        fResponse.CloseAlternative();
      }
    }

    protected void LoadAlternatives(JsonArray aArray)
    {
      if (aArray == null)
        return;
      foreach (var a in aArray.Items)
      {
        if (!(a is JsonObject))
          throw new System.Exception(String.Format("Json object expected with key \"{0}\"", "alternatives"));
        LoadAlternative(a as JsonObject);
      }
    }

    public DexiJsonReaderResponse LoadAlternativesFromString(string aString, DexiModel aModel)
    {
      DexiJsonReaderResponse result = null;
      try
      {
        fModel = aModel;
        fResponse = new DexiJsonReaderResponse();
        result = fResponse;
        var jDoc = JsonNode.FromString(aString);                //parse string
        if (!(jDoc is JsonObject))
          throw new DexiJsonException(String.Format("Json object expected with key \"{0}\"", "JsonDocument.Root"));
        var jAlts = jDoc["alternatives"];
        // A document without "alternatives" returns a successful, empty response, and its settings
        // are never read.
        if (jAlts == null) return result;
        if (!(jAlts is JsonArray))
          throw new DexiJsonException(String.Format("Json array expected with key \"{0}\"", "alternatives"));
        // Settings must be loaded before any alternative because value decoding reads fSettings.
        LoadSettings(jDoc as JsonObject);                    // must be here so setting works!
        LoadAlternatives(jAlts as JsonArray);
      }
      catch (System.Exception e)
      {
        // Any failure ends the load with an error and clears Success. Alternatives added before
        // the failure stay in the response.
        fResponse.AddError(e.Message);
      }
      return result;
    }

    public DexiJsonReaderResponse LoadAlternativesFromFile(string aFileName, DexiModel aModel)
    {
      DexiJsonReaderResponse result;
      try
      {
        var s = File.ReadText(aFileName);
        result = LoadAlternativesFromString(s, aModel);
      }
      catch (System.Exception e)
      {
        // A file read failure yields a fresh response carrying only that error.
        result = new DexiJsonReaderResponse();
        result.AddError(e.Message);
      }
      return result;
    }
  }

  public struct DexiModelStatistics
  {
    public int Attributes;
    public int BasicAttributes;
    public int AggregateAttributes;
    public int LinkedAttributes;
    public int Scales;
    public int DiscrScales;
    public int ContScales;
    public int UndefScales;
    public int Functions;
    public int TabularFunctions;
    public int DiscretizeFunctions;
    public int UndefFunctions;
    public int Alternatives;
    public int Depth;
    public double Width;
    public int MinWidth;
    public int MaxWidth;
    public double Rules;
    public int MinRules;
    public int MaxRules;

    /// <summary>
    /// Delegates to Clear so that a new instance starts with the same sentinel values.
    /// </summary>
    public DexiModelStatistics()
    {
      Clear();
    }

    public void Clear()
    {
      Attributes = 0;
      BasicAttributes = 0;
      AggregateAttributes = 0;
      LinkedAttributes = 0;
      Scales = 0;
      DiscrScales = 0;
      ContScales = 0;
      UndefScales = 0;
      Functions = 0;
      TabularFunctions = 0;
      DiscretizeFunctions = 0;
      UndefFunctions = 0;
      Alternatives = 0;
      Depth = 0;
      Width = 0;
      // Minimums start at int.MaxValue and maximums at int.MinValue, so the first observed value
      // replaces both.
      MinWidth = int.MaxValue;
      MaxWidth = int.MinValue;
      Rules = 0;
      MinRules = int.MaxValue;
      MaxRules = int.MinValue;
    }
  }
}
