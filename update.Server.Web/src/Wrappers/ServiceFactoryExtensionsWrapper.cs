/*
 * Registers the channels found in an assembly with a service factory; PlugIn.Init uses it for this
 * assembly.
 */
using System.Diagnostics.CodeAnalysis;
using System.Reflection;
using update.Lib.Contracts.Services;
using update.Server.Web.Interfaces;
using update.Web.Base.Extensions;

namespace update.Server.Web.Wrappers
{
   [ExcludeFromCodeCoverage]
   class ServiceFactoryExtensionsWrapper : IServiceFactoryExtensions
   {
      public void RegisterChannels(IServiceFactory factory, Assembly assembly)
      {
         // Hands the factory and the assembly straight to
         // ServiceFactoryExtensions.RegisterChannels.
         ServiceFactoryExtensions.RegisterChannels(factory, assembly);
      } // RegisterChannels
   } // class ServiceFactoryExtensionsWrapper
} // namespace update.Server.Web.Wrappers
