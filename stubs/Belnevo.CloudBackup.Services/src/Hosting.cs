// Hosts a stand-in WCF service object on a BasicHttp endpoint, as the real services are reached.
using System;
using System.ServiceModel;

namespace Belnevo.CloudBackup.Services
{
    public static class Hosting
    {
        public static ServiceHost Serve(object service, string address)
        {
            var host = new ServiceHost(service, new Uri(address));
            foreach (var contract in service.GetType().GetInterfaces())
                if (contract.IsDefined(typeof(ServiceContractAttribute), false)) host.AddServiceEndpoint(contract, new BasicHttpBinding { HostNameComparisonMode = HostNameComparisonMode.Exact }, "");
            host.Open();
            return host;
        }
    }
}
