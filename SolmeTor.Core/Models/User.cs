/*
 * Serializable user record extending Person with personnel number, username, dispatch zone and
 * unit fields, whose ToString builds a multi-line summary for display.
 */
using System;
using System.Runtime.Serialization;
using SolmeTor.Core.Foundation.Models;
using TinyIoC;

namespace SolmeTor.Core.Models
{
    [DataContract]
    public class User : Person
    {
        [DataMember(Name = "PerNo")]
        public String PerNo { get; set; }

        [DataMember(Name = "Username")]
        public String Username { get; set; }

        [DataMember(Name = "DispatchZone")]
        public String DispatchZone { get; set; }

        [DataMember(Name = "Unit")]
        public String Unit { get; set; }

        /// <summary>
        /// Serialized, but ToString never includes it.
        /// </summary>
        [DataMember(Name = "Other")]
        public String Other { get; set; }

        /// <summary>
        /// Adds each non-blank field in the order Username, PerNo, Unit, Dispatch Zone, labelling
        /// all but Username. A newline goes only between entries, so nothing leads or trails, and
        /// all-blank fields give "". Example: Username "ab12", PerNo blank and Unit "7" yield
        /// "ab12\nUnit: 7".
        /// </summary>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new System.Text.StringBuilder();
            if (!String.IsNullOrWhiteSpace(Username))
            {
                sb.Append(this.Username);
            }
            if (!String.IsNullOrWhiteSpace(PerNo))
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append("PerNo: ");
                sb.Append(this.PerNo);
            }
            if (!String.IsNullOrWhiteSpace(Unit))
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append("Unit: ");
                sb.Append(this.Unit);
            }
            if (!String.IsNullOrWhiteSpace(DispatchZone))
            {
                if (sb.Length > 0)
                {
                    sb.Append('\n');
                }
                sb.Append("Dispatch Zone: ");
                sb.Append(this.DispatchZone);
            }
            return sb.ToString();
        }
    }
}
