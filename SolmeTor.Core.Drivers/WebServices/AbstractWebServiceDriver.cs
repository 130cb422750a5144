/*
 * Gives web service drivers a WebServiceInfo object. On Connect it records the service URI when
 * the location is a WCF ServiceEndpoint.
 */
using System;
using SolmeTor.Core.Foundation.Drivers.WebServices;
using SolmeTor.Core.Foundation.Models;
using SolmeTor.Core.Extensions;
using SolmeTor.Core.Models;
using System.ServiceModel.Description;

namespace SolmeTor.Core.Drivers.WebServices
{
    public abstract class AbstractWebServiceDriver<TWebServiceLocation> : AbstractRemoteDriver<TWebServiceLocation>, IWebServiceDriver<TWebServiceLocation>
    {
        /// <summary>
        /// Created once and never replaced, so callers may keep the reference. ServiceURI keeps its
        /// last value until a later endpoint Connect sets it again.
        /// </summary>
        private WebServiceInfo _WebServiceInfo = new WebServiceInfo();

        public WebServiceInfo WebServiceInfo
        {
            get
            {
                return this._WebServiceInfo;
            }
        }

        public override void Connect(TWebServiceLocation webServiceLocation, ApplicationInstance applicationInstance)
        {
            base.Connect(webServiceLocation, applicationInstance);
            if (webServiceLocation is ServiceEndpoint)
            {
                WebServiceInfo.ServiceURI = (webServiceLocation as ServiceEndpoint).Address.Uri.ToString();
            }
        }
    }
}
