/*
 * Hooks called from WebApplication during initialization and teardown; both methods only look up
 * IServiceFactory through TryGet, which may yield null when no factory is registered.
 */
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Web.WebServices
{
   /// <summary>
   /// Provides services for built in web services.
   /// </summary>
   internal static class BuiltInWebServices
   {
      /// <summary>
      /// Registers built in web services.
      /// </summary>
      /// <param name="services">The services.</param>
      public static void Register(IServiceLocator services)
      {
         var serviceFactory = services.TryGet<IServiceFactory>();
      }

      /// <summary>
      /// Unregisters built in web services.
      /// </summary>
      /// <param name="services">The services.</param>
      public static void Unregister(IServiceLocator services)
      {
         var serviceFactory = services.TryGet<IServiceFactory>();
      }
   }
}
