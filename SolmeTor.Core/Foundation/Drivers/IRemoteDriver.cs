/*
 * Driver contract for a remote endpoint: connect with a typed location and the application
 * instance, then follow RemoteStatus through the property and its change event.
 */
using System;
using SolmeTor.Core.Foundation.Enums;
using SolmeTor.Core.Models;

namespace SolmeTor.Core.Foundation.Drivers
{
    public interface IRemoteDriver<TRemoteLocation> : IDisposableAdvanced
    {
        RemoteStatus RemoteDriverStatus { get; }

        void Connect(TRemoteLocation webServiceLocation, ApplicationInstance applicationInstance);
        void Disconnect();
        event EventHandler<RemoteDriverStatusChangedEventArgs> RemoteDriverStatusChanged;
    }
}
