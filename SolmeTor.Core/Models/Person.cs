using System;
using System.Linq;
using System.Text;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Runtime.Serialization;
using System.Collections.Generic;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Enums;

namespace SolmeTor.Core.Models
{
	/// <summary>
	/// Serialized under short contract keys such as FName, DOB and DLNo. Renaming a property leaves
	/// the data alone, but changing a key breaks existing serialized data.
	/// </summary>
	[DataContract]
	public class Person : Thing
	{
		/// <summary>
		/// Not a data member. The name travels through the four part properties below, which
		/// rebuild Name on deserialization.
		/// </summary>
		public Name Name { get; set; }
		[Display(Name = "First Name")]
		[DataMember(Name = "FName")]
		public string FirstName
		{
			get { return Name == null ? null : Name.FirstName; }
			set { if (VerifyNameState(value)) Name.FirstName = value; }
		}
		[DataMember(Name = "MName")]
		[Display(Name = "Middle Name")]
		public string MiddleName
		{
			get { return Name == null ? null : Name.MiddleName; }
			set { if (VerifyNameState(value)) Name.MiddleName = value; }
		}
		[DataMember(Name = "LName")]
		[Display(Name = "Last Name")]
		public string LastName
		{
			get { return Name == null ? null : Name.LastName; }
			set { if (VerifyNameState(value)) Name.LastName = value; }
		}
		[Display(Name = "Suffix")]
		[DataMember(Name = "NameSuffix")]
		public string SuffixName
		{
			get { return Name == null ? null : Name.Suffix; }
			set { if (VerifyNameState(value)) Name.Suffix = value; }
		}
		/// <summary>
		/// Returns false only when clearing a part while no Name exists, so assigning null never
		/// creates an empty Name. Any other assignment creates Name before the caller writes into
		/// it.
		/// </summary>
		private bool VerifyNameState(string value)
		{
			if (value == null && Name == null)
				return false;
			if (Name == null)
				Name = new Name();
			return true;
		}

		/// <summary>
		/// May be null. Address and PrimaryAddressLink check for that before use.
		/// </summary>
		[DataMember(Name = "Addresses")]
		public List<AddressLink> Addresses { get; set; }
		[DataMember(Name = "Age")]
		[Display(Name = "Age")]
		public short? Age { get; set; }
		[Display(Name = "Agency")]
		[DataMember(Name = "Agency")]
		public string Agency { get; set; }
		[Display(Name = "Call Number")]
		[DataMember(Name = "CallNo")]
		public string CallNumber { get; set; }
		[DataMember(Name = "Cell")]
		[Display(Name = "Cellphone Number")]
		public string CellPhoneNumber { get; set; }
		/// <summary>
		/// Gets a var containing the person's age, calculated based on bthe Date of Birth.  Will be null if Date of Birth is null
		/// </summary>
		public int? CurrentAge
		{
			get
			{
				var dob = DateOfBirth;
				// Recomputed from the local clock on every read and never stored. A future DOB
				// passes a negative span to Years().
				return !dob.HasValue ? (int?)null : (DateTime.Now - dob.Value).Years();
			}
		}
		[DataMember(Name = "DOB")]
		[Display(Name = "DOB")]
		[DataType(DataType.Date)]
		public DateTime? DateOfBirth { get; set; }
		[Display(Name = "Description")]
		[DataMember(Name = "Desc")]
		public string Description { get; set; }
		[Display(Name = "DL Number")]
		[DataMember(Name = "DLNo")]
		public string DriversLicenseNumber { get; set; }
		[Display(Name = "DL State")]
		[DataMember(Name = "DLState")]
		public string DriversLicenseState { get; set; }
		[DataMember(Name = "DLExpiration")]
		[Display(Name = "DL Expiration")]
		public DateTime? DriversLicenseExpiration { get; set; }
		[Display(Name = "DL Class")]
		[DataMember(Name = "DLClass")]
		public string DriversLicenseClass { get; set; }
		[Display(Name = "FBI Number")]
		[DataMember(Name = "FBINo")]
		public string FBINumber { get; set; }
		[Display(Name = "State ID Number")]
		[DataMember(Name = "StateIDNo")]
		public string StateIDNumber { get; set; }
		[DataMember(Name = "StateIDSource")]
		[Display(Name = "State ID Source")]
		public string StateIDSource { get; set; }
		[DataMember(Name = "Eye")]
		[Display(Name = "Eye Color")]
		public string EyeColor { get; set; }
		/// <summary>The Person's full name as used in records. May differ from properly sorted name (proper capitalization, commas, etc). Use <see cref="CalculatedFullName"/> if you need an accurate string.
		/// If null, the parts of the name (<see cref="FirstName"/>, etc) are used instead.</summary>
		[Display(Name = "Full Name")]
		[DataMember(Name = "FullName")]
		public string FullName { get; set; }
		[DataMember(Name = "Hair")]
		[Display(Name = "Hair Color")]
		public string HairColor { get; set; }
		[DataMember(Name = "Height")]
		[Display(Name = "Height")]
		public string Height { get; set; }

