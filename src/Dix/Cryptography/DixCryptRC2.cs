/*
 * Variant of DixCrypt that replaces the default algorithm with an RC2 one, either newly built or
 * loaded from a key file; CreateFromKeyXml picks it for "RC2".
 */
namespace TordeRio.Dix.Cryptography;

[System.Runtime.InteropServices.ComVisible(false)]
public class DixCryptRC2 : DixCrypt
{
    ////////////////////////////////////////////////////////////////////
    public DixCryptRC2()
    {
        Algorithm = new DixCryptoAlgorithmRC2();
    }

    ////////////////////////////////////////////////////////////////////
    public DixCryptRC2(string keyfile)
    {
        Algorithm = new DixCryptoAlgorithmRC2(keyfile);
    }
    ////////////////////////////////////////////////////////////////////
}
