/*
 * Signs XML elements with a DSA private key read from a file, and creates a 1024-bit DSA key pair
 * written to disk in PKCS#8 and X.509 form. Signing serializes the element to a string, hashes its
 * UTF-8 bytes with SHA-1, signs the hash and appends both as Base64 under a new Signature child.
 * Key creation also dumps the public key as a C-style byte array. Both paths use temporary,
 * non-persisted CSP key containers.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Xml;
using System.Xml.Linq;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;
using System.Windows;

namespace TordeRio.Dix.Cryptography.DsaSignature
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DixDsaSignature : DixDsaSignatureVerifier
    {
        public void SaveXmlToFile(string file, XElement xe)
        {
            System.Xml.XmlWriter w = System.Xml.XmlWriter.Create(file, CreateXmlWriterSettings());
            xe.Save(w);
            w.Close();
        }

        public void SignDSAXml(XElement xe, String keyFile)
        {
            // The string is taken before the Signature element is added, so the hash covers the
            // element without its own signature.
            string xs = SaveXmlToString(xe);

            AsnKeyParser keyParser = new AsnKeyParser(keyFile);
            DSAParameters privateKey = keyParser.ParseDSAPrivateKey();

            DSACryptoServiceProvider key = new DSACryptoServiceProvider(
                new CspParameters { KeyContainerName = "SignDSAXml (OK to Delete)", ProviderType = 3, KeyNumber = 2 });

            // Keeps the imported private key from staying in the named container once the provider
            // is cleared.
            key.PersistKeyInCsp = false;

            key.ImportParameters(privateKey);

            DSASignatureFormatter f = new DSASignatureFormatter(key);
            f.SetHashAlgorithm("SHA1");

            string xmlString = xs;
            byte[] dataToVerify = Encoding.UTF8.GetBytes(xmlString);

            SHA1CryptoServiceProvider hashAlgorithm = new SHA1CryptoServiceProvider();

            byte[] hash = hashAlgorithm.ComputeHash(dataToVerify);

            // The formatter signs the precomputed 20-byte SHA-1 digest without hashing again,
            // which is why SetHashAlgorithm names the same SHA1.
            byte[] sig = f.CreateSignature(hash);

            XElement sigelm = new XElement("Signature");
            xe.Add(sigelm);

            sigelm.Add(new XElement("Hash", Convert.ToBase64String(hash)));
            sigelm.Add(new XElement("SignatureValue", Convert.ToBase64String(sig)));

            key.Clear();
        }

        public void CreateDsaKeys(string keyDirectory)
        {
            CspParameters csp = new CspParameters();
            csp.KeyContainerName = "DSADixDeviceSignature (OK to Delete)";
            csp.ProviderType = 13;
            csp.KeyNumber = 2;
            DSACryptoServiceProvider dsa = new DSACryptoServiceProvider(1024, csp);
            dsa.PersistKeyInCsp = false;

            AsnKeyBuilder.AsnMessage pkmsg = null;
            pkmsg = AsnKeyBuilder.PrivateKeyToPKCS8(dsa.ExportParameters(true));
            // keyDirectory is joined by plain concatenation, so it must already end with a path
            // separator.
            using (var writer = new BinaryWriter(new FileStream(keyDirectory + "private.dsa.cs.key", FileMode.Create, FileAccess.ReadWrite)))
                writer.Write(pkmsg.GetBytes());

            // pkmsg is reused here, so the array dump below is built from the public key bytes,
            // not the private ones.
            pkmsg = AsnKeyBuilder.PublicKeyToX509(dsa.ExportParameters(false));
            using (var writer = new BinaryWriter(new FileStream(keyDirectory + "public.dsa.cs.key", FileMode.Create, FileAccess.ReadWrite)))
                writer.Write(pkmsg.GetBytes());

            StringBuilder sb = new StringBuilder();
            sb.AppendLine("    static byte PublicSignatureKey[] = {");
            sb.Append("        /*0000*/ ");
            int i = 0;
            foreach (byte c in pkmsg.GetBytes())
            {
                if (i > 0)
                {
                    if (i % 16 == 0)
                    {
                        sb.AppendLine(", ");
                        sb.AppendFormat("        /*{0}*/ ", i.ToString("X4"));
                    }
                    else
                    {
                        sb.Append(", ");
                    }
                }
                sb.AppendFormat("0x{0}", c.ToString("X2"));
                i++;
            }
            sb.AppendLine("");
            sb.AppendLine("    };");

            File.WriteAllText(keyDirectory + "public.dsa.cs.cppinclude.key", sb.ToString());

            // Releases the key; with persistence off, the key does not stay in the named
            // container.
            dsa.Clear();
        }
    }
}
