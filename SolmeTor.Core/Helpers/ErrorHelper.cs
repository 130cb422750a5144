using System;

namespace SolmeTor.Core.Helpers
{

    ///<summary>
    /// This class works for exceptions.
    ///</summary>
    public static class ErrorHelper
    {
        /// <summary>
        /// Converts the exeption message into a nicely formatted string.
        /// </summary>
        /// <param name="e">The exception to convert to a string.</param>
        /// <param name="showStackTrace">Whether to show the stacktrace with the errormessage.</param>
        /// <returns></returns>
        public static string GetErrorString(Exception e, Boolean showStackTrace = false)
        {
            // Null ends the recursion down the InnerException chain, so each message in the chain
            // lands on its own line, outermost first.
            if (e == null)
                return "";

            var s = e.Message + Environment.NewLine + GetErrorString(e.InnerException, showStackTrace);
            // Skips a trace whose text already appears in the accumulated string, so a trace is
            // not printed twice.
            if (showStackTrace && e.StackTrace != null && !s.Contains(e.StackTrace))
                s = s + Environment.NewLine + e.StackTrace;

            return s;
        }
    }

}
