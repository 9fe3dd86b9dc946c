/*
 * Static shortcuts used by the package classes: the application object from the object factory,
 * the packages component singleton, the zip password and a shared log.
 */
using System;

namespace TordeRio.Dix.Packages
{
    class DIX
    {
        /// <summary>
        /// shortcut to DixApplication Object
        /// </summary>
        public static TordeRio.Dix.Interfaces.Application.IDixApplication Application
        {
            get
            {
                // Asks the factory on every access instead of caching the result.
                return Microkernel.DixObjectFactory.CreateObject<TordeRio.Dix.Interfaces.Application.IDixApplication>();
            }
        }

        /// <summary>
        ///  Dix Component Shortcut
        /// </summary>
        /// <returns></returns>
        internal static Packages.Component.DixPackagesComponent Component
        {
            get
            {
                return Packages.Component.DixPackagesComponent.Singleton;
            }
        }

        internal static string ZipFilePassword 
        {
            get
            {
                // The stored value is decrypted through CryptPackage on each read; the decrypted
                // form is not kept in any field.
                Packages.CryptPackage crypt = new Packages.CryptPackage();
                return crypt.Decrypt(zipFilePassword);
            }
        }
        static string zipFilePassword = "SAAAAQ5zyuSv9VdEaJNfJv5fV7/LB47TzkKuXq1mObS4QpgdKSPp89ErP+qYyImgYjCuBnucGNEE2I1ysXFgRFPnJ2Ykaf9fOkJsSuVV9jQBpBHx";


        /// <summary>
        /// shortcut Log Object
        /// </summary>
        public static TordeRio.Dix.Log.DixLog Log
        {
            get
            {
                // Created on first access, and the same instance is returned afterwards.
                if( log == null)
                    log =   new TordeRio.Dix.Log.DixLog();
                return log;
            }
        }
        static Dix.Log.DixLog log = null;

    } // class
} // NameSpace
