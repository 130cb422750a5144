namespace SolmeTor.Core.Foundation.Drivers.WebServices
{
    /// <summary>
    /// A web service driver that keeps its connection open and re-connects when it is lost.
    /// </summary>
    public interface IConnectedWebServiceDriver<TWebServiceLocation> : IWebServiceDriver<TWebServiceLocation>
    {
    }
}
