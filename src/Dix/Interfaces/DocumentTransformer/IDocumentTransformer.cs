using TordeRio.Dix.Interfaces.Errors;
using System;
using System.Runtime.InteropServices;
using System.Xml.Xsl;

namespace TordeRio.Dix.Interfaces.DocumentTransformer
{
    /// <summary>
    /// Turns XML into PDF through XSLT and blocks until done; every overload returns null on
    /// success and an error otherwise.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDocumentTransformer
    {
        /// <summary>
        /// Transforms an XML Document to a PDF file synchronously.
        /// </summary>
        /// <param name="xmlPath">XML input document</param>
        /// <param name="xslPath">XSLT file</param>
        /// <param name="pdfPath">PDF output file</param>
        /// <returns>null if OK, else error..</returns>
        TordeRio.Dix.Interfaces.Errors.IDixFatalError TransformXMLtoPDF( String xmlPath, String xslPath, String pdfPath );

        /// <summary>
        /// Transforms an XML Document to a PDF file synchronously.
        /// </summary>
        /// <param name="xmlPath">XML input</param>
        /// <param name="xslClass">compiled XSLT class</param>
        /// <param name="pdfPath">PDF output file</param>
        /// <returns>null if OK, else error..</returns>
        TordeRio.Dix.Interfaces.Errors.IDixFatalError TransformXMLtoPDF( String xmlPath, Type xslClass, String pdfPath );

        /// <summary>
        /// Transforms an XML Document to a PDF file synchronously.
        /// </summary>
        /// <param name="xmlPath">XML input</param>
        /// <param name="xslPath">XSLT file</param>
        /// <param name="pdfPath">PDF output file</param>
        /// <param name="xslArg">param</param>
        /// <returns>null if OK, else error..</returns>
        TordeRio.Dix.Interfaces.Errors.IDixFatalError TransformXMLtoPDF( String xmlPath, String xslPath, String pdfPath, XsltArgumentList xslArg );
    }

    /// <summary>
    /// Runs the XML to PDF transform in the background; poll Finished, then check HasFatalError and
    /// GetFatalError.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDocumentTransformerAsync
    {
        /// <summary>
        /// True once the transform has ended.
        /// </summary>
        bool Finished { get; }
        /// <summary>
        /// True when the transform failed.
        /// </summary>
        bool HasFatalError { get; }
        /// <summary>
        /// The error of a failed transform; despite its Get prefix this is a property.
        /// </summary>
        IDixFatalError GetFatalError { get; }

        /// <summary>
        /// Transforms an XML Document to a PDF file asynchronously.
        /// </summary>
        /// <param name="xmlPath">XML input</param>
        /// <param name="xslPath">XSLT file</param>
        /// <param name="pdfPath">PDF output file</param>
        void TransformXMLtoPDFAsync(String xmlPath, String xslPath, 
            String pdfPath);

        /// <summary>
        /// Transforms an XML Document to a PDF file asynchronously.
        /// </summary>
        /// <param name="xmlPath">XML input</param>
        /// <param name="xslClass">compiled XSLT class</param>
        /// <param name="pdfPath">PDF output file</param>
        void TransformXMLtoPDFAsync( String xmlPath, Type xslClass, 
            String pdfPath );

        /// <summary>
        /// Transforms an XML Document to a PDF file asynchronously.
        /// </summary>
        /// <param name="xmlPath">XML input</param>
        /// <param name="xslPath">XSLT file</param>
        /// <param name="pdfPath">PDF output file</param>
        /// <param name="xslArg">arguments to XslTransforms Transform method</param>
        void TransformXMLtoPDFAsync( String xmlPath, String xslPath, 
            String pdfPath, XsltArgumentList xslArg );
    }
}
