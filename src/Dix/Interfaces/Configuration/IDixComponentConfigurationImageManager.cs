/*
 * Manages the images of a component configuration: exporting and loading image resource files
 * while writing to a TextWriter log, setting bitmaps and icons by name, looking them up, deleting
 * them and saving changes.
 */
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Configuration
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixComponentConfigurationImageManager
    {
        int ExportImageResourceFiles(TextWriter log, string resFilePath);
        int LoadAllFromPathToResourceFiles( TextWriter log, string newpath );

        List<string> GetAllImageFilePaths();
        Dictionary<string, string> GetConfigurationImagePathNames();

        void SetBitmap(string name, Bitmap image);
        void SetIcon(string name, Icon image);

        /// <summary>
        /// The result comes back only through hasChanges, since the method returns nothing.
        /// </summary>
        void SaveChanges( out bool hasChanges ); 

        string MakeConfigSpecificImageName( string imageName );
        Image GetBitmapByName(string imageName);
        System.Drawing.Icon GetIconByName(string imageName);
        /// <summary>
        /// The flag chooses what is wanted when no image exists under the name; GetBitmapByName and
        /// GetIconByName take only a name.
        /// </summary>
        Bitmap GetBitmap(string name, bool createDefaultBitmapIfMissing);
        Icon GetIcon(string name, bool createDefaultIconIfMissing);

        List<string> DeleteAllImages();

        bool IsImageFileName(string path);

        /// <summary>
        /// Both resource file names come back through out parameters, the default one and the
        /// configuration-specific one.
        /// </summary>
        void GetImageResourceFileNames( out string defaultImageFileName, out string configurationImageFileName );
        void ReleaseImageResourceFiles();
    }
}
