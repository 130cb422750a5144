/*
 * Checks ServiceEndpointHelper, which builds WCF ServiceEndpoint objects from the client endpoints
 * in the test project's configuration, looked up either by endpoint name or by contract type. The
 * expected address, contract and message size here must match that configuration.
 */
using System;
using System.ServiceModel;
using SolmeTor.Core.Drivers.WebServices;
using Xunit;

namespace SolmeTor.Core.Tests
{
    public class ServiceEndpointTests
    {
        [Fact]
        public void EndpointsComeFromTheClientSection()
        {
            var byName = ServiceEndpointHelper.GetServiceEndpoint("PingEndpoint");
            Assert.Equal(new Uri("http://localhost:8080/ping"), byName.Address.Uri);
            Assert.Equal("SolmeTor.Core.Tests.IPingService", byName.Contract.Name);
            // The binding comes back as a BasicHttpBinding carrying its configured
            // MaxReceivedMessageSize.
            Assert.Equal(1048576, Assert.IsType<BasicHttpBinding>(byName.Binding).MaxReceivedMessageSize);

            var byContract = ServiceEndpointHelper.GetServiceEndpoint<IPingService>();
            Assert.Equal(byName.Address, byContract.Address);
        }

        [Fact]
        public void UnknownAndTcpEndpointsAreRefused()
        {
            // An unknown name yields null and a null name throws. The TCP and WS endpoints are
            // refused with InvalidOperationException, so among these only the basic HTTP endpoint
            // is accepted.
            Assert.Null(ServiceEndpointHelper.GetServiceEndpoint("Unknown"));
            Assert.Throws<ArgumentNullException>(() => ServiceEndpointHelper.GetServiceEndpoint(null));
            Assert.Throws<InvalidOperationException>(() => ServiceEndpointHelper.GetServiceEndpoint("TcpEndpoint"));
            Assert.Throws<InvalidOperationException>(() => ServiceEndpointHelper.GetServiceEndpoint("WsEndpoint"));
        }
    }
}
