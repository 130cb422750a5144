/*
 * Fans each error call out to every service in its list, in list order; with an empty list both
 * calls do nothing.
 */
using System;
using System.Collections.Generic;
using SolmeTor.Core.Foundation.Services;

namespace SolmeTor.Core.Services
{
    /// <summary>
    /// Wrapper for all error services
    /// </summary>
    public class MultiErrorService : AbstractDisposableObject, IErrorService
    {
        private readonly List<IErrorService> _Services = new List<IErrorService>();

        /// <summary>
        /// Returns the live list, so callers add or remove wrapped services through it. Changing
        /// the list while a call is looping over it throws.
        /// </summary>
        public List<IErrorService> Services
        {
            get { return _Services; }
        }

        public void DisplayError(string message, string title = null, Exception exception = null, string fullError = null)
        {
            // There is no catch here, so an exception from one service skips all the services
            // after it.
            foreach (IErrorService service in _Services)
            {
                service.DisplayError(message, title, exception, fullError);
            }
        }

        public void LogError(string message, string title = null, Exception exception = null, string fullError = null)
        {
            foreach (IErrorService service in _Services)
            {
                service.LogError(message, title, exception, fullError);
            }
        }

        public string Name
        {
            get { return "MultiErrorService"; }
        }

        /// <summary>
        /// Does nothing, so the wrapped services are not disposed here.
        /// </summary>
        public void Dispose()
        {
           
        }

        protected override void DisposeManagedResources()
        {
        }

        protected override void DisposeUnmanagedResources()
        {
        }
    }
}
