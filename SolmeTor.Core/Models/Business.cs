using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;
using System.Text;



namespace SolmeTor.Core.Models
{
    /// <summary>
    /// Serializable data class that represents a Business.
    /// </summary>
    [DataContract]
    public class Business : Thing
    {
        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        /// <value>
        /// The name.
        /// </value>
        [DataMember(Name = "Name"), Display(Name = "Name")]
        public String Name { get; set; }
        /// <summary>
        /// Gets or sets the phone number.
        /// </summary>
        /// <value>
        /// The phone number.
        /// </value>
        [DataMember(Name = "PhoneNo"), Display(Name = "Phone Number")]
        public String PhoneNumber { get; set; }
        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        [DataMember(Name = "Address")]
        public Address Address { get; set; }

        /// <summary>
        /// Returns a <see cref="System.String"/> that represents the Business.
        /// </summary>
        /// <returns>
        /// A <see cref="System.String"/> that represents this instance.
        /// </returns>
        public override String ToString()
        {
            // Non-blank values go one per line without labels, in the order Name, phone number,
            // Address. If nothing is set, the result is an empty string.
            var result = new StringBuilder();

            if (!String.IsNullOrWhiteSpace(this.Name))
            {
                // This is always false for the first field; the check only keeps every block in
                // the same pattern.
                if (result.Length > 0) result.Append('\n');
                result.Append(this.Name);
            }
            if (!String.IsNullOrWhiteSpace(this.PhoneNumber))
            {
                if (result.Length > 0) result.Append('\n');
                result.Append(this.PhoneNumber);
            }
            if (this.Address != null)
            {
                if (result.Length > 0) result.Append('\n');
                // Appends whatever Address's own ToString() returns, so its format and line count
                // depend on that class.
                result.Append(this.Address);
            }

            return result.ToString();
        }
    }
}
