/*
 * Recorded sex of a person; Unknown is the zero default.
 */
using SolmeTor.Core.Foundation.Models;

namespace SolmeTor.Core.Models
{
    public enum SexType
    {
        Unknown,
        Male,
        Female
    }
}
