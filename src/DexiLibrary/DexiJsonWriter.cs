/*
 * Builds a JSON document for the model and its selected alternatives as an in-memory tree of
 * ordered objects, lists and scalars, then turns that tree into text itself. The constructor fills
 * every unset option from the defaults and prepares a value formatter from them. WriteToString
 * assembles the time, settings, model and alternatives sections. Attributes and Attribute produce
 * the attribute entries, while Scale, Function and AddValue encode the nested parts. Write and
 * Block then walk the tree recursively, and Quote escapes every string and key.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using DexiUtils;

namespace DexiLibrary
{
  /// <summary>
  /// <para>Writes a model and/or its alternatives as JSON, as DexiJsonSettings say; DexiJsonReader
  /// reads the alternatives back. The document:</para>
  /// <para>{ "time", "settings": {"structure", "values", "distributions", "dexiStrings"},
  /// "model": {"name", "description", "attributes": [...]},
  /// "alternatives": [{"name", "description", "values": [...]}] }</para>
  /// <para>Each attribute entry holds the chosen elements: "name", "description", "id", "path",
  /// "indices", "type", "indent", "level", in the model "scale" and "function", in alternatives
  /// "text" (AsString) and "value" or "distribution" (AsValue). Flat structure lists the attributes
  /// of the chosen types in tree order, with their "inputs" as a list of positions in that array
  /// or as IDs; Recursive structure nests every attribute's inputs in "inputs".</para>
  /// </summary>
  public class DexiJsonWriter
  {
    private DexiModel fModel;
    private DexiJsonSettings fSettings;
    /// <summary>
    /// Formatter built from the completed settings; it gives the "text" element whenever
    /// UseDexiStringValues is not true.
    /// </summary>
    private DexiScaleStrings fStrings;

    /// <summary>A JSON object whose members keep their order.</summary>
    private class JObj : List<KeyValuePair<string, object>>
    {
      /// <summary>
      /// Lets collection initializers write { "key", value } pairs in order. Keys are not checked,
      /// so adding a key twice writes it twice.
      /// </summary>
      public void Add(string aKey, object aValue) => Add(new KeyValuePair<string, object>(aKey, aValue));
    }

    /// <summary>
    /// Options left unset (null) in aSettings, or a null aSettings, take the defaults.
    /// </summary>
    public DexiJsonWriter(DexiModel aModel, DexiJsonSettings aSettings)
    {
      fModel = aModel;
      // def holds the defaults. The settings start from aSettings, or from def when that is null,
      // and each ??= below fills only the options still null, so all later .Value reads succeed.
      var def = new DexiJsonSettings(null);
      fSettings = new DexiJsonSettings(aSettings ?? def);
      fSettings.IncludeModel ??= def.IncludeModel;
      fSettings.IncludeAlternatives ??= def.IncludeAlternatives;
      fSettings.IncludeTimeInfo ??= def.IncludeTimeInfo;
      fSettings.JsonIndent ??= def.JsonIndent;
      fSettings.UseDexiStringValues ??= def.UseDexiStringValues;
      fSettings.StructureFormat ??= def.StructureFormat;
      fSettings.ValueFormat ??= def.ValueFormat;
      fSettings.DistributionFormat ??= def.DistributionFormat;
      fSettings.ModelInputs ??= def.ModelInputs;
      fSettings.AlternativeInputs ??= def.AlternativeInputs;
      fSettings.FloatDecimals ??= def.FloatDecimals;
      fSettings.MembershipDecimals ??= def.MembershipDecimals;
      // Reads values already filled above, so this must stay after the ??= lines.
      fStrings = new DexiScaleStrings(true, fSettings.ValueFormat.Value, fSettings.FloatDecimals.Value)
        { MemDecimals = fSettings.MembershipDecimals.Value };
    }

    private bool Recursive => fSettings.StructureFormat == DexiJsonStructureFormat.Recursive;

    private bool Has(DexiJsonAttributeElement aElements, DexiJsonAttributeElement aElement) =>
      fSettings.IncludesElement(aElements, aElement);

    /// <summary>
    /// Attributes without inputs may give null here; the empty list lets callers enumerate and
    /// index without checks.
    /// </summary>
    private static List<DexiAttribute> Inputs(DexiAttribute aAtt) => aAtt.AllInputs() ?? new List<DexiAttribute>();

    /// <summary>
    /// A null or negative decimal count keeps full precision, because a null int? compared with
    /// &gt;= 0 is false. For example, Num(3.14159, 2) gives 3.14 and Num(3.14159, null) gives
    /// 3.14159.
    /// </summary>
    private static double Num(double aFlt, int? aDecimals) => aDecimals >= 0 ? Math.Round(aFlt, aDecimals.Value) : aFlt;

    public string WriteToString()
    {
      var doc = new JObj();
      // The options are nullable, hence the == true tests. "s" is the sortable local time without
      // a zone.
      if (fSettings.IncludeTimeInfo == true)
        doc.Add("time", DateTime.Now.ToString("s", CultureInfo.InvariantCulture));
      // The settings section is always written so a reader knows how the values below are encoded.
      doc.Add("settings", new JObj {
        { "structure", fSettings.StructureFormat.ToString() }, { "values", fSettings.ValueFormat.ToString() },
        { "distributions", fSettings.DistributionFormat.ToString() }, { "dexiStrings", fSettings.UseDexiStringValues } });
      if (fSettings.IncludeModel == true)
        doc.Add("model", new JObj { { "name", fModel.Name }, { "description", fModel.Description },
          { "attributes", Attributes(-1, fSettings.ModelElements, fSettings.ModelInputs.Value) } });
      if (fSettings.IncludeAlternatives == true)
      {
        var alts = new List<object>();
        // Every index is visited, but only alternatives left true in Selected are written; reading
        // Selected renews it when the count has changed.
        for (int i = 0; i < fModel.AltCount; i++)
          if (fModel.Selected[i])
            alts.Add(new JObj { { "name", fModel.AltNames[i].Name }, { "description", fModel.AltNames[i].Description },
              { "values", Attributes(i, fSettings.AlternativeElements, fSettings.AlternativeInputs.Value) } });
        // Written even when nothing is selected, as an empty array.
        doc.Add("alternatives", alts);
      }
      var sb = new StringBuilder();
      Write(sb, doc, 0);
      return sb.ToString();
    }

    public void WriteToFile(string aFileName)
    {
      System.IO.File.WriteAllText(aFileName, WriteToString());
    }

    /// <summary>The attribute entries of the model (aAlt &lt; 0) or of alternative aAlt.</summary>
    private List<object> Attributes(int aAlt, DexiJsonAttributeElement aElements, DexiJsonInputs aInputs)
    {
      // Recursive form: the entries are the root's inputs, each nesting its own. Neither the
      // attribute-type filter nor aInputs applies here.
      if (Recursive)
        return Inputs(fModel.Root).Select(a => (object)Attribute(a, aAlt, aElements)).ToList();
      // Flat form: all attributes under the root, filtered by type. Linked is tested before
      // aggregate, so a linked attribute counts only as Linked.
      var atts = fModel.Root.CollectInputs().Where(a =>
        fSettings.IncludesAttributeType(a.IsLinked ? DexiJsonAttributeType.Linked :
          a.IsAggregate ? DexiJsonAttributeType.Aggregate : DexiJsonAttributeType.Basic)).ToList();
      var result = new List<object>();
      foreach (var att in atts)
      {
        var obj = Attribute(att, aAlt, aElements);
        if (aInputs == DexiJsonInputs.List)
          obj.Add("inputs", string.Join(",", Inputs(att).Select(a => atts.IndexOf(a)).Where(i => i >= 0)));
        else if (aInputs == DexiJsonInputs.IDs)
          obj.Add("inputs", Inputs(att).Select(a => (object)a.ID).ToList());
        result.Add(obj);
      }
      return result;
    }

    private JObj Attribute(DexiAttribute aAtt, int aAlt, DexiJsonAttributeElement aElements)
    {
      var obj = new JObj();
      if (Has(aElements, DexiJsonAttributeElement.Name))
        obj.Add("name", aAtt.Name);
      if (Has(aElements, DexiJsonAttributeElement.Description))
        obj.Add("description", aAtt.Description);
      if (Has(aElements, DexiJsonAttributeElement.Id))
        obj.Add("id", aAtt.ID);
      if (Has(aElements, DexiJsonAttributeElement.Path))
        obj.Add("path", DexiModel.AttributePath(aAtt));
      if (Has(aElements, DexiJsonAttributeElement.Indices))
        obj.Add("indices", Utils.IntArrayToStr(aAtt.ParentIndices()));
      if (Has(aElements, DexiJsonAttributeElement.Type))
        obj.Add("type", aAtt.IsLinked ? "linked" : aAtt.IsAggregate ? "aggregate" : "basic");
      if (Has(aElements, DexiJsonAttributeElement.Indent))
        obj.Add("indent", aAtt.TreeIndent());
      if (Has(aElements, DexiJsonAttributeElement.Level))
        obj.Add("level", aAtt.Level);
      // aAlt < 0 selects the model form (scale and function); otherwise the alternative's value is
      // written.
      if (aAlt < 0)
      {
        if (Has(aElements, DexiJsonAttributeElement.Scale) && aAtt.Scale != null)
          obj.Add("scale", Scale(aAtt.Scale));
        if (Has(aElements, DexiJsonAttributeElement.Funct) && aAtt.Funct != null)
          obj.Add("function", Function(aAtt.Funct));
      }
      else
      {
        // Fetched once and shared by the "text" and "value" elements.
        var val = fModel[aAlt, aAtt];
        if (Has(aElements, DexiJsonAttributeElement.AsString))
          obj.Add("text", fSettings.UseDexiStringValues == true ? DexiString(aAtt, val) : fStrings.ValueOnScaleComposite(val, aAtt.Scale).AsString);
        if (Has(aElements, DexiJsonAttributeElement.AsValue))
          AddValue(obj, aAtt, val);
      }
      // Nesting passes the same alternative and elements down; only the recursive form nests.
      if (Recursive && aAtt.InpCount > 0)
        obj.Add("inputs", Inputs(aAtt).Select(a => (object)Attribute(a, aAlt, aElements)).ToList());
      return obj;
    }

    /// <summary>
    /// Continuous attributes round to FloatDecimals, all others to MembershipDecimals.
    /// </summary>
    private string DexiString(DexiAttribute aAtt, DexiValue aValue) =>
      DexiValue.MetaClass.Instance.ToString(aValue, true, aAtt.IsContinuous ? fSettings.FloatDecimals.Value : fSettings.MembershipDecimals.Value);

    /// <summary>Value index aIdx of aAtt as ValueFormat says: a name, or a number from 0 or 1.</summary>
    private object Single(DexiAttribute aAtt, int aIdx) =>
      fSettings.ValueFormat == ValueStringType.Text && aAtt.Scale is DexiDiscreteScale scl ? scl[aIdx] :
      fSettings.ValueFormat == ValueStringType.One ? aIdx + 1 : (object)aIdx;

    /// <summary>The encoding that DexiJsonReader.LoadValue reads.</summary>
    private void AddValue(JObj aObj, DexiAttribute aAtt, DexiValue aValue)
    {
      // Checks run in order: undefined gives null, and DEXi strings take precedence over every
      // numeric encoding.
      if (DexiValue.ValueIsUndefined(aValue))
        aObj.Add("value", null);
      else if (fSettings.UseDexiStringValues == true)
        aObj.Add("value", DexiString(aAtt, aValue));
      else if (aValue.IsFloat)
        aObj.Add("value", aValue.IsSingle ? Num(aValue.AsFloat, fSettings.FloatDecimals) :
          (object)new List<object> { Num(aValue.LowFloat, fSettings.FloatDecimals), Num(aValue.HighFloat, fSettings.FloatDecimals) });
      else if (aValue.IsSingle)
        aObj.Add("value", Single(aAtt, aValue.AsInteger));
      else if (aValue.IsSet)
        aObj.Add("value", aValue.AsIntSet.Select(i => Single(aAtt, i)).ToList());
      else
      {
        var distr = aValue.AsDistribution;
        // Memberships run from index 0 through the distribution's highest index, rounded to
        // MembershipDecimals.
        var mems = Enumerable.Range(0, Values.DistrHighIndex(distr) + 1).Select(i => Num(Values.GetDistribution(distr, i), fSettings.MembershipDecimals));
        if (fSettings.DistributionFormat == DexiJsonDistributionFormat.Distr)
          aObj.Add("distribution", mems.Select(m => (object)m).ToList());
        else
        {
          var dict = new JObj();
          // Only members above zero are kept, keyed by their value text. For example, memberships
          // [0, 0.4, 0.6] with 0-based indices give {"1":0.4,"2":0.6}.
          foreach (var i in mems.Select((m, i) => m > 0 ? i : -1).Where(i => i >= 0))
            dict.Add(Single(aAtt, i).ToString(), Num(Values.GetDistribution(distr, i), fSettings.MembershipDecimals));
          aObj.Add("distribution", dict);
        }
      }
    }

    private JObj Scale(DexiScale aScale)
    {
      var obj = new JObj { { "type", aScale.IsContinuous ? "continuous" : "discrete" }, { "order", aScale.Order.ToString() } };
      if (!string.IsNullOrEmpty(aScale.ScaleUnit))
        obj.Add("unit", aScale.ScaleUnit);
      if (aScale is DexiDiscreteScale scl)
        obj.Add("values", scl.ScaleValues.Select((v, i) => (object)new JObj { { "name", v.Name }, { "description", v.Description },
          { "category", new[] { "bad", "neutral", "good" }[scl.Category(i) + 1] } }).ToList());
      else
      {
        // Infinite bounds are left out, so an open side simply has no key.
        if (!double.IsInfinity(aScale.Bad))
          obj.Add("bad", aScale.Bad);
        if (!double.IsInfinity(aScale.Good))
          obj.Add("good", aScale.Good);
      }
      return obj;
    }

    private JObj Function(DexiFunction aFunct)
    {
      var att = aFunct.Attribute;
      var result = new JObj();
      if (aFunct is DexiTabularFunction tab)
      {
        var inps = Inputs(att);
        result.Add("type", "tabular");
        result.Add("rules", Enumerable.Range(0, tab.Count).Select(r => {
          // Argument a of each rule is encoded on the scale of input a, so rule arguments follow
          // the input order.
          var rule = new JObj { { "arguments", tab.get_ArgValues(r).Select((v, a) => Single(inps[a], v)).ToList() } };
          // The rule's value is encoded exactly like an alternative's value, on the function's own
          // attribute.
          AddValue(rule, att, tab.get_RuleValue(r));
          rule.Add("entered", tab.get_RuleEntered(r));
          return (object)rule;
        }).ToList());
      }
      else if (aFunct is DexiDiscretizeFunction dsc)
      {
        result.Add("type", "discretize");
        result.Add("intervals", Enumerable.Range(0, dsc.IntervalCount).Select(i => {
          DexiBound low = dsc.IntervalLowBound[i], high = dsc.IntervalHighBound[i];
          var obj = new JObj();
          // Open (infinite) interval ends are omitted, as in Scale.
          if (!double.IsInfinity(low.Bound))
            obj.Add("low", new JObj { { "bound", low.Bound }, { "association", low.Association.ToString() } });
          if (!double.IsInfinity(high.Bound))
            obj.Add("high", new JObj { { "bound", high.Bound }, { "association", high.Association.ToString() } });
          AddValue(obj, att, dsc.IntervalValue[i]);
          obj.Add("entered", dsc.IntervalEntered[i]);
          return (object)obj;
        }).ToList());
      }
      // Any other function kind yields an empty object.
      return result;
    }

    private static string Quote(string aStr)
    {
      var sb = new StringBuilder("\"");
      foreach (var c in aStr ?? "")
        if (c == '"' || c == '\\')
          sb.Append('\\').Append(c);
        else if (c < ' ')
          sb.AppendFormat("\\u{0:x4}", (int)c);
        else
          sb.Append(c);
      return sb.Append('"').ToString();
    }

    private void Write(StringBuilder aSb, object aValue, int aLevel)
    {
      // Only these types produce text, and any other value writes nothing. Builders therefore add
      // only strings, bools, doubles, ints, JObj or List<object>.
      switch (aValue)
      {
        case null: aSb.Append("null"); break;
        case string s: aSb.Append(Quote(s)); break;
        case bool b: aSb.Append(b ? "true" : "false"); break;
        // "R" round-trips the double, and the invariant culture keeps the decimal point a dot.
        case double d: aSb.Append(d.ToString("R", CultureInfo.InvariantCulture)); break;
        case int i: aSb.Append(Utils.IntToStr(i)); break;
        // The key is quoted and followed by a colon. The value gets level l, which Block has
        // already raised by one.
        case JObj o: Block(aSb, "{", "}", o, aLevel, (p, l) => { aSb.Append(Quote(p.Key)).Append(":"); Write(aSb, p.Value, l); }); break;
        case List<object> a: Block(aSb, "[", "]", a, aLevel, (v, l) => Write(aSb, v, l)); break;
      }
    }

    /// <summary>
    /// A comma precedes every item after the first. With indentation on, each item starts a new
    /// line at 2*(level+1) spaces, and the closer sits at 2*level. Empty containers stay {} or [].
    /// For example, an object at level 0 with one member writes {, a newline, two spaces, "a":1, a
    /// newline and }.
    /// </summary>
    private void Block<T>(StringBuilder aSb, string aOpen, string aClose, List<T> aItems, int aLevel, Action<T, int> aWrite)
    {
      var indent = fSettings.JsonIndent == true;
      aSb.Append(aOpen);
      for (int i = 0; i < aItems.Count; i++)
      {
        aSb.Append(i > 0 ? "," : "");
        if (indent)
          aSb.Append(Environment.NewLine).Append(' ', 2 * (aLevel + 1));
        aWrite(aItems[i], aLevel + 1);
      }
      if (indent && aItems.Count > 0)
        aSb.Append(Environment.NewLine).Append(' ', 2 * aLevel);
      aSb.Append(aClose);
    }
  }
}
