/*
 * OWIN start-up that maps SignalR hubs at "/signalr" with a default hub configuration.
 */
using Autofac;
using Microsoft.AspNet.SignalR;
using Owin;

namespace update.Web
{
    public class Startup
    {
        public void Configuration(IAppBuilder app)
        {
            var config = new HubConfiguration();
            app.MapSignalR("/signalr", config);
        }
    }
}
