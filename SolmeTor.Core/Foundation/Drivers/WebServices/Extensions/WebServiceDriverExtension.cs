using System;
using SolmeTor.Core.Foundation.Enums;

namespace SolmeTor.Core.Foundation.Drivers.WebServices.Extensions
{
    /// <summary>
    /// Treats a web service driver as online only when RemoteDriverStatus equals Connected; any
    /// other status counts as offline.
    /// </summary>
    public static class WebServiceDriverExtension
    {
        public static Boolean IsOnline<TWebServiceLocation>(
            this IWebServiceDriver<TWebServiceLocation> driver)
        {
            return driver.RemoteDriverStatus == RemoteStatus.Connected;
        }
    }
}
