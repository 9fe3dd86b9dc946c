/*
 * Variant of DixCrypt that sets the same Rijndael algorithm the base constructor already creates,
 * either newly built or loaded from a key file; CreateFromKeyXml picks it for "RijndaelManaged".
 */
namespace TordeRio.Dix.Cryptography;

[System.Runtime.InteropServices.ComVisible(false)]
public class DixCryptRijndaelManaged : DixCrypt
{
    ////////////////////////////////////////////////////////////////////
    public DixCryptRijndaelManaged()
    {
        Algorithm = new DixCryptoAlgorithmRijndaelManaged();
    }

    ////////////////////////////////////////////////////////////////////
    public DixCryptRijndaelManaged(string keyfile)
    {
        Algorithm = new DixCryptoAlgorithmRijndaelManaged(keyfile);
    }
    ////////////////////////////////////////////////////////////////////
}
