/*
 * Queue of indicator and value items whose processing is set through two delegates: one creates a
 * disposable TState, and the other handles an item given that state.
 */
using System;

namespace SolmeTor.Core.Systems.Queues
{
    public interface IQueueSystem<TState, TIndicator, TValue> : IDisposableAdvanced
        where TState : IDisposable
    {
        QueueSystemRunItemMethod<TState, TIndicator, TValue> RunItemMethod { get; set; }
        QueueSystemThreadStateCreationMethod<TState, TIndicator, TValue> ThreadStateCreationMethod { get; set; }

        void AddItemToQueue(QueueItem<TIndicator, TValue> item);
    }
}
