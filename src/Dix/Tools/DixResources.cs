/*
 * Static helpers that read manifest resources, mostly from the assembly whose code calls them, and
 * return them as text or an image, or write them to a file on disk. Each helper looks up its own
 * calling assembly rather than going through another helper. The file-writing helpers name the
 * output file after the last two dot-separated parts of the resource name.
 */
using System.Runtime.InteropServices;
using System.Drawing;
using System;
using System.Windows.Forms;
using System.IO;
using System.Reflection;

namespace TordeRio.Dix.Tools
{
	// Get embedded resources of the calling assembly
	[ComVisible(false)]
		public class DixResources
	{

		static public String WriteToTextFile(String embeddedResource , String destDirectory)
		{
			char[] S = { '.' };

			String[] nn = embeddedResource.Split(S);

			String ApplExtent = "tmp";
			// Only names with three or more parts get a real file name; "App.Data.config.xml"
			// becomes "config.xml", while "a.b" keeps "tmp".
			if(nn.Length > 2)
			{
				int l;
				l = nn.Length;
				ApplExtent = nn[l-2] + "." + nn[l-1];
			}

			String res;
			res = new StreamReader(Assembly.GetCallingAssembly().GetManifestResourceStream(embeddedResource)).ReadToEnd();
			
			// The directory is concatenated directly, so it must already end with a separator.
			String dest = destDirectory + ApplExtent;
			StreamWriter sw = File.CreateText(dest);
			sw.Write(res);
			sw.Flush();
			sw.Close();

			return dest;
		}
		static public String GetEmbeddedResourceAsString(String resname , System.Text.Encoding encoding)
		{
			Assembly me = Assembly.GetCallingAssembly();
			return GetResourceAsString(me.GetManifestResourceStream(resname) , encoding);
		}
		static public String GetEmbeddedResourceAsString(String resname)
		{

			Assembly me = Assembly.GetCallingAssembly();
			return DixResources.GetResourceAsString(me.GetManifestResourceStream(resname));

		}
		static public String GetEmbeddedResourceAsString<T>(String resname)
		{

			Assembly me = Assembly.GetAssembly(typeof(T));
			// The resource name is qualified with the namespace of T, so T in "A.B" with "x.txt"
			// looks up "A.B.x.txt".
			return DixResources.GetResourceAsString(me.GetManifestResourceStream(typeof(T).Namespace + @"." + resname));

		}
		static public String GetResourceAsString(Stream ResourceStream)
		{


			// Without an explicit encoding, StreamReader defaults to UTF-8 and detects byte order
			// marks; closing the reader also closes the resource stream.
			StreamReader sr = new StreamReader(ResourceStream);

			String ClientString = sr.ReadToEnd();

			sr.Close();
			return ClientString;

		}
		static public String GetResourceAsString(Stream ResourceStream , System.Text.Encoding encoding)
		{


			StreamReader sr = new StreamReader(ResourceStream , encoding);

			String ClientString = sr.ReadToEnd();

			sr.Close();
			return ClientString;

		}


		static public Image GetEmbeddedResourceAsImage(String resname)
		{

			Assembly me = Assembly.GetCallingAssembly();

			Stream s = me.GetManifestResourceStream(resname);
			// A missing resource yields null here instead of an exception.
			if (s==null) 
			{
				return null;
			}
			// The stream is left open, as GDI+ bitmaps need their source stream for as long as
			// they live.
			return new Bitmap(s);

		}


		static public String GetEmbeddedResourceAsFile(String resname , String directory)
		{

			String[] names = resname.Split('.');
			if(names.Length  < 2)
				throw new ArgumentException("GetEmbeddedResourceAsString resourcename must contain at least two parts like \"a.b\"");

			Assembly me = Assembly.GetCallingAssembly();
			System.IO.Stream str = me.GetManifestResourceStream(resname);

			// The file name comes from the last two parts, so "Res.logo.png" is saved as
			// "logo.png".
			String filename = names[names.Length-2] + "."+ names[names.Length-1];


			String resourcefile = DixTools.AppendDirectorySeparator(directory) + filename;
			// The target directory is created before saving.
			DixDirectory.Create(directory);
			

			DixFile.SaveToFile(str , resourcefile);

			return resourcefile;

		}




	}
}
