using SolmeTor.Core.Enums;
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;



namespace SolmeTor.Core.Models
{
    /// <summary>
    /// Serializable data class of AddressLink.
    /// Provides a link between an address and a person.
    /// </summary>
    [DataContract]
    public class AddressLink : Thing
    {
        #region Public Properties
        /// <summary>
        /// Serialized names match the property names; the Display names are only the labels shown
        /// to users.
        /// </summary>
        [DataMember(Name = "Type"), Display(Name = "Address Type")]
        public AddressType Type { get; set; }
        /// <summary>
        /// Non-nullable, so when incoming data has no IsCurrent member it stays false and can't be
        /// told apart from an explicit false.
        /// </summary>
        [DataMember(Name = "IsCurrent"), Display(Name = "Current")] //This appeared to be the most clear choice for the data.
        public Boolean IsCurrent { get; set; }
        /// <summary>
        /// Gets or sets the address.
        /// </summary>
        /// <value>
        /// The address.
        /// </value>
        [DataMember(Name = "Address"), Display(Name = "Address")]
        public Address Address { get; set; }
        #endregion
    }
}
