using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Microkernel
{
    // Singleton Pattern for a DixObject 
    // it makes sure that only one Instance is there  by a Dix Object
    // there is no need to serialize a singleton object
    [ComVisible(false)]
    public static class Singleton<T> where T : class
    {
        // is singleton instance object  under Creation
        static bool creating;

        // Singelton Instance
        static T  singleInstance;
        /// <summary>
        /// Property to get singelton Instance 
        /// </summary>
        public static T Instance
        {
            get
            {
                // Once set, the instance is never cleared. If the created object is not a T, the
                // cast gives null and the next access tries creation again.
                if (singleInstance != null) return singleInstance;

                if (!Tools.DixTools.IsDesignTime())  // Bug in Windows .NET : if Control used in Windows Form and  the 
                {                                    // the Form is  open in Designing Mode, => creating always True 
                    if (creating)                    // thats why we must test this case
                        throw new Exception("Singleton Object creation recursion: " + typeof(T).ToString());


                }
                // Static fields exist once per closed generic type, so each T has its own flag. It
                // catches a constructor that reads Instance again for the same T.
                creating = true;
                object o;
                try
                {
                    // ask Factory for Creation Object
                    o = DixObjectFactoryIntern.Factory.CreateObjectSingelton(typeof(T));
                    // if This Object not registrated in Factory use reflection to create it.
                    if (o == null)
                    {
                        // The true argument lets a non-public parameterless constructor be used.
                        o = Activator.CreateInstance(typeof(T), true);
                    }
                }
                finally
                {
                    // The flag is reset in finally, so a failing constructor does not make every
                    // later access throw the recursion error.
                    creating = false;
                }
                
                singleInstance = o as T;
                return singleInstance;
            }
        }



    } // class

}
