/*
 * Owns this assembly's Ninject kernel. The first Get loads ServerWebModule into the kernel. Every
 * later Get resolves from the same kernel, so singleton bindings are shared across the application
 * domain.
 */
using System.Diagnostics.CodeAnalysis;
using Ninject;
using Ninject.Modules;

namespace update.Server.Web
{
   /// <summary>
   /// Performs the generalized DLL Hell solution for NINject.
   /// </summary>
   /// <remarks>
   /// <see cref="ServerWebResolver"/> performs the generalization (including initialization) of 
   /// resolving all types from within this assembly, while the Ninject
   /// package takes care of resolving dependencies between the different assemblies.
   /// </remarks>
   internal static class ServerWebResolver
   {
      /// <summary>
      /// Created when the type is first used; it stays empty until Initialize loads the module.
      /// </summary>
      private static readonly StandardKernel _kernel = new StandardKernel();

      private static bool IsReady { get; set; }

      /// <summary>
      /// Bind and inject all types. Called before the first resolve.
      /// </summary>
      [ExcludeFromCodeCoverage]
      public static void Initialize()
      {
         // A second call returns without loading the module again, so bindings are never
         // duplicated.
         if (IsReady)
         {
            return;
         }
         _kernel.Load(new NinjectModule[] { new ServerWebModule() });
         IsReady = true;
      } // Initialize

      /// <summary>
      /// Observable.
      /// </summary>
      internal static IKernel Kernel
      {
         // Gives internal code direct access to the kernel and its bindings.
         get { return _kernel; }
      } // Kernel

      /// <summary>
      /// Loads the corresponding services type.
      /// </summary>
      /// <returns>
      /// The resolved service type.
      /// </returns>
      /// <typeparam name="T">
      /// The service type to retrieve.
      /// </typeparam>
      public static T Get<T>() where T : class
      {
         // No setup call is needed before the first Get, because Get initializes on demand.
         if (!IsReady)
         {
            Initialize();
         }
         return _kernel.Get<T>();
      } // Get
   } // class ServerWebResolver
} // namespace update.Server.Web
