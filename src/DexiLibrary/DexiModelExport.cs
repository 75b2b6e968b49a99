using System.Collections.Generic;
using System.Linq;

namespace DexiLibrary
{
  /// <summary>
  /// Exports of the model other than its own file: JSON (DexiJsonWriter), the attribute tree as a
  /// GML graph and as a tab-delimited outline.
  /// </summary>
  public partial class DexiModel
  {
    /// <summary>
    /// The names on the way from the top of the tree down to aAtt, joined by "/", as
    /// AttributeByPath reads them.
    /// </summary>
    internal static string AttributePath(DexiAttribute aAtt)
    {
      var names = new List<string>();
      for (var att = aAtt; att != null && att.Parent != null; att = att.Parent)
        names.Insert(0, att.Name);
      return string.Join("/", names);
    }

    public void SaveToJsonFile(string aFileName, DexiJsonSettings aSettings)
    {
      new DexiJsonWriter(this, aSettings).WriteToFile(aFileName);
    }

    /// <summary>
    /// A directed graph with a node per attribute (id: its position in tree order, label: its
    /// name) and an edge from each attribute to its parent.
    /// </summary>
    public void SaveToGMLFile(string aFileName)
    {
      var atts = Root.CollectInputs();
      string Str(string s) => "\"" + (s ?? "").Replace("&", "&amp;").Replace("\"", "&quot;") + "\"";
      var lines = new List<string> { "graph [", "  directed 1", "  label " + Str(Name) };
      for (int i = 0; i < atts.Count; i++)
        lines.AddRange(new[] { "  node [", "    id " + i, "    label " + Str(atts[i].Name), "  ]" });
      for (int i = 0; i < atts.Count; i++)
        if (atts[i].Parent != Root)
          lines.AddRange(new[] { "  edge [", "    source " + i, "    target " + atts.IndexOf(atts[i].Parent), "  ]" });
      lines.Add("]");
      System.IO.File.WriteAllLines(aFileName, lines);
    }

    /// <summary>
    /// One line per attribute in tree order: its name indented by two spaces per level, then its
    /// description, scale and function status, tab-separated, under a header line.
    /// </summary>
    public void SaveTreeToTabFile(string aFileName)
    {
      var lines = new List<string> { string.Join("\t", "Attribute", "Description", "Scale", "Function") };
      lines.AddRange(Root.CollectInputs().Select(a => string.Join("\t", new string(' ', 2 * (a.Level - 1)) + a.Name,
        (a.Description ?? "").Replace("\t", " ").Replace("\r", " ").Replace("\n", " "), a.Scale?.ScaleText, a.Funct?.FunctString)));
      System.IO.File.WriteAllLines(aFileName, lines);
    }
  }
}
