using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Xml;
using DexiUtils;

namespace DexiLibrary {
  /// <summary>
  /// <para>Reads and writes a model as XML: the model file (*.dxi, root element MODEL) and the
  /// subtree copy text (root element SUBTREE). The form is plain: one element per item, named in
  /// capitals, with the text of values as DexiValue writes them (invariant) and numbers invariant.</para>
  /// <para>MODEL holds NAME, DESCRIPTION, SETTINGS, CHARTPARAMETERS, DEFAULTSCALE, one ALTERNATIVE
  /// (NAME, DESCRIPTION) per alternative, the top ATTRIBUTEs, INPUTORDER and the report groups
  /// (REPORT). ATTRIBUTE holds NAME, DESCRIPTION, ID, SCALE, TABULAR or DISCRETIZE, LINK, one
  /// ALTVALUE per alternative and its input ATTRIBUTEs.</para>
  /// <para>Attributes are referred to (links, report roots and selections, input order) by their
  /// input indices from the tree's root joined with '.', e.g. "0.2"; "" is the root itself.
  /// Property sets (settings, report and chart parameters, report format) are written property by
  /// property, an element named after each property; settings and report parameters only where
  /// they differ from the defaults.</para>
  /// </summary>
  public class DexiModelXml : DexiXmlHandler {
    private readonly DexiModel fModel;
    private DexiAttribute fBase;
    private readonly List<(DexiAttribute Att, string Ref)> fLinks = new List<(DexiAttribute, string)>();

    private static readonly CultureInfo Inv = CultureInfo.InvariantCulture;
    private static readonly Type[] NestedTypes = { typeof(DexiJsonSettings), typeof(RptFormatSettings) };

    public DexiModelXml(DexiModel aModel) {
      fModel = aModel;
      fBase = aModel.Root;
    }

    // ---------- model ----------

    public override void WriteXml(XmlElement aXml) {
      Add(aXml, "NAME", fModel.Name);
      AddText(aXml, "DESCRIPTION", fModel.Description);
      WriteProperties(Add(aXml, "SETTINGS"), fModel.Settings, new DexiSettings());
      if (fModel.ChartParameters != null)
        WriteSelection(Add(aXml, "CHARTPARAMETERS"), fModel.ChartParameters, null);
      if (fModel.DefaultScale != null)
        WriteScale(Add(aXml, "DEFAULTSCALE"), fModel.DefaultScale);
      foreach (var lAlt in fModel.AltNames) {
        var lXml = Add(aXml, "ALTERNATIVE");
        Add(lXml, "NAME", lAlt.Name);
        AddText(lXml, "DESCRIPTION", lAlt.Description);
      }
      for (var i = 0; i < fModel.Root.InpCount; i++)
        WriteAttribute(aXml, fModel.Root[i]);
      if (fModel.InputAttributeOrder != null)
        Add(aXml, "INPUTORDER", string.Join(";", fModel.InputAttributeOrder.Select(Ref)));
      foreach (var lGroup in fModel.Reports)
        WriteReport(aXml, lGroup);
    }

    /// <summary>Replaces the model's tree, alternatives and reports with those in aXml.</summary>
    public override void ReadXml(XmlElement aXml) {
      if (aXml.Name != "MODEL")
        throw new EDexiError("The file does not hold a model");
      fModel.Name = Text(aXml, "NAME") ?? "";
      fModel.Description = Text(aXml, "DESCRIPTION") ?? "";
      fModel.Settings = new DexiSettings();
      if (aXml["SETTINGS"] != null)
        ReadProperties(aXml["SETTINGS"], fModel.Settings);
      if (aXml["CHARTPARAMETERS"] != null)
        ReadSelection(aXml["CHARTPARAMETERS"], fModel.ChartParameters);
      if (aXml["DEFAULTSCALE"] != null)
        fModel.DefaultScale = ReadScale(aXml["DEFAULTSCALE"]);
      fModel.AltNames.Clear();
      foreach (var lXml in Elements(aXml, "ALTERNATIVE"))
        fModel.AltNames.Add(new DexiObject(Text(lXml, "NAME") ?? "", Text(lXml, "DESCRIPTION") ?? ""));
      fModel.Root.DeleteInputs();
      foreach (var lXml in Elements(aXml, "ATTRIBUTE"))
        fModel.Root.AddInput(ReadAttribute(lXml));
      ResolveLinks(fModel.Root);
      foreach (var lAtt in fModel.Root.CollectInputs(true))
        lAtt.CleanAltValues(fModel.AltCount);
      fModel.InputAttributeOrder = aXml["INPUTORDER"] == null ? null : Refs(aXml["INPUTORDER"].InnerText);
      fModel.Reports.Clear();
      foreach (var lXml in Elements(aXml, "REPORT"))
        if (ReadReport(lXml, null) is DexiReportGroup lGroup)
          fModel.Reports.Add(lGroup);
    }

