/*
 * Client side of IOnDemandService: each method wraps one remote call in ExecuteWithClient. That
 * helper builds a basic HTTP binding, a factory and a channel for the stored endpoint, runs the
 * call, closes both, and aborts them in a finally block. No channel or factory outlives a call, so
 * the endpoint Uri is the only shared state.
 */
using System;
using System.ServiceModel;
using Belnevo.CloudBackup.OnDemand.Contracts.Model;

namespace Belnevo.CloudBackup.OnDemand.Contracts
{
    public class OnDemandServiceClient : IOnDemandService
    {
        /// <summary>
        /// Read at every call to choose the binding security, so a null endpoint fails there rather
        /// than in the constructor.
        /// </summary>
        private readonly Uri endpoint;

        public OnDemandServiceClient(Uri endpoint)
        {
            this.endpoint = endpoint;
        }

        public string[] GetVersions()
        {
            return this.ExecuteWithClient(c => c.GetVersions());
        }

        public TestEnvironment[] GetAll(string token)
        {
            return this.ExecuteWithClient(c => c.GetAll(token));
        }

        public void Create(CreateModel model, EncryptionModel encryption, string token, bool async = true)
        {
            this.ExecuteWithClient(c => c.Create(model, encryption, token, async));
        }

        public bool Start(long id, string token)
        {
            return this.ExecuteWithClient(c => c.Start(id, token));
        }

        public bool Stop(long id, string token)
        {
            return this.ExecuteWithClient(c => c.Stop(id, token));
        }

        public bool Delete(long id, string token)
        {
            return this.ExecuteWithClient(c => c.Delete(id, token));
        }

        private T ExecuteWithClient<T>(Func<IOnDemandService, T> func)
        {
            // A scheme of https selects Transport security; http or any other scheme sends without
            // security.
            BasicHttpBinding binding = new BasicHttpBinding(this.endpoint.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
            EndpointAddress endpointAddress = new EndpointAddress(this.endpoint);
            ChannelFactory<IOnDemandService> channelFactory = new ChannelFactory<IOnDemandService>(binding, endpointAddress);

            IOnDemandService onDemandService = null;
            try
            {
                onDemandService = channelFactory.CreateChannel();
                // Close runs only if the call returns normally; an exception from func skips it
                // and goes straight to finally.
                T response = func(onDemandService);
                (onDemandService as ICommunicationObject)?.Close();
                channelFactory.Close();

                return response;
            }
            finally
            {
                (onDemandService as ICommunicationObject)?.Abort();
                // Abort runs on every path: after a successful Close it has no effect, and after a
                // fault it tears the objects down without waiting.
                channelFactory.Abort();
            }
        }

        /// <summary>
        /// Same steps as the generic overload, used for the void Create operation.
        /// </summary>
        private void ExecuteWithClient(Action<IOnDemandService> action)
        {
            BasicHttpBinding binding = new BasicHttpBinding(this.endpoint.Scheme == Uri.UriSchemeHttps ? BasicHttpSecurityMode.Transport : BasicHttpSecurityMode.None);
            EndpointAddress endpointAddress = new EndpointAddress(this.endpoint);
            ChannelFactory<IOnDemandService> channelFactory = new ChannelFactory<IOnDemandService>(binding, endpointAddress);

            IOnDemandService onDemandService = null;
            try
            {
                onDemandService = channelFactory.CreateChannel();
                action(onDemandService);
                (onDemandService as ICommunicationObject)?.Close();
                channelFactory.Close();
            }

            finally
            {
                (onDemandService as ICommunicationObject)?.Abort();
                channelFactory.Abort();
            }
        }
    }
}
