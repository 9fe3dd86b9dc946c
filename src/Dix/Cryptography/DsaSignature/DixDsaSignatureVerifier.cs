using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace TordeRio.Dix.Cryptography.DsaSignature
{
    /// <summary>
    /// Base of DixDsaSignature: the XML writer settings and the string form that SignDSAXml hashes.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DixDsaSignatureVerifier
    {
        public XmlWriterSettings CreateXmlWriterSettings()
        {
            XmlWriterSettings settings = new XmlWriterSettings();
            settings.Encoding = new UTF8Encoding(false);
            settings.Indent = true;
            settings.OmitXmlDeclaration = true;
            return settings;
        }

        public string SaveXmlToString(XElement xe)
        {
            StringWriter sw = new StringWriter();
            XmlWriter w = XmlWriter.Create(sw, CreateXmlWriterSettings());
            xe.Save(w);
            w.Close();
            return sw.ToString();
        }
    }
}
