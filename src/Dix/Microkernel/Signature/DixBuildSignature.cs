namespace TordeRio.Dix.Microkernel.Signature
{
    /// <summary>
    /// Verifier for build signatures. Its encrypted public key and key encryptor are read from
    /// embedded resources under the namespace prefix set below.
    /// </summary>
    class DixBuildSignature : Cryptography.DixSignature
    {
        public DixBuildSignature() : base("BuildSignature")
        {
            string resDirectory="TordeRio.Dix.Microkernel.Signature.";
            // Load Encrypted Keys
            SetSignatureKeysFromResource(resDirectory + "BuildSignaturePublicKey.ekey", resDirectory + "BuildSignatureKeyEncryptor.xml");
        }

        // Static Methods

        public static bool CheckMicrokernelConfigurationFile( string mcConfigFile )
        {
            // verify signature/integrity of Microkernel configuration ,
            // fails if Xml node structure is invalid or signature not valid or not found.
            // The test is only done for release installations, otherwise signature integrity is always ok
            if (Tools.DixRegistry.IsReleaseInstallation())
            {
                // A new verifier is built on every call, so the key resources are read again each
                // time.
                DixBuildSignature signature = new DixBuildSignature();
                string microkernelConfigXml;
                microkernelConfigXml = Tools.DixFile.GetAsString(mcConfigFile);
                return signature.VerifyXml(microkernelConfigXml);
            }
            else
            {
                return true;
            }
        }



   }
}
