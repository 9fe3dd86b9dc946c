/*
 * Describes an error by numeric code, enum text, text and hint, with a text id beside both text
 * and hint, and defines enums for reacting to fatal errors and for processing errors.
 */
using System;
using System.Runtime.InteropServices;

namespace TordeRio.Dix.Interfaces.Errors
{
    [System.Runtime.InteropServices.ComVisible(false)]
    public enum DixFatalErrorReaction
    {
        /// <summary>
        /// Default is 0, so an unset field of this type reads as Default.
        /// </summary>
        Default=0,
        StayInProcedure,
        ExitProcedure,
        ExitApplication
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public enum DixErrorProcessingMode
    {
        None=0,
        ShowError=1,
        HandleError=2,
        /// <summary>
        /// ShowAndHandleError is 3, the bitwise union of ShowError 1 and HandleError 2, and None 0
        /// sets neither.
        /// </summary>
        ShowAndHandleError=3
    }

    [System.Runtime.InteropServices.ComVisible(false)]
    public interface IDixErrorDescription
    {
        UInt32 ErrorCode   { get; }

        String ErrorEnumText   { get;}

        String ErrorText { get;}

        String ErrorTextId { get;}

        String ErrorHint { get;}

        String ErrorHintTextId { get;}
    }
}
