/*
 * Each access asks the factory for a new remote T in the core application, with no caching; a
 * result that is not a T becomes null.
 */
using System;
using TordeRio.Dix.Interfaces.Microkernel;
using TordeRio.Dix.Interfaces.Application;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Microkernel
{
    [ComVisible(false)]
    public class DixGlobalRemoteObject<T> where T : class
    {
        public static T Instance
        {
            get
            {
                Object obj = DixObjectFactoryIntern.Factory.CreateRemoteObject<T>(DixApplicationNames.CoreApplication);
                return obj as T;
            }
        }       
    };
}
