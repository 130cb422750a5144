using Newtonsoft.Json.Linq;
using System;
using System.Runtime.Serialization;
using SolmeTor.Core;
using SolmeTor.Core.Serialization;
using SolmeTor.Core.Systems.Addresses;

namespace SolmeTor.Core.Models
{
    /// <summary>
    /// Serializable data class that represents a Thing.
    /// </summary>
    [DataContract]
    public class Thing : IThing
    {
        #region Public Properties
        /// <summary>
        /// Gets or sets the identifier.
        /// </summary>
        /// <value>
        /// The identifier.
        /// </value>
        [DataMember]
        public String Id { get; set; }
        /// <summary>
        /// Gets or sets the readable identifier.
        /// </summary>
        /// <value>
        /// The readable identifier.
        /// </value>
        [DataMember]
        public String ReadableId { get; set; }
        /// <summary>
        /// Gets or sets the extended data.
        /// </summary>
        /// <value>
        /// The extended data.
        /// </value>
        [DataMember]
        public JObject ExtendedData { get; set; }
        #endregion
        #region Static Constructors
        /// <summary>
        /// Runs once, before the first Thing or derived instance is constructed. This ensures
        /// SerializationSetup.Init() has run before any such object exists, without callers having
        /// to invoke it themselves.
        /// </summary>
        static Thing()
        {
            SerializationSetup.Init();
        }
        #endregion
    }
}
