using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using DexiUtils;

namespace DexiLibrary
{
  /// <summary>
  /// <para>Alternatives as a table, to and from tab-delimited and CSV files. The first row holds the
  /// alternative names after an empty corner cell, and each further row an attribute (named as
  /// Settings.AttId says, indented by tree level when Settings.AltLevels) followed by its values;
  /// Settings.AltTranspose swaps rows and columns. Rows hold all attributes or only the basic
  /// ones (Settings.AltDataAll).</para>
  /// <para>Values are written as on a scale (DexiScaleStrings, with Settings.ValueType: "a"
  /// single, "a:b" interval, "a; c" set, "a/0.3; b/0.7" distribution, "*" undefined, "" none), or
  /// as DEXi strings when Settings.UseDexiStringValues; floats always as DEXi strings, with all
  /// their digits. Tab files use the invariant number format,
  /// CSV files the one Settings.CsvInvariant chooses, which also decides the separator (',' or
  /// the culture's list separator). Files are read with the same settings.</para>
  /// </summary>
  public class DexiAlternativesTable
  {
    private DexiModel fModel;
    private List<DexiAttribute> fAttributes = new List<DexiAttribute>();
    private List<string> fAltNames = new List<string>();
    private List<DexiValue[]> fValues = new List<DexiValue[]>();  // per attribute, per alternative
    private string fUnmatchedAttributes = "";
    private SetOfInt fAddedAlternatives = new SetOfInt();

    public DexiAlternativesTable(DexiModel aModel)
    {
      fModel = aModel;
    }

    private DexiSettings Settings => fModel.Settings;

    /// <summary>Attribute identifications joined by ", " of the rows a load could not match.</summary>
    public string UnmatchedAttributes => fUnmatchedAttributes;

    /// <summary>Indices of the alternatives added by SaveToModel.</summary>
    public SetOfInt AddedAlternatives => fAddedAlternatives;

    private void Clear(DexiModel aModel)
    {
      fModel = aModel;
      fAttributes.Clear();
      fAltNames.Clear();
      fValues.Clear();
      fUnmatchedAttributes = "";
    }

    private string Identification(DexiAttribute aAtt) =>
      Settings.AttId == AttributeIdentification.Id ? aAtt.ID :
      Settings.AttId == AttributeIdentification.Path ? DexiModel.AttributePath(aAtt) : aAtt.Name;

    /// <summary>
    /// The model's alternatives; unless aAllAlternatives, only those selected for export.
    /// </summary>
    public void LoadFromModel(DexiModel aModel, bool aAllAlternatives)
    {
      Clear(aModel);
      var alts = Enumerable.Range(0, fModel.AltCount).Where(i => aAllAlternatives || fModel.Selected[i]).ToList();
      fAltNames.AddRange(alts.Select(i => fModel.AltNames[i].Name));
      fAttributes.AddRange(Settings.AltDataAll ? fModel.Root.CollectInputs() : fModel.Root.CollectBasic());
      fValues.AddRange(fAttributes.Select(a => alts.Select(i => fModel[i, a]).ToArray()));
    }

    private static List<string[]> Transpose(List<string[]> aRows)
    {
      var cols = aRows.Count == 0 ? 0 : aRows.Max(r => r.Length);
      return Enumerable.Range(0, cols).Select(c => aRows.Select(r => c < r.Length ? r[c] : "").ToArray()).ToList();
    }

    private List<string[]> SaveRows(bool aInvariant)
    {
      var strings = new DexiScaleStrings(aInvariant, Settings.ValueType, -1) { MemDecimals = -1 };
      string Text(DexiAttribute aAtt, DexiValue aValue) => Settings.UseDexiStringValues || aAtt.IsContinuous ?
        DexiValue.MetaClass.Instance.ToString(aValue, aInvariant, -1) : strings.ValueOnScaleComposite(aValue, aAtt.Scale).AsString;
      var rows = new List<string[]> { new[] { "" }.Concat(fAltNames).ToArray() };
      for (int i = 0; i < fAttributes.Count; i++)
      {
        var att = fAttributes[i];
        var id = (Settings.AltLevels ? new string(' ', 2 * (att.Level - 1)) : "") + Identification(att);
        rows.Add(new[] { id }.Concat(fValues[i].Select(v => Text(att, v))).ToArray());
      }
      return Settings.AltTranspose ? Transpose(rows) : rows;
    }

    public void SaveToTabFile(string aFileName)
    {
      File.WriteAllLines(aFileName, SaveRows(true).Select(r => string.Join("\t", r)));
    }

    public void SaveToCSVFile(string aFileName)
    {
      var sep = DexiFunction.CsvSeparator(Settings.CsvInvariant);
      File.WriteAllLines(aFileName, SaveRows(Settings.CsvInvariant).Select(r =>
        string.Join(sep, r.Select(f => Utils.QuoteStr(f, '"', sep + "\r\n")))));
    }

