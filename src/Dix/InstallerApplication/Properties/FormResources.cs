using System.Drawing;

namespace TordeRio.Dix.InstallerApplication.Properties
{
    /// <summary>
    /// The page header image. The image is not in the project: a blank placeholder image stands in for it.
    /// </summary>
    internal partial class Resources
    {
        private static readonly Bitmap BlankHeader = new Bitmap(1, 1);

        internal static Bitmap Unbenannt
        {
            get { return BlankHeader; }
        }
    }
}
