/*
 * Defines a report record for data-contract serialization and a pair of extension methods that
 * convert its report type to and from text. The ReportTypeString property routes through those
 * methods, so a report's type can be written either as the enum under the contract name "Type" or
 * as text. The two conversions round-trip: each name produced by ToReportTypeString, once trimmed
 * and lowercased, matches a case in FromReportTypeString that gives back the same enum value.
 * Unknown values on either side fall to None.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using System.ComponentModel.DataAnnotations;
using System.Runtime.Serialization;

namespace SolmeTor.Core.Models
{
	/// <summary>
	/// Every property below carries a DataMember, so each one is part of the serialized contract.
	/// </summary>
	[DataContract]
    public class Report : Thing
    {
        /// <summary>
        /// Serialized under "Type" rather than the property name. ReportTypeString carries the same
        /// value again as text, so a payload holding both sets the type twice, and whichever is
        /// assigned last decides the result.
        /// </summary>
        [DataMember(Name = "Type")]
        public ReportType ReportType { get; set; }

        [DataMember]
        [Display(Name = "ReportType")]
        public string ReportTypeString
        {
            // Enum values missing from the switch in ToReportTypeString come out as "None".
            get { return ReportType.ToReportTypeString(); }
            // Parsing ignores case and surrounding whitespace, so " trafficdui " sets TrafficDUI.
            // Unrecognised text sets None rather than failing. The value must not be null, because
            // the conversion calls Trim on it.
            set { ReportType = value.FromReportTypeString(); }
        }

        [DataMember(Name = "Description")]
        [Display(Name = "Description")]
        public string Description { get; set; }

        [DataMember(Name = "ReportDateTime")]
        [Display(Name = "ReportDateTime")]
        public DateTime ReportDateTime { get; set; }

        [DataMember(Name = "ReportAddress")]
        [Display(Name = "ReportAddress")]
        public Address ReportAddress { get; set; }

        [DataMember(Name = "ReportingOfficer")]
        [Display(Name = "ReportingOfficer")]
        public Person ReportingOfficer { get; set; }

        /// <summary>
        /// None of the list properties gets an initial value in this class. Code reading a Report
        /// it did not fill itself should expect these lists to be null.
        /// </summary>
        [DataMember(Name = "Violations")]
        [Display(Name = "Violations")]
        public List<Violation> Violations { get; set; }

        [DataMember(Name = "People")]
        [Display(Name = "People")]
        public List<Person> People { get; set; }

        [DataMember(Name = "Vehicles")]
        [Display(Name = "Vehicles")]
        public List<Vehicle> Vehicles { get; set; }

        [DataMember(Name = "Vessels")]
        [Display(Name = "Vessels")]
        public List<Vessel> Vessels { get; set; }

        [DataMember(Name = "Articles")]
        [Display(Name = "Articles")]
        public List<Article> Articles { get; set; }

        [DataMember(Name = "Businesses")]
        [Display(Name = "Businesses")]
        public List<Business> Businesses { get; set; }

        /// <summary>
        /// The element type is Report itself, so reports can nest other reports to any depth.
        /// </summary>
        [DataMember(Name = "RelatedReports")]
        [Display(Name = "RelatedReports")]
        public List<Report> RelatedReports { get; set; }

        [DataMember(Name = "Narratives")]
        [Display(Name = "Narratives")]
        public List<Narrative> Narratives { get; set; }
    }

	public static class ReportTypeExtension
    {
        /// <summary>
        /// Returns the enum member's name spelled out, with a few exceptions. Mni maps to
        /// "MNIReport", and CAD, Jail and Person map to the short lowercase codes "cad", "jail" and
        /// "per". FromReportTypeString expects exactly these spellings back, so changing one here
        /// means changing its matching case there.
        /// </summary>
        public static string ToReportTypeString(this ReportType reportType)
        {
            switch (reportType)
            {
                case ReportType.BoatingAccident:
                    return "BoatingAccident";
                case ReportType.BoatingCitation:
                    return "BoatingCitation";
                case ReportType.BoatingWarning:
                    return "BoatingWarning";
                case ReportType.ResourceCitation:
                    return "ResourceCitation";
                case ReportType.CommercialCitation:
                    return "CommercialCitation";
                case ReportType.TrafficCitation:
                    return "TrafficCitation";
                case ReportType.TrafficWarning:
                    return "TrafficWarning";
                case ReportType.TrafficCrash:
                    return "TrafficCrash";
                case ReportType.TrafficDUI:
                    return "TrafficDUI";
                case ReportType.SpeedDeviceLog:
                    return "SpeedDeviceLog";
                case ReportType.CitizenContactLog:
                    return "CitizenContactLog";
                case ReportType.VehicleTowReceipt:
                    return "VehicleTowReceipt";
                case ReportType.ActivityLog:
                    return "ActivityLog";
                case ReportType.ConsentToSearch:
                    return "ConsentToSearch";
                case ReportType.IncidentSynopsis:
                    return "IncidentSynopsis";
                case ReportType.CitizenAssist:
                    return "CitizenAssist";
                case ReportType.OffenseReport:
                    return "OffenseReport";
                case ReportType.ArrestReport:
                    return "ArrestReport";
                case ReportType.FieldIntelReport:
                    return "FieldIntelReport";
                case ReportType.TrespassWarning:
                    return "TrespassWarning";
                case ReportType.CountyCitation:
                    return "CountyCitation";
                case ReportType.IncidentReport:
                    return "IncidentReport";
                case ReportType.Mni:
                    return "MNIReport";
                case ReportType.ChargeReport:
                    return "ChargeReport";
                case ReportType.CAD:
                    return "cad";
                case ReportType.Jail:
                    return "jail";
                case ReportType.Person:
                    return "per";
                // Covers None and any value not listed, including an integer cast to ReportType
                // that has no named member.
                default:
                    return "None";
            }
        }

        /// <summary>
        /// The inverse of ToReportTypeString. The input is trimmed and lowercased before matching,
        /// so "MNIReport" and " mnireport " both give Mni. A null argument throws, because Trim is
        /// called on it directly.
        /// </summary>
        public static ReportType FromReportTypeString(this string reportTypeString)
        {
            switch (reportTypeString.Trim().ToLower())
            {
                case "boatingaccident":
                    return ReportType.BoatingAccident;
                case "boatingcitation":
                    return ReportType.BoatingCitation;
                case "boatingwarning":
                    return ReportType.BoatingWarning;
                case "resourcecitation":
                    return ReportType.ResourceCitation;
                case "commercialcitation":
                    return ReportType.CommercialCitation;
                case "trafficcitation":
                    return ReportType.TrafficCitation;
                case "trafficwarning":
                    return ReportType.TrafficWarning;
                case "trafficcrash":
                    return ReportType.TrafficCrash;
                case "trafficdui":
                    return ReportType.TrafficDUI;
                case "speeddevicelog":
                    return ReportType.SpeedDeviceLog;
                case "citizencontactlog":
                    return ReportType.CitizenContactLog;
                case "vehicletowreceipt":
                    return ReportType.VehicleTowReceipt;
                case "activitylog":
                    return ReportType.ActivityLog;
                case "consenttosearch":
                    return ReportType.ConsentToSearch;
                case "incidentsynopsis":
                    return ReportType.IncidentSynopsis;
                case "citizenassist":
                    return ReportType.CitizenAssist;
                case "offensereport":
                    return ReportType.OffenseReport;
                case "arrestreport":
                    return ReportType.ArrestReport;
                case "fieldintelreport":
                    return ReportType.FieldIntelReport;
                case "trespasswarning":
                    return ReportType.TrespassWarning;
                case "countycitation":
                    return ReportType.CountyCitation;
                case "incidentreport":
                    return ReportType.IncidentReport;
                // Matches the "MNIReport" spelling rather than the member name Mni, so the text
                // "mni" falls through to None.
                case "mnireport":
                    return ReportType.Mni;
                case "chargereport":
                    return ReportType.ChargeReport;
                case "cad":
                    return ReportType.CAD;
                case "jail":
                    return ReportType.Jail;
                case "per":
                    return ReportType.Person;
                // Empty strings, whitespace-only strings, unrecognised names and "None" itself all
                // end up here.
                default:
                    return ReportType.None;
            }
        }

    }


}
