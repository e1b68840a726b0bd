/*
 * Lists the bindings that ServerWebResolver loads into its kernel. Each interface maps to its
 * wrapper or implementation. Types bound in singleton scope share one instance per kernel, and the
 * rest get a new instance on every Get.
 */
using Ninject.Modules;
using update.Server.Web.Extensions;
using update.Server.Web.Interfaces;
using update.Server.Web.Pages;
using update.Server.Web.Wrappers;

namespace update.Server.Web
{
   /// <summary>
   /// Used to fulfill the <b>DLL Hell</b> requirement. Dynamic binding will supply the
   /// bridge between assemblies.
   /// </summary>
   internal class ServerWebModule : NinjectModule
   {
      public override void Load()
      {
         Bind<IJobExtensions>().To<JobExtensionsWrapper>().InSingletonScope();
         Bind<IConfigurationManager>().To<ConfigurationManagerWrapper>();
         Bind<IFileHelper>().To<FileHelper>();
         // Transient on purpose: DownloadTransmitter keeps the request passed to Initialize, so a
         // singleton would share that state across concurrent requests.
         Bind<IDownloadTransmitter>().To<DownloadTransmitter>();
         // Also transient, because its Request, Response and stream properties are set for each
         // download.
         Bind<Lib.Web.Http.IHttpFileTransmitter>().To<Lib.Web.Http.HttpFileTransmitter>();
         Bind<IRouteFactory>().To<WebRouteFactory>();
         Bind<IRouteTable>().To<WebRouteTableWrapper>();
         Bind<IChannelWriterTools>().To<ChannelWriterToolsWrapper>().InSingletonScope();
         Bind<IServiceExtensions>().To<ServiceExtensionsWrapper>().InSingletonScope();
         Bind<IServiceFactoryExtensions>().To<ServiceFactoryExtensionsWrapper>().InSingletonScope();
         Bind<IHtmlTextWriterExtensions>().To<HtmlTextWriterExtensionsWrapper>().InSingletonScope();
         Bind<IScriptTypeExtensions>().To<ScriptTypeExtensionsWrapper>().InSingletonScope();
         Bind<IExceptionExtensions>().To<ExceptionExtensionsWrapper>().InSingletonScope();
         Bind<IHttpResponseExtensions>().To<HttpResponseExtensionsWrapper>().InSingletonScope();
         Bind<ILogExtensions>().To<LogExtensionsWrapper>().InSingletonScope();
      } // Load
   } // class ServerWebModule
} // namespace update.Server.Web
