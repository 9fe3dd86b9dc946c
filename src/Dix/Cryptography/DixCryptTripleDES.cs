/*
 * Variant of DixCrypt that replaces the default algorithm with a TripleDES one, either newly built
 * or loaded from a key file; CreateFromKeyXml picks it for "TripleDES".
 */
namespace TordeRio.Dix.Cryptography;

[System.Runtime.InteropServices.ComVisible(false)]
public class DixCryptTripleDES : DixCrypt
{
    ////////////////////////////////////////////////////////////////////
    public DixCryptTripleDES()
    {
        Algorithm = new DixCryptoAlgorithmTripleDES();
    }

    ////////////////////////////////////////////////////////////////////
    public DixCryptTripleDES(string keyfile)
    {
        Algorithm = new DixCryptoAlgorithmTripleDES(keyfile);
    }
    ////////////////////////////////////////////////////////////////////
}
