/*
 * Builds the connected driver on a WCF proxy (System.ServiceModel). A connect attempt arms a
 * one-shot 60-second timeout, opens the proxy, hooks proxy and channel events, and calls
 * ProxyConnect. Any exception in that sequence runs the timeout path at once. When the timeout
 * runs while still Connecting with a proxy present, it cleans up and returns to
 * PendingReconnection. Channel Opened/Closed events and failed operations passed to
 * CleanupFailedOperation all go through HandleProxy. HandleProxy turns a Closed or Faulted proxy
 * state into cleanup plus a reconnect.
 */
using System;
using System.Threading;
using System.ServiceModel;
using SolmeTor.Core.Foundation.Enums;
using SolmeTor.Core.Services;
using SolmeTor.Core.Models;

namespace SolmeTor.Core.Drivers
{
    public abstract class AbstractContextChannelProxyConnectedWebServiceDriver<TWebServiceLocation> : AbstractConnectedWebServiceDriver<TWebServiceLocation>
    {
        /// <summary>
        /// One-shot timer for the current connect attempt; null when none is armed.
        /// </summary>
        private Timer _ConnectToWebServiceTimeout;
        private object _ConnectToWebServiceTimeoutLock = new object();
        /// <summary>
        /// Milliseconds (60 s) a connect attempt may stay in Connecting before it is abandoned.
        /// </summary>
        protected const int CONNECT_TIMEOUT = 60 * 1000;

        protected abstract void OpenProxy(TWebServiceLocation webServiceLocation);
        protected abstract void CloseProxy();

        protected abstract ICommunicationObject Proxy { get; }
        protected abstract IContextChannel ProxyChannel { get; }

        protected abstract void ProxyConnect(ApplicationInstance appInstance);
        protected abstract void ProxyKeepAlive();
        protected abstract void ProxyDisconnect();

        protected abstract void HookIntoProxy();
        protected abstract void UnhookFromProxy();

        /// <summary>
        /// Returns early when a proxy already exists, so only one proxy is opened at a time. An
        /// already armed timeout is re-armed to a fresh 60 s rather than duplicated.
        /// </summary>
        protected override void AttemptToConnectToWebService(TWebServiceLocation webServiceLocation, ApplicationInstance appInstance)
        {
            if (this.Proxy != null)
            {
                return;
            }

            try
            {
                lock (this._ConnectToWebServiceTimeoutLock)
                {
                    if (this._ConnectToWebServiceTimeout != null)
                    {
                      this._ConnectToWebServiceTimeout.Change(CONNECT_TIMEOUT, Timeout.Infinite);
                    }
                    else
                    {
                        this._ConnectToWebServiceTimeout = new Timer(this.ConnectToWebServiceTimeout, null, CONNECT_TIMEOUT, Timeout.Infinite);
                    }
                }

                this.OpenProxy(webServiceLocation);
                this.HookIntoProxy();
                this.HookIntoProxyChannel();

                ProxyConnect(appInstance);
            }
            catch (Exception)
            {
                // Runs the timeout handling immediately instead of waiting out the remaining time.
                this.ConnectToWebServiceTimeout();
            }
        }

        /// <summary>
        /// Timer callback signature adapter.
        /// </summary>
        private void ConnectToWebServiceTimeout(object sender)
        {
            this.ConnectToWebServiceTimeout();
        }

        /// <summary>
        /// Only the caller that still finds the timer non-null goes on; later calls, such as the
        /// timer firing after a caught exception already ran this, return early.
        /// </summary>
        protected virtual void ConnectToWebServiceTimeout()
        {
            lock (this._ConnectToWebServiceTimeoutLock)
            {
                if (this._ConnectToWebServiceTimeout == null)
                {
                    return;
                }
                this._ConnectToWebServiceTimeout.Dispose();
                this._ConnectToWebServiceTimeout = null;
            }

            // An attempt that already reached Connected, or any other state, is left untouched.
            if (this.Proxy != null 
                && this.RemoteDriverStatus == RemoteStatus.Connecting)
            {
                this.Cleanup();
                this.ChangeConnectedDriverStatus(RemoteStatus.PendingReconnection);
            }
        }

