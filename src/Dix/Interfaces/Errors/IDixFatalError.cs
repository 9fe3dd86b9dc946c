/*
 * Describes one fatal error: its numeric code, its texts, its source, an optional exception, and
 * the shower and handler objects that present it and react to it. The reaction, the show and
 * handle flags and the processing mode are settable, so callers can change how the error is
 * processed after it exists.
 */
using System;

namespace TordeRio.Dix.Interfaces.Errors
{
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixFatalError
    {
        DixFatalErrorReaction ErrorReaction { get; set; }
        IFatalErrorShower ErrorShower { get; }
        IFatalErrorHandler ErrorHandler { get; }

        uint ErrorCode { get; }
        string GetErrorEnumText();

        string GetErrorText();
       
        string GetErrorTodoText();

        string GetFullErrorText();

        string Source { get; }
        string SourceDisplayName { get; }
        bool ShowError { get; set; }
        bool HandleError { get; set; }

        string WriteXML();

        string WriteHtml();

        Exception ExceptionInfo { get; }
        DixErrorProcessingMode ErrorProcessingMode { get; set; }
        
        string ToXmlString();

    }

}
