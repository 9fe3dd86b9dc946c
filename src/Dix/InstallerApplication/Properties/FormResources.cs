using System.Drawing;

namespace TordeRio.Dix.InstallerApplication.Properties
{
    /// <summary>
    /// Images of the installer pages. The images are not in the project: a blank placeholder
    /// image stands in for them.
    /// </summary>
    internal partial class Resources
    {
        private static readonly Bitmap BlankPageImage = new Bitmap(1, 1);

        /// <summary>
        /// Background of the page title bar.
        /// </summary>
        internal static Bitmap Unbenannt
        {
            get { return BlankPageImage; }
        }
    }
}