		[Display(Name = "Office Phone Number")]
		[DataMember(Name = "OfficeNo")]
		public string OfficePhoneNumber { get; set; }
		[Display(Name = "Pager")]
		[DataMember(Name = "Pager")]
		public string PagerNumber { get; set; }
		[DataMember(Name = "Phone")]
		[Display(Name = "Primary Phone Number")]
		public string PrimaryPhoneNumber { get; set; }
		[DataMember(Name = "PhoneType")]
		public string PrimaryPhoneNumberType { get; set; }
		[DataMember(Name = "Phone2")]
		[Display(Name = "Secondary Phone Number")]
		public string SecondaryPhoneNumber { get; set; }
		[DataMember(Name = "Phone2Type")]
		public string SecondaryPhoneNumberType { get; set; }
		[DataMember(Name = "PrimaryAgency")]
		[Display(Name = "Primary Agency")]
		public string PrimaryAgency { get; set; }
		/// <summary>
		/// RACE Values
		/// 
		/// W - WHITE
		/// B - BLACK
		/// A - ASIAN
		/// V - VIETNAMESE
		/// H - HISPANIC
		/// I - AMERICAN INDIAN
		/// U - UNKNOWN
		/// P - PACIFIC ISLANDER
		/// S - MARSHALL ISLANDER
		/// J - JAPANESE
		/// C - CHINESE
		/// G - GUAMANIAN
		/// M - MIDDLE-EASTERN
		/// K - KOREAN
		/// E - SAMOAN
		/// D - ESKIMO
		/// T - HAWAIIAN
		/// F - FILIPINO
		/// 0 - NATIVE AMERICAN
		/// 1 - CALCASIAN
		/// 2 - NORTH AMERICAN NATIVE
		/// 3 - SOUTH/CENTRAL/NORTH AMER NATIVE
		/// 4 - ALASKA NATIVE
		/// </summary>
		[DataMember(Name = "Race")]
		[Display(Name = "Race")]
		public string Race { get; set; }
		[Display(Name = "Ethnicity")]
		[DataMember(Name = "Ethnicity")]
		public string Ethnicity { get; set; }
		[Display(Name = "Rank")]
		[DataMember(Name = "Rank")]
		public string Rank { get; set; }
		/// <summary>
		/// 'F' is recommended instead of 'Female'.  'M' is recommended instead of 'Male'.
		/// </summary>
		[DataMember(Name = "Sex")]
		public SexType Sex { get; set; }
		/// <summary>
		/// Not a data member; Sex carries the value. Null and unrecognised codes become Unknown,
		/// and Unknown reads back as null, so only F and M round-trip.
		/// </summary>
		[Display(Name = "Sex")]
		public string SexCode { get { return Sex.ToSexCode(); } set { Sex = (value == null ? SexType.Unknown : value.FromSexCode()); } }
		[DataMember(Name = "SSN")]
		[Display(Name = "SSN")]
		public string SocialSecurityNumber { get; set; }
		[Display(Name = "Title")]
		[DataMember(Name = "Title")]
		public string Title { get; set; }
		[Display(Name = "Weight")]
		[DataMember(Name = "Weight")]
		public short? Weight { get; set; }
		[DataMember(Name = "Citizenship")]
		[Display(Name = "Citizenship")]
		public string Citizenship { get; set; }
		/// <summary>
		/// The list of aliases that the person is known by or has been known by, e.g., maiden name, alias, or nickname.  NOT "Surname at Birth" or "Alternate Names".
		/// </summary>
		[Display(Name = "Also Known As")]
		[DataMember(Name = "AKAs")]
		public List<Name> AlsoKnownAs { get; set; }

