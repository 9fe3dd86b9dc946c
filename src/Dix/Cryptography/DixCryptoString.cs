/*
 * Static DES string encryption that uses the key and IV held in the static arrays below. Encrypt
 * turns UTF-16 text into Base64 ciphertext, and Decrypt reverses it, trimming the NUL characters
 * left by its oversized buffer. Generate writes a newly generated DES key and IV to a text file as
 * C# array initializers. GetKeys is called before each operation and has an empty body.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

namespace TordeRio.Dix.Cryptography;

[System.Runtime.InteropServices.ComVisible(false)]
public class DixCryptoString
{
    ////////////////////////////////////////////////////////////////////
    public DixCryptoString()
    {
    }

    ////////////////////////////////////////////////////////////////////
    public static void Generate()
    {
        // The key and IV are generated randomly, then each is written as decimal byte values
        // inside "{ ... };".
        DES des = new DESCryptoServiceProvider();
        des.GenerateIV();
        des.GenerateKey();

        StreamWriter sw = new StreamWriter(@"c:\temp\key.txt");

        sw.WriteLine("byte[] desKey = { ");

        // The first flag puts a comma only before the second and later bytes, so no comma leads or
        // trails.
        bool first = true;
        foreach (byte b in des.Key)
        {
            if (!first)
            {
                sw.Write(",");
            }

            first = false;
            sw.Write("{0}", b);
        }

        sw.WriteLine("};");
        sw.WriteLine("byte[] desIV = { ");

        first = true;
        foreach (byte b in des.IV)
        {
            if (!first)
            {
                sw.Write(",");
            }

            first = false;
            sw.Write("{0}", b);
        }

        sw.WriteLine("};");

        sw.Close();
    }

    ////////////////////////////////////////////////////////////////////
    internal static void GetKeys()
    {
    }

    ////////////////////////////////////////////////////////////////////
    private static byte[] desKey = { 1, 2, 3, 4, 5, 6, 7, 8 };
    private static byte[] desIV = { 8, 7, 6, 5, 4, 3, 2, 1 };

    private static string KeyDirectory = "";

    ////////////////////////////////////////////////////////////////////
    public static void SetKeyDirectory(string dir)
    {
        // Adds a trailing backslash when one is missing: "C:\keys" becomes "C:\keys\", while
        // "C:\keys\" stays unchanged.
        KeyDirectory = dir;

        if (!KeyDirectory.EndsWith(@"\"))
        {
            KeyDirectory += @"\";
        }
    }

    ////////////////////////////////////////////////////////////////////
    public static string Encrypt(string s) //throws Exception
    {
        GetKeys();

        DES des = new DESCryptoServiceProvider();

        UnicodeEncoding ByteConverter = new UnicodeEncoding();

        // UTF-16, which matches the decoding in Decrypt; the ciphertext is returned as Base64 with
        // no length prefix.
        byte[] dataToEncrypt = ByteConverter.GetBytes(s);

        MemoryStream ms = new MemoryStream();
        CryptoStream cs = new CryptoStream(ms, des.CreateEncryptor(desKey, desIV),
            CryptoStreamMode.Write);
        cs.Write(dataToEncrypt, 0, dataToEncrypt.Length);
        cs.FlushFinalBlock();

        byte[] outputBuffer = ms.ToArray();

        return Convert.ToBase64String(outputBuffer, 0, outputBuffer.Length);
    }

    ////////////////////////////////////////////////////////////////////
    public static string Decrypt(string si) //throws IOException Exception
    {
        GetKeys();

        DES des = new DESCryptoServiceProvider();
        byte[] bytesToDecrypt = Convert.FromBase64String(si);

        MemoryStream ms = new MemoryStream(bytesToDecrypt);
        CryptoStream cs = new CryptoStream(ms, des.CreateDecryptor(desKey, desIV),
            CryptoStreamMode.Read);

        // Sized to the ciphertext, which is longer than the plaintext by the padding; the loop
        // stops when the CryptoStream reaches its end.
        byte[] bytes = new byte[ms.Length];
        int total = 0, n;
        while (total < bytes.Length && (n = cs.Read(bytes, total, bytes.Length - total)) > 0)
        {
            total += n;
        }

        UnicodeEncoding ByteConverter = new UnicodeEncoding();
        // Unfilled bytes stay zero and decode to '\0'. new char[1] holds one '\0', so TrimEnd
        // strips them. For example, "Hi" is 4 bytes and encrypts to 8 bytes, which leaves 2 NULs
        // to trim. Any genuine trailing NULs in the original string are removed as well.
        return ByteConverter.GetString(bytes, 0, bytes.Length).TrimEnd(new char [1] );
    }
    ////////////////////////////////////////////////////////////////////
}
