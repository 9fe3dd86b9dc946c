// Stand-in for the maker's signing tool (TordeRio.Dix.SignTool), whose keys are not part of the
// project. It signs a file with an RSA key the user supplies: the environment variable
// DIX_SIGN_KEY_FILE names a file holding the private key as .NET RSA key XML
// (RSA.ToXmlString(true)). The SHA-256 signature is written beside the file as "<file>.sig".
// No key is shipped; without one, Sign fails.
using System;
using System.Diagnostics;
using System.IO;
using System.Security.Cryptography;

namespace TordeRio.Dix.SignTool
{
    public class DixSignTool
    {
        public const string KeyFileVariable = "DIX_SIGN_KEY_FILE";

        /// <summary>
        /// Returns 0 when the signature was written; 1 when no key file is set or found; 2 when
        /// the key or the file cannot be used.
        /// </summary>
        public int Sign(string fileName)
        {
            string keyFile = Environment.GetEnvironmentVariable(KeyFileVariable);
            if (string.IsNullOrEmpty(keyFile) || !File.Exists(keyFile))
            {
                Trace.WriteLine("DixSignTool: no signing key; set " + KeyFileVariable + " to a private RSA key XML file.");
                return 1;
            }

            try
            {
                using (RSA rsa = RSA.Create())
                {
                    rsa.FromXmlString(File.ReadAllText(keyFile));
                    byte[] signature = rsa.SignData(File.ReadAllBytes(fileName), HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
                    File.WriteAllBytes(fileName + ".sig", signature);
                }
                return 0;
            }
            catch (Exception e)
            {
                Trace.WriteLine("DixSignTool: " + e.Message);
                return 2;
            }
        }
    }
}
