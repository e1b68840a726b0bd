/*
 * Web application component that prepares the web layer in stages. InitApplication registers the
 * JSON serializers and deserializers and the built-in web services. LoadApplication reads the web
 * settings section and wraps the URL builder. In non-debug mode it also rebuilds the CSS and
 * script caches. It then hooks the channel request events, asserts that the configuration matches
 * the assembly version and registers the handshake security services under this application's
 * service scope. UnloadApplication drops the settings, and UninitializeApplication reverses the
 * Init steps except on a plain unload. The two static channel handlers enforce authentication and
 * role checks before each channel request, and reject requests that leave a transaction open
 * afterwards.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reflection;
using System.Web;
using Belnevo.Lib.Security.Handshake.Contract;
using Belnevo.Lib.Security.Handshake.Services;
using update.Configuration.Contracts;
using update.Configuration.Lib;
using update.Crm.Contracts;
using update.Crm.Contracts.Services;
using update.Crm.Core.Contracts;
using update.Lib;
using update.Lib.ComponentModel;
using update.Lib.Contracts;
using update.Lib.Contracts.Exceptions;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Web.Base.Contracts;
using update.Web.Base.Contracts.Channels;
using update.Web.Base.Contracts.Services;
using update.Web.Base.Css;
using update.Web.Contracts;
using update.Web.Json;
using update.Web.Services;
using update.Web.WebServices;

namespace update.Web
{
   [Export(typeof(IWebApplication))]
   [SuppressMessage("Microsoft.Design", "CA1063:ImplementIDisposableCorrectly")]
   internal sealed class WebApplication : ApplicationBase<IWebApplication>, IWebApplication
   {
      /// <summary>
      /// Initializes a new instance of the <see cref="WebApplication"/> class.
      /// </summary>
      public WebApplication()
      {
         // Every service this component registers in LoadApplication is tagged with this scope.
         ServiceScope = (ServiceScope)"update/Application/Web";
      }

      /// <summary>
      /// Gets the current application instance.
      /// </summary>
      internal static new IWebApplication Current
      {
         // Hides the base static property, so callers inside the assembly get the shared instance
         // already typed as IWebApplication.
         get { return ApplicationBase<IWebApplication>.Current; }
      }

      /// <summary>
      /// Exposes the concrete settings object through the interface's narrower type.
      /// </summary>
      IWebApplicationSettings IWebApplication.Settings
      {
         get { return Settings; }
      }

      /// <summary>
      /// Gets the web application settings.
      /// </summary>
      /// <value>
      /// The web application settings.
      /// </value>
      public WebApplicationSettings Settings
      {
         get;
         private set;
      }

      /// <summary>
      /// Checks the navigation to URL.
      /// </summary>
      /// <param name="url">The URL.</param>
      /// <returns></returns>
      /// <contract>
      ///   <requires name="url" condition="not null" />
      /// </contract>
      public NavigationCheck CheckNavigationToUrl(string url)
      {
         // check if the url matches a configured rule, not empty is tested in constructor already
         if (Settings.NavigationBlackWhiteList != null)
         {
            // Matches yields the configured entries that apply to the URL; only the first one
            // decides the outcome.
            var path = Settings.NavigationBlackWhiteList.Matches(url);
            // The first match must be the exact name of a NavigationCheck member (the parse here
            // is case-sensitive). If there is no match, or the first match is not a member name,
            // the configured UnguardedNavigation default is returned instead.
            if ((path.Length > 0) && Enum.TryParse(path[0], out NavigationCheck navigationCheck))
            {
               return navigationCheck;
            }
         }

         // else use default
         return Settings.UnguardedNavigation;
      }

      protected override void InitApplication()
      {
         // Base initialization runs first so that Services is available for the registrations
         // below.
         base.InitApplication();

         // initialize built in types .NET emitter/parser types for Json
         BuiltInJsonSerializers.Register();
         BuiltInJsonDeserializers.Register();

         // register built in web services manually due to initialization timing (i.e. registered service class instances must derive from WebService!)
         BuiltInWebServices.Register(Services);
      }

      protected override void LoadApplication()
      {
         // read configuration
         var settings = Services.Get<IXmlSettingsProvider>();
         // Settings must be loaded before anything else in this method, because the debug check
         // and the thumbprint provider both read them.
         Settings = new WebApplicationSettings();
         Settings.Load(settings.GetSection("update.web"));

         // replace url builder service
         var urlBuilderService = Services.TryGet<IUrlBuilderService>();
         if (urlBuilderService != null)
         {
            // The existing URL builder is wrapped rather than discarded, so the wrapper can
            // delegate to it; without a registered builder nothing is replaced.
            var wrap = new WebUrlBuilderService(urlBuilderService);
            Services.Set<IUrlBuilderService>(wrap);
         }

         // when running in production mode, css, script caches and user interface headers are reinitialized 
         if (!Settings.IsDebuggingEnabled)
         {
            // invalidate css cache
            CssTools.InvalidateCache();
            // Clearing the cache before compiling makes every theme rebuild from current sources
            // when the application loads in production mode.
            CssTools.CompileAllThemes();

            // invalidate script manager's cache
            var scriptManager = Services.TryGet<IScriptManager>();
            scriptManager?.InvalidateCache();
         }

         // hook up channel request handler events
         var channelRequestHandler = Services.Get<IChannelRequestHandler>();
         // Both handlers are static and run for every channel request handled by this request
         // handler.
         channelRequestHandler.PreProcessRequest += OnPreProcessRequest;
         channelRequestHandler.PostProcessRequest += OnPostProcessRequest;

         // check configuration compatibility
         var configApplication = Services.Get<IConfigurationApplication>();
         var assemblyVersion = GetType().Assembly.GetName().Version;
         // Passes the web assembly's version so the configuration application can reject an
         // incompatible configuration during load.
         configApplication.AssertConfigurationVersion(assemblyVersion);

         // start log text usage logger?
         if (Settings.LogTextUsage)
         {
            TextUsageLogger.Enable();
         }

         // register belnevo handhsake security services
         Services.Add(new Service
         {
             Id = typeof (IAuthorizationThumbprintProvider),
             Instance = new AuthorizationThumbprintProvider(Settings),
             Scope = ServiceScope
         });
         Services.Add(new Service
         {
             Id = typeof (IAsymmetricSignatureService),
             Instance = new AsymmetricSignatureService(),
             Scope = ServiceScope
         });
         Services.Add(new Service
         {
             Id = typeof (ICertificateProvider),
             Instance = new CertificateProvider(new X509StoreProvider()),
             Scope = ServiceScope
         });
         var encryptionServicesProvider = new EncryptionServicesProvider();
         // One EncryptionServicesProvider instance serves both the decryption and the encryption
         // registrations, so the two share the same object.
         Services.Add(new Service
         {
             Id = typeof (IDecryptionService),
             Instance = encryptionServicesProvider,
             Scope = ServiceScope
         });
         Services.Add(new Service
         {
             Id = typeof (IEncryptionService),
             Instance = encryptionServicesProvider,
             Scope = ServiceScope
         });
         Services.Add(new Service
         {
             Id = typeof (IRequestSignatureService),
             Instance = new RequestSignatureService(new HashProvider()),
             Scope = ServiceScope
         });
         Services.Add(new Service
         {
             Id = typeof (Belnevo.Lib.OAuth2.Contract.Interface.IUniqueUserKeyRepository),
             Instance = new Belnevo.Lib.OAuth2.Provider.UniqueUserKeyRepository(),
             Scope = ServiceScope
         });
      }

      protected override void UnloadApplication(ComponentShutdownReason reason)
      {
         // After unloading, Settings is null until LoadApplication runs again.
         Settings = null;
      }

      protected override void UninitializeApplication(ComponentShutdownReason reason)
      {
         // check if we really uninitialize
         if (reason == ComponentShutdownReason.Unload)
            return;

         // remove services
         var services = Services;
         // Removes this application's own registration before the built-in serializers and web
         // services are unregistered.
         services.Remove(typeof (IWebApplication));

         // unregister built in types
         BuiltInJsonSerializers.Unregister();
         BuiltInJsonDeserializers.Unregister();

         // manually unregister built in web services
         BuiltInWebServices.Unregister(services);
      }

      /// <summary>
      /// Handles the pre process request.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="ProcessChannelEventArgs"/> instance containing the event data.</param>
      /// <contract>
      ///   <requires name="sender" condition="not null" />
      ///   <requires name="e" condition="not null" />
      /// </contract>
      private static void OnPreProcessRequest(object sender, ProcessChannelEventArgs e)
      {
         // get metadata for channel operation
         var channel = e.Context.Channel;

         // grant anonymous access when channel indicates flag
         if (channel is IAllowAnonymousAccess)
            return;

         // otherwise try to query endpoint and inspect metadata endpoint
         var endpoint = e.Context.Endpoint;
         // Anonymous access can be granted either by a marker interface on the channel or by a
         // flag in the endpoint metadata; metadata may be null, in which case neither that flag
         // nor a role check applies.
         var metadata = endpoint.Metadata;
         if ((metadata != null) && metadata.AllowAnonymousAccess)
            return;

         // check if anybody is logged on
         try
         {
            // invoking context
            var context = HttpContext.Current;

            // check if user has been authenticated
            var serviceLocator = Session.Current;
            var session = serviceLocator.Get<IWebSession>();
            // Authentication is asserted before the role check, so a role is only evaluated for a
            // session that passed this call.
            session.AssertAuthenticated(context);

            // check if user has the right role
            if ((metadata != null) && (metadata.AssertRole != null))
            {
               var principalProvider = serviceLocator.Get<IPrincipalProvider>();
               // The role named in the endpoint metadata is checked against the session's
               // principal; a request without AssertRole metadata needs only authentication.
               var isAuthorized = principalProvider.Principal.IsInRole(metadata.AssertRole);
               if (!isAuthorized)
               {
                  // Exceptions thrown here leave the pre-process handler and reach the channel
                  // request handler that raised the event.
                  throw new AccessDeniedException("You are not authorized to execute the requested operation.");
               }
            }
         }
         catch (Exception exc)
         {
            if (exc is AccessDeniedException)
               throw;

            throw;
         }
      }

      /// <summary>
      /// Handles the post process request.
      /// </summary>
      /// <param name="sender">The sender.</param>
      /// <param name="e">The <see cref="ProcessChannelEventArgs"/> instance containing the event data.</param>
      /// <contract>
      ///   <requires name="sender" condition="not null" />
      ///   <requires name="e" condition="not null" />
      /// </contract>
      private static void OnPostProcessRequest(object sender, ProcessChannelEventArgs e)
      {
         // get operation context before returning
         var operationContext = Operation.Current;
         // Requests processed outside an operation context are not checked.
         if (operationContext is null)
         {
            // no operation so nothing to check
            return;
         }

         // make sure the service does not pass the channel
         var transaction = operationContext.TryGet<IChannelTransaction>();
         // When the operation carries an IChannelTransaction, the check is skipped entirely.
         if (transaction != null)
            return;

         // read transaction service
         if (!operationContext.Contains(typeof(ITransactionService)))
         {
            // no transaction service so nothing to check
            return;
         }

         // check if there's a transaction running
         var transactionService = operationContext.Get<ITransactionService>();
         var isTransactionActive = transactionService.IsTransactionActive;
         if (isTransactionActive)
         {
            // Fails the request when a transaction is still active after the channel has finished,
            // so channels must commit or roll back their own transactions.
            throw new InvalidOperationException("Transactions must not remain active beyond channel requests. Channels must commit/rollback their transactions!");
         }
      }
   }
}
