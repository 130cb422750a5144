/*
 * Error service that writes its non-null arguments to standard output, one per line, prefixed
 * "Display" or "Log" to show which path was taken. It holds no resources, so both dispose
 * overrides are empty.
 */
using System;

namespace SolmeTor.Core.Services
{
    public class ConsoleErrorService : AbstractDisposableObject, IErrorService
    {
        /// <summary>
        /// Ignores the exception argument; only LogError prints it.
        /// </summary>
        public void DisplayError(string message, string title = null, Exception exception = null, string fullError = null)
        {
            if (title != null)
            {
                Console.WriteLine("Display Title: " + title);
            }
            if (message != null)
            {
                Console.WriteLine("Display Message: " + message);
            }
            if (fullError != null)
            {
                Console.WriteLine("Display Full Error: " + fullError);
            }
        }

        public void LogError(string message, string title = null, Exception exception = null, string fullError = null)
        {
            if (title != null)
            {
                Console.WriteLine("Log Title: " + title);
            }
            if (message != null)
            {
                Console.WriteLine("Log Message: " + message);
            }
            // The concatenation uses the exception's ToString, so its type, message and stack
            // trace are all printed.
            if (exception != null)
            {
                Console.WriteLine("Log Exception: " + exception);
            }
            if (fullError != null)
            {
                Console.WriteLine("Log Full Error: " + fullError);
            }
        }

        public string Name
        {
            get { return "Console Error Servive"; }
        }

        protected override void DisposeManagedResources()
        {
        }

        protected override void DisposeUnmanagedResources()
        {
        }
    }
}
