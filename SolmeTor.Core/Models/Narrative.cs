/*
 * Holds a block of narrative text and when it was written; the text serializes and displays as
 * "Narrative", not under its property name.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace SolmeTor.Core.Models
{
	[DataContract]
	public class Narrative : Thing
	{
		[Display(Name = "Narrative")]
		[DataMember(Name = "Narrative")]
		public string NarrativeString { get; set; }
		[DataMember(Name = "NarrativeDateTime")]
		[Display(Name = "NarrativeDateTime")]
		public DateTime? NarrativeDateTime { get; set; }
	}
}
