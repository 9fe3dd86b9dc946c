/*
 * Computes MD5 fingerprints as Base64 strings, either for a single file or for a set of files
 * under a root directory combined into one value. The set version folds in both file contents and
 * relative file names, so renaming or moving a file changes the result as well as editing it.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Collections.Generic;
using System.Security.Cryptography;

namespace TordeRio.Dix.HashValue
{
    [ComVisibleAttribute(false)]
    public class HashValue
    {
        /// <summary>
        /// Hashes the whole file stream. The MD5 digest is 16 bytes, so the result is a
        /// 24-character Base64 string.
        /// </summary>
        public string CalculateHashValueOfFile(string filepath)
        {
            HashAlgorithm hashalgo = CreateHashAlgorithm();
            FileStream fs = new FileStream(filepath, FileMode.Open, FileAccess.Read);
            Byte[] barHash = hashalgo.ComputeHash(fs);
            fs.Close();
            return Convert.ToBase64String(barHash);
        }

        private static HashAlgorithm CreateHashAlgorithm()
        {
            return new MD5CryptoServiceProvider(); // faster for file hashing
        }

        /// <summary>
        /// Files to be created by command line DixVersion.Program
        /// </summary>
        /// <param name="files"></param>
        /// <returns></returns>
        public string CalculateHashValueOfFiles(List<string> files, string rootdirectory)
        {
            HashAlgorithm hashalgo = CreateHashAlgorithm();
            MemoryStream memStream = new MemoryStream(); // needed 1 single hash value for whole directory
            // Sorts the caller's list in place with the default string comparer, so the result
            // does not depend on the order the files were given in.
            files.Sort(); 
            foreach (string file in files)
            {
                // Add file content hash value
                FileStream fs = new FileStream(file, FileMode.Open, FileAccess.Read);
                Byte[] barHash = hashalgo.ComputeHash(fs);
                fs.Close();
                memStream.Write(barHash, 0, barHash.Length);
                
                // Add hash value of filename
                int dirRootLength = file.IndexOf(rootdirectory);
                string relativeFileName = "";
                if (dirRootLength >= 0)
                {
                    relativeFileName = file.Substring(dirRootLength + rootdirectory.Length);
                }
                else
                {
                    relativeFileName = file;
                }
                byte[] filenameBytes = System.Text.Encoding.Unicode.GetBytes(relativeFileName);
                barHash = hashalgo.ComputeHash(filenameBytes);
                memStream.Write(barHash, 0, barHash.Length);
            }
            // The stream holds 32 bytes per file, the content digest followed by the name digest.
            // An empty list hashes an empty stream.
            memStream.Seek(0, SeekOrigin.Begin);
            Byte[] barHashTotal = hashalgo.ComputeHash(memStream);
            memStream.Close();
            return Convert.ToBase64String(barHashTotal);
        }

    }

}
