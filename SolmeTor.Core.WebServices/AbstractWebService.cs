#define TRACE

using System;
using System.Diagnostics;

namespace SolmeTor.Core.WebServices
{
    /// <summary>
    /// The TRACE define at the top keeps the Trace calls in this file compiled in. The switch is
    /// static, so all derived services share one level.
    /// </summary>
    public abstract class AbstractWebService
    {
        #region Private Constants, Variables and Enum's

        #region Tracing Support

        //	Ensure that the trace switch level (TraceLevel) for the component read from the web.config
        private static TraceSwitch traceSwitch = new TraceSwitch("TraceLevelSwitch", "Configuration Switch");

        #endregion

        #endregion

        #region Constructors

        protected AbstractWebService() // it's protected so it' cannot be instantiated from outside of this object. It matches the rules of an abstract class.
        {

        }

        #endregion

        #region Protected Members

        protected static void AddTraceInfo(TraceLevel level, string methodName, object info)
        {
            // This changes the shared switch, so after the first call it is no longer Off and the
            // warning is written only once. That warning bypasses the level check.
            if (traceSwitch.Level == TraceLevel.Off)
            {
                // If no trace level is set it lets you know and defaults to Error trace level
                traceSwitch.Level = TraceLevel.Error;
                Trace.WriteLine(
                    "Tracing is set to TraceLevel.Off. TraceLevel has been defaulted to TraceLevel.Error. Check <switches> section of Web.Config for TraceLevelSwitch.",
                    "TRACE CONFIGURATION ERROR");
            }

            //TraceLevel level - Matches trace switch value in web.config. Determines what trace output is shown

            //	Check trace level - do not add trace if TraceLevel.Off
            if (level == TraceLevel.Off)
                return;

            // Display trace message based off the value of the trace switch
            if ((level == TraceLevel.Error && traceSwitch.TraceError) ||
                (level == TraceLevel.Warning && traceSwitch.TraceWarning) ||
                (level == TraceLevel.Info && traceSwitch.TraceInfo) ||
                (level == TraceLevel.Verbose && traceSwitch.TraceVerbose))
            {
                // Go ahead and output the trace message
                // Null name and data default to string.Empty.

                methodName = methodName ?? string.Empty;
                info = info ?? string.Empty;

                // The category is the local time plus the method name, e.g. "MM/dd/yyyy HH:mm:ss -
                // GetUser".
                Trace.WriteLine(info, DateTime.Now.ToString("MM/dd/yyyy HH:mm:ss") + " - " + methodName);
            }
        }

        /// <summary>
        /// Formats variable name and a variable in the following format "Name=Value" or "Name=\nValue", which is useful e.g. for logging.
        /// </summary>
        /// <param name="variableName">Name of the variable</param>
        /// <param name="variableValue">A variable value</param>
        /// <param name="newline">If value is true, then a string will contain an additional newline (i.e., "Name=\nValue")</param>
        /// <returns>Returns a foramtted string in the following format "Name=Value" or "Name=\nValue"</returns>
        protected static string FormatVariable(string variableName, object variableValue, bool newline = false)
        {
            // FormatVariable("id", 5) gives "id=5", or "id=\n5" with newline. A null value formats
            // as empty, giving "id=".
            return string.Format(newline ? "{0}=\n{1}" : "{0}={1}", variableName, variableValue);
        }

        #endregion
    }
}
