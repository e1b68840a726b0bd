/*
 * Creates channel instances from channel names through a service locator and lets handlers of two
 * events take part in creation. RegisterChannel registers a type with the IServiceFactory taken
 * from the locator given to the constructor. CreateInstance resolves names through the locator
 * passed on each call. It maps the name to a service id, lets CreatingInstance change that id or
 * supply an instance, falls back to the locator, and then lets CreatedInstance replace the result.
 */
using System;
using System.Globalization;
using update.Lib.Contracts;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts.Channels;
using ServiceFactoryExtensions = update.Web.Base.Extensions.ServiceFactoryExtensions;

namespace update.Web.Base.Channels {
    [Export(typeof(IChannelFactory), Scope = "update/Application/Web")]
    public class ChannelFactory : IChannelFactory {
        #region  Constructors & Destructors
        public ChannelFactory([NotNull] IServiceLocator services) {
            if (services == null)
                throw new ArgumentNullException("services");
            _services = services;
        }
        #endregion


        #region IChannelFactory Members
        /// <summary>
        /// The type is registered with the IServiceFactory resolved from the constructor's locator,
        /// not from a locator passed per call.
        /// </summary>
        public virtual void RegisterChannel(string channelName, Type channelType) {
            ServiceFactoryExtensions.RegisterChannel(_services.Get<IServiceFactory>(), channelType, channelName);
        }
        /// <summary>
        /// An instance supplied by CreatingInstance skips TryCreate entirely. CreatedInstance sees
        /// the service id as CreatingInstance may have rewritten it. A null left after both events
        /// throws ArgumentException, so this method never returns null.
        /// </summary>
        public virtual Object CreateInstance(IServiceLocator services, String channelName) {
            Object channel = null;
            var serviceId = ChannelTools.ChannelNameToServiceId(channelName);
            if (this.CreatingInstance != null) {
                var cea = new CreateChannelInstanceEventArgs { ServiceId = serviceId };
                this.CreatingInstance(this, cea);
                serviceId = cea.ServiceId;
                channel = cea.Instance;
            }
            if (channel == null)
                channel = services.TryCreate(serviceId);
            if (this.CreatedInstance != null) {
                var cea = new CreateChannelInstanceEventArgs { ServiceId = serviceId, Instance = channel };
                this.CreatedInstance(this, cea);
                channel = cea.Instance;
            }
            if (channel == null)
                throw new ArgumentException(String.Format(CultureInfo.InvariantCulture, "Failed to create instance of channel '{0}'! No type has been registered implementing this channel name.", channelName));
            return channel;
        }

        public event EventHandler<CreateChannelInstanceEventArgs> CreatingInstance;
        public event EventHandler<CreateChannelInstanceEventArgs> CreatedInstance;
        #endregion


        #region Fields
        readonly IServiceLocator _services;
        #endregion
    }
}
