/*
 * Adds a typed Connect, taking a remote location and the application instance, plus Disconnect to
 * IRemoteService.
 */
using SolmeTor.Core.Models;

namespace SolmeTor.Core.Foundation.Services
{
    public interface IRemoteService<TRemoteSystemLocation> : IRemoteService
    {
        void Connect(TRemoteSystemLocation remoteSystemLocation, ApplicationInstance applicationInstance);

        void Disconnect();
    }
}
