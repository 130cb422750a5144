/*
 * Identifiers for each application in the suite, with Unknown first; the values are implicit
 * positions, so inserting a member shifts the number of every member after it.
 */
namespace SolmeTor.Core.Models
{
    public enum SmartApplicationId
    {
        Unknown,
        SmartMCT,
        SmartCIC,
        SmartAdmin,
        SmartChat,
        SmartMobile,
        SmartUpdater,
        MobileForms,
        ConfigEditor,
        SmartMap,
        SmartUpdaterAdministrator,
        JailInmateIncidents,
        SmartCAD,
        EmpMast,
        RMS,
        SmartReports,
        SmartShare,
        SmartShareFlex,
        SmartWeb
    }
}