		[DataMember(Name = "Images")]
		public List<ImageMetadata> Images { get; set; }

		/// <returns>
		/// The FullName (if populated) otherwise <see cref="Name"/>.ToString().
		/// </returns>
		public string CalculatedFullName
		{
			get
			{
				var fn = FullName;
				// Only null falls back to Name. An empty or blank FullName is returned as is.
				if (fn == null)
				{
					var name = this.Name;
					if (name == null)
						return null;
					fn = name.ToString();
				}
				return fn;
			}
		}
		/// <summary>
		/// Return current address.  If more than one, hopefully flagged IsCurrent.  If none, return null.
		/// </summary>
		[Display(Name = "Current Address")]
		[Obsolete("Use the Addresses List instead. This will attempt to work with the user's primary address to maintain backwards compatibility.")]
		public Address Address
		{
			get
			{
				var link = PrimaryAddressLink();
				return link == null ? null : link.Address;
			}
			set
			{
				// With no list yet, a new one is made holding a single current link of type Other.
				if (this.Addresses == null)
				{
					this.Addresses = new List<AddressLink>
					{
						new AddressLink
						{
							Address = value,
							IsCurrent = true,
							Type = AddressType.Other
						}
					};
					return;
				}
				AddressLink addr = null;
				// An empty list gets the same single current link of type Other.
				if (this.Addresses.Count == 0)
				{
					this.Addresses.Add(new AddressLink
					{
						Address = value,
						IsCurrent = true,
						Type = AddressType.Other
					});
					return;
				}

				// A non-empty list always yields an entry here because of the first-entry
				// fallback. The setter overwrites that link's Address instead of adding a link.
				addr = PrimaryAddressLink();
				addr.Address = value;
			}
		}

		/// <summary>
		/// Priority runs current residential with an address, then current mailing with an address,
		/// then any current link, then the first link. Returns null only for a null or empty list.
		/// </summary>
		public AddressLink PrimaryAddressLink()
		{
			AddressLink link = null;
			if (this.Addresses != null && this.Addresses.Count > 0)
			{
				// LINQ NOTE: lambda created in the first arg is cached until AppDomain is unloaded (or ASP.NET/IIS application pool recycle/app restart)

				// p1 - current residential address
				link = this.Addresses.FirstOrDefault(Addr => Addr.Type == AddressType.Residential && Addr.IsCurrent);
				// A match with a null Address is skipped here, but the last fallback can still
				// return a link without an address.
				if (link != null && link.Address != null)
					return link;

				// p2 - current mailing/billing address
				link = this.Addresses.FirstOrDefault(Addr => Addr.Type == AddressType.Mailing && Addr.IsCurrent);
				if (link != null && link.Address != null)
					return link;

				// p3 - any current address
				return this.Addresses.FirstOrDefault(Addr => Addr.IsCurrent) ?? this.Addresses.FirstOrDefault();
			}
			return null;
		}

		public override string ToString()
		{
			var output = new StringBuilder();
			// Appending a null name adds nothing, so output then begins with the next present
			// field.
			output.Append(this.CalculatedFullName);
			if (!string.IsNullOrWhiteSpace(this.DriversLicenseNumber))
			{
				if (output.Length > 0)
					output.AppendNewLine();
				output.Append("DL Number: ");
				output.Append(this.DriversLicenseNumber);
			}
			if (!string.IsNullOrWhiteSpace(this.SocialSecurityNumber))
			{
				if (output.Length > 0)
					output.AppendNewLine();
				output.Append("SSN: ");
				output.Append(this.SocialSecurityNumber);
			}
			if (this.DateOfBirth.HasValue)
			{
				if (output.Length > 0)
					output.AppendNewLine();
				output.Append("DOB: ");
				// This goes through Append(object), so the value uses the current culture's
				// default date-and-time format, time included.
				output.Append(this.DateOfBirth);
			}
			return output.ToString();
		}
	}
}
