/*
 * Base for drivers that talk to a remote location. Connect stores the location and application
 * instance for subclasses. The status-changed event is raised through the Raise extension, with
 * its doAsync flag passed through. Disposal calls Disconnect and discards any exception it throws.
 */
using System;
using SolmeTor.Core.Foundation.Drivers;
using SolmeTor.Core.Foundation.Enums;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Models;

namespace SolmeTor.Core.Drivers
{
    public abstract class AbstractRemoteDriver<TRemoteLocation> : AbstractDriver, IRemoteDriver<TRemoteLocation>
    {
        /// <summary>
        /// Set by Connect. The connected driver's timer tick reads it to pass to each connect
        /// attempt.
        /// </summary>
        protected TRemoteLocation WebServiceLocation;
        protected ApplicationInstance AppInstance;

        public abstract RemoteStatus RemoteDriverStatus { get; }

        public abstract void Disconnect();
        public virtual void Connect(TRemoteLocation remoteLocation, ApplicationInstance applicationInstance)
        {
            this.AppInstance = applicationInstance;
            this.WebServiceLocation = remoteLocation;
        }

        public event EventHandler<RemoteDriverStatusChangedEventArgs> RemoteDriverStatusChanged;

        protected void OnRemoteDriverStatusChanged(RemoteDriverStatusChangedEventArgs args, bool doAsync = true)
        {
            this.RemoteDriverStatusChanged.Raise(this, args, doAsync);
        }

        protected AbstractRemoteDriver() 
        {
        }

        /// <summary>
        /// Exceptions from Disconnect are swallowed so that disposing the driver does not throw.
        /// </summary>
        protected override void DisposeManagedResources()
        {
            try
            {
                this.Disconnect();
            }
            catch
            {
            }
        }

        protected override void DisposeUnmanagedResources()
        {

        }
    }
}