    public void LoadFromTabFile(string aFileName, DexiModel aModel)
    {
      LoadRows(ReadLines(aFileName).Select(l => l.Split('\t')).ToList(), true, aModel);
    }

    public void LoadFromCSVFile(string aFileName, DexiModel aModel)
    {
      var sep = DexiFunction.CsvSeparator(aModel.Settings.CsvInvariant);
      LoadRows(ReadLines(aFileName).Select(l => DexiFunction.SplitCsv(l, sep)).ToList(), aModel.Settings.CsvInvariant, aModel);
    }

    private static List<string> ReadLines(string aFileName) => File.ReadAllLines(aFileName).Where(l => l.Trim() != "").ToList();

    /// <summary>
    /// Matches each attribute row to the model: the k-th row with some identification goes to the
    /// k-th attribute (in tree order) so identified. Rows that match none are skipped and listed
    /// in UnmatchedAttributes. A value that does not read on the attribute's scale throws
    /// EDexiError, before anything reaches the model.
    /// </summary>
    private void LoadRows(List<string[]> aRows, bool aInvariant, DexiModel aModel)
    {
      Clear(aModel);
      if (Settings.AltTranspose)
        aRows = Transpose(aRows);
      if (aRows.Count == 0)
        return;
      fAltNames.AddRange(aRows[0].Skip(1));
      var all = fModel.Root.CollectInputs();
      var seen = new List<string>();
      var unmatched = new List<string>();
      foreach (var row in aRows.Skip(1))
      {
        var id = row[0].Trim();
        if (id == "")
          continue;
        var att = all.Where(a => Identification(a) == id).ElementAtOrDefault(seen.Count(s => s == id));
        seen.Add(id);
        if (att == null)
        {
          unmatched.Add(id);
          continue;
        }
        fAttributes.Add(att);
        fValues.Add(Enumerable.Range(0, fAltNames.Count).Select(j => TextToValue(j + 1 < row.Length ? row[j + 1] : "", att, aInvariant)).ToArray());
      }
      fUnmatchedAttributes = string.Join(", ", unmatched);
    }

    /// <summary>Reads what SaveRows writes; "" gives null (no value).</summary>
    private DexiValue TextToValue(string aText, DexiAttribute aAtt, bool aInvariant)
    {
      var text = aText.Trim();
      var scale = aAtt.Scale;
      var meta = DexiValue.MetaClass.Instance;
      int Index(string aName)
      {
        aName = aName.Trim();
        int idx;
        if (Settings.ValueType == ValueStringType.Text)
          idx = scale.IndexOfValue(aName);
        else if (int.TryParse(aName, NumberStyles.Integer, CultureInfo.InvariantCulture, out idx))
          idx = Settings.ValueType == ValueStringType.One ? idx - 1 : idx;
        else
          idx = -1;
        if (!scale.InBounds(idx))
          throw new FormatException();
        return idx;
      }
      try
      {
        if (scale == null || text == "" || text == "*" || Settings.UseDexiStringValues || scale.IsContinuous)
          return scale == null ? meta.FromString(text, aInvariant) :
            scale.IsContinuous ? meta.FromFltString(text, aInvariant) : meta.FromIntString(text, aInvariant);
        if (Settings.ValueType == ValueStringType.Text && scale.IndexOfValue(text) >= 0)
          return new DexiIntSingle(scale.IndexOfValue(text));
        if (!text.Contains(";") && !text.Contains("/"))
          return text.Contains(":") ? new DexiIntInterval(Index(Utils.LeftOf(text, ":")), Index(Utils.RightOf(text, ":")))
            : (DexiValue)new DexiIntSingle(Index(text));
        var parts = text.Split(';').Select(p => p.Trim()).ToArray();
        if (!text.Contains("/"))
          return new DexiIntSet(Values.IntSet(parts.Select(Index).ToArray()));
        var distr = new double[scale.Count];
        foreach (var p in parts)
          distr[Index(Utils.LeftOf(p, "/"))] = Utils.StrToFlt(Utils.RightOf(p, "/"), aInvariant);
        return new DexiDistribution(0, distr);
      }
      catch (Exception e) when (!(e is EDexiError))
      {
        throw new EDexiError(string.Format("Value \"{0}\" does not read on the scale of attribute \"{1}\"", aText, aAtt.Name), e);
      }
    }

    /// <summary>
    /// Adds the loaded alternatives to the model, as the JSON import does
    /// (DexiModel.AddAlternatives(..., true, aReplace)).
    /// </summary>
    public void SaveToModel(bool aReplace)
    {
      var alts = new DexiAlternatives();
      for (int j = 0; j < fAltNames.Count; j++)
      {
        var alt = new DexiAlternative(fAltNames[j]);
        for (int i = 0; i < fAttributes.Count; i++)
          if (fValues[i][j] != null)
            alt[fAttributes[i]] = fValues[i][j];
        alts.AddAlternative(alt);
      }
      fAddedAlternatives = fModel.AddAlternatives(alts, true, aReplace);
    }
  }
}
