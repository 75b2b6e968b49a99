using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace DexiLibrary {
  /// <summary>
  /// The model file (*.dxi) and the subtree copy text, both XML written by DexiModelXml.
  /// </summary>
  public partial class DexiModel {

    /// <summary>Writes the whole model; it then belongs to aFileName and is unmodified.</summary>
    public void SaveToFile(string aFileName) {
      var lDoc = new XmlDocument();
      lDoc.AppendChild(lDoc.CreateXmlDeclaration("1.0", "utf-8", null));
      var lXml = lDoc.CreateElement("MODEL");
      lDoc.AppendChild(lXml);
      new DexiModelXml(this).WriteXml(lXml);
      using (var lWriter = XmlWriter.Create(aFileName, new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) }))
        lDoc.Save(lWriter);
      FileName = aFileName;
      Modified = false;
    }

    /// <summary>
    /// The model read from aFileName, with its alternatives and reports, unmodified. A file that
    /// cannot be read or is not a model file raises EDexiError with a message to show.
    /// </summary>
    public static DexiModel LoadFromFile(string aFileName) {
      var lModel = new DexiModel();
      try {
        var lDoc = new XmlDocument();
        lDoc.Load(aFileName);
        new DexiModelXml(lModel).ReadXml(lDoc.DocumentElement);
      }
      catch (Exception e) {
        throw new EDexiError($"Cannot read model file \"{aFileName}\": {e.Message}", e);
      }
      lModel.FileName = aFileName;
      lModel.Modified = false;
      return lModel;
    }

    /// <summary>
    /// Adds aAtt's subtree as one XML text, from "&lt;SUBTREE&gt;" to "&lt;/SUBTREE&gt;".
    /// </summary>
    public void SaveToStringList(DexiAttribute aAtt, ref List<string> aList) {
      var lDoc = new XmlDocument();
      var lXml = lDoc.CreateElement("SUBTREE");
      lDoc.AppendChild(lXml);
      new DexiModelXml(this).WriteSubtree(lXml, aAtt);
      aList.Add(lXml.OuterXml);
    }

    /// <summary>
    /// A new subtree, not yet in the model, from the text of SaveToStringList (joined); null when
    /// the text holds no subtree.
    /// </summary>
    public DexiAttribute LoadFromStringList(List<string> aList) {
      var lDoc = new XmlDocument();
      lDoc.LoadXml(string.Join(" ", aList));
      return lDoc.DocumentElement.Name == "SUBTREE" ? new DexiModelXml(this).ReadSubtree(lDoc.DocumentElement) : null;
    }
  }
}
