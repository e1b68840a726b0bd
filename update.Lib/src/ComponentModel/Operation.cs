using System;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;

namespace update.Lib.ComponentModel
{
    /// <summary>
    /// The operation scope is used by services to store information for the current operation.
    /// </summary>
    /// <remarks>Comparable to HttpContext in ASP.NET.</remarks>
    public static class Operation
    {
        private const string ContextItemName = "u8.operation";
        private static IServiceContextProvider _provider;

        /// <summary>
        /// Gets a value indicating whether this <see cref="Operation"/> is initialized.
        /// </summary>
        /// <value><c>true</c> if this <see cref="Operation"/> is initialized; otherwise, <c>false</c>.</value>
        public static bool IsInitialized { get { return _provider != null; } }

        /// <summary>
        /// Gets the current operation service collection.
        /// </summary>
        public static IServiceContainer Current { get { return _provider.GetServices(ContextItemName); } }

        /// <summary>
        /// Initializes the operation scope.
        /// </summary>
        /// <param name="services">The services collection.</param>
        public static void Init(IServiceLocator services)
        {
            // Falls back to a call-context provider when the locator offers none, so operation
            // scopes still work without extra registration.
            _provider = services.TryGet<IServiceContextProvider>() ?? new CallContextServiceContextProvider();
        }

        /// <summary>
        /// Disposes the operation scope.
        /// </summary>
        public static void Dispose()
        {
            // The current container is read before the provider is cleared, because Current goes
            // through the provider and would fail once it is null.
            IServiceContainer services = null;
            if (_provider != null)
                services = Current;
            _provider = null;
            if (services != null)
                services.Dispose();
        }

        /// <summary>
        /// Creates an operation context scope.
        /// </summary>
        /// <remarks>The new operation scope will have the outer operation scope as parent.</remarks>
        public static IDisposable CreateScope()
        {
            return CreateScope(null);
        }

        /// <summary>
        /// Creates an operation context scope with the provided services as parent.
        /// </summary>
        /// <param name="parent">
        /// The parent <see cref="IServiceLocator"/> for locating services not found within the operation scope.
        /// <para>If <c>null</c>, falls back to <see cref="Session.Current"/>.</para>
        /// </param>
        public static IDisposable CreateScope(IServiceLocator parent)
        {
            // A null parent falls back to the session, so services not found in the operation
            // scope are looked up in the session and then beyond.
            parent = parent ?? Session.Current;
            var container = ServiceContainerFactory.CreateOperationContainer(parent);
            // The operation container is created for this scope alone and is therefore owned and
            // disposed with it.
            return new ContextScope(_provider, ContextItemName, container)
            {
                ServiceOwnership = ServiceOwnership.Owned
            };
        }
    }
}
