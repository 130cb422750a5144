using System;
using SolmeTor.Core.Foundation.Enums;

namespace SolmeTor.Core.Foundation.Drivers
{
    /// <summary>
    /// EventArgs class for remote driver status changes.
    /// </summary>
    public class RemoteDriverStatusChangedEventArgs : SingleValueChangedEventArgs<RemoteStatus>
    {
        /// <summary>
        /// Status text stored on onChange event.
        /// </summary>
        public String StatusText
        { get; set; }

        /// <inheritdoc />
        public RemoteDriverStatusChangedEventArgs() : base() { }
    }
}
