/*
 * Data contract describing a web service by id, name and URI. These are serialized under the
 * shorter member names Id, Name and URI, as plain strings with no validation.
 */
using System;
using System.Runtime.Serialization;

namespace SolmeTor.Core.Foundation.Models
{
    [DataContract]
    public class WebServiceInfo
    {
        [DataMember(Name = "Id")]
        public String ServiceId
        {
            get;
            set;
        }

        [DataMember(Name = "Name")]
        public String ServiceName
        {
            get;
            set;
        }

        [DataMember(Name = "URI")]
        public String ServiceURI
        {
            get;
            set;
        }
    }
}
