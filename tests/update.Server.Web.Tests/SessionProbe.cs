using System;
using System.Collections.Generic;
using System.Xml.XPath;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Sessions;
using update.Lib.Extensions;
using update.Lib.Reflection;
using update.Lib.Web.Json.Serialization;
using update.Web.Base.Channels;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Extensions;

namespace update.Server.Web.Tests
{
    /// <summary>
    /// A plug-in the tests add to the settings: its channel tells which server session a request runs in. It also
    /// lets channel parameters of type IList&lt;T&gt; be read, as update.Web's WebApplication does once update.Web joins the web program.
    /// </summary>
    public sealed class SessionProbePlugIn : IPlugIn
    {
        public void Init(IServiceContainer services, XPathNavigator settings)
        {
            services.Get<IServiceFactory>().RegisterChannels(GetType().Assembly);
            JsonSerialization.InstanceCreatorFactories[typeof(IList<>)] =
                type => ReflectionTools.BuildInstanceCreator(typeof(List<>).MakeGenericType(type.GetGenericArguments()));
        }

        public void Load()
        {
        }

        public void Dispose()
        {
        }
    }

    [Export(typeof(SessionCounter), Scope = "update/Session")]
    public sealed class SessionCounter
    {
        public int Count { get; set; }
    }

    [Channel]
    public sealed class SessionProbeChannel : ChannelBase, IAllowAnonymousAccess
    {
        [ChannelMethod]
        public string GetSession()
        {
            return Session.Current.Get<ISessionId>().Id + "#" + ++Session.Current.Get<SessionCounter>().Count;
        }
    }
}
