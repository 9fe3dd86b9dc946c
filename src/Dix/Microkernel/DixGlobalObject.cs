/*
 * Keeps one process-wide object per interface type T, created lazily through the microkernel
 * factory. It works in one of two modes: a single instance (Instance, InitializeInstance) or one
 * instance per component name (GetInstanceOfComponent). Both modes share one static slot per
 * closed generic type, holding either the object or a component-name dictionary, so a given T must
 * stick to one mode.
 */
using System;
using System.Collections.Generic;
using TordeRio.Dix.Interfaces.Microkernel;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Microkernel
{
    [ComVisible(false)]
	public class DixGlobalObject<T> where T : class
    {
        static Object instance = null;

        public static T Instance
        {
            get
            {
                if (instance != null)
                {
					T casted = instance as T;
					if (casted == null)
					{
						throw new Exception("You cannot mix the use of DixGlobalObject<IXY>.Instance and DixGlobalObject<IXY>.GetInstanceOfComponent(comp) with the same interface IXY");
					}
					return casted;
                }
                // If the factory yields null or something that is not a T, the slot stays null and
                // the next access tries again.
                instance = DixObjectFactoryIntern.Factory.CreateObject(typeof(T)) as T;
                return instance as T;
            }
        }

        public static void InitializeInstance(T globalObject)
        {
			if (globalObject == null)
			{
				throw new ArgumentNullException("globalObject");
			}
			// Replaces whatever the slot held, including a component dictionary.
			instance = globalObject;
        }


		private static T CreateNewObject(string componentName)
		{
			List<ITypeReference> list = DixObjectFactoryIntern.Factory.GetTypeReferenceList(typeof(T));
			foreach (ITypeReference typeReference in list)
			{
				// Takes the first type reference whose ComponentName matches exactly; returns null
				// when none does.
				if (typeReference.ComponentName == componentName)
				{
					return DixObjectFactoryIntern.Factory.CreateObject(typeReference) as T;
				}
			}
			return null;
		}

		public static T GetInstanceOfComponent(string componentName)
		{
			if (instance != null)
			{
				Dictionary<string, object> dic = instance as Dictionary<string, object>;
				if (dic == null)
				{
					// Maybe this class was instantiated by calling Instance before.
					// -> You cannot mix the use of DixGlobalObject<IXY>.Instance and DixGlobalObject<IXY>.GetInstanceOfComponent(comp) with the same interface IXY
					throw new Exception("You cannot mix the use of DixGlobalObject<IXY>.Instance and DixGlobalObject<IXY>.GetInstanceOfComponent(comp) with the same interface IXY");
				}
				if (dic.ContainsKey(componentName))
				{
					return dic[componentName] as T;
				}
			}
			else
			{
				instance = new Dictionary<string, object>();
			}

			Dictionary<string, object> instanceMap = instance as Dictionary<string, object>;
			
			// Create for this componentName a new object
			T newObject = CreateNewObject(componentName);

			// A failed creation is not stored, so a later call for the same component tries again.
			if (newObject == null)
			{
				return newObject;
			}

			// now insert newObject into the map
			instanceMap.Add(componentName, newObject);			

			return newObject;
		}
    };
}
