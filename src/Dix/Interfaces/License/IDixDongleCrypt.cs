using System.Xml.Linq;

namespace TordeRio.Dix.Interfaces.License
{
    /// <summary>
    /// Encrypts and decrypts XML elements for the dongle identified by DongleMnemonic.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixDongleCrypt
    {
        /// <summary>
        /// Encrypts passed XML-element.
        /// </summary>
        /// <param name="value">XML-element to encrypt.</param>
        /// <returns>Encrypted version of XML-element.</returns>
        XElement Encrypt(XElement value);

        /// <summary>
        /// Decrypts passed XML-element.
        /// </summary>
        /// <param name="value">XML-element to decrypt.</param>
        /// <returns>Decrypted version of XML-element.</returns>
        XElement Decrypt(XElement value);

        /// <summary>
        /// Dongle mnemonic.
        /// </summary>
        string DongleMnemonic { get; }
    }
}
