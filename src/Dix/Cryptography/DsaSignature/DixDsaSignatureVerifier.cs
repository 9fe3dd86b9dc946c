using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Xml;
using System.Xml.Linq;

namespace TordeRio.Dix.Cryptography.DsaSignature
{
    /// <summary>
    /// Verify side of DixDsaSignature: checks the SignatureValue that SignDSAXml appends against the
    /// SHA1 hash of the document without its Signature element, with the public key file written by CreateDsaKeys.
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

        public bool VerifyDSAXml(XElement xe, string publicKeyFile)
        {
            XElement sigelm = xe.Element("Signature");
            if (sigelm == null)
            {
                return false;
            }

            // The hash was made before the Signature element was appended.
            XElement unsigned = new XElement(xe);
            unsigned.Element("Signature").Remove();
            byte[] hash = new SHA1CryptoServiceProvider().ComputeHash(Encoding.UTF8.GetBytes(SaveXmlToString(unsigned)));

            AsnKeyParser keyParser = new AsnKeyParser(publicKeyFile);
            DSACryptoServiceProvider key = new DSACryptoServiceProvider();
            key.ImportParameters(keyParser.ParseDSAPublicKey());

            DSASignatureDeformatter f = new DSASignatureDeformatter(key);
            f.SetHashAlgorithm("SHA1");
            bool valid = f.VerifySignature(hash, Convert.FromBase64String(sigelm.Element("SignatureValue").Value));

            key.Clear();
            return valid;
        }
    }
}
