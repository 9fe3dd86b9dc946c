/*
 * Compares every entry of a resource file with the files under a directory, collects each mismatch
 * as a message, then writes the messages to a temporary text file and opens it in notepad. It runs
 * in two passes. First, each resource name is checked against the disk for existence, length and
 * then byte content. Second, a directory walk hands each disk file to Visit, which flags files
 * outside the path or with no matching resource. CompareResourceFile sets ResourcePath and
 * ResourceNames before the walk, and Visit depends on them.
 */
using System.IO;
using System.Runtime.InteropServices;
using System;
using System.Collections.Specialized;
using System.Diagnostics;
using System.Windows.Forms;
using TordeRio.Dix.Tools;


namespace TordeRio.Quatenex.Tools
{
	// QuatenexResourceCompare
	// 
	// This class compares a quatenex resource file with files on the disk in the directory of the resource file.
	// 
	[ComVisible(false)]
	public class QuatenexResourceComparer : IFileVisitor
	{
		/// <summary>
		/// This stays null until CompareResourceFile has run.
		/// </summary>
		private StringCollection ResourceNames;
		private StringCollection CompareErrors = new StringCollection();

		private void ReportCompareError(String msg)
		{
			CompareErrors.Add(msg);
		}

        private String ResourcePath = "";

        public void CompareResourceFile(DixResourceFile ResourceFile , String respath, Version v)
		{
			CompareErrors.Clear();
			try
			{
				String rp;
				rp = respath;
				// The trailing backslash lets rp + s form the disk path and lets Visit strip the
				// prefix; "C:\res" becomes "C:\res\", so "C:\res\img\a.png" maps to "img\a.png".
				if(!rp.EndsWith(@"\"))
					rp = rp + @"\";
				ResourcePath = rp;

				if(!Directory.Exists(rp))
				{
					// A missing directory only shows a message box; no report file is written.
					MessageBox.Show("The resources path: " + rp + " does not exist!" , "Error");
					return;
				}

				StringCollection ResNames;

				ResNames = ResourceFile.GetAllResourceNames();  // Get a list of all resource  names
                ResourceNames = ResNames;

				// A version mismatch is recorded, but the comparison continues.
				if(v != ResourceFile.Version)
				{
					ReportCompareError("The Version of the Resources in the resource file: " + ResourceFile.Version.ToString() + " differs to expected version: " + v.ToString());
				}

				foreach (String s in ResNames)   
				{
					// now load the resource and compare it to the same file on disk
					byte[] Bytes;
					Bytes = ResourceFile.GetByteArray(s);
					// now check if the resource exists as a file with the same name
					String DiskFile = rp + s;
					if(!Directory.Exists(Path.GetDirectoryName(DiskFile)))
					{
						ReportCompareError("Resource: " + s + @"	Does not have a corresponding File (file does not exist): " + DiskFile );
						continue;
					}
					if(!(File.Exists(DiskFile)))
					{
						ReportCompareError("Resource: " + s + @"	Does not have a corresponding File (file does not exist): " + DiskFile );
						continue;
					}
					byte[] DiskFileBytes = DixFile.GetAsBytes(DiskFile);
					// A length mismatch skips the byte loop, which can therefore index both arrays
					// safely.
					if(DiskFileBytes.Length != Bytes.Length)
					{
						ReportCompareError("Resource: " + s + @" (len=" +Bytes.Length.ToString() + @")	differs to corresponding File in length: " + DiskFile + @"(len=" + DiskFileBytes.Length.ToString() + ")");
						continue;
					}

					for(int i=0;i<DiskFileBytes.Length;i++)
					{
						if(DiskFileBytes[i] != Bytes[i])
						{
							ReportCompareError("Resource: " + s + @"	differs to corresponding File at position: " + i.ToString() + @"	 file: " + DiskFile );
							// Only the first differing position is reported for each resource.
							break;
						}
					}

				}

				// now check if there are more Disk Files than ResourceFile entries

				LoopFiles lf = new LoopFiles(this);

				// The walk passes this comparer as the visitor, so Visit below handles each file
				// found.
				lf.Visit(respath , @"*");



				ResourceFile.Clear();
				ResourceFile = null;
				// With no errors, a success line is added so the report is never empty.
				if(CompareErrors.Count==0)
					ReportCompareError("All resources are equal to the corresponding files!");
				String TempFile = Path.Combine(Path.GetTempPath(), "CompareErrors.txt");
				DixFile.SaveToFile(this.CompareErrors , TempFile);
				Launch.App("notepad" , TempFile);
			}
			catch (Exception e)
			{
				// On an exception the collected messages are not saved; only the error is traced
				// and shown.
				Trace.Write(e);
				MessageBox.Show(e.Message + e.StackTrace);
			}
		}
		void IFileVisitor.Visit(string file)
		{
			if(!file.StartsWith(ResourcePath))
			{
				ReportCompareError("Resource file: " + file + @"	does not have the correct resource path: " +  ResourcePath);
				return;
			}

			String ResName;
			ResName = file.Substring(ResourcePath.Length);

			// StringCollection.Contains compares case-sensitively, so the relative name must match
			// the resource name exactly.
			if(!ResourceNames.Contains(ResName))
			{
				ReportCompareError("Resource file: " + file + @"	does not have a corresponding resource: " +  ResName);
				return;
			}
			// OK
		}
	}
}
