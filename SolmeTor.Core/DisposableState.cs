/*
 * Lifecycle stages reported by IDisposableAdvanced.DisposeState, from live through disposing to
 * disposed.
 */
namespace SolmeTor.Core
{
    public enum DisposableState
    {
        NotDisposed,
        Disposing,
        Disposed
    }
}
