/*
 * Checks the AddItemToQueue overloads that take an indicator and a value, which ListQueueSystem
 * does not declare itself. These wrap the pair in a QueueItem and hand it to the queue system's
 * own AddItemToQueue. ListQueueSystem only stores each item in a list, so the test can read back
 * exactly what was built.
 */
using System;
using System.Collections.Generic;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Systems.Queues;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class QueueTests
    {
        /// <summary>
        /// Test double that records each added item, in order, in Items instead of running it.
        /// </summary>
        private class ListQueueSystem : DisposableObject, IQueueSystem<DisposableObject, string, int>
        {
            public readonly List<QueueItem<string, int>> Items = new List<QueueItem<string, int>>();

            public QueueSystemRunItemMethod<DisposableObject, string, int> RunItemMethod { get; set; }
            public QueueSystemThreadStateCreationMethod<DisposableObject, string, int> ThreadStateCreationMethod { get; set; }

            public void AddItemToQueue(QueueItem<string, int> item)
            {
                this.Items.Add(item);
            }
        }

        [Fact]
        public void AddItemToQueueStampsTheItem()
        {
            var queue = new ListQueueSystem();
            // Taken before the call so the default time stamp can be bounded between this reading
            // and one taken after the call, since the exact moment is unknown.
            var before = DateTime.Now;

            queue.AddItemToQueue("now", 1);
            // The third argument sets the item's time explicitly instead of the current time.
            queue.AddItemToQueue("then", 2, new DateTime(2013, 4, 3));

            Assert.Equal("now", queue.Items[0].Indicator);
            Assert.Equal(1, queue.Items[0].Value);
            Assert.InRange(queue.Items[0].Time, before, DateTime.Now);
            Assert.Equal("then", queue.Items[1].Indicator);
            Assert.Equal(2, queue.Items[1].Value);
            Assert.Equal(new DateTime(2013, 4, 3), queue.Items[1].Time);
        }
    }
}