    // ---------- subtree ----------

    /// <summary>aAtt and its subtree in aXml; links are kept only inside the subtree.</summary>
    public void WriteSubtree(XmlElement aXml, DexiAttribute aAtt) {
      fBase = aAtt;
      WriteAttribute(aXml, aAtt);
    }

    /// <summary>
    /// A new, unattached subtree from the first ATTRIBUTE in aXml, with one value per model
    /// alternative; null when there is none.
    /// </summary>
    public DexiAttribute ReadSubtree(XmlElement aXml) {
      var lXml = aXml["ATTRIBUTE"];
      if (lXml == null)
        return null;
      var lAtt = ReadAttribute(lXml);
      ResolveLinks(lAtt);
      foreach (var lInp in lAtt.CollectInputs(true))
        lInp.CleanAltValues(fModel.AltCount);
      return lAtt;
    }

    // ---------- attributes, scales, functions ----------

    private void WriteAttribute(XmlElement aParent, DexiAttribute aAtt) {
      var lXml = Add(aParent, "ATTRIBUTE");
      Add(lXml, "NAME", aAtt.Name);
      AddText(lXml, "DESCRIPTION", aAtt.Description);
      AddText(lXml, "ID", aAtt.ID);
      if (aAtt.Scale != null)
        WriteScale(Add(lXml, "SCALE"), aAtt.Scale);
      if (aAtt.Funct is DexiTabularFunction lTab)
        WriteTabular(Add(lXml, "TABULAR"), lTab);
      else if (aAtt.Funct is DexiDiscretizeFunction lDisc)
        WriteDiscretize(Add(lXml, "DISCRETIZE"), lDisc);
      if (Ref(aAtt.Link) is string lLink)
        Add(lXml, "LINK", lLink);
      for (var i = 0; i < aAtt.AltCount; i++)
        Add(lXml, "ALTVALUE", aAtt.get_AltText(i));
      for (var i = 0; i < aAtt.InpCount; i++)
        WriteAttribute(lXml, aAtt[i]);
    }

    /// <summary>The inputs are read before the function, which is built on their scales.</summary>
    private DexiAttribute ReadAttribute(XmlElement aXml) {
      var lAtt = new DexiAttribute(Text(aXml, "NAME") ?? "", Text(aXml, "DESCRIPTION") ?? "");
      lAtt.ID = Text(aXml, "ID");
      if (aXml["SCALE"] != null)
        lAtt.Scale = ReadScale(aXml["SCALE"]);
      foreach (var lXml in Elements(aXml, "ATTRIBUTE"))
        lAtt.AddInput(ReadAttribute(lXml));
      if (aXml["TABULAR"] != null)
        lAtt.Funct = ReadTabular(aXml["TABULAR"], lAtt);
      else if (aXml["DISCRETIZE"] != null)
        lAtt.Funct = ReadDiscretize(aXml["DISCRETIZE"], lAtt);
      if (aXml["LINK"] != null)
        fLinks.Add((lAtt, aXml["LINK"].InnerText));
      foreach (var lXml in Elements(aXml, "ALTVALUE"))
        lAtt.set_AltText(lAtt.AddAltValue(null), lXml.InnerText);
      return lAtt;
    }

    private void ResolveLinks(DexiAttribute aBase) {
      fBase = aBase;
      foreach (var lLink in fLinks)
        lLink.Att.Link = Att(lLink.Ref);
      fLinks.Clear();
    }

