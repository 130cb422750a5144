/*
 * Named service that exposes a RemoteStatus and raises StatusChanged when it changes.
 */
using System;
using SolmeTor.Core.Foundation.Enums;

namespace SolmeTor.Core.Foundation.Services
{
    public interface IRemoteService : IService
    {
        RemoteStatus Status { get; }
        event EventHandler<RemoteServiceStatusChangedEventArgs> StatusChanged;
    }
}
