/*
 * Holds a language entry: a Guid ID, a Name and a Mnemonic.
 */
namespace TordeRio.Dix.InstallerApplication.Languages
{
    using System;
    
    internal class DixLanguageInfo
    {
        public Guid ID;
        public string Name;
        public string Mnemonic;
    }
}
