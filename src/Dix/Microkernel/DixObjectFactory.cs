/*
 * Offers typed static wrappers around the internal microkernel factory for looking up type
 * references and creating objects by interface, by component name or by type reference. Every
 * result is cast with "as", so an object of the wrong type comes back as null instead of raising.
 * The remote creators check DixMicrokernel.RemotingEnabled and fall back to ordinary local
 * creation while remoting is off. DixObjectFactoryCore exposes the same factory through type-name
 * strings.
 */
using System;
using System.Collections.Generic;
using TordeRio.Dix.Interfaces.Microkernel;
using System.Runtime.InteropServices;


namespace TordeRio.Dix.Microkernel
{
	[ComVisible(false)]
    public class DixObjectFactory
    {
		public static List<ITypeReference> GetTypeReferenceList<T>(TypeReferenceFilter obFilter) where T : class
		{
			return DixObjectFactoryIntern.Factory.GetTypeReferenceList(typeof(T), obFilter);
		}

        // This function is usefull if T is ported down from a core application such as the DixDiagnosticsRoot or the DixTestBenchRoot
        // T should be declared in Dix/main/Framework/CoreBase/Common
        // Returns a Type Reference for given interface T and component K
        public static ITypeReference GetTypeReference<T, K>() where T : class where K : class
		{
			return DixObjectFactoryIntern.Factory.GetTypeReference(typeof(T), typeof(K));
		}

        public static List<ITypeReference> GetTypeReferenceList<T>() where T : class
        {
			return DixObjectFactoryIntern.Factory.GetTypeReferenceList(typeof(T));
        }

        public static ITypeReference GetTypeReference<T>(string componentName) where T : class
		{
			return DixObjectFactoryIntern.Factory.GetTypeReference(typeof(T), componentName);
		}

		public static T CreateObject<T>(ITypeReference obType) where T : class
		{
			// The type reference selects the implementation; T only types the result.
			object obj = DixObjectFactoryIntern.Factory.CreateObject(obType);
			return obj as T;
		}

		public static T CreateObjectOfComponent<T>(String componentName) where T : class
		{
			object obj = DixObjectFactoryIntern.Factory.CreateObjectOfComponent(typeof(T), componentName);
			return obj as T;
		}

		public static T CreateObject<T>() where T : class
		{
			Object obj = DixObjectFactoryIntern.Factory.CreateObject(typeof(T));
			return obj as T;
		}

		public static T CreateRemoteObject<T>(String strAppID) where T : class
		{
			// With remoting off, strAppID is ignored and the object is created locally, just as
			// CreateObject<T>() would.
			if (DixMicrokernel.RemotingEnabled)
			{
				Object obj = DixObjectFactoryIntern.Factory.CreateRemoteObject<T>(strAppID);
				return obj as T;
			}
			else
			{
				Object obj = DixObjectFactoryIntern.Factory.CreateObject(typeof(T));
				return obj as T;
			}
		}

		public static T CreateRemoteObject<T>() where T : class
		{
			if (DixMicrokernel.RemotingEnabled)
			{
				// Without an application id, the core application is the remote target.
				Object obj = DixObjectFactoryIntern.Factory.CreateRemoteObject<T>(TordeRio.Dix.Interfaces.Application.DixApplicationNames.CoreApplication);
				return obj as T;
			}
			else
			{
				Object obj = DixObjectFactoryIntern.Factory.CreateObject(typeof(T));
				return obj as T;
			}
		}
	}

	[ComVisible(false)]
	public class DixObjectFactoryCore
	{
		/// <summary>
		/// Passes the type name and application straight to the factory; the result is untyped.
		/// </summary>
		public static object CreateObject(string strType, string app)
		{
			return DixObjectFactoryIntern.Factory.CreateObject(strType, app);
		}

		public static Type CreateTypeInfo(string strType)
		{
			return DixObjectFactoryIntern.Factory.CreateTypeInfo(strType);
		}

		public static MicrokernelConfigurationEntry GetMicrokernelEntry(string strType)
		{
			return DixObjectFactoryIntern.Factory.GetMicrokernelConfig(strType);
		}
	}
}
