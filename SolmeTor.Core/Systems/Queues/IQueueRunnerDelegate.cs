/*
 * Supplies the next queue of items to a QueueRunner, given a terminate-if-null flag.
 */
using System;
using System.Collections.Generic;

namespace SolmeTor.Core.Systems.Queues
{
    public interface IQueueRunnerDelegate<S, E, T> where S : IDisposable
    {
        Queue<QueueItem<E, T>> NextQueue(QueueRunner<S, E, T> runner, bool doTerminateIfNull);
    }
}
