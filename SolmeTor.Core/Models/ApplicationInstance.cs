using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using SolmeTor.Core.Serialization;
using System.Text;
namespace SolmeTor.Core.Models
{
    /// <summary>
    /// Data class that contains data relevant to an application instance running on a client.
    /// </summary>
    [DataContract]
    public class ApplicationInstance : IContractSerializable
    {
        /// <summary>
        /// Gets or sets the instance identifier.
        /// </summary>
        /// <value>
        /// The instance identifier.
        /// </value>
        [DataMember]
        public Int32 InstanceId { get; set; }
        /// <summary>
        /// Returns the user.
        /// </summary>
        /// <value>The user.</value>
        [DataMember]
        public User User { get; set; }
        /// <summary>
        /// Gets or sets the device.
        /// </summary>
        /// <value>The device.</value>
        [DataMember]
        public Device Device { get; set; }
        /// <summary>
        /// Returns the application.
        /// </summary>
        /// <value>The application.</value>
        [DataMember]
        public SmartApplication Application { get; set; }
        /// <summary>
        /// Returns the products.
        /// </summary>
        /// <value>The application permissions.</value>
        [DataMember]
        public Dictionary<String, JValue> Permissions { get; set; }

        /// <summary>
        /// Returns a string that represents the object.
        /// </summary>
        /// <returns>String.</returns>
        public override String ToString()
        {
            // Produces "Name, InstanceId", e.g. an application named "Reports" with instance 42
            // gives "Reports, 42". User, Device and Permissions are left out.
            var result = new StringBuilder();

            // Application must be set; a null Application throws NullReferenceException here.
            result.Append(Application.Name);
            result.Append(", ");
            result.Append(InstanceId);

            return result.ToString();
        }
    }
}
