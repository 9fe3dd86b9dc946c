/*
 * Wraps one symmetric algorithm object, held in Algorithm, and uses it to encrypt and decrypt
 * strings, byte arrays, streams and files. CreateFromKeyXml builds an instance from key XML. It
 * unwraps the Info element with InternalCrypt when Mode is "I" and with the static DongleCrypt
 * otherwise. It then picks the subclass named by the Algorithm element and loads its Base64 key
 * and IV. Encrypt(byte[]) puts a 4-byte plaintext length in front of the ciphertext, and
 * Decrypt(byte[]) uses it to size the result. The stream methods and DecryptWithoutLength work on
 * ciphertext without that prefix. DongleCrypt, the key store and the key directory are static, so
 * they are shared by every instance and must be set before the keys that use them are loaded.
 */
using TordeRio.Dix.Interfaces.License;
using TordeRio.Dix.Tools;
using System;
using System.IO;
using System.IO.Compression;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Linq;

namespace TordeRio.Dix.Cryptography;

[System.Runtime.InteropServices.ComVisible(false)]
////////////////////////////////////////////////////////////////////
public abstract class DixCrypt
{
    /// <summary>
    /// Chunk size for the stream and file loops: each Read moves at most 16 KB.
    /// </summary>
    private const int bufferSize = 1024 * 16; //16 KB
    /// <summary>
    /// The base constructor runs first and creates a Rijndael algorithm; subclass constructors then
    /// replace it with their own.
    /// </summary>
    protected DixCryptoAlgorithm Algorithm;

    /// <summary>
    /// Only used by CreateFromKeyXml when Mode is not "I", and it must be assigned through
    /// SetDongleCrypt before that call.
    /// </summary>
    internal static IDixDongleCrypt DongleCrypt;

    ////////////////////////////////////////////////////////////////////
    public DixCrypt()
    {
        Algorithm = new DixCryptoAlgorithmRijndaelManaged();
    }

    ////////////////////////////////////////////////////////////////////
    public string AlgorithmName
    {
        get
        {
            return Algorithm.Name;
        }
    }

    ////////////////////////////////////////////////////////////////////
    public static DixCrypt CreateFromKeyFile(string keyFile)
    {
        return CreateFromKeyXml(DixFile.GetAsString(keyFile));
    }

    ////////////////////////////////////////////////////////////////////
    public static DixCrypt CreateFromEmbeddedKey(string embeededResourceName)
    {
        // GetCallingAssembly makes the resource name resolve in the assembly that called this
        // method, not in this library.
        return CreateFromKeyXml(DixResources.GetResourceAsString(Assembly.GetCallingAssembly().GetManifestResourceStream(embeededResourceName)));
    }

    ////////////////////////////////////////////////////////////////////
    public static DixCrypt CreateFromKeyXml(string xml)
    {
        // Expects a root element with Mode and Info children. The unwrapped Info must contain
        // Algorithm, Key and IV. A missing element makes .Value throw on null.
        XElement xDixKeys = XElement.Parse(xml);
        XElement xKeyInfo = xDixKeys.Element("Info");

        XElement decryptedKeyInfo;
        // Only the exact value "I" selects the built-in unwrapping; any other Mode, including "i",
        // goes to DongleCrypt.
        if (xDixKeys.Element("Mode").Value == "I")
        {
            IDixDongleCrypt internalDixDongleCrypt = new InternalCrypt();
            decryptedKeyInfo = internalDixDongleCrypt.Decrypt(xKeyInfo);
        }
        else
        {
            decryptedKeyInfo = DongleCrypt.Decrypt(xKeyInfo);
        }

        XElement xAlgorithm = decryptedKeyInfo.Element("Algorithm");
        XElement xKey = decryptedKeyInfo.Element("Key");
        XElement xIV = decryptedKeyInfo.Element("IV");

        DixCrypt dixCrypt = null;

        // Only these four names are accepted; for example, "TripleDES" yields DixCryptTripleDES,
        // while "AES" throws.
        switch (xAlgorithm.Value)
        {
            case "DES":
                dixCrypt = new DixCryptDES();
            break;
            case "RC2":
                dixCrypt = new DixCryptRC2();
            break;
            case "TripleDES":
                dixCrypt = new DixCryptTripleDES();
            break;
            case "RijndaelManaged":
                dixCrypt = new DixCryptRijndaelManaged();
            break;
            default:
                throw new Exception(string.Format("DixCrypt: Algorithm {0} is not supported", xAlgorithm.Value));
        }

        // Key and IV arrive as Base64 text. SetUseMyKeys(true) then makes the algorithm work with
        // these keys, as LoadMyKeysFromFile and LoadMyKeysFromByteArray also do.
        dixCrypt.SetKeysFromBase64(xKey.Value, xIV.Value);
        dixCrypt.Algorithm.SetUseMyKeys(true);

        return dixCrypt;
    }

