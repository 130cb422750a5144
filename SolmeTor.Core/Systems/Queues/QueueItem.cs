using System;

namespace SolmeTor.Core.Systems.Queues
{
    /// <summary>
    /// An item of a queue system: what it indicates, when it was queued and its value.
    /// </summary>
    public class QueueItem<TIndicator, TValue>
    {
        public TIndicator Indicator { get; set; }
        /// <summary>
        /// Holds whatever DateTime the caller sets; its Kind is not checked.
        /// </summary>
        public DateTime Time { get; set; }
        public TValue Value { get; set; }
    }
}