    /// <summary>TYPE is Discrete or Continuous; BGLOW/BGHIGH are the bad/good thresholds.</summary>
    private static void WriteScale(XmlElement aXml, DexiScale aScale) {
      Add(aXml, "TYPE", aScale.IsContinuous ? "Continuous" : "Discrete");
      AddText(aXml, "NAME", aScale.Name);
      AddText(aXml, "DESCRIPTION", aScale.Description);
      Add(aXml, "ORDER", aScale.Order.ToString());
      AddText(aXml, "UNIT", aScale.ScaleUnit);
      Add(aXml, "INTERVAL", ToText(aScale.IsInterval));
      Add(aXml, "BGLOW", ToText(aScale.BGLow));
      Add(aXml, "BGHIGH", ToText(aScale.BGHigh));
      Add(aXml, "DECIMALS", ToText(aScale.FltDecimals));
      if (aScale is DexiDiscreteScale lScale)
        foreach (var lVal in lScale.ScaleValues) {
          var lXml = Add(aXml, "VALUE");
          Add(lXml, "NAME", lVal.Name);
          AddText(lXml, "DESCRIPTION", lVal.Description);
          if (lVal.Color != null)
            Add(lXml, "COLOR", ToText(lVal.Color));
        }
    }

    private static DexiScale ReadScale(XmlElement aXml) {
      DexiScale lScale;
      if (Text(aXml, "TYPE") == "Continuous")
        lScale = new DexiContinuousScale();
      else {
        var lDisc = new DexiDiscreteScale();
        foreach (var lXml in Elements(aXml, "VALUE"))
          lDisc.ScaleValues.Add(new DexiScaleValue(Text(lXml, "NAME") ?? "", Text(lXml, "DESCRIPTION") ?? "") {
            Color = lXml["COLOR"] == null ? null : new ColorInfo(lXml["COLOR"].InnerText)
          });
        lScale = lDisc;
      }
      lScale.Name = Text(aXml, "NAME") ?? "";
      lScale.Description = Text(aXml, "DESCRIPTION") ?? "";
      lScale.Order = (DexiOrder)Enum.Parse(typeof(DexiOrder), Text(aXml, "ORDER"));
      lScale.ScaleUnit = Text(aXml, "UNIT") ?? "";
      lScale.IsInterval = (bool)FromText(Text(aXml, "INTERVAL"), typeof(bool));
      lScale.BGLow = Flt(Text(aXml, "BGLOW"));
      lScale.BGHigh = Flt(Text(aXml, "BGHIGH"));
      lScale.FltDecimals = (int)FromText(Text(aXml, "DECIMALS"), typeof(int));
      return lScale;
    }

    /// <summary>One RULE per rule, in the table's order; entered="false" marks rules not entered.</summary>
    private static void WriteTabular(XmlElement aXml, DexiTabularFunction aFunct) {
      Add(aXml, "ROUNDING", ToText(aFunct.Rounding));
      Add(aXml, "USEWEIGHTS", ToText(aFunct.UseWeights));
      Add(aXml, "WEIGHTS", ToText(aFunct.RequiredWeights));
      for (var r = 0; r < aFunct.Count; r++)
        AddItem(aXml, "RULE", aFunct.get_RuleValue(r), aFunct.get_RuleEntered(r));
    }

    private static DexiTabularFunction ReadTabular(XmlElement aXml, DexiAttribute aAtt) {
      var lFunct = new DexiTabularFunction(aAtt);
      lFunct.Rounding = (int)FromText(Text(aXml, "ROUNDING"), typeof(int));
      lFunct.UseWeights = (bool)FromText(Text(aXml, "USEWEIGHTS"), typeof(bool));
      lFunct.RequiredWeights = (double[])FromText(Text(aXml, "WEIGHTS"), typeof(double[]));
      var lRules = Elements(aXml, "RULE").ToList();
      for (var r = 0; r < Math.Min(lRules.Count, lFunct.Count); r++) {
        lFunct.set_RuleValue(r, DexiValue.MetaClass.Instance.FromIntString(lRules[r].InnerText, true));
        lFunct.set_RuleEntered(r, lRules[r].GetAttribute("entered") != "false");
      }
      return lFunct;
    }

