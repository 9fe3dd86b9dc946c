/*
 * On each call, asks the factory for a remote T in the named application; results that are not a T
 * become null.
 */
using System;
using TordeRio.Dix.Interfaces.Microkernel;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Microkernel
{
    [ComVisible(false)]
    public class DixGlobalRemoteObjectPerApplication<T> where T : class
    {
        public static T GetInstance(String applicationName)
        {
            Object obj = DixObjectFactoryIntern.Factory.CreateRemoteObject<T>(applicationName);
            return obj as T;
        }
    };
}
