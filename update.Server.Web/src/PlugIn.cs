/*
 * Entry point that a host calls to start this assembly. Init registers the web routes unless the
 * settings turn them off. It then registers the assembly's channels with the host's service
 * factory. Route registration is guarded by a static flag, so routes are added only once per
 * application domain.
 */
using System.Diagnostics.CodeAnalysis;
using System.Xml.XPath;
using update.Lib.Contracts.Hosting;
using update.Lib.Contracts.Services;
using update.Server.Web.Extensions;
using update.Server.Web.Interfaces;

namespace update.Server.Web
{
   /// <summary>
   /// Describes a <b>&lt;PlugIn&gt;</b> element of a package file.
   /// </summary>
   public sealed class PlugIn : IPlugIn
   {
      /// <summary>
      /// Shared by all PlugIn instances in the application domain.
      /// </summary>
      private static bool _routesAreInitialized;

      /// <summary>
      /// Gets called when a plug-in is removed from a host again.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public void Dispose()
      {
      } // Dispose

      /// <summary>
      /// Gets called when a plug-in gets initialized by a host. The plug-in should execute its
      /// initialization routine, which will be executed only once when a particular configuration
      /// gets loaded for the first time.
      /// </summary>
      /// <param name="services">
      /// An implementation of the <see cref="IServiceContainer"/> interface. This service container is owned by the host,
      /// but serves as a central service container for the entire application domain, so do not take ownership of it.
      /// Use it to register services and factories during the initialization stage.
      /// </param>
      /// <param name="settingsNavigator">
      /// An implementation of the XML file that contains this plug-in in a <b>&lt;PlugIn&gt;</b> element (minus the <b>&lt;PlugIn&gt;</b> tag itself),
      /// allowing to read out initialization settings.
      /// </param>
      /// <remarks>
      /// Returing from this method, the plug-in must be in a working state. A plug-in can consist of on single class instance.
      /// The plug-in <b>Load()</b> method will be called subsequentely.
      /// </remarks>
      public void Init(IServiceContainer services, XPathNavigator settingsNavigator)
      {
         // The attribute is looked up relative to the PlugIn element's content.
         XPathNavigator registerNode = settingsNavigator.SelectSingleNode("Initialization/@RegisterRoutes");

         // A missing attribute counts as true. ValueAsBoolean follows XML Schema boolean rules, so
         // "true" or "1" registers and "false" or "0" skips.
         if (registerNode == null || registerNode.ValueAsBoolean)
         {
            RegisterRoutes(ServerWebResolver.Get<IRouteTable>());
         }

         IServiceExtensions serviceExtensions = ServerWebResolver.Get<IServiceExtensions>();
         IServiceFactoryExtensions sfe = ServerWebResolver.Get<IServiceFactoryExtensions>();
         IServiceFactory factory = serviceExtensions.Get<IServiceFactory>(services);
         // Channels are looked up in this assembly and registered on the service factory taken
         // from the host's container.
         sfe.RegisterChannels(factory, GetType().Assembly);
      } // Init

      /// <summary>
      /// Gets called when a plug-in creates e.g. a controller class. By this
      /// time, initialization has completed already.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public void Load()
      {
      } // Load

      internal static void RegisterRoutes(IRouteTable routes)
      {
         // The flag is set before any route is added, so a second call returns at once, even from
         // another instance.
         if (_routesAreInitialized)
         {
            return;
         }
         _routesAreInitialized = true;
         var factory = ServerWebResolver.Get<IRouteFactory>();

         // "server/start" is served by the page "~/server/server.aspx".
         routes.MapPageRoute("start", "server/start", "~/server/server.aspx");
         // Styles and images use AddOrReplace, so a route already holding the same name is
         // replaced rather than duplicated. Their handlers are created with access-path checking
         // turned off.
         routes.AddOrReplace("styles", factory.CreateMimeRoute("text/css", "styles/current/{*url}", factory.CreateRouteHttpHandler<update.Web.Base.Css.CssHttpHandler>("~/styles", false)));
         routes.AddOrReplace("images", factory.CreateMimeRoute("image/*", "images/current/{*url}", factory.CreateRouteHttpHandler<update.Web.Base.ImageHttpHandler>("~/images", false)));
         // "api" uses Add, which RouteCollection rejects for a name that already exists; the
         // static flag keeps this call to once.
         routes.Add("api", factory.CreateRoute("api/{channel}/{*url}", factory.CreateRouteHttpHandler<update.Web.Base.Channels.ChannelHttpHandler>("~/api/{channel}/{*url}")));
      } // RegisterRoutes
   } // class PlugIn
} // namespace update.Server.Web