    /// <summary>
    /// The inner bounds (BOUND, with association Down or Up), then one INTERVAL per interval; the
    /// outer bounds are the ends of the input scale.
    /// </summary>
    private static void WriteDiscretize(XmlElement aXml, DexiDiscretizeFunction aFunct) {
      foreach (var lBound in aFunct.IntervalLowBound.Skip(1))
        Add(aXml, "BOUND", ToText(lBound.Bound)).SetAttribute("association", lBound.Association.ToString());
      for (var i = 0; i < aFunct.IntervalCount; i++)
        AddItem(aXml, "INTERVAL", aFunct.IntervalValue[i], aFunct.IntervalEntered[i]);
    }

    private static DexiDiscretizeFunction ReadDiscretize(XmlElement aXml, DexiAttribute aAtt) {
      var lFunct = new DexiDiscretizeFunction(aAtt);
      lFunct.AdaptIntervalsToInputScale();
      foreach (var lXml in Elements(aXml, "BOUND"))
        lFunct.AddBound(Flt(lXml.InnerText),
          (DexiBoundAssociation)Enum.Parse(typeof(DexiBoundAssociation), lXml.GetAttribute("association")));
      var lItems = Elements(aXml, "INTERVAL").ToList();
      for (var i = 0; i < Math.Min(lItems.Count, lFunct.IntervalCount); i++) {
        lFunct.SetIntervalValue(i, DexiValue.MetaClass.Instance.FromIntString(lItems[i].InnerText, true));
        lFunct.IntervalEntered[i] = lItems[i].GetAttribute("entered") != "false";
      }
      return lFunct;
    }

    private static void AddItem(XmlElement aXml, string aName, DexiValue aValue, bool aEntered) {
      var lXml = Add(aXml, aName, DexiValue.MetaClass.Instance.ToString(aValue, true, -1));
      if (!aEntered)
        lXml.SetAttribute("entered", "false");
    }

    // ---------- reports ----------

    /// <summary>A report group carries the FORMAT its reports share, and its reports.</summary>
    private void WriteReport(XmlElement aParent, DexiReport aRpt) {
      var lXml = Add(aParent, "REPORT");
      Add(lXml, "TYPE", aRpt.ReportType);
      Add(lXml, "TITLE", aRpt.Title);
      Add(lXml, "SELECTED", ToText(aRpt.Selected));
      var lPar = Add(lXml, "PARAMETERS");
      WriteSelection(lPar, aRpt.Parameters, new DexiReportParameters(fModel));
      if (aRpt.Parameters.Root != null)
        Add(lPar, "ROOT", Ref(aRpt.Parameters.Root));
      if (aRpt.Parameters.Funct?.Attribute != null)
        Add(lPar, "FUNCTION", Ref(aRpt.Parameters.Funct.Attribute));
      if (aRpt.ChartParameters != null)
        WriteSelection(Add(lXml, "CHARTPARAMETERS"), aRpt.ChartParameters, null);
      if (aRpt is DexiReportGroup lGroup) {
        WriteProperties(Add(lXml, "FORMAT"), lGroup.Format, new DexiReportFormat());
        foreach (var lRpt in lGroup.Reports ?? new List<DexiReport>())
          WriteReport(lXml, lRpt);
      }
    }

