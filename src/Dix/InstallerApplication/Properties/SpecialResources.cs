using System.Drawing;

namespace TordeRio.Dix.InstallerApplication.Properties
{
    /// <summary>
    /// Customer logos. The images are not in the project: blank placeholder images stand in for them.
    /// </summary>
    internal partial class Resources
    {
        private static readonly Bitmap BlankLogo = new Bitmap(1, 1);

        internal static Bitmap DALLADEX
        {
            get { return BlankLogo; }
        }

        internal static Bitmap LanroVel
        {
            get { return BlankLogo; }
        }
    }
}
