using System.Runtime.Serialization;
using SolmeTor.Core.Enums;

namespace SolmeTor.Core.Models
{
    /// <summary>
    /// A speed and its unit.
    /// </summary>
    [DataContract]
    public class Speed
    {
        /// <summary>
        /// The DataMember names fix the wire names, so renaming a property keeps them.
        /// </summary>
        [DataMember(Name = "Value")]
        public double Value { get; set; }

        [DataMember(Name = "Unit")]
        public SpeedUnit Unit { get; set; }
    }
}
