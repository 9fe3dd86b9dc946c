/*
 * Holds three caption strings, for the next, escape and previous soft keys, each starting empty.
 */
namespace TordeRio.Dix.InstallerApplication.Forms
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public class FormTexts
    {
        // Fields
        public string SoftKeyNextText = "";
        public string SoftKeyEscText = "";
        public string SoftKeyPrevText = "";
    }
}
