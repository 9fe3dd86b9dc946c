/*
 * Answers SDK questions for the tools: whether the machine is an SDK environment, where the
 * installed SDK application lives, which components the SDK ships prebuilt, and which SDK version
 * is recorded in the registry. The environment flag, the application directory and the prebuilt
 * set are computed on first use and kept in static fields for the rest of the process.
 * IsPrebuiltComponent chains these checks. TraceSDKComponents compares the prebuilt set against
 * the component directory file and writes the differences to the trace for diagnosis.
 */
using System;
using System.Diagnostics;
using TordeRio.Quatenex.Tools.Installer.Registry;
using Microsoft.Win32;

using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;
using System.Xml.XPath;

namespace TordeRio.Quatenex.Tools.SDK
{
	[System.Runtime.InteropServices.ComVisible(false)]
	public class QuatenexSDK
	{
		#region IsSDKEnvironment
		private static bool isSDKEnvironmentValid = false; 
		private static bool m_isSDKEnvironment = false;
		public static bool IsQuatenexSDKEnvironment()
		{
			if (!isSDKEnvironmentValid)
			{
				// The flag is set before the lookup, so the registry is asked at most once per
				// process, even when the answer is false.
				isSDKEnvironmentValid = true;
			    m_isSDKEnvironment = QuatenexRegistry.IsQuatenexSDKEnvironment();

			}

		  return m_isSDKEnvironment; 
		}
		#endregion

		#region SdkApplicationDirectory
		private static bool issdkApplicationDirectoryValid = false;
		private static string m_sdkApplicationDirectory = "";
		public static string SdkApplicationDirectory
		{
			get
			{
				// The valid flag is set only after both checks pass. A failure therefore throws
				// again on every access instead of caching a bad path.
				if (!issdkApplicationDirectoryValid)
				{
					string appName = "QuatenexSDKApplication";
					ApplicationInstallationRegistry reg = new ApplicationInstallationRegistry(appName);
					if (!reg.IsApplicationInstalled())
					{
						throw new Exception("You are Using the SDKEnvironment but no QuatenexSDKApplication is installed");
					}

					string subDirectory = appName  + "." + reg.InstalledVersion; 
					m_sdkApplicationDirectory = QuatenexRegistry.GetInstallDirectory() + subDirectory + Path.DirectorySeparatorChar;
					if (!Directory.Exists(m_sdkApplicationDirectory))
					{
						throw new Exception("You are Using the SDKEnvironment but QuatenexSDKApplication direcory is not available: " + m_sdkApplicationDirectory);
					}
					issdkApplicationDirectoryValid = true;
				}
				return m_sdkApplicationDirectory;
			}
		}
		#endregion

		#region IsReleaseInstallation
		private static bool IsReleaseInstallation()
		{
		    return QuatenexRegistry.IsReleaseInstallation(); 
		}
		#endregion

		#region IsPrebuiltComponent
		// prebuiltComponents are all Components that where targeted by the SDK, independent
		//  of the installation. 
		// prebuilt Components are identified by ComponentName, not the whole path
		private static Dictionary<string, string> PrebuiltComponents = null;
		private static void CheckPrebuiltComponents()
		{
			if (PrebuiltComponents != null)
				return;

			// The set is created before the group lookup, so a missing group leaves an empty set
			// that is never rebuilt.
			PrebuiltComponents = new Dictionary<string, string>();
			ComponentGroup group = ComponentGroup.CreateFromGroupName("QuatenexSDK");
			if (group == null)
				return;

			foreach (string componentRoot in group)
			{
				// Skips duplicate entries from the group, which Dictionary.Add would reject. Keys
				// use the default comparer, so they compare case-sensitively.
				if (!PrebuiltComponents.ContainsKey(componentRoot))
				{
					PrebuiltComponents.Add(componentRoot, componentRoot);
				}
			}

		}
		public static bool IsPrebuiltComponent(string componentName)
		{
			// Returns true only in an SDK environment that is not a release installation, and only
			// for names in the QuatenexSDK component group.
			if (!IsQuatenexSDKEnvironment())
				return false;

			// if isReleaseInstallation, we trust the binaries to be here
			if (IsReleaseInstallation())
				return false;

			// check Component list from SDK
			CheckPrebuiltComponents();
			
			// only componentRoot is the same in the installation, not the full path
			//  so we can't use binarypath to search 
			//  but: componentroot should be identical to at least one part of the binarypath
			if (PrebuiltComponents.ContainsKey(componentName))
			{
				return true;
			}
			else
			{
				return false; 
			}
		}
		#endregion

		#region SDK Version calculations 
		public static void WriteInstalledSDKVersion(System.Version v)
		{
			// Opened writable. If the key does not exist, nothing is written and no key is
			// created.
			RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TordeRio\Quatenex", true);
			if(regKey == null)
			{
				return;
			}

			regKey.SetValue("QuatenexSDKVersion", v.ToString());
			regKey.Flush();
			regKey.Close();
		}

		public static System.Version GetInstalledSDKVersion()
		{
			RegistryKey regKey = Microsoft.Win32.Registry.LocalMachine.OpenSubKey(@"SOFTWARE\TordeRio\Quatenex", false);
			if(regKey == null)
			{
				return new System.Version(0,0,0,0);
			}

			string s = (string)regKey.GetValue("QuatenexSDKVersion", "0.0.0.0");
			regKey.Close();

			return QuatenexVersion.CreateVersionFromString(s);		
		}
		#endregion

		#region SDK Trace
		public static void TraceSDKComponents()
		{
			// our sdk component list
			CheckPrebuiltComponents();
			Trace.WriteLine("===================== SDK Components", "QuatenexSDK");
			foreach (String sz in PrebuiltComponents.Keys)
			{
				Trace.WriteLine("SDK Component: " + sz, "QuatenexSDK");
			}

			// list of all components, configured
			XElement root;
			// XElement.Load throws if the file is missing or malformed, and that exception leaves
			// this method.
			root = XElement.Load(QuatenexDirectories.Build + @"Configuration\Components\Components.Directory.xml");
			{
				var NonSdkComponentName = new Dictionary<string, string>();
				Trace.WriteLine("===================== non SDK Components", "QuatenexSDK");
				IEnumerable<XElement> packages = root.Elements();
				foreach (XElement element in packages)
				{
					if (element.Name != "Component")
						continue;
					// Keeps only the last path segment of ComponentRoot so it can be compared with
					// the names in the SDK group. Example: a root ending in Modules\Alpha\ becomes
					// Alpha. Add throws if two components share that last segment.
					string sdkComponent =
						Path.GetFileName(QuatenexTools.RemoveDirectorySeparator(element.Element("ComponentRoot").Value));
					NonSdkComponentName.Add(sdkComponent, sdkComponent);
				}

				// Lists names found in the directory file but not in the SDK set.
				foreach (string sdkComponent in NonSdkComponentName.Keys)
				{
					if (!PrebuiltComponents.ContainsKey(sdkComponent))
					{
						Trace.WriteLine("non SDK Component: " + sdkComponent, "QuatenexSDK");
					}
				}
				// The heading is printed once, before the first SDK name, even if none of the
				// names turns out to be missing.
				bool first = true;
				foreach (string sdkComponent in PrebuiltComponents.Keys)
				{
					if (first)
					{
						Trace.WriteLine("===================== SDK Components not in component directory", "QuatenexSDK");
						first = false;
					}
					if (!NonSdkComponentName.ContainsKey(sdkComponent))
					{
						Trace.WriteLine("SDK Component not in component directory: " + sdkComponent, "QuatenexSDK");
					}
				}
			}
		}
		#endregion
	}
}