        protected override void AttemptKeepAlive()
        {
            this.ProxyKeepAlive();
        }

        /// <summary>
        /// Channel handlers are removed first, so a channel close during ProxyDisconnect does not
        /// reach HandleProxy and schedule a reconnect.
        /// </summary>
        protected override void AttemptToDisconnectFromWebService()
        {
            UnhookFromProxyChannel();
            ProxyDisconnect();
        }

        /// <summary>
        /// Removes channel handlers, then the subclass's proxy hooks, and only then closes the
        /// proxy.
        /// </summary>
        protected override void Cleanup()
        {
            this.UnhookFromProxyChannel();
            this.UnhookFromProxy();
            this.CloseProxy();
        }

        /// <summary>
        /// Returns true when an error was given and handled, and false for a null error or when
        /// handling itself throws. Timeout and communication errors are not shown to the user.
        /// Example: a CommunicationException while Connected shows nothing, then the driver cleans
        /// up and reconnects with the text "Connection Lost, Re-connecting...".
        /// </summary>
        protected bool CleanupFailedOperation(Exception error, bool displayError = true)
        {
            try
            {
                if (error != null)
                {
                    if (displayError 
                        && !(error is TimeoutException)
                        && !(error is CommunicationException))
                    {
                        IErrorService errorService = ServiceLocator.ResolveService<IErrorService>();

                        if (errorService != null)
                        {
                            errorService.DisplayError(null, null, error, null);
                        }
                    }
                    // If the proxy is already Closed or Faulted, HandleProxy has moved the status
                    // to PendingReconnection, so the Connected check below is skipped.
                    this.HandleProxy();
                    if (this.RemoteDriverStatus == RemoteStatus.Connected)
                    {
                        this.Cleanup();
                        this.ChangeConnectedDriverStatus(RemoteStatus.PendingReconnection, "Connection Lost, Re-connecting...");
                    }

                    return true;
                }
                return false;
            }
            catch
            {
                return false;
            }
        }

        private void InnerDuplexChannel_Closed(object sender, EventArgs e)
        {
            this.HandleProxy();
        }

        private void InnerDuplexChannel_Opened(object sender, EventArgs e)
        {
            this.HandleProxy();
        }

        private void InnerDuplexChannel_Faulted(object sender, EventArgs e)
        {

        }

        protected void HookIntoProxyChannel()
        {
            this.ProxyChannel.Faulted += new EventHandler(this.InnerDuplexChannel_Faulted);
            this.ProxyChannel.Opened += new EventHandler(this.InnerDuplexChannel_Opened);
            this.ProxyChannel.Closed += new EventHandler(this.InnerDuplexChannel_Closed);
        }

        /// <summary>
        /// Any exception from removing handlers is ignored, so Cleanup still goes on to
        /// UnhookFromProxy and CloseProxy.
        /// </summary>
        protected void UnhookFromProxyChannel()
        {
            try
            {
                this.ProxyChannel.Faulted -= new EventHandler(this.InnerDuplexChannel_Faulted);
                this.ProxyChannel.Opened -= new EventHandler(this.InnerDuplexChannel_Opened);
                this.ProxyChannel.Closed -= new EventHandler(this.InnerDuplexChannel_Closed);
            }
            catch
            {
            }
        }

        /// <summary>
        /// Does nothing for a null proxy and for the Created, Opening, Opened and Closing states.
        /// </summary>
        protected void HandleProxy()
        {
            if (this.Proxy != null)
            {
                switch (this.Proxy.State)
                {
                    case CommunicationState.Created:
                    case CommunicationState.Opening:
                    case CommunicationState.Opened:
                    case CommunicationState.Closing:
                        break;
                    case CommunicationState.Closed:
                        this.Cleanup();
                        this.ChangeConnectedDriverStatus(RemoteStatus.PendingReconnection, "Connection Closed, attempting to re-connect.");
                        break;
                    case CommunicationState.Faulted:
                        this.Cleanup();
                        this.ChangeConnectedDriverStatus(RemoteStatus.PendingReconnection, "Connection faulted, attempting to re-connect.");
                        break;
                }
            }
        }
    }
}
