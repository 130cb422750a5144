/*
 * Plain serializable record of a violation's code, type, level and description. Each is a string
 * serialized under its own name with a matching display label, and unlike Vehicle and Vessel the
 * class has no Thing base.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace SolmeTor.Core.Models
{
    [DataContract]
    public class Violation
    {
        [Display(Name = "Code")]
        [DataMember(Name = "Code")]
        public String Code { get; set; }

        [Display(Name = "Type")]
        [DataMember(Name = "Type")]
        public String Type { get; set; }

        [Display(Name = "Level")]
        [DataMember(Name = "Level")]
        public String Level { get; set; }

        [Display(Name = "Description")]
        [DataMember(Name = "Description")]
        public String Description { get; set; }
    }
}
