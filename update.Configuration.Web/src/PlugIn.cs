/*
 * Host plug-in that wires this module into the web layer. Init registers the channels found in
 * this assembly with the service factory, Load adds the TextUid JSON serializer and deserializer,
 * and Dispose removes those two again while leaving the channel registration in place.
 */
using System;
using System.Reflection;
using System.Xml.XPath;
using update.Configuration.Web.Json;
using update.Lib.Contracts;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Extensions;

namespace update.Configuration.Web
{
    public sealed class PlugIn : IPlugIn, IDisposable
    {
        public void Dispose()
        {
            BuiltInJsonSerializers.Unregister();
            BuiltInJsonDeserializers.Unregister();
        }

        public void Init(IServiceContainer services, XPathNavigator settingsNavigator)
        {
            var factory = services.Get<IServiceFactory>();

            var assembly = GetType().Assembly;
            factory.RegisterChannels(assembly);
        }

        public void Load()
        {
            BuiltInJsonSerializers.Register();
            BuiltInJsonDeserializers.Register();
        }
    }
}
