using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace TordeRio.Dix.Interfaces.Results
{
    //=====================================================================================

    /// <summary>
    /// Document types.
    /// </summary>
    [ComVisible(false)]
    public static class DocumentTypes
    {
        /// <summary>
        /// DocumentType Pdf.
        /// </summary>
        public static String Pdf
        {
            // The values are upper case, so comparisons against "pdf" or "html" must ignore case
            // or they will fail.
            get { return "PDF"; }
        }

        /// <summary>
        /// DocumentType Html.
        /// </summary>
        public static String Html
        {
            get { return "HTML"; }
        }

        /// <summary>
        /// No DocumentType available.
        /// </summary>
        public static String None
        {
            // None is the empty string, so it cannot be told apart from an unset empty value.
            get { return ""; }
        }

    }
}
