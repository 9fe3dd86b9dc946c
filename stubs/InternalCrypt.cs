// Stand-in for InternalCrypt, the dongle-backed IDixDongleCrypt of key mode "I" (DixCrypt.CreateFromKeyXml,
// DixCryptoAlgorithm.GenerateKeys). The dongle device and its key are not part of the project, so every
// key operation is refused; no key is held here.
using System;
using System.Xml.Linq;
using TordeRio.Dix.Interfaces.License;

namespace TordeRio.Dix.Cryptography
{
    [System.Runtime.InteropServices.ComVisible(false)]
    internal class InternalCrypt : IDixDongleCrypt
    {
        public XElement Encrypt(XElement value)
        {
            throw new NotSupportedException("InternalCrypt: the dongle key is not available, key mode \"I\" cannot be used.");
        }

        public XElement Decrypt(XElement value)
        {
            throw new NotSupportedException("InternalCrypt: the dongle key is not available, key mode \"I\" cannot be used.");
        }

        public string DongleMnemonic
        {
            get
            {
                return "I";
            }
        }
    }
}