    /// <summary>A report of aFormat (a group: of its own FORMAT); null for an unknown type.</summary>
    private DexiReport ReadReport(XmlElement aXml, DexiReportFormat aFormat) {
      var lPar = new DexiReportParameters(fModel);
      ReadSelection(aXml["PARAMETERS"], lPar);
      if (aXml["PARAMETERS"]["ROOT"] != null)
        lPar.Root = Att(aXml["PARAMETERS"]["ROOT"].InnerText);
      if (aXml["PARAMETERS"]["FUNCTION"] != null)
        lPar.Funct = Att(aXml["PARAMETERS"]["FUNCTION"].InnerText)?.Funct;
      DexiChartParameters lChart = null;
      if (aXml["CHARTPARAMETERS"] != null) {
        lChart = new DexiChartParameters(fModel.ChartParameters);
        ReadSelection(aXml["CHARTPARAMETERS"], lChart);
      }
      if (aXml["FORMAT"] != null) {
        aFormat = new DexiReportFormat(fModel);
        ReadProperties(aXml["FORMAT"], aFormat);
      }
      var lRpt = DexiReport.NewReport(Text(aXml, "TYPE"), lPar, lChart, aFormat);
      if (lRpt == null)
        return null;
      lRpt.Title = Text(aXml, "TITLE") ?? "";
      lRpt.Selected = (bool)FromText(Text(aXml, "SELECTED") ?? "True", typeof(bool));
      if (lRpt is DexiReportGroup lGroup)
        foreach (var lSub in Elements(aXml, "REPORT")) {
          var lSubRpt = ReadReport(lSub, lGroup.Format);
          if (lSubRpt != null)
            lGroup.AddReport(lSubRpt);
        }
      return lRpt;
    }

    /// <summary>
    /// The properties, and the selection as ATTRIBUTES (references) and ALTERNATIVES (indices),
    /// each only when it is explicit (not "all").
    /// </summary>
    private void WriteSelection(XmlElement aXml, DexiSelection aSel, object aDefault) {
      WriteProperties(aXml, aSel, aDefault);
      if (aSel.SelectedAttributes != null)
        Add(aXml, "ATTRIBUTES", string.Join(";", aSel.SelectedAttributes.Select(Ref).Where(r => r != null)));
      if (aSel.SelectedAlternatives != null)
        Add(aXml, "ALTERNATIVES", ToText(aSel.SelectedAlternatives.Ints));
    }

    private void ReadSelection(XmlElement aXml, DexiSelection aSel) {
      ReadProperties(aXml, aSel);
      if (aXml["ATTRIBUTES"] == null)
        aSel.SelectAllAttributes();
      else
        aSel.SelectAllAttributesExplicitly(Refs(aXml["ATTRIBUTES"].InnerText));
      aSel.SelectAllAlternatives();
      if (aXml["ALTERNATIVES"] != null) {
        aSel.UnSelectAllAlternatives();
        foreach (var lAlt in (int[])FromText(aXml["ALTERNATIVES"].InnerText, typeof(int[])))
          aSel.SelectAlternative(lAlt);
      }
    }

    // ---------- attribute references ----------

    /// <summary>Input indices from fBase to aAtt joined with '.'; null when aAtt is not under fBase.</summary>
    private string Ref(DexiAttribute aAtt) {
      var lPath = new List<int>();
      for (var lAtt = aAtt; lAtt != fBase; lAtt = lAtt.Parent) {
        if (lAtt?.Parent == null)
          return null;
        lPath.Insert(0, lAtt.ParentIndex());
      }
      return string.Join(".", lPath);
    }

    private DexiAttribute Att(string aRef) {
      var lAtt = fBase;
      foreach (var lIdx in aRef.Split(new[] { '.' }, StringSplitOptions.RemoveEmptyEntries))
        lAtt = lAtt[int.Parse(lIdx, Inv)];
      return lAtt;
    }

    private List<DexiAttribute> Refs(string aRefs) =>
      aRefs.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(Att).ToList();

    // ---------- property sets ----------

    /// <summary>
    /// Each public read-write property of a kind ToText writes becomes an element named after it,
    /// unless it equals the property of aDefault (when given); DexiJsonSettings and
    /// RptFormatSettings properties are written as nested property sets.
    /// </summary>
    private static void WriteProperties(XmlElement aXml, object aObj, object aDefault) {
      foreach (var lProp in Properties(aObj)) {
        var lValue = lProp.GetValue(aObj);
        var lDefault = aDefault == null ? null : lProp.GetValue(aDefault);
        if (NestedTypes.Contains(lProp.PropertyType)) {
          if (lValue != null)
            WriteProperties(Add(aXml, lProp.Name), lValue, lDefault);
        }
        else if (lValue != null && (aDefault == null || ToText(lValue) != ToText(lDefault)))
          Add(aXml, lProp.Name, ToText(lValue));
      }
    }

