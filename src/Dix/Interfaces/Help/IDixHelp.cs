using System.Windows.Forms;

namespace TordeRio.Dix.Interfaces.Help
{
    /// <summary>
    /// Opens help pages, either HTML pages from a base directory or a page of a PDF file.
    /// </summary>
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixHelp
    {
        /// <summary>
        /// Method to show help. Do not thread in thread.
        /// </summary>
        /// <param name="HTMLSeite">Name der htm-Datei</param>
        /// <param name="BaseDirectory">Base-Dir, in der sich htm-Datei befindet</param>
        void ShowHelp(string HTMLSeite, string
            BaseDirectory);

        /// <summary>
        /// Method to show help. Do not thread in thread.
        /// </summary>
        /// <param name="HTMLSeite">Name der htm-Datei</param>
        /// <param name="BaseDirectory">Base-Dir, in der sich htm-Datei befindet</param>
        /// <param name="owner">Owner of WPF - Window</param>
        void ShowHelp(string HTMLSeite, string
            BaseDirectory, IWin32Window owner);

        /// <summary>
        /// Method to show help. Do not thread in thread.
        /// </summary>
        /// <param name="HTMLSeite">Name der htm-Datei</param>
        /// <param name="BaseDirectory">Base-Dir, in der sich htm-Datei befindet</param>
        /// <param name="AdditionalFilePath">Auswahl und Laden einer weiteren Help-Datei</param>
        void ShowHelp(string HTMLSeite, string
            BaseDirectory, string AdditionalFilePath);

        /// <summary>
        /// Method to show help. Do not thread in thread.
        /// </summary>
        /// <param name="HTMLSeite">Name der htm-Datei</param>
        /// <param name="BaseDirectory">Base-Dir, in der sich htm-Datei befindet</param>
        /// <param name="AdditionalFilePath">Auswahl und Laden einer weiteren Help-Datei</param>
        /// <param name="owner">Owner of WPF - Window</param>
        void ShowHelp(string HTMLSeite, string BaseDirectory, string AdditionalFilePath, IWin32Window owner);

        /// <summary>
        /// Method to show help. Do not thread in thread.
        /// </summary> 
        /// <param name="HTMLSeite">Name der htm-Datei</param>
        /// <param name="BaseDirectory">Base-Dir, in der sich htm-Datei befindet</param>
        /// <param name="AdditionalFilePath">Auswahl und laden einer weiteren Help-Datei</param>
        /// <param name="ShowWpfWindow">Will be ignored and new WPF Window will be shown</param>
        /// <param name="owner">Über welche Win32 Anwendung wird der Aufruf zentreiert</param>
        void ShowHelp(   string HTMLSeite
                       , string      BaseDirectory
                       , string      AdditionalFilePath
                       , bool        ShowWpfWindow
                       , IWin32Window owner
                       , bool      ownThred = false);

        /// <summary>
        /// Method to show help. Do not thread in thread.
        /// </summary>
        /// <param name="PDFFilePath">Name der pdf-Datei</param>
        /// <param name="PageNumber">Page Number in PDF-Datei</param>
        /// <param name="owner">Über welche Win32 Anwendung wird der Aufruf zentreiert</param> 
        void ShowPDFHelp(string PDFFilePath, string PageNumber, System.Windows.Forms.IWin32Window owner, bool ownThread = false);

        // Zugriff auf Verzeichnis, in das Help zum Zeitpunkt
        //der Installationder Anwendung kopiert wurde
        string GetFileDirectory
        {
            // Read-only. Gives the directory the help files were copied to at installation time.
            get;
        }

    }
}
