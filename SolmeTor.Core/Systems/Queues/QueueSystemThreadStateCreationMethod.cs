/*
 * Factory that builds a disposable TState for a given queue system.
 */
using System;

namespace SolmeTor.Core.Systems.Queues
{
    public delegate TState QueueSystemThreadStateCreationMethod<TState, TIndicator, TValue>(IQueueSystem<TState, TIndicator, TValue> queueSystem)
        where TState : IDisposable;
}
