/*
 * Carries a service result whose payload is a raw stream.
 */
using System.IO;
using SolmeTor.Core.Foundation.Models;

namespace SolmeTor.Core.Drivers.Models.Results
{
    public class RawStreamResult : AbstractResult
    {
        public Stream Data { get; set; }
    }
}
