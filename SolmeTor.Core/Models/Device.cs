using System;
using System.Runtime.Serialization;
using System.Text;

namespace SolmeTor.Core.Models
{
    /// <summary>
    /// Data class that contains information about a user's device.
    /// </summary>
    [DataContract]
    public class Device
    {
        /// <summary>
        /// Gets or sets the device id.
        /// </summary>
        /// <value>
        /// The device id.
        /// </value>
        [DataMember]
        public String DeviceId { get; set; }
        /// <summary>
        /// Gets or sets the device user.
        /// </summary>
        /// <value>
        /// The device user.
        /// </value>
        [DataMember]
        public String DeviceUser { get; set; }
        /// <summary>
        /// Gets or sets the terminal id.
        /// </summary>
        /// <value>
        /// The terminal id.
        /// </value>
        [DataMember]
        public String TerminalId { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the device.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents the device.
        /// </returns>
        public override String ToString()
        {
            // Each non-blank field becomes one labelled line, in the order Device ID, Device User,
            // Terminal ID. For example, only TerminalId "T7" gives "Terminal ID: T7". If all three
            // are blank, the result is an empty string.
            var result = new StringBuilder();

            if (!String.IsNullOrWhiteSpace(DeviceId))
            {
                // This is always false for the first field; it only keeps the three blocks
                // uniform.
                if (result.Length > 0) result.Append('\n');
                result.Append("Device ID: ");
                result.Append(DeviceId);
            }
            if (!String.IsNullOrWhiteSpace(DeviceUser))
            {
                if (result.Length > 0) result.Append('\n');
                result.Append("Device User: ");
                result.Append(DeviceUser);
            }
            if (!String.IsNullOrWhiteSpace(TerminalId))
            {
                if (result.Length > 0) result.Append('\n');
                result.Append("Terminal ID: ");
                result.Append(TerminalId);
            }

            // No trailing newline, since separators are only written before a field.
            return result.ToString();
        }
    }
}
