/*
 * Handler called with the queue system, a thread state and one queued item.
 */
using System;

namespace SolmeTor.Core.Systems.Queues
{
    public delegate void QueueSystemRunItemMethod<TState, TIndicator, TValue>(IQueueSystem<TState, TIndicator, TValue> queueSystem, TState threadState, QueueItem<TIndicator, TValue> item)
        where TState : IDisposable;
}
