/*
 * Declares emitting an object as XML into a string, a TextWriter, a named file or an existing
 * XmlWriter.
 */
using System.IO;
using System.Runtime.InteropServices;
using System.Xml;

namespace TordeRio.Dix.Interfaces.Serializer
{
  [ComVisible(false)]
  public interface IDixSerializer
  {
    string ToXmlString();
    void ToXmlTextWriter(TextWriter textWriter);
    void ToXmlFile(string file);
	void ToXmlNode(XmlWriter writer); 
  }
}
