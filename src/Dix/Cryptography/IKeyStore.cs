namespace TordeRio.Dix.Cryptography
{
    /// <summary>
    /// External key source (see DixCryptoAlgorithm.SetKeyStore): returns the key bytes followed by
    /// the IV bytes for the key file name, or null/empty when it has none.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IKeyStore
    {
        void GetKeys(string name, out byte[] keyThenIv);
    }
}