    //////////////////////////////////////////////////////////////////////
    public void SetKeyFileName(string keyFileName)
    {
        Algorithm.KeyFileName = keyFileName;
    }

    ////////////////////////////////////////////////////////////////////
    public void SetKeysFromBase64(string key, string iv)
    {
        Algorithm.SetKeysFromBase64(key, iv);
    }

    ////////////////////////////////////////////////////////////////////
    public static void SetKeyStore(IKeyStore keyStore)
    {
        // Static: forwards to DixCryptoAlgorithm, so the setting applies to every instance.
        // SetKeyDirectory below works the same way.
        DixCryptoAlgorithm.SetKeyStore(keyStore);
    }

    ////////////////////////////////////////////////////////////////////
    public static void SetDongleCrypt(IDixDongleCrypt dongleCrypt)
    {
        DongleCrypt = dongleCrypt;
    }

    //////////////////////////////////////////////////////////////////////
    public static void SetKeyDirectory(string dir)
    {
        DixCryptoAlgorithm.SetKeyDirectory(dir);
    }

    ////////////////////////////////////////////////////////////////////
    public static string GetKeyDirectory()
    {
        return DixCryptoAlgorithm.GetKeyDirectory();
    }

    ////////////////////////////////////////////////////////////////////
    public string GenerateKeys(bool createNewKeys, string directory, string keyNo)
    {
        // This overload passes an explicit directory; the one below leaves out that argument.
        return Algorithm.GenerateKeys(createNewKeys, directory, keyNo);
    }

    ////////////////////////////////////////////////////////////////////
    public string GenerateKeys(bool createNewKeys, string keyNo)
    {
        return Algorithm.GenerateKeys(createNewKeys, keyNo);
    }

    ////////////////////////////////////////////////////////////////////
    public string EncryptKeyWithDongle(string unencryptedXmlKeyFile)
    {
        return Algorithm.EncryptKeyWithDongle(unencryptedXmlKeyFile);
    }

    ////////////////////////////////////////////////////////////////////
    public string Encrypt(string s)
    {
        // UnicodeEncoding is UTF-16 little-endian, so "ab" becomes 4 bytes. Decrypt(string) must
        // decode with the same encoding. The Base64 result includes the length prefix added by
        // Encrypt(byte[]).
        UnicodeEncoding ByteConverter = new UnicodeEncoding();

        byte[] dataToEncrypt = ByteConverter.GetBytes(s);

        byte[] outputBuffer = Encrypt(dataToEncrypt);

        return Convert.ToBase64String(outputBuffer, 0, outputBuffer.Length);
    }

    ////////////////////////////////////////////////////////////////////
    public string Decrypt(string s)
    {
        // Accepts only Base64 produced by Encrypt(string), because the decoded bytes go through
        // the length-prefixed Decrypt(byte[]).
        byte[] bytesToDecrypt = Convert.FromBase64String(s);

        byte[] decryptedBytes = Decrypt(bytesToDecrypt);

        UnicodeEncoding ByteConverter = new UnicodeEncoding();
        return ByteConverter.GetString(decryptedBytes, 0, decryptedBytes.Length);
    }

    ////////////////////////////////////////////////////////////////////
    private void WriteLength(MemoryStream m, uint len)
    {
        // Little-endian order: 300 (0x12C) is written as 2C 01 00 00.
        var b = new byte[4];
        b[0] = (byte)(len & 0xff);
        b[1] = (byte)((len >> 8) & 0xff);
        b[2] = (byte)((len >> 16) & 0xff);
        b[3] = (byte)((len >> 24) & 0xff);
        m.Write(b, 0, 4);
    }

    ////////////////////////////////////////////////////////////////////
    private uint ReadLength(MemoryStream m)
    {
        var b = new byte[4];
        m.Read(b, 0, 4);
        // Inverse of WriteLength: 2C 01 00 00 gives 44 + 1*256 = 300. The stream is left just
        // after the four bytes.
        return ((uint)b[0]) + (((uint)b[1]) * 256) + (((uint)b[2]) * 65536) + (((uint)b[3]) * 16777216);
    }

