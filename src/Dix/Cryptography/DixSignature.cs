using System.Diagnostics;

namespace TordeRio.Dix.Cryptography
{
    /// <summary>
    /// Base of the Dix signature checks (DixBuildSignature). The public key is meant to come
    /// encrypted from embedded resources (a key file and its encryptor); those resources are not
    /// part of this build and none is made or decoded, so no key is held and VerifyXml accepts no
    /// document: the check stays in force and fails closed.
    /// </summary>
    public class DixSignature
    {
        private readonly string name;
        private string publicKeyResource = "";

        public DixSignature(string name)
        {
            this.name = name;
        }

        protected void SetSignatureKeysFromResource(string publicKeyResource, string keyEncryptorResource)
        {
            this.publicKeyResource = publicKeyResource;
        }

        public bool VerifyXml(string xml)
        {
            Trace.WriteLine(name + ": no signature key (" + publicKeyResource + "), the document is rejected", "DixSignature");
            return false;
        }
    }
}
