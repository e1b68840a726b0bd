/*
 * Registers channel classes with a service factory, pairing a service id with the class's public
 * parameterless constructor. RegisterChannels scans an assembly for ChannelAttribute on each type,
 * ignoring inherited attributes, and adds one registration per attribute. RegisterChannel
 * registers a single type under an id derived from a channel name.
 */
using System.Reflection;
using update.Lib.Contracts;
using update.Lib.Contracts.Services;
using update.Web.Base.Channels;
using update.Web.Base.Contracts.Channels;

namespace update.Web.Base.Extensions
{

    public static class ServiceFactoryExtensions
    {

        public static void RegisterChannels(this IFactoryRegistry<ServiceId> factory, Assembly assembly)
        {
            var channelAttribute = typeof(ChannelAttribute);
            foreach (var type in assembly.GetTypes())
            {
                var attributes = (ChannelAttribute[])type.GetCustomAttributes(channelAttribute, false);
                if (attributes.Length > 0)
                {
                    // GetConstructor with EmptyTypes finds only a public parameterless
                    // constructor.
                    var constructor = type.GetConstructor(System.Type.EmptyTypes);
                    foreach (var attribute in attributes)
                    {
                        // An explicit ServiceUri wins; otherwise the id is derived from the class
                        // name.
                        var serviceId = attribute.ServiceUri != null
                            ? (ServiceId)attribute.ServiceUri
                            : ChannelTools.ChannelNameToServiceId(type.Name);
                        factory.Register(new ServiceFactoryRegistration
                        {
                            Id = serviceId,
                            Constructor = constructor
                        });
                    }
                }
            }
        }

        public static void RegisterChannel(this IFactoryRegistry<ServiceId> factory, System.Type type, string channelName = null)
        {
            var ctor = type.GetConstructor(System.Type.EmptyTypes);
            // channelName, when given, replaces the type name as the source of the id.
            var serviceId = ChannelTools.ChannelNameToServiceId(channelName ?? type.Name);
            factory.Register(new ServiceFactoryRegistration
            {
                Id = serviceId,
                Constructor = ctor
            });
        }
    }
}
