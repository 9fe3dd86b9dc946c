/*
 * Algorithm wrapper set up for AES with a 256-bit key, 128-bit blocks, CBC mode and PKCS7 padding.
 * Besides the encryptor and decryptor overrides, it offers password-based Encrypt and Decrypt.
 * These call EVP_BytesToKey, which derives a 32-byte key and 16-byte IV from a secret, an optional
 * salt of up to 8 characters and a hash count, using SHA-256. The text is UTF-8 and the ciphertext
 * is Base64. The derivation is deterministic, so both sides must pass the same secret, salt and
 * count.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;

namespace TordeRio.Dix.Cryptography;

[System.Runtime.InteropServices.ComVisible(false)]
////////////////////////////////////////////////////////////////////
public class DixCryptoAlgorithmAes256CbcManaged : DixCryptoAlgorithm
{
    ////////////////////////////////////////////////////////////////////
    public DixCryptoAlgorithmAes256CbcManaged()
    {
        Name = "Aes265CbcManaged";
        Algorithm = new AesManaged();
        Algorithm.KeySize = 256;
        Algorithm.BlockSize = 128;
        Algorithm.Padding = PaddingMode.PKCS7;
        Algorithm.Mode = CipherMode.CBC;

        // With MyKey and MyIV null, the parameterless Create methods use whatever key and IV the
        // AesManaged instance itself holds.
        MyKey = null;
        MyIV = null;
    }

    ////////////////////////////////////////////////////////////////////
    public override ICryptoTransform CreateDecryptor()
    {
        // After Dispose sets Algorithm to null, these methods return null instead of throwing.
        return Algorithm?.CreateDecryptor();
    }

    ////////////////////////////////////////////////////////////////////
    public override ICryptoTransform CreateDecryptor(byte[] rgbKey, byte[] rgbIV)
    {
        return Algorithm?.CreateDecryptor(rgbKey,rgbIV);
    }

    ////////////////////////////////////////////////////////////////////
    public override ICryptoTransform CreateEncryptor()
    {
        return Algorithm?.CreateEncryptor();
    }

    ////////////////////////////////////////////////////////////////////
    public override ICryptoTransform CreateEncryptor(byte[] rgbKey, byte[] rgbIV)
    {
        return Algorithm?.CreateEncryptor(rgbKey,rgbIV);
    }
    ////////////////////////////////////////////////////////////////////

    ////////////////////////////////////////////////////////////////////
    private void SaltToBytes(string salt, out byte[] saltData)
    {
        // A salt of 1 to 8 characters becomes an 8-byte array of its UTF-8 bytes followed by zeros
        // ("ab" gives 61 62 and six zeros). A longer salt throws, and a null or empty salt gives
        // an empty array.
        if (!string.IsNullOrEmpty(salt) && salt.Length <= 8)
        {
            saltData = new byte[8];
            System.Text.Encoding.UTF8.GetBytes(salt).CopyTo(saltData, 0);
        }
        else if (salt != null && salt.Length > 8)
        {
            throw new Exception("Salt may only have a maximum of 8 characters.");
        }
        else
        {
            saltData = new byte[0];
        }


    }    /*
     * This function performs the same way as OpenSSL's EVP_BytesToKey function.
     * By default OpenSSL's enc command-line tool uses MD5 message-digest algorithm,
     * one iteration, and an 8-byte salt gotten from OS entropy sources.
     * https://wiki.openssl.org/index.php/Manual:EVP_BytesToKey(3)
     */
    public void EVP_BytesToKey(string secret, string salt, int count, out byte[] key, out byte[] iv)
    {
        // Round 1 is SHA-256(secret+salt); each later round is SHA-256(previous
        // round+secret+salt). Each round is then rehashed count-1 more times.
        byte[] _secret = System.Text.Encoding.UTF8.GetBytes(secret);
        byte[] _salt;

        SaltToBytes(salt, out _salt);

        var result = new List<byte>();
        byte[] UDK = new byte[] { };
        byte[] preHashedUDK = new byte[_secret.Length + (_salt != null ? _salt.Length : 0)];

        System.Buffer.BlockCopy(_secret, 0, preHashedUDK, 0, _secret.Length);
        
        if (_salt != null)
        {
            System.Buffer.BlockCopy(_salt, 0, preHashedUDK, _secret.Length, _salt.Length);
        }

        SHA256 sha256 = SHA256.Create();
        UDK = sha256.ComputeHash(preHashedUDK);

        // A count of 1 or less adds no rehash; a count of 3 hashes twice more.
        for (int i = 1; i < count; i++)
            UDK = sha256.ComputeHash(UDK); 
        
        result.AddRange(UDK);

        // Each round adds 32 bytes, so the loop always runs exactly once: 32 bytes become 64,
        // which is at least 48.
        while (result.Count < 48)
        {
            preHashedUDK = new byte[UDK.Length + _secret.Length + (_salt != null ? _salt.Length : 0)];
            
            System.Buffer.BlockCopy(UDK, 0, preHashedUDK, 0, UDK.Length);
            System.Buffer.BlockCopy(_secret, 0, preHashedUDK, UDK.Length, _secret.Length);
            
            if (_salt != null)
            {
                System.Buffer.BlockCopy(_salt, 0, preHashedUDK, UDK.Length + _secret.Length, _salt.Length);
            }

            UDK = sha256.ComputeHash(preHashedUDK);

            for (int i = 1; i < count; i++)
                UDK = sha256.ComputeHash(UDK); 
           
            result.AddRange(UDK);
        }

        sha256.Clear();

        key = new byte[32];
        iv = new byte[16];
        // The key is bytes 0–31 and the IV is bytes 32–47; the last 16 bytes of the second round
        // are dropped.
        result.CopyTo(0,key,0,32);
        result.CopyTo(32,iv,0,16);
    }


    /// <summary>
    /// Reverses Encrypt: Base64-decodes the input, derives the same key and IV, decrypts, and reads
    /// the result as text, which StreamReader decodes as UTF-8 by default.
    /// </summary>
    public string Decrypt(string cipherText,string secret, string salt,int count = 1)
        {
            byte[] dataToDecrypt = System.Convert.FromBase64String(cipherText);
            byte[] key, iv;

            EVP_BytesToKey(secret, salt, count, out key, out iv);

            using (MemoryStream msDecrypt = new MemoryStream(dataToDecrypt))
            {
                using (CryptoStream csEncrypt = new CryptoStream(msDecrypt, CreateDecryptor(key, iv), CryptoStreamMode.Read))
                {
                    using (StreamReader msEncrypt = new StreamReader(csEncrypt))
                    {
                        return msEncrypt.ReadToEnd();
                    }
                }
            }
        }



        /// <summary>
        /// Writes plain ciphertext, without the 4-byte length prefix DixCrypt.Encrypt adds, and
        /// returns it as Base64.
        /// </summary>
        public string Encrypt(string message,string secret,string salt,int count = 1) {
            byte[] dataToEncrypt = System.Text.Encoding.UTF8.GetBytes(message);
            byte[] key, iv;

            EVP_BytesToKey(secret, salt, count, out key, out iv);

            using (MemoryStream msEncrypt = new MemoryStream())
            {
                using (CryptoStream csEncrypt = new CryptoStream(msEncrypt, CreateEncryptor(key, iv), CryptoStreamMode.Write))
                {
                    csEncrypt.Write(dataToEncrypt,0,dataToEncrypt.Length);
                    // The final padded block must be flushed before ToArray, or the Base64 would
                    // lack the last block.
                    csEncrypt.FlushFinalBlock();
                    return System.Convert.ToBase64String(msEncrypt.ToArray());
                }
            }
        }


    ////////////////////////////////////////////////////////////////////
    protected override void Dispose(bool disposing)
    {
        // Clears references after the base cleanup; later Create calls then return null through
        // the ?. operator.
        base.Dispose(disposing);

        Algorithm = null;
        MyKey = null;
        MyIV = null;
    }
    ////////////////////////////////////////////////////////////////////
}
