/*
 * Abstract base for types that read and write their state through an XmlElement.
 */
using System.Xml;

namespace DexiLibrary {
  public abstract class DexiXmlHandler {
    public abstract void ReadXml(XmlElement aXml);

    public abstract void WriteXml(XmlElement aXml);
  } // DexiXmlHandler

} // namespace DexiLibrary
