/*
 * Builds WCF client endpoints from the system.serviceModel/client configuration section, chosen
 * either by endpoint name or by contract type. Both lookups scan the endpoint entries in
 * configuration order and return the first match, or null when none matches. A null entry yields a
 * null endpoint. Otherwise the endpoint is assembled from the entry's address, a contract
 * description made from the contract name alone, and a binding, of which only basicHttpBinding is
 * built.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Configuration;
using System.ServiceModel.Description;

namespace SolmeTor.Core.Drivers.WebServices
{
    public static class ServiceEndpointHelper
    {
        public static ServiceEndpoint GetServiceEndpoint(string endpointName)
        {
            // Throws ArgumentNullException for a null name and returns null when no entry has that
            // name.
            return GetServiceEndpointFromChannelEndpointElement(GetEndpointElement(endpointName));
        }

        public static ServiceEndpoint GetServiceEndpoint<T>()
        {
            // Matches on the configured contract rather than on the endpoint name.
            return GetServiceEndpointFromChannelEndpointElement(GetEndpointElement<T>());
        }

        private static ServiceEndpoint GetServiceEndpointFromChannelEndpointElement(ChannelEndpointElement element)
        {
            if (element == null)
            {
                return null;
            }

            EndpointAddress address = GetEndpointAddressFromChannelEndpointElement(element);
            ContractDescription contract = GetContractFromChannelEndpointElement(element);
            Binding binding = GetBindingFromChannelEndpointElement(element);

            return new ServiceEndpoint(contract, binding, address);
        }

        private static ContractDescription GetContractFromChannelEndpointElement(ChannelEndpointElement element)
        {
            // The description holds only the configured name, with no operations taken from a
            // contract type.
            return new ContractDescription(element.Contract);
        }

        private static Binding GetBindingFromChannelEndpointElement(ChannelEndpointElement element)
        {
            switch (element.Binding)
            {
                case "basicHttpBinding" :
                    // The element's BindingConfiguration names the binding settings to load from
                    // configuration.
                    return new BasicHttpBinding(element.BindingConfiguration);
                case "netTcpBinding" :
                    // netTcpBinding gets its own message rather than the generic
                    // unsupported-binding one.
                    throw new InvalidOperationException("NetTCPBinding has been deprecated. If you need this for Core let Jordan Avery know.");
                default:
                    throw new InvalidOperationException("Binding " + element.Binding + " is not supported.");
            }
        }

        private static EndpointAddress GetEndpointAddressFromChannelEndpointElement(ChannelEndpointElement element)
        {
            return new EndpointAddress(element.Address);
        }

        private static ChannelEndpointElement GetEndpointElement<T>()
        {
            // ToString gives the namespace-qualified name, so a configured contract in either
            // short or full form matches by suffix; for example, type My.Services.IOrders matches
            // contract IOrders.
            var contract = typeof(T).ToString();
            var clientSection = ConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;
            // The endpoint entries sit in the section's default collection, whose property name is
            // the empty string.
            var endpoints = clientSection.ElementInformation.Properties[string.Empty].Value as ChannelEndpointElementCollection;

            foreach (ChannelEndpointElement element in endpoints)
            {
                if (contract.EndsWith(element.Contract))
                {
                    return element;
                }
            }

            return null;
        }

        private static ChannelEndpointElement GetEndpointElement(string endpointName)
        {
            if (endpointName == null)
            { 
                throw new ArgumentNullException("endpointName");
            }

            var clientSection = ConfigurationManager.GetSection("system.serviceModel/client") as ClientSection;
            var endpoints = clientSection.ElementInformation.Properties[string.Empty].Value as ChannelEndpointElementCollection;

            foreach (ChannelEndpointElement element in endpoints)
            {
                // string.Equals here is ordinal and case-sensitive, and an entry with no name
                // never matches.
                if (endpointName.Equals(element.Name))
                {
                    return element;
                }
            }

            return null;
        }
    }
}
