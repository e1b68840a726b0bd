/*
 * Exposes the application, operation and session service containers through IServiceExtensions,
 * along with typed lookups on any locator. Each property reads the current container on every
 * access rather than caching it.
 */
using System.Diagnostics.CodeAnalysis;
using update.Lib.ComponentModel;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Server.Web.Interfaces;

namespace update.Server.Web.Wrappers
{
   [ExcludeFromCodeCoverage]
   class ServiceExtensionsWrapper : IServiceExtensions
   {
      public IServiceContainer ApplicationCurrent
      {
         get { return Application.Current; }
      } // ApplicationCurrent

      public IServiceContainer OperationCurrent
      {
         get { return Operation.Current; }
      } // OperationCurrent

      public IServiceContainer SessionCurrent
      {
         get { return Session.Current; }
      } // SessionCurrent

      /// <summary>
      /// Get and TryGet forward to the locator's own methods of the same name.
      /// </summary>
      public T Get<T>(IServiceLocator services) where T : class
      {
         return services.Get<T>();
      } // Get

      public T TryGet<T>(IServiceLocator services) where T : class
      {
         return services.TryGet<T>();
      } // TryGet
   } // class ServiceExtensionsWrapper
} // namespace update.Server.Web.Wrappers
