/*
 * Declares GenericResult, a concrete AbstractResult subclass adding only a public parameterless
 * constructor.
 */
using SolmeTor.Core.Foundation.Models;


namespace SolmeTor.Core.Foundation.Models
{
    public class GenericResult : AbstractResult
    {
        public GenericResult() { }
    }
}
