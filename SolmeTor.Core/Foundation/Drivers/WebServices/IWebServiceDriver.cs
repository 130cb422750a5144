/*
 * Remote driver for web services that adds a WebServiceInfo property to the base driver contract.
 */
using SolmeTor.Core.Foundation.Models;

namespace SolmeTor.Core.Foundation.Drivers.WebServices
{
    public interface IWebServiceDriver<TWebServiceLocation> : IRemoteDriver<TWebServiceLocation>, IDisposableAdvanced
    {
        WebServiceInfo WebServiceInfo { get; }
    }
}
