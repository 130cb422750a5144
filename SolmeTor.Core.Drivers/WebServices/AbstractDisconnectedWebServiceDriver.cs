/*
 * Handles web services that need no standing connection. Connect only records the target and
 * changes the status from Disconnected to Connected, and Disconnect changes it back. No timer or
 * keep-alive is involved. All status reads and writes share one lock, and the change event is
 * raised only when the value actually differs.
 */
using SolmeTor.Core.Foundation.Drivers;
using SolmeTor.Core.Foundation.Drivers.WebServices;
using SolmeTor.Core.Foundation.Enums;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Models;

namespace SolmeTor.Core.Drivers.WebServices
{
    public abstract class AbstractDisconnectedWebServiceDriver<TWebServiceLocation> : AbstractWebServiceDriver<TWebServiceLocation>
    {
        /// <summary>
        /// Monitor locks are re-entrant, so Connect and Disconnect can read the property and call
        /// SetRemoteDriverStatus while already holding this lock.
        /// </summary>
        private readonly object _ConnectedDriverStatusLock = new object();
        private RemoteStatus _ConnectedDriverStatus;

        public override RemoteStatus RemoteDriverStatus
        {
            get
            {
                lock (this._ConnectedDriverStatusLock)
                {
                    return this._ConnectedDriverStatus;
                }
            }
        }

        /// <summary>
        /// The event args are built before the field is overwritten so OldValue keeps the previous
        /// status. The event is raised while the lock is still held.
        /// </summary>
        protected void SetRemoteDriverStatus(RemoteStatus value)
        {
            lock (this._ConnectedDriverStatusLock)
            {
                if (this._ConnectedDriverStatus == value) return;

                var args = new RemoteDriverStatusChangedEventArgs()
                {
                    OldValue = this._ConnectedDriverStatus,
                    NewValue = value,
                };

                this._ConnectedDriverStatus = value;
                this.OnRemoteDriverStatusChanged(args, true);
            }
        }

        /// <summary>
        /// Ignored unless the status is Disconnected, so a second Connect does not replace the
        /// stored location or raise another event.
        /// </summary>
        public override void Connect(TWebServiceLocation webServiceLocation, ApplicationInstance applicationInstance)
        {
            lock (this._ConnectedDriverStatusLock)
            {
                if (this.RemoteDriverStatus != RemoteStatus.Disconnected)
                {
                    return;
                }

                base.Connect(webServiceLocation, applicationInstance);
                this.SetRemoteDriverStatus(RemoteStatus.Connected);
            }
        }

        /// <summary>
        /// Does nothing when already Disconnected, so repeated calls raise no extra events.
        /// </summary>
        public override void Disconnect()
        {
            lock (this._ConnectedDriverStatusLock)
            {
                if (this.RemoteDriverStatus != RemoteStatus.Disconnected)
                {
                    this.SetRemoteDriverStatus(RemoteStatus.Disconnected);
                }
            }
        }
    }
}
