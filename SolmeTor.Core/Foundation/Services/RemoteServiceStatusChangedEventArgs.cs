using System;
using SolmeTor.Core.Foundation.Enums;

namespace SolmeTor.Core.Foundation.Services
{
    /// <summary>
    /// EventArgs class for remote service status changes.
    /// </summary>
    public class RemoteServiceStatusChangedEventArgs :
        SingleValueChangedEventArgs<RemoteStatus>
    {
        /// <summary>
        /// Status text stored on onChange event.
        /// </summary>
        public String StatusText
        { get; set; }
    }
}