    /// <summary>Sets the properties named by the elements of aXml; other elements are left alone.</summary>
    private static void ReadProperties(XmlElement aXml, object aObj) {
      foreach (var lXml in Elements(aXml, null)) {
        var lProp = Properties(aObj).FirstOrDefault(p => p.Name == lXml.Name);
        if (lProp == null)
          continue;
        if (NestedTypes.Contains(lProp.PropertyType)) {
          var lValue = lProp.GetValue(aObj) ?? Activator.CreateInstance(lProp.PropertyType);
          ReadProperties(lXml, lValue);
          lProp.SetValue(aObj, lValue);
        }
        else
          lProp.SetValue(aObj, FromText(lXml.InnerText, lProp.PropertyType));
      }
    }

    private static IEnumerable<PropertyInfo> Properties(object aObj) =>
      aObj.GetType().GetProperties(BindingFlags.Public | BindingFlags.Instance).Where(p =>
        p.CanRead && p.GetSetMethod() != null && p.GetIndexParameters().Length == 0 && Writable(p.PropertyType));

    private static bool Writable(Type aType) {
      aType = Nullable.GetUnderlyingType(aType) ?? aType;
      return aType.IsPrimitive || aType.IsEnum || NestedTypes.Contains(aType) || new[] {
        typeof(string), typeof(int[]), typeof(double[]), typeof(ColorInfo), typeof(FontInfo), typeof(ImgBorder) }.Contains(aType);
    }

    private static string Flt(double aFlt) => aFlt.ToString("R", Inv);

    private static double Flt(string aStr) => double.Parse(aStr, NumberStyles.Float, Inv);

    private static string ToText(object aValue) {
      switch (aValue) {
        case double lFlt: return Flt(lFlt);
        case int[] lInts: return string.Join(";", lInts);
        case double[] lFlts: return string.Join(";", lFlts.Select(Flt));
        case ColorInfo lColor: return lColor.ARGB.ToString("X8", Inv);
        case FontInfo lFont: return lFont.Name + ";" + Flt(lFont.Size) + ";" + lFont.Style;
        case ImgBorder lBorder: return ToText(new[] { lBorder.Left, lBorder.Right, lBorder.Top, lBorder.Bottom });
        case IConvertible lConv: return lConv.ToString(Inv);
        default: return null;
      }
    }

    private static object FromText(string aText, Type aType) {
      aType = Nullable.GetUnderlyingType(aType) ?? aType;
      var lParts = aText.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
      if (aType == typeof(string))
        return aText;
      if (aType.IsEnum)
        return Enum.Parse(aType, aText);
      if (aType == typeof(double))
        return Flt(aText);
      if (aType == typeof(int[]))
        return lParts.Select(s => int.Parse(s, Inv)).ToArray();
      if (aType == typeof(double[]))
        return lParts.Select(Flt).ToArray();
      if (aType == typeof(ColorInfo))
        return new ColorInfo(aText);
      if (aType == typeof(FontInfo))
        return new FontInfo(lParts[0], Flt(lParts[1]), lParts.Length > 2 ? lParts[2] : "");
      if (aType == typeof(ImgBorder)) {
        var lInts = (int[])FromText(aText, typeof(int[]));
        return new ImgBorder(lInts[0], lInts[1], lInts[2], lInts[3]);
      }
      return Convert.ChangeType(aText, aType, Inv);
    }

    // ---------- elements ----------

    private static XmlElement Add(XmlElement aParent, string aName, string aText = null) {
      var lXml = aParent.OwnerDocument.CreateElement(aName);
      if (aText != null)
        lXml.InnerText = aText;
      aParent.AppendChild(lXml);
      return lXml;
    }

    /// <summary>Only non-empty texts.</summary>
    private static void AddText(XmlElement aParent, string aName, string aText) {
      if (!string.IsNullOrEmpty(aText))
        Add(aParent, aName, aText);
    }

    private static string Text(XmlElement aXml, string aName) => aXml[aName]?.InnerText;

    /// <summary>Child elements named aName (all with null).</summary>
    private static IEnumerable<XmlElement> Elements(XmlElement aXml, string aName) =>
      aXml.ChildNodes.OfType<XmlElement>().Where(e => aName == null || e.Name == aName);
  }
}
