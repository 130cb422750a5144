/*
 * Checks the static trace and formatting helpers of the web-service base class through a nested
 * subclass that passes calls straight on. The trace test adds a listener that writes to a string
 * and removes it in finally, so the listener sits in the global Trace.Listeners only while these
 * calls run.
 */
using System.Diagnostics;
using System.IO;
using SolmeTor.Core.WebServices;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class WebServiceTraceTests
    {
        private class TracedService : AbstractWebService
        {
            public static void Trace(TraceLevel level, string methodName, object info)
            {
                AddTraceInfo(level, methodName, info);
            }

            public static string Format(string name, object value, bool newline)
            {
                return FormatVariable(name, value, newline);
            }
        }

        [Fact]
        public void AddTraceInfoRaisesAnOffSwitchToErrorAndTracesUpToIt()
        {
            var output = new StringWriter();
            var listener = new TextWriterTraceListener(output);
            Trace.Listeners.Add(listener);
            try
            {
                // With tracing set to Off, a configuration error line is written first, and the
                // level is raised to Error. This Info message is therefore still dropped, while
                // the Error messages below are written.
                TracedService.Trace(TraceLevel.Info, "Quiet", "not traced");
                TracedService.Trace(TraceLevel.Error, "Search", "failed");
                // A null method name and null info print as empty, leaving " - : " after the
                // timestamp.
                TracedService.Trace(TraceLevel.Error, null, null);
                TracedService.Trace(TraceLevel.Off, "Off", "not traced");
                listener.Flush();
            }
            finally
            {
                Trace.Listeners.Remove(listener);
            }

            // Splitting on '\n' yields the three written lines plus an empty piece after the last
            // line break, hence the count of four.
            var lines = output.ToString().Split('\n');
            Assert.StartsWith("TRACE CONFIGURATION ERROR: Tracing is set to TraceLevel.Off.", lines[0]);
            Assert.Matches(@"^\d\d/\d\d/\d{4} \d\d:\d\d:\d\d - Search: failed$", lines[1]);
            Assert.Matches(@"^\d\d/\d\d/\d{4} \d\d:\d\d:\d\d - : $", lines[2]);
            Assert.Equal(4, lines.Length);
            Assert.DoesNotContain("not traced", output.ToString());
        }

        [Fact]
        public void FormatVariableWritesNameEqualsValue()
        {
            Assert.Equal("Count=3", TracedService.Format("Count", 3, false));
            // With newline set, a '\n' goes between the equals sign and the value.
            Assert.Equal("Body=\nText", TracedService.Format("Body", "Text", true));
        }
    }
}
