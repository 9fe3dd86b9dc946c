/*
 * Variant of DixCrypt that replaces the default algorithm with a DES one, either newly built or
 * loaded from a key file; CreateFromKeyXml picks it for "DES".
 */
namespace TordeRio.Dix.Cryptography;

[System.Runtime.InteropServices.ComVisible(false)]
public class DixCryptDES : DixCrypt
{
    ////////////////////////////////////////////////////////////////////
    public DixCryptDES()
    {
        Algorithm = new DixCryptoAlgorithmDES();
    }

    ////////////////////////////////////////////////////////////////////
    public DixCryptDES(string keyfile)
    {
        Algorithm = new DixCryptoAlgorithmDES(keyfile);
    }
    ////////////////////////////////////////////////////////////////////
}
