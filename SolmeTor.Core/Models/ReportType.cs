/*
 * Report kinds with explicit numeric codes, so each member keeps its number even if members are
 * reordered or new ones are added.
 */
namespace SolmeTor.Core.Models
{
    public enum ReportType
    {
        /// <summary>
        /// None is 0, the default value of an unset field.
        /// </summary>
        None = 0,
        BoatingAccident = 1,
        BoatingCitation = 2,
        BoatingWarning = 3,
        ResourceCitation = 4,
        CommercialCitation = 5,
        TrafficCitation = 6,
        TrafficWarning = 7,
        TrafficCrash = 8,
        TrafficDUI = 9,
        SpeedDeviceLog = 10,
        CitizenContactLog = 11,
        VehicleTowReceipt = 12,
        ActivityLog = 13,
        ConsentToSearch = 14,
        IncidentSynopsis = 15,
        CitizenAssist = 16,
        OffenseReport = 17,
        ArrestReport = 18,
        FieldIntelReport = 19,
        TrespassWarning = 20,
        CountyCitation = 21,
        IncidentReport = 22, 
        ChargeReport = 23,

        /// <summary>
        /// Mni takes 24, the code after ChargeReport's 23; no member uses codes 25 to 49.
        /// </summary>
        Mni = 24,

        //required to reference old stored reports
        CAD = 50,
        /// <summary>
        /// Jail and Person follow CAD at 51 and 52, so new members must not reuse 50 to 52.
        /// </summary>
        Jail = 51,
        Person = 52
    }
}
