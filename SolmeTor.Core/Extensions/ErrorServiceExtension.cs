using System;

namespace SolmeTor.Core.Extensions
{
    public static class ErrorServiceExtension
    {

        /// <summary>
        /// Log and display a simple error.
        /// </summary>
        /// <param name="service"></param>
        /// <param name="message"></param>
        /// <param name="title"></param>
        /// <param name="exe"></param>
        public static void LogAndDisplay(this SolmeTor.Core.Services.IErrorService service, String message, String title, Exception exe)
        {
            // Display runs before logging, so an exception thrown while displaying means the error
            // is never logged.
            service.DisplayError(message, title, exe, null);
            service.LogError(message, title, exe, null);
        }
    }
}
