using System;
using update.Lib.Contracts.Services;

namespace update.Lib.ComponentModel
{
    /// <summary>
    /// Represents a context scope.
    /// </summary>
    internal class ContextScope : IDisposable
    {
        private readonly string _contextName;
        private readonly IServiceContainer _outerServices;
        private readonly IServiceContainer _services;
        private readonly IServiceContextProvider _scope;
        private bool _disposed;

        /// <summary>
        /// Gets or sets the ownership flag indicating whether the service container
        /// associated with this context scope should be disposed upon disposing this
        /// context scope or not.
        /// </summary>
        /// <value>The ownership flag.</value>
        public ServiceOwnership ServiceOwnership { get; set; }

        /// <summary>
        /// Initializes a new instance of the <see cref="ContextScope"/> class.
        /// </summary>
        /// <param name="scope">The scope.</param>
        /// <param name="contextName">Name of the context.</param>
        /// <param name="services">The services.</param>
        public ContextScope(IServiceContextProvider scope, string contextName, IServiceContainer services)
        {
            _scope = scope;
            _contextName = contextName;
            _services = services;
            // The outer container is captured before the new one is installed so that disposing
            // restores it; scopes therefore nest and must be disposed in reverse order of
            // creation.
            _outerServices = _scope.GetServices(_contextName);
            _scope.SetServices(_contextName, services);
        }

        /// <summary>
        /// Disposes the resources used by this instance.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                // Only owned containers are disposed; a borrowed container stays alive for whoever
                // handed it in, such as a session kept by the session manager.
                if (ServiceOwnership == ServiceOwnership.Owned)
                    _services.Dispose();

                // Restoring the outer container happens even for borrowed containers, so the
                // context name never keeps pointing at this scope's container after disposal.
                _scope.SetServices(_contextName, _outerServices);
            }

            _disposed = true;
        }
    }
}
