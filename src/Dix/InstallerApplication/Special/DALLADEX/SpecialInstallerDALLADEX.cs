using TordeRio.Dix.InstallerApplication.Properties;
using System.Drawing;


namespace TordeRio.Dix.InstallerApplication.Special.DALLADEX
{
    /// <summary>
    /// Special class implementing the Special Installer interface to control
    /// the generic installer application based on the local user interaction.
    /// </summary>
    internal class SpecialInstallerDALLADEX : SpecialInstallerBase
    {
        public const string SpecialInstallerName = "DALLADEX";
        /// <summary>
        /// Logo taken from compiled resources.
        /// </summary>
        private readonly Bitmap SpecialInstallerLogo = Resources.DALLADEX;

        #region Override InstallerBase Methods
        public override Bitmap Logo
        {
            get
            {
                return this.SpecialInstallerLogo;
            }
        }
        /// <summary>
        /// Name of Special Installer, which e.g. can be written into log file.
        /// </summary>
        /// <returns>DALLADEX</returns>
        public override string Name
        {
            get
            {
                return SpecialInstallerDALLADEX.SpecialInstallerName;
            }
        }
        public override string InstallerName
        {
            get
            {
                // The caption and the log name are the same string.
                return SpecialInstallerDALLADEX.SpecialInstallerName;
            }
        }
        #endregion
    }
}
