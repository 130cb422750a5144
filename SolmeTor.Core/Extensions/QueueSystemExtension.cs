using System;
using SolmeTor.Core.Systems.Queues;

namespace SolmeTor.Core.Extensions
{
    public static class QueueSystemExtension
    {
        /// <summary>
        /// Add an item to queue with current timestamp.
        /// </summary>
        /// <param name="queueSystem"></param>
        /// <param name="indicator"></param>
        /// <param name="value"></param>
        public static void AddItemToQueue<S, I, V>(this IQueueSystem<S, I, V> queueSystem,  
                                                I indicator, V value) where S : IDisposable
        {
            // Stamps the item with local time from DateTime.Now. Use the overload taking a time to
            // supply UTC or another clock.
            queueSystem.AddItemToQueue(indicator, value, DateTime.Now);
        }

        /// <summary>
        /// Add an item to queue with the given timestamp.
        /// </summary>
        /// <param name="queueSystem"></param>
        /// <param name="indicator"></param>
        /// <param name="value"></param>
        /// <param name="time"></param>
        public static void AddItemToQueue<S, I, V>(this IQueueSystem<S, I, V> queueSystem, 
                                        I indicator, V value, DateTime time) where S : IDisposable
        {
            // Wraps the three values in a new QueueItem and hands it to the queue system's own
            // AddItemToQueue.
            queueSystem.AddItemToQueue(new QueueItem<I, V>
            {
                Indicator =  indicator,
                Time = time,
                Value = value
            });
        }
    }
}
