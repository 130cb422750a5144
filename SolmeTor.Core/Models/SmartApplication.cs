/*
 * Describes an application by identifier, name and version, and maps each identifier to a product
 * group. Id and Version hold the working values. IdNum and VersionString are the contract members
 * that read and write them as a plain int and a string, so only those wrappers appear in
 * serialized form.
 */
using System;
using System.Linq;
using System.Runtime.Serialization;
using System.Text;

namespace SolmeTor.Core.Models
{
	[DataContract]
	public class SmartApplication
	{
		public SmartApplication()
		{
			Id = SmartApplicationId.Unknown;
			Name = null;
			Version = null;
		}

		public SmartApplication(SmartApplicationId id, string name, Version version)
		{
			Id = id;
			Name = name;
			Version = version;
		}

		/// <summary>
		/// The cast does not check the enum, so any integer is accepted and kept as a possibly
		/// undefined SmartApplicationId.
		/// </summary>
		[DataMember(Name = "Id")]
		public int IdNum { get { return (int)Id; } set { Id = (SmartApplicationId)value; } }

		public SmartApplicationId Id { get; set; }

		[DataMember(Name = "Name")]
		public string Name { get; set; }

		/// <summary>
		/// Any string that Version.TryParse rejects sets Version to null instead of throwing. That
		/// includes null, "abc", and "1" with no minor part, while "2.5.1" parses to 2.5.1. A null
		/// Version serializes as null.
		/// </summary>
		[DataMember(Name = "Version")]
		public string VersionString { get { return Version != null ? Version.ToString() : null; } set { Version version; Version = Version.TryParse(value, out version) ? version : null; } }

		public Version Version { get; set; }

		/// <summary>
		/// Joins the non-blank parts with ", ". For example, name "Map" with version 1.2 gives
		/// "Map, 1.2", a version alone gives just "1.2", and with neither set the result is empty.
		/// </summary>
		public override string ToString()
		{
			var sb = new StringBuilder();

			if (!string.IsNullOrWhiteSpace(Name))
				sb.Append(Name);

			if (!string.IsNullOrWhiteSpace(VersionString))
			{
				if (sb.Length > 0)
					sb.Append(", ");

				sb.Append(VersionString);
			}

			return sb.ToString();
		}
	}

	public static class SmartApplicationIdExtensions
	{
		/// <summary>
		/// Several identifiers share a group. Unknown, and any identifier not listed, returns
		/// ProductGroup.Unknown.
		/// </summary>
		public static ProductGroup GetProductGroup(this SmartApplicationId applicationId)
		{
			switch (applicationId)
			{
				case SmartApplicationId.ConfigEditor: return ProductGroup.Admin;
				case SmartApplicationId.EmpMast: return ProductGroup.Admin;
				case SmartApplicationId.SmartAdmin: return ProductGroup.Admin;
				case SmartApplicationId.SmartCAD: return ProductGroup.CAD;
				case SmartApplicationId.SmartCIC: return ProductGroup.CIC;
				case SmartApplicationId.SmartMap: return ProductGroup.Infrastructure;
				case SmartApplicationId.SmartChat: return ProductGroup.Infrastructure;
				case SmartApplicationId.SmartUpdater: return ProductGroup.Infrastructure;
				case SmartApplicationId.SmartUpdaterAdministrator: return ProductGroup.Infrastructure;
				case SmartApplicationId.JailInmateIncidents: return ProductGroup.Jail;
				case SmartApplicationId.SmartMCT: return ProductGroup.Mobile;
				case SmartApplicationId.SmartMobile: return ProductGroup.Mobile;
				case SmartApplicationId.SmartReports: return ProductGroup.Reporting;
				case SmartApplicationId.SmartShare: return ProductGroup.Reporting;
				case SmartApplicationId.SmartShareFlex: return ProductGroup.Reporting;
				case SmartApplicationId.SmartWeb: return ProductGroup.Reporting;
				case SmartApplicationId.MobileForms: return ProductGroup.RMS;
				case SmartApplicationId.RMS: return ProductGroup.RMS;
				default: return ProductGroup.Unknown;
			}
		}
	}
}
