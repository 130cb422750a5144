/*
 * Layouts for writing a person's name, each named by the order of first, middle, last and suffix
 * and by where commas fall; Unspecified is the zero default.
 */
using SolmeTor.Core.Foundation.Models;
using SolmeTor.Core.Foundation.ViewControllers;
using SolmeTor.Core.Foundation.ViewModels;

namespace SolmeTor.Core.Models
{
    public enum NameFormat
    {
        Unspecified,
        FirstMiddleLastSuffix,
        LastFirstMiddleSuffix,
        LastCommaFirstMiddleSuffix,
        LastCommaFirstCommaMiddleCommaSuffix,
        FirstCommaMiddleCommaLastCommaSuffix,
        FirstCommaMiddleCommaLastSuffix,
        LastSuffixFirstMiddle,
        LastSuffixCommaFirstMiddle,
        LastSuffixCommaFirstCommaMiddle
    }
}
