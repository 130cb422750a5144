/*
 * Runs a driver that keeps a live connection to a web service, using a periodic timer as a simple
 * state machine. Connect stores the target and sets PendingReconnection, and that first
 * non-Disconnected status starts the timer. Each tick either moves PendingReconnection to
 * Connecting and calls the subclass connect attempt, or, while Connected, sends a keep-alive.
 * Subclasses report back through KeepAliveCompleted and DisconnectComplete. Every status change
 * goes through ChangeConnectedDriverStatus, which disposes the timer on Disconnected and raises
 * the change event only when the value differs.
 */
using SolmeTor.Core.Foundation.Drivers;
using SolmeTor.Core.Foundation.Drivers.WebServices;
using System.Threading;
using SolmeTor.Core.Services;
using SolmeTor.Core.Foundation.Enums;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Models;
using SolmeTor.Core.Drivers.WebServices;

namespace SolmeTor.Core.Drivers
{
    public abstract class AbstractConnectedWebServiceDriver<TWebServiceLocation> : AbstractWebServiceDriver<TWebServiceLocation>,
        IConnectedWebServiceDriver<TWebServiceLocation>
    {
        /// <summary>
        /// Timer period in milliseconds: one check every 30 seconds.
        /// </summary>
        protected long STANDARD_RECONNECT_DELAY = 30 * 1000;
        /// <summary>
        /// Delay in milliseconds before the first tick after the timer is created, so the first
        /// connect attempt starts about one second after Connect.
        /// </summary>
        protected long STARTUP_CONNECT_DELAY = 1 * 1000;

        /// <summary>
        /// Non-null only while the status is not Disconnected; it is created and disposed under
        /// _CheckTimerLock.
        /// </summary>
        private Timer _CheckTimer;
        private object _CheckTimerLock = new object();

        /// <summary>
        /// Makes a timer callback that overlaps one still running return at once instead of running
        /// alongside it.
        /// </summary>
        private bool _TickInProgress;
        private object _TickInProgressLock = new object();

        /// <summary>
        /// Starts true so the first Connected tick sends a keep-alive. A tick clears it when
        /// sending, and KeepAliveCompleted sets it again, so no new keep-alive starts until the
        /// previous one reports back.
        /// </summary>
        private bool _NeedsKeepAlive = true;
        private object _NeedsKeepAliveLock = new object();

        private RemoteStatus _ConnectedDriverStatus;
        /// <summary>
        /// Guards the status value and the check-then-change steps in the tick and in
        /// KeepAliveCompleted.
        /// </summary>
        private readonly object _CheckStatusLock = new object();

        protected abstract void AttemptToConnectToWebService(TWebServiceLocation webServiceLocation, ApplicationInstance appInstance);
        protected abstract void AttemptKeepAlive();
        protected abstract void AttemptToDisconnectFromWebService();
        protected abstract void Cleanup();

        public override RemoteStatus RemoteDriverStatus
        {
            get
            {
                return this._ConnectedDriverStatus;
            }
        }

        /// <summary>
        /// Example: going from Disconnected to PendingReconnection creates the timer, which ticks
        /// after 1 s and then every 30 s. Going to Disconnected disposes it. Setting the same
        /// status again does nothing and raises no event.
        /// </summary>
        protected void ChangeConnectedDriverStatus(RemoteStatus status, string statusText = null, bool doAsync = true)
        {
            bool statusChanged = false;
            var oldStatus = this._ConnectedDriverStatus;

            lock (this._CheckStatusLock)
            {
                if (this._ConnectedDriverStatus != status)
                {
                    this._ConnectedDriverStatus = status;
                    statusChanged = true;
                }
            }

            // The default text is the new status's string value; it is worked out before the early
            // return but only used when the status changed.
            if (string.IsNullOrWhiteSpace(statusText))
            {
                statusText = this._ConnectedDriverStatus.ToStringValue();
            }

            if (!statusChanged) return;
            lock (this._CheckTimerLock)
            {
                if (status != RemoteStatus.Disconnected)
                {
                    if (this._CheckTimer == null)
                    {
                        this._CheckTimer = new Timer(this._CheckTimer_Tick, null, STARTUP_CONNECT_DELAY, STANDARD_RECONNECT_DELAY);
                    }
                }
                else if (this._CheckTimer != null)
                {
                    this._CheckTimer.Dispose();
                    this._CheckTimer = null;
                }
            }

            // OldValue was read before the lock, and NewValue is the field as it stands after the
            // update.
            var args = new RemoteDriverStatusChangedEventArgs();
            args.OldValue = oldStatus;
            args.NewValue = this._ConnectedDriverStatus;
            args.StatusText = statusText;
            this.OnRemoteDriverStatusChanged(args, doAsync);
        }

        public override void Connect(TWebServiceLocation webServiceLocation, ApplicationInstance applicationInstance)
        {
            base.Connect(webServiceLocation, applicationInstance);
            // Changing the status starts the check timer, and its first tick performs the actual
            // connect attempt.
            ChangeConnectedDriverStatus(RemoteStatus.PendingReconnection);
        }

        public override void Disconnect()
        {
            // The status is not changed here; it becomes Disconnected only when the subclass calls
            // DisconnectComplete.
            this.AttemptToDisconnectFromWebService();
        }

        /// <summary>
        /// The next tick may send another keep-alive once this runs. On failure while Connected, it
        /// cleans up and returns to PendingReconnection, so the next tick reconnects. The nested
        /// call re-enters _CheckStatusLock, which Monitor allows on the same thread.
        /// </summary>
        protected void KeepAliveCompleted(bool success)
        {
            lock (this._NeedsKeepAliveLock)
            {
                this._NeedsKeepAlive = true;
            }

            if (success) return;

            lock (this._CheckStatusLock)
            {
                if (this.RemoteDriverStatus != RemoteStatus.Connected)
                {
                    return;
                }
                this.Cleanup();
                this.ChangeConnectedDriverStatus(RemoteStatus.PendingReconnection);
            }
        }

        /// <summary>
        /// success is ignored: cleanup always runs and the status becomes Disconnected, which also
        /// disposes the check timer.
        /// </summary>
        protected virtual void DisconnectComplete(bool success)
        {
            this.Cleanup();
            this.ChangeConnectedDriverStatus(RemoteStatus.Disconnected);
        }

        private void _CheckTimer_Tick(object sender)
        {
            lock (this._TickInProgressLock)
            {
                if (this._TickInProgress)
                {
                    return;
                }
                this._TickInProgress = true;
            }
            try
            {
                lock (this._CheckTimerLock)
                {
                    if (this._CheckTimer != null)
                    {
                        // Restarts the countdown so the next tick comes a full period after this
                        // one began, not a short startup delay.
                        this._CheckTimer.Change(STANDARD_RECONNECT_DELAY, STANDARD_RECONNECT_DELAY);
                    }
                }
                bool shouldConnect = false;
                bool shouldKeepAlive = false;
                // The decision is made under the status lock, but the subclass calls below run
                // after it is released, so the lock is not held while they work.
                lock (this._CheckStatusLock)
                {
                    if (this.RemoteDriverStatus == RemoteStatus.PendingReconnection)
                    {
                        // Moving to Connecting first means later ticks skip the connect branch
                        // while this attempt is in progress.
                        this.ChangeConnectedDriverStatus(RemoteStatus.Connecting);
                        shouldConnect = true;
                    }
                    else if (this.RemoteDriverStatus == RemoteStatus.Connected)
                    {
                        lock (this._NeedsKeepAliveLock)
                        {
                            if (this._NeedsKeepAlive)
                            {
                                shouldKeepAlive = true;
                                this._NeedsKeepAlive = false;
                            }
                        }
                    }
                }
                if (shouldConnect)
                {
                    this.AttemptToConnectToWebService(this.WebServiceLocation, this.AppInstance);
                }
                else if (shouldKeepAlive)
                {
                    this.AttemptKeepAlive();
                }
            }
            finally
            {
                this._TickInProgress = false;
            }
        }
    }
}
