using System;
using update.Lib.Contracts.Services;

namespace update.Lib.ComponentModel
{
    /// <summary>
    /// Provides services that are available throughout the application.
    /// </summary>
    public static class Application
    {
        private static IServiceContainer _services;
        private static bool _isDisposed;

        /// <summary>
        /// Gets a value indicating whether this <see cref="Application"/> is initialized.
        /// </summary>
        /// <value><c>true</c> if initialized; otherwise, <c>false</c>.</value>
        public static bool IsInitialized { get { return _services != null; } }

        /// <summary>
        /// Gets a value indicating whether the current installation is the enterprise version.
        /// </summary>
        public static bool IsEnterpriseVersion { get; private set; }

        /// <summary>
        /// Gets the installation serial number.
        /// </summary>
        public static string SerialNumber { get; private set; }

        /// <summary>
        /// Gets the authentication service endpoint.
        /// </summary>
        public static string AuthServiceEndpoint { get; private set; }

        /// <summary>
        /// Gets the OnDemand service endpoint.
        /// </summary>
        public static string OnDemandServiceEndpoint { get; private set; }

        /// <summary>
        /// Gets the CRM URL.
        /// </summary>
        public static string CrmWebUrl { get; private set; }

        /// <summary>
        /// Gets the CRM user name.
        /// </summary>
        public static string CrmWebUserName { get; private set; }

        /// <summary>
        /// Gets the CRM password.
        /// </summary>
        public static string CrmWebPassword { get; private set; }

        /// <summary>
        /// Gets the current application service locator scope.
        /// </summary>
        /// <value>The services collection available until the application shuts down.</value>
        /// <remarks>
        /// Due to it's live time, it is recommended to always use the most specific service scopes like
        /// <see cref="Operation"/> or <see cref="Session"/> to retrieve services to prevent service references from
        /// getting hard to release. Whereas the <see cref="Application.Current"/> services collection outlives
        /// all other service scopes and should only be used to cache cross-session information.
        /// </remarks>
        /// <exception cref="ObjectDisposedException">The session service has been uninitialized.</exception>
        public static IServiceContainer Current
        {
            get
            {
                // After Dispose this throws instead of returning null, so callers can tell a
                // shut-down application from one that was never initialized.
                if (_isDisposed)
                    throw new ObjectDisposedException(typeof(Application).FullName);
                return _services;
            }
        }

        /// <summary>
        /// Initializes the application object with the root service container provider.
        /// </summary>
        /// <param name="services">The service container to use.</param>
        public static void Init(IServiceContainer services)
        {
            // Init clears the disposed flag, so the application can be initialized again after
            // Dispose.
            _isDisposed = false;
            _services = services;
        }

        /// <summary>
        /// Disposes the application.
        /// </summary>
        public static void Dispose()
        {
            if (_isDisposed)
                return;

            // The container is only dropped, not disposed; whoever passed it to Init keeps
            // responsibility for disposing it.
            _services = null;
            _isDisposed = true;

            Assumes.IsFalse(IsInitialized);
        }

        /// <summary>
        /// Gets or sets a value indicating whether the current object model is being executed on a crm server (respective
        /// in the server object model context) or on customer site (in the standalone object model context).
        /// </summary>
        public static bool IsCrmServer { get; set; }
    }
}
