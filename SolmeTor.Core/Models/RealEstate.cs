/*
 * Records a property, its owner and fire details; only ToString has logic. It builds a summary
 * with one item per line: address, property type, zone type, build style, then owner. Blank
 * fields, fire data and notes are skipped, and '\n' is inserted only after existing text, so the
 * output never starts with a break.
 */
using System;
using System.Linq;
using System.Text;
using System.Runtime.Serialization;

namespace SolmeTor.Core.Models
{
	[DataContract]
	public class RealEstate : Thing
	{
		[DataMember(Name = "BuildStyle")]
		public string BuildStyle { get; set; }
		[DataMember(Name = "PropertyType")]
		public string PropertyType { get; set; }
		[DataMember(Name = "ZoneType")]
		public string ZoneType { get; set; }
		[DataMember(Name = "Address")]
		public Address Address { get; set; }
		[DataMember(Name = "Owner")]
		public Person Owner { get; set; }
		[DataMember(Name = "FireType")]
		public string FireType { get; set; }
		[DataMember(Name = "Damage")]
		public string Damage { get; set; }
		[DataMember(Name = "WasFireAccident")]
		public bool? WasFireAccidental { get; set; }
		[DataMember(Name = "WasArson")]
		public bool? WasFireArson { get; set; }
		[DataMember(Name = "Notes")]
		public string Notes { get; set; }

		public override string ToString()
		{
			var output = new StringBuilder();
			if (this.Address != null)
				output.Append(this.Address);
			if (!string.IsNullOrWhiteSpace(PropertyType))
			{
				if (output.Length > 0)
					output.Append('\n');
				output.Append("Property Type: ");
				output.Append(PropertyType);
			}
			if (!string.IsNullOrWhiteSpace(ZoneType))
			{
				if (output.Length > 0)
					output.Append('\n');
				output.Append("Zone Type: ");
				output.Append(ZoneType);
			}
			if (!string.IsNullOrWhiteSpace(BuildStyle))
			{
				if (output.Length > 0)
					output.Append('\n');
				output.Append("Build Style: ");
				output.Append(BuildStyle);
			}
			if (Owner != null)
			{
				if (output.Length > 0)
					output.Append('\n');
				output.Append("Owner: ");
				// The owner name comes from CalculatedFullName, so FullName wins over the Name
				// parts; the primary phone follows on its own line even when it is empty.
				output.Append(Owner.CalculatedFullName);
				output.Append('\n');
				output.Append(Owner.PrimaryPhoneNumber);
			}
			return output.ToString();
		}
	}
}