    ////////////////////////////////////////////////////////////////////
    public byte[] Encrypt(byte[] data)
    {
        MemoryStream m = new MemoryStream();
        // The length goes in before the CryptoStream is attached, so it stays plaintext. The
        // output is 4 length bytes followed by the ciphertext.
        WriteLength(m, (uint)data.Length);
        CryptoStream cs = new CryptoStream(m, Algorithm.CreateEncryptor(), CryptoStreamMode.Write);
        cs.Write(data, 0, data.Length);
        // FlushFinalBlock writes the padded last block; without it ToArray would miss the end of
        // the ciphertext.
        cs.FlushFinalBlock();

        byte[] buffer = m.ToArray();

        m.Close();
        cs.Close();

        Algorithm.Clear();

        return buffer;
    }

    ////////////////////////////////////////////////////////////////////
    public void CompressAndEncryptFile(string inFilePath, string outFilePath)
    {
        FileStream infs = new FileStream(inFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        MemoryStream zipms = new MemoryStream();
        FileStream outfs = new FileStream(outFilePath, FileMode.Create, FileAccess.Write, FileShare.Write);

        // The compressed data is held entirely in memory before it is encrypted into the output
        // file.
        DixCompression.CompressStream(infs, zipms);
        EncryptStream(zipms, outfs);

        infs.Close();
        zipms.Close();
        outfs.Close();
    }

    //////////////////////////////////////////////////////////////////////
    public void EncryptStream(Stream inStream, Stream outStream)
    {
        // The CryptoStream is not closed, because closing it would also close outStream;
        // FlushFinalBlock alone ends the ciphertext.
        CryptoStream encStream = new CryptoStream(outStream, Algorithm.CreateEncryptor(), CryptoStreamMode.Write);

        byte[] bytes = new byte[bufferSize];
        int n = inStream.Read(bytes, 0, bytes.Length);

        while (n > 0)
        {
            encStream.Write(bytes, 0, n);
            n = inStream.Read(bytes, 0, bytes.Length);
        }

        encStream.FlushFinalBlock();
        // Rewinds so the caller can read the result from the start; outStream must therefore be
        // seekable.
        outStream.Position = 0;
    }

    ////////////////////////////////////////////////////////////////////
    public void DecryptStream(Stream inStream, Stream outStream)
    {
        // Expects raw ciphertext with no length prefix, such as the output of EncryptStream.
        CryptoStream decStream = new CryptoStream(inStream, Algorithm.CreateDecryptor(), CryptoStreamMode.Read);

        byte[] bytes = new byte[bufferSize];
        int n = decStream.Read(bytes, 0, bytes.Length);

        while (n > 0)
        {
            outStream.Write(bytes, 0, n);
            n = decStream.Read(bytes, 0, bytes.Length);
        }

        // Rewinds for the caller, as EncryptStream does; outStream must be seekable.
        outStream.Position = 0;
    }

    ////////////////////////////////////////////////////////////////////
    public void DecryptAndDecompressFile(string inFilePath, string outFilePath)
    {
        FileStream infs = new FileStream(inFilePath, FileMode.Open, FileAccess.Read, FileShare.Read);
        // File, then decryptor, then GZip decompressor, then output file: the decrypted content
        // must be GZip data.
        CryptoStream cs = new CryptoStream(infs, Algorithm.CreateDecryptor(), CryptoStreamMode.Read);
        byte[] bytes = new byte[bufferSize];
        // leaveOpen is true, so closing ds does not close cs; infs is closed separately.
        GZipStream ds = new GZipStream(cs, CompressionMode.Decompress, true);
        FileStream outfs = new FileStream(outFilePath, FileMode.Create, FileAccess.Write, FileShare.Write);

        Stream stream = ds;
        int n = stream.Read(bytes, 0, bytes.Length);
        int totalBytes = 0;
        while (n > 0)
        {
            outfs.Write(bytes, 0, n);
            totalBytes += n;
            n = stream.Read(bytes, 0, bytes.Length);
        }

        outfs.Flush();
        infs.Close();
        ds.Close();
        outfs.Close();
    }

    ////////////////////////////////////////////////////////////////////
    public byte[] DecryptWithoutLength(byte[] data)
    {
        // For ciphertext without a length prefix. The result keeps the ciphertext's length, so any
        // bytes past the real plaintext stay zero.
        MemoryStream ms = new MemoryStream(data);
        CryptoStream cs = new CryptoStream(ms, Algorithm.CreateDecryptor(), CryptoStreamMode.Read);
        byte[] buffer = new byte[ms.Length];
        int offset = 0;
        int n;
        while (offset < buffer.Length && (n = cs.Read(buffer, offset, buffer.Length - offset)) > 0)
        {
            offset += n;
        }

        cs.Close();
        Algorithm.Clear();
        ms.Close();

        return buffer;
    }

    ////////////////////////////////////////////////////////////////////
    public byte[] Decrypt(byte[] data)
    {
        MemoryStream ms = new MemoryStream(data);
        // Reads the 4-byte prefix and leaves the stream just past it, so the CryptoStream starts
        // exactly at the ciphertext.
        uint length = ReadLength(ms);

        // Rejects a prefix larger than the bytes that follow it: for 36 bytes of input, lengths up
        // to 32 pass.
        if (length > data.Length - 4)
        {
            throw new Exception("DixCrypt.Decrypt(byte[] data): length of encrypted data is to large!");
        }

        CryptoStream cs = new CryptoStream(ms, Algorithm.CreateDecryptor(), CryptoStreamMode.Read);
        // Sized from the prefix, so the result has the exact plaintext length and no zero tail,
        // unlike DecryptWithoutLength.
        byte[] buffer = new byte[length];
        int offset = 0;
        int n;
        while (offset < buffer.Length && (n = cs.Read(buffer, offset, buffer.Length - offset)) > 0)
        {
            offset += n;
        }
        // the final block before Close, also when no data was read (an empty buffer)
        cs.ReadByte();

        cs.Close();
        Algorithm.Clear();
        ms.Close();

        return buffer;
    }

    ////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Diese Methode verschlüsselt das angegebene File und gibt dessen Pfad zurück.
    /// </summary>
    /// <param name="file">Die zu verschlüsselnde Datei.</param>
    public string EncryptFile(string file)
    {
        // Uses the extension "enc": "report.txt" becomes "report.enc".
        return EncryptFile(file, "enc");
    }

    //////////////////////////////////////////////////////////////////////
    /// <summary>
    /// Diese Methode verschlüsselt das angegebene File und gibt dessen Pfad zurück.
    /// </summary>
    /// <param name="file">Die zu verschlüsselnde Datei.</param>
    /// <param name="encryptedExtension">Die Dateiendung (ohne Punkt !) der verschlüsselten Datei.</param>
    public string EncryptFile(string file, string encryptedExtension)
    {
        // Reads the whole file into memory. The output uses the length-prefixed format, so
        // DecryptFile reverses it, not DecryptFileWithoutLength.
        byte[] fileBuffer = DixFile.GetAsBytes(file);

        string encFile = Path.ChangeExtension(file, encryptedExtension);
        DixFile.SaveToFile(Encrypt(fileBuffer), encFile);

        return encFile;
    }

    ////////////////////////////////////////////////////////////////////
    public string DecryptFile(string file)
    {
        byte[] fileBuffer = DixFile.GetAsBytes(file);

        // Path.ChangeExtension replaces only the last extension: "report.enc" becomes
        // "report.dec", and the original extension is not restored.
        string decFile = Path.ChangeExtension(file, "dec");
        DixFile.SaveToFile(Decrypt(fileBuffer), decFile);

        return decFile;
    }

    ////////////////////////////////////////////////////////////////////
    public string DecryptFileWithoutLength(string file)
    {
        byte[] fileBuffer = DixFile.GetAsBytes(file);

        string decFile = Path.ChangeExtension(file, "dec");
        // Counterpart for files whose ciphertext has no length prefix; the result may carry a zero
        // tail (see DecryptWithoutLength).
        DixFile.SaveToFile(DecryptWithoutLength(fileBuffer), decFile);

        return decFile;
    }

    ////////////////////////////////////////////////////////////////////
    public void Clear()
    {
        Algorithm.Clear();
    }

    ////////////////////////////////////////////////////////////////////
    protected void SetUseMyKeys(bool useMyKeys)
    {
        Algorithm.SetUseMyKeys(useMyKeys);
    }

    ////////////////////////////////////////////////////////////////////
    public void LoadMyKeysFromFile(string path)
    {
        // Loads the keys first and only then switches the algorithm to them.
        Algorithm.LoadMyKeysFromFile(path);
        SetUseMyKeys(true);
    }

    ////////////////////////////////////////////////////////////////////
    public void LoadMyKeysFromByteArray(byte[] keys)
    {
        Algorithm.LoadMyKeysFromByteArray(keys);
        SetUseMyKeys(true);
    }
    ////////////////////////////////////////////////////////////////////
}
