using System;
using TordeRio.Dix.Interfaces.State;

namespace TordeRio.Dix.Interfaces.Errors
{
    /// <summary>
    /// Central access to error processing: creating error states, adding exception details,
    /// rendering the error table and showing fatal errors.
    /// </summary>
    [global::System.Reflection.Obfuscation(Exclude = true)]
    [global::System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixErrorManager
    {
        /// <summary>
        /// Creates new instances of error states to use for error processing. Error is not shown or logged.
        /// </summary>
        IDixErrorStates States { get; }
        
        /// <summary>
        /// Attaches exception details to the error identified by lastErrorCode.
        /// </summary>
        void AddExceptionInfo(uint lastErrorCode, System.Exception ex);
        
        /// <summary>
        /// Returns the error table as an XML string.
        /// </summary>
        string WriteXmlErrorTable();
        
        /// <summary>
        /// Looks up the text for a Windows error code. The code is an int here, while
        /// IDixFatalError.ErrorCode is a uint.
        /// </summary>
        string GetWindowsErrorText(int windowsErrorCode);

        /// <summary>
        /// Shows the given fatal error to the operator.
        /// </summary>
        void ShowError(IDixFatalError error);
    }
}
