using System;

namespace SolmeTor.Core.Systems.Queues
{
    /// <summary>
    /// The runner of a queue system, handed to its IQueueRunnerDelegate when it asks for the next queue.
    /// </summary>
    public class QueueRunner<S, E, T> where S : IDisposable
    {
    }
}
