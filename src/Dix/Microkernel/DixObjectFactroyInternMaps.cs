/*
 * Holds two dictionaries that are created empty along with the object and handed out by reference
 * through the properties, so callers read and change them directly. The second maps each outer key
 * to its own inner dictionary.
 */
using System.Collections.Generic;
using TordeRio.Dix.Interfaces.Microkernel;
using TordeRio.Dix.PluginService;

namespace TordeRio.Dix.Microkernel
{
	internal class DixObjectFactroyInternMaps
	{
		private Dictionary<string, object> m_SingeltonObjects;
		private Dictionary<string, Dictionary<string, object>> m_SingeltonObjectsPerInstance;

		public DixObjectFactroyInternMaps()
		{
			m_SingeltonObjects = new Dictionary<string, object>();
			m_SingeltonObjectsPerInstance = new Dictionary<string, Dictionary<string, object>>();
		}

		public Dictionary<string, object> SingleObjects
		{
			get { return m_SingeltonObjects; }
		}

		public Dictionary<string, Dictionary<string, object>> SingleObjectsPerInstance
		{
			get { return m_SingeltonObjectsPerInstance; }
		}
	}
}
