/*
 * Packs every file under a directory into one .resources file, keyed by its path relative to that
 * directory, and reads entries back as raw objects, bitmaps, images, icons, byte arrays or
 * extracted files. Entries are held in an in-memory Hashtable, filled by FillFromDirectory,
 * ReadResourceFile or AddObject and flushed by WriteResourceFile. When no table is loaded, lookups
 * go through a file-based ResourceManager instead. Two reserved entries store a content version
 * and a format version and are left out of name listings. Names and contents pass through four
 * virtual hooks; the base class returns them unchanged, and the derived class sends byte-array
 * contents, and names when its flag is set, through a DixCrypt encryptor.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Specialized;
using System.Drawing;
using System.Resources ;
using System.Windows.Forms;
using System.Diagnostics ;
using Microsoft.Win32;
using System.Runtime.InteropServices;

using TordeRio.Dix;
using TordeRio.Dix.Cryptography;

namespace TordeRio.Dix.Tools
{
	/// <summary>
	/// DixResourceFile
	/// 
    /// 
    /// Derived classes could implement various encryption schemes
    /// for the resource names, the resource object, etc
    /// 
    /// All that would need to be overridden is the EncryptResourceName,
    /// DecryptResourceName, EncryptObject, DecryptObject functions
	/// 
	/// </summary>
	[ComVisible(false)]
	public class DixResourceFile : IFileVisitor
	{
		/// <summary>
		/// Set to true by every AddObject call; nothing in this class sets it back to false.
		/// </summary>
		internal bool Dirty = false;
		/// <summary>
		/// Loaded entries keyed by their stored (possibly encoded) names; null means nothing is
		/// loaded, so GetObject reads the file on disk through rm.
		/// </summary>
		private Hashtable Resources = null ;
		/// <summary>
		/// Created lazily by GetObject; released and nulled before WriteResourceFile opens the
		/// file, and again by Clear and Reload.
		/// </summary>
		private System.Resources.ResourceManager rm =null ;

        /// <summary>
        /// Running totals used only for the trace summaries of FillFromDirectory and
        /// ExtractAllResources.
        /// </summary>
        private Int32 FileCount ;
        private Int32 ByteCount ;

        /// <summary>
        /// Reserved keys that WriteResourceFile adds to every file; GetAllResourceNames filters
        /// them out so they never appear as extractable entries.
        /// </summary>
        private string MyVersionResourceName = "____MyVersion_____" ;
        private string DixResourceFileVersionName = "____DixResourceFileVersion_____" ;

        /// <summary>
        /// Either empty (current directory) or ending in a backslash, so plain concatenation in
        /// ResourceFileName forms a valid path.
        /// </summary>
        protected string ResourceDirectory = "" ;
        protected string FileName = "TestResources" ;
        //the following variable should be changed any time the
        //format of the resource file changes

        private Version m_DixResourceFileVersion = new Version(1,3,0,0) ;
        /// <summary>
        /// Written under MyVersionResourceName on each WriteResourceFile; the Version getter falls
        /// back to it when the file has no such entry.
        /// </summary>
        private Version m_Version = new Version(1,0,0,0) ;

        /// <summary>
        /// For example, ResourceDirectory "C:\data\" and FileName "app" give
        /// "C:\data\app.resources".
        /// </summary>
        internal string ResourceFileName
        {
            get
            {
                return ResourceDirectory+FileName+".resources" ;
            }
        }
        /// <summary>
        /// Base name passed to CreateFileBasedResourceManager, which appends ".resources" itself
        /// when locating the file.
        /// </summary>
        internal string ResourceFileNameNoExt
        {
            get
            {
                return ResourceDirectory+FileName;
            }
        }

		public DixResourceFile()
		{
		}

		// I: path		in path-seps of OS
        public DixResourceFile(string path)
        {
            // For "C:\data\app.resources" this yields ResourceDirectory "C:\data\" and FileName
            // "app"; a bare "app.resources" leaves the directory empty, so the file resolves
            // against the current directory.
            ResourceDirectory=System.IO.Path.GetDirectoryName(path) ;
            if (ResourceDirectory.Length>0 && !ResourceDirectory.EndsWith("\\"))
            {
                ResourceDirectory+="\\" ;
            }
            FileName = System.IO.Path.GetFileNameWithoutExtension(path) ;
		}

        /// <summary>
        /// Drops both the manager and the loaded table, so later reads go back to the file on disk;
        /// does the same as Reload.
        /// </summary>
        public void Clear()
		{
			if (rm!=null)
			{
				rm.ReleaseAllResources() ;
				rm=null ;
			}
			if (Resources!=null)
			{
                Resources.Clear() ;
                Resources = null ;
			}
        }

        public Version DixResourceFileVersion
        {
            get
            {
                object obj = GetObject(DixResourceFileVersionName) ;
                if (obj==null)
                {
                    return new Version(1,0,0,0) ;
                }
                else if (obj is Version)
                {
                    return (Version)obj ;
                }
                else
                {
                    return new Version(1,0,0,0) ;
                }
            }
            set
            {
                this.m_DixResourceFileVersion=value ;
            }
        }

        /// <summary>
        /// Like DixResourceFileVersion, but it falls back to m_Version, so before any file exists
        /// it returns the last value set.
        /// </summary>
        public Version Version
        {
            get
            {
                object obj = GetObject(MyVersionResourceName) ;
                if (obj==null)
                {
                    return m_Version ;
                }
                else if (obj is Version)
                {
                    return (Version)obj ;
                }
                else
                {
                    return m_Version ;
                }
            }
            set
            {
                this.m_Version=value ;
            }
        }

		/// <summary>
		/// Starts from a fresh table instead of the existing file, so the written file holds only
		/// this directory's files and earlier contents are replaced, not merged. LoopFiles calls
		/// IFileVisitor.Visit once for each file found.
		/// </summary>
		public void FillFromDirectory(string dir)
		{
            Resources = new Hashtable() ; 

            // Must be set before the walk so Visit can strip it from each full path.
            Root = dir ;
			LoopFiles fs = new LoopFiles(this);
            FileCount=0 ;
            ByteCount=0 ;
            fs.Visit(dir, "*");			

            // Called after all files are added and before writing; in the derived class this
            // clears the encryptor.
            ClearEncrypter();

			WriteResourceFile() ;

            Trace.WriteLine("Files: "+FileCount.ToString()+"\nBytes: "+ByteCount.ToString());
			// Releases the table once written, so later reads go through the file.
			Clear() ;
			System.GC.	Collect() ;
		}

		/// <summary>
		/// Deletes the destination directory first, so anything already in it is lost, then writes
		/// each entry to its relative path beneath it.
		/// </summary>
		public void ExtractAllResources(string destDirectory)
		{
            DixDirectory.Delete(destDirectory) ;
            Directory.CreateDirectory(destDirectory) ;

            StringCollection coll = GetAllResourceNames();
            FileCount=coll.Count ;
            ByteCount=0 ;
            // The trailing separator makes the prefix test exact: with root "C:\out\", a path such
            // as "C:\outside\x" does not match.
            string destRoot = Path.GetFullPath(destDirectory) ;
            if (!destRoot.EndsWith(Path.DirectorySeparatorChar.ToString()))
            {
                destRoot+=Path.DirectorySeparatorChar ;
            }
            foreach (string name in coll)
            {
                string fileName = Path.Combine(destDirectory, name);
                // Skips rooted names and names whose full path falls outside the destination, such
                // as "..\x.txt"; the prefix comparison ignores case.
                if (Path.IsPathRooted(name) ||
                    !Path.GetFullPath(fileName).StartsWith(destRoot, StringComparison.OrdinalIgnoreCase))
                {
                    Trace.WriteLine("Skipping resource outside destination: "+name);
                    continue ;
                }

                // Expects each entry to be a byte array, which is how FillFromDirectory stores
                // files.
                byte [] by = GetByteArray(name);
                ByteCount+=by.Length ;

                DixDirectory.Create(Path.GetDirectoryName(fileName)) ;
                DixFile.SaveToFile(by, fileName) ;
            }

            Trace.WriteLine("Files: "+FileCount.ToString()+"\nBytes: "+ByteCount.ToString());
        }


        /// <summary>
        /// Prefix removed from visited paths; used only while FillFromDirectory runs.
        /// </summary>
        string Root = "" ;

        // IFileVisitor
		void IFileVisitor.Visit(string file) // inherited from IFileVisitor
        {
            // For Root "C:\src" and file "C:\src\img\a.png" this gives "\img\a.png", and the check
            // below strips the leading separator to leave "img\a.png".
            string displayFile = file ;
            if (file.StartsWith(Root))
            {
                displayFile = file.Substring(Root.Length) ;
            }

            FileCount++ ;
            byte [] fileBytes=null ;
            // Each file is read whole into memory and stays referenced by the table until it is
            // written.
            fileBytes = DixFile.GetAsBytes(file) ;

            if (displayFile.StartsWith("\\") || displayFile.StartsWith(Path.DirectorySeparatorChar.ToString()))
            {
                displayFile = displayFile.Substring(1) ;
            }
            
            Trace.WriteLine(file+" : "+displayFile);
            // AddObject applies EncryptResourceName and EncryptObject, so each file is encoded as
            // it is added.
            AddObject(displayFile, fileBytes) ;
 
            ByteCount+=fileBytes.Length ;
            
            // Forces a garbage collection after every 32nd file (32, 64, ...).
            if ((FileCount%32)==0)
            {
                System.GC.Collect();
            }
		}

        /// <summary>
        /// virtual methods to allow derived classes to encrypt/decrypt resource names and contents
        /// </summary>
        protected virtual void ClearEncrypter()
        {}

        /// <summary>
        /// Each decode hook must undo its encode hook, because names are encoded on store and
        /// decoded when listed.
        /// </summary>
        protected virtual string DecryptResourceName(string resName)
        {
            return resName ;
        }
        protected virtual string EncryptResourceName(string resName)
        {
            return resName ;
        }

        protected virtual object DecryptObject(object obj)
        {
            return obj ;
        }

        protected virtual object EncryptObject(object obj)
        {
            return obj ;
        }

        /// <summary>
        /// Uses the loaded table when there is one; otherwise it scans the file with a
        /// ResourceReader without filling the table. Returned names are decoded, and the two
        /// reserved keys are left out.
        /// </summary>
        public StringCollection GetAllResourceNames()
        {
            StringCollection coll = new StringCollection();
            if (Resources != null)
            {
                foreach (string name in Resources.Keys)
                {
                    if (name != MyVersionResourceName &&
                        name != DixResourceFileVersionName)
                    {
                        coll.Add(DecryptResourceName(name));
                    }
                }
                return coll ;
            }
            else
            {
                System.Resources.ResourceReader reader = null ;
                try
                {
                    reader = new System.Resources.ResourceReader(ResourceFileName) ;
                    IDictionaryEnumerator enu = reader.GetEnumerator() ;
                    while (enu.MoveNext())
                    {
                        string name = (string)enu.Key ;
                        if (name!=MyVersionResourceName &&
                            name != DixResourceFileVersionName)
                        {
                            coll.Add(DecryptResourceName(name)) ;
                        }
                    }
                }
                finally
                {
                    if (reader!=null)
                    {
                        reader.Close();
                    }
                }
                return coll;
            }
        }

        /// <summary>
        /// Lists all names again on every call, which may read the whole file.
        /// </summary>
        public int Count
        {
            get
            {
                return GetAllResourceNames().Count;
            }
        }

        /// <summary>
        /// read the given .resource file into this object
        /// </summary>
        public void ReadResourceFile()
        {
            System.Resources.ResourceReader reader = null ;
            try
            {
                // The table is created before the reader opens, so a failed open leaves an empty
                // table, not null.
                Resources = new Hashtable() ;
                reader = new System.Resources.ResourceReader(ResourceFileName) ;
                IDictionaryEnumerator enu = reader.GetEnumerator() ;
                while (enu.MoveNext())
                {
                    string name = (string)enu.Key ;
                    object val = enu.Value ;
                    // Keys stay in their stored form and the reserved version entries are loaded
                    // as well.
                    Resources.Add(name, val);
                }
            }
            finally
            {
                if (reader!=null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// write the current object to the .resourcefile
        /// </summary>
        public void WriteResourceFile()
        {
            // don't do anything unless we have something
            if (Resources==null)
            {
                // Without a loaded table nothing is written and any file on disk is left
                // unchanged.
                return ;
            }

            // The manager is released before the writer opens the same path.
            if (rm!=null)
            {
                rm.ReleaseAllResources() ;
                rm=null ;
            }

            System.Resources.ResourceWriter writer = null ;
            try
            {
                writer = new System.Resources.ResourceWriter(ResourceFileName) ;
                foreach (string name in Resources .Keys)
                {
                    writer.AddResource(name, Resources[name]);
                }
                // Version entries come from the fields, not from the file, so setting Version or
                // DixResourceFileVersion takes effect here.
                writer.AddResource(MyVersionResourceName, this.m_Version);
                writer.AddResource(DixResourceFileVersionName, this.m_DixResourceFileVersion);
            }
            finally
            {
                if (writer!=null)
                {
                    // Closing the writer generates and writes the file; until then the file on
                    // disk is incomplete.
                    writer.Close();
                }
            }
        }

        /// <summary>
        /// release the resource manager and drop the loaded resources, so they are read again on next access
        /// </summary>
        public void Reload()
        {
			if (rm!=null)
			{
				rm.ReleaseAllResources() ;
				rm=null ;
			}
			if (Resources!=null)
			{
                Resources.Clear() ;
                Resources = null ;
			}
        }

        /// <summary>
        /// get the object corresponding to the given resource name
        /// </summary>
        /// <param name="resName"></param>
        /// <returns></returns>
        public object GetObject(string resName)
        {
            // The name is encoded first, so both the table and the file are searched by the stored
            // form.
            string key = EncryptResourceName(resName) ;

            try
            {
                // The table takes priority; a key that is absent from it, or holds null, falls
                // through to the file on disk.
                if (this.Resources!=null && Resources[key]!=null)
                {
                    return DecryptObject(Resources[key]) ;
                }
                
                if (rm==null)
                {
                    // Created once and reused; it reads ResourceFileNameNoExt plus ".resources".
                    rm = System.Resources.ResourceManager.CreateFileBasedResourceManager(ResourceFileNameNoExt, ".", null);
                }
                object obj = DecryptObject(rm.GetObject(key)) ;
                // Releasing after each lookup makes the next lookup read the file again.
                rm.ReleaseAllResources() ;
                return obj ;
            }
            catch (Exception e)
            {
                // Any failure, including a missing file, is traced and the method returns null.
                Trace.Write(e) ;
            }
            return null ;
        }

        /// <summary>
        /// get a Bitmap object corresponding to the given bitmap resource name
        /// </summary>
        /// <param name="name">resource name</param>
        /// <returns></returns>
        public Bitmap GetBitmap(string name)
        {
            // Byte arrays are decoded as an image and copied into a new Bitmap, so the result does
            // not depend on the stream closed in finally; decode failures return null.
            object obj = GetObject(name) ;
            if (obj is byte [])
            {
                MemoryStream ms = new MemoryStream((byte [])obj);
                Bitmap bm = null ;
                try
                {
                    using (Bitmap tmp = new Bitmap(ms,false))
                    {
                        bm = new Bitmap(tmp);
                    }
                    return bm ;
                }
                catch (Exception e)
                {
                    Trace.Write(e) ;
                    return bm ;
                }
                finally
                {
                    ms.Close() ;
                }
            }
            else if (obj is Bitmap)
            {
                return (Bitmap)obj ;
            }
            return null ;
        }


        /// <summary>
        /// get an Image object corresponding to the given image resource name
        /// </summary>
        /// <param name="name">resource name</param>
        /// <returns></returns>
        public Image GetImage(string name)
        {
            // Same decoding as GetBitmap; stored Image objects are returned as they are.
            object obj=GetObject(name) ;
            if (obj is byte [])
            {
                MemoryStream ms = new MemoryStream((byte []) obj) ;
                Image img = null;
                try{
                    using (Bitmap tmp = new Bitmap(ms, false))
                    {
                        img = new Bitmap(tmp) ;
                    }
                    return img ;
                }
                catch (Exception e)
                {
                    Trace.Write(e) ;
                    return img;
                }
                finally
                {
                    ms.Close() ;
                }
            }
            else if (obj is Image)
            {
                return (Image)obj ;
            }        
            return null ;
        }

        /// <summary>
        /// get a byte array from the resource for the given resource name
        /// </summary>
        /// <param name="name">resource name</param>
        /// <returns></returns>
        public byte [] GetByteArray(string name)
        {
            // Returns null for a missing name; an entry of another type throws
            // InvalidCastException from the cast.
            return (byte []) GetObject(name) ;
        }

        /// <summary>
        /// get a file from the whole resource file
        /// </summary>
        /// <param name="name">resource name </param>
        /// <param name="filepath">path where the file will be extracted</param>
        /// <returns>the file path, or "" if resource does not exist</returns>
        public string GetFile(string name, string filepath) 
        {
            // For example, a missing name returns "" and nothing is written to filepath.
            byte [] data = (byte []) GetObject(name) ;
            if (data!=null)
            {
                DixFile.SaveToFile(data, filepath) ;
            }
            else
            {
                filepath = "" ;
            }
            return filepath;
        }

        /// <summary>
        /// get an Icon object corresponding to the given icon resource name
        /// </summary>
        /// <param name="name">resource name</param>
        /// <returns></returns>
        public Icon GetIcon(string name) 
        {
            // Byte arrays are read as an icon directly from the stream; unlike GetBitmap, no copy
            // is made before the stream is closed.
            object obj = GetObject(name) ;
            if (obj is byte [])
            {
                MemoryStream ms = new MemoryStream((byte [])obj);
                Icon ico = null ;
                try
                {
                    ico = new Icon(ms);
                    return ico;
                }
                catch (Exception e)
                {
                    Trace.Write(e) ;
                    return ico;
                }
                finally
                {
                    ms.Close() ;
                }
            }
            else if (obj is Icon)
            {
                return (Icon)obj;
            }
            return null ;
        }

        /// <summary>
        /// add an arbitrary object to the resource file
        /// </summary>
        /// <param name="resName"></param>
        /// <param name="val"></param>
        public void AddObject(string resName, object val)
        {
            // Encodes the name before touching the table, so the stored key matches what GetObject
            // looks up.
            string encryptedName = EncryptResourceName(resName) ;

            Dirty = true ;
            try
            {
                // make sure we have a valid resource hash
                if (Resources == null)
                {
                    // Loads an existing file the first time, so new entries are merged with its
                    // contents instead of replacing them when written.
                    if (File.Exists(ResourceFileName))
                    {
                        ReadResourceFile() ;
                    }
                    else
                    {
                        Resources = new Hashtable() ;
                    }
                }
                
                // if something REALLY went wrong, don't crash yet
                if (Resources==null)
                {
                    return;
                }
                
                // An existing entry is replaced; a key whose stored value is null counts as
                // absent.
                if (Resources[encryptedName]==null)
                {
                    Resources.Add(encryptedName, EncryptObject(val)) ;
                }
                else
                {
                    Resources[encryptedName] = EncryptObject(val) ;
                }
            }
            catch (Exception e)
            {
                Trace.Write(e) ;
                  // Besides tracing, errors are shown in a message box, so this call can block on
                  // UI.
                  MessageBox.Show(e.ToString()) ;
            }
        }

        /// <summary>
        /// add a Bitmap to the resource object
        /// </summary>
        /// <param name="name"></param>
        /// <param name="val"></param>
        public void AddBitmap(string name, Bitmap val)
        {
            // Stored as a Bitmap object rather than bytes; GetBitmap returns it through its Bitmap
            // branch, and the derived class leaves it unencrypted.
            AddObject(name, val) ;
        }

        /// <summary>
        /// add an icon to the resource object
        /// </summary>
        /// <param name="name"></param>
        /// <param name="val"></param>
        public void AddIcon(string name, Icon val)
        {
            AddObject(name, val) ;
        }
	}

    /// <summary>
    /// Uses the base parameterless constructor and then sets the path itself through Init.
    /// </summary>
    [ComVisible(false)]
    public class DixEncryptedResourceFile : DixResourceFile
    {
        /// <summary>
        /// False unless a subclass sets it, so names are stored as given and only byte-array
        /// contents are encrypted.
        /// </summary>
        protected bool EncryptResourceNames = false ;
        private DixCrypt Encryptor = null ;

        /// <summary>
        /// Relative key file name passed to DixCryptDES, so it resolves against the current
        /// directory.
        /// </summary>
        private string KeyFileName = "CryptResourceFile.keys" ;

        public DixEncryptedResourceFile(string path) 
        {
            Init(path) ;
            UseEncryptor(new DixCryptDES(KeyFileName)) ;
        }

        private void Init(string path)
        {
            // An empty path keeps the defaults: "TestResources.resources" in the current
            // directory.
            if (path!="")
            {
                ResourceDirectory=System.IO.Path.GetDirectoryName(path) ;
                if (ResourceDirectory.Length>0 && !ResourceDirectory.EndsWith("\\"))
                {
                    ResourceDirectory+="\\" ;
                }
                FileName = System.IO.Path.GetFileNameWithoutExtension(path) ;
            }
        }

        /// <summary>
        /// Replaces the encryptor; passing null turns off all name and content encoding.
        /// </summary>
        public void UseEncryptor(DixCrypt crypt)
        {
            Encryptor = crypt ;
        }

        protected override void ClearEncrypter()
        {
            if (Encryptor!=null)
            {
                Encryptor.Clear();
            }
        }

        /// <summary>
        /// Decodes only under the same condition as EncryptResourceName (flag set and encryptor
        /// present), so both directions stay matched.
        /// </summary>
        protected override string DecryptResourceName(string resName)
        {
            if (!EncryptResourceNames)
            {
                return resName ;
            }
            else
            {
                if (Encryptor == null)
                {
                    return resName ;
                }
                else
                {
                    return Encryptor.Decrypt(resName) ;
                }
            }
        }
        protected override string EncryptResourceName(string resName)
        {
            if (!EncryptResourceNames)
            {
                return resName ;
            }
            else
            {
                if (Encryptor == null)
                {
                    return resName ;
                }
                else
                {
                    return Encryptor.Encrypt(resName) ;
                }
            }
        }

        /// <summary>
        /// Only byte arrays are transformed; Bitmap, Icon and the Version entries pass through
        /// unchanged.
        /// </summary>
        protected override object DecryptObject(object obj)
        {
            if (Encryptor == null)
            {
                return obj ;
            }
            else
            {
                if (obj is byte [])
                {
                    return Encryptor.Decrypt(obj as byte []) ;
                }
                else
                {
                    return obj ;
                }
            }
        }

        /// <summary>
        /// Mirrors DecryptObject, so any content this encrypts can be decrypted by the same
        /// encryptor.
        /// </summary>
        protected override object EncryptObject(object obj)
        {
            if (Encryptor == null)
            {
                return obj ;
            }
            else
            {
                if (obj is byte [])
                {
                    return Encryptor.Encrypt(obj as byte []) ;
                }
                else
                {
                    return obj ;
                }
            }
        }
    }
}
