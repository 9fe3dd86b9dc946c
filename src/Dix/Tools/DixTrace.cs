/*
 * Formats an exception's message, source and stack trace, and adds the same three fields for the
 * first inner exception only, so deeper inner exceptions are left out. It then writes the text to
 * Trace with the given context as the category and returns the same text.
 */
using System;
using System.Diagnostics;

namespace TordeRio.Dix.Tools
{
    // Goal
    // Provide helpers for tracing to provide a consitent 
    // behavior in case of exceptions
    [System.Runtime.InteropServices.ComVisible(false)]
    public class DixTrace {
        public static string WriteException(System.Exception ex, string context) {
            string msg = String.Format("Exception: {0}\nSource: {1}\n{2}", ex.Message, ex.Source, ex.StackTrace);
            if (ex.InnerException != null) {
                System.Exception exInner = ex.InnerException;
                msg += String.Format("\nInnerException: {0}\nSource: {1}\n{2}", exInner.Message, exInner.Source, exInner.StackTrace);
            }
            Trace.WriteLine(msg, context);
            return msg;
        }
    }
}
