/*
 * Disposable timer that raises TimerDidFire; DisposeState tracks its lifecycle.
 */
using System;

namespace SolmeTor.Core.Systems.Timers
{
    public interface ITimer : IDisposableAdvanced
    {
        event EventHandler TimerDidFire;
    }
}
