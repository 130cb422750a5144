/*
 * Outcome categories for IResult: success, general and certificate errors, data and argument
 * failures, and warning or information levels; Unknown is the default.
 */
namespace SolmeTor.Core.Foundation.Models
{
    public enum ResultType
    {
        Unknown,
        Success,
        Error,
        CertificateNotProvided,
        CertificateNotValid,
        CertificateNotVerified,
        CertificateRevoked,
        DataSourceError,
        DeserializationError,
        DataLogicError,
        ArgumentError,
        Warning,
        Information,
    }
}
