/*
 * Pairs a distance's number with its unit, as a data contract whose serialized members are named
 * Value and Unit.
 */
using System.Runtime.Serialization;
using SolmeTor.Core.Enums;

namespace SolmeTor.Core.Models
{
    /// <summary>
    /// A distance and its unit.
    /// </summary>
    [DataContract]
    public class Distance
    {
        [DataMember(Name = "Value")]
        public double Value { get; set; }

        [DataMember(Name = "Unit")]
        public DistanceUnit Unit { get; set; }
    }
}
