/*
 * Wraps a Person as a license record. Number and State read and write the Licensee's license
 * fields, and a first write creates an empty Person, so under the data contract they travel only
 * inside Licensee. ToString joins the name, the number and a "State: " line with '\n', skipping
 * blank parts.
 */
using System;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;

namespace SolmeTor.Core.Models
{
	[DataContract]
	public class DriverLicense : Thing
	{
		public string Number
		{
			get { return Licensee == null ? null : Licensee.DriversLicenseNumber; }
			// Even a null value creates a Person, so Licensee is non-null after any write to
			// Number or State.
			set { if (Licensee == null) Licensee = new Person(); Licensee.DriversLicenseNumber = value; }
		}
		public string State
		{
			get { return Licensee == null ? null : Licensee.DriversLicenseState; }
			set { if (Licensee == null) Licensee = new Person(); Licensee.DriversLicenseState = value; }
		}
		[DataMember(Name = "Licensee")]
		public SolmeTor.Core.Models.Person Licensee { get; set; }
		[IgnoreDataMember]
		public string LicenseType { get; set; }
		[IgnoreDataMember]
		public DateTime? Expiration { get; set; }
		
		public override string ToString()
		{
			var output = new StringBuilder();
			if (Licensee != null)
				output.Append(Licensee.CalculatedFullName);
			if (!string.IsNullOrWhiteSpace(Number))
			{
				if (output.Length > 0)
					output.Append('\n');
				output.Append(Number);
			}
			if (!string.IsNullOrWhiteSpace(State))
			{
				if (output.Length > 0)
					output.Append('\n');
				output.Append("State: ");
				output.Append(State);
			}
			return output.ToString();
		}
	}
}
