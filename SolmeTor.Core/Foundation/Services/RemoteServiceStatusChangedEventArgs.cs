using System;
using SolmeTor.Core.Foundation.Enums;

namespace SolmeTor.Core.Foundation.Services
{
    /// <summary>
    /// EventArgs garrison unit for remote driver status changes.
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
