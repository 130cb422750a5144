/*
 * Connection states of a remote driver or service; Disconnected is the default.
 */
namespace SolmeTor.Core.Foundation.Enums
{
    public enum RemoteStatus
    {
        Disconnected,
        Connecting,
        PendingReconnection,
        Connected
    }
}
