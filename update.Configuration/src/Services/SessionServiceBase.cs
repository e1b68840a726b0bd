/*
 * Base for services that live in a configuration session. Init takes the IConfigurationSession
 * from the service locator it is given. Configuration and Services read through that session on
 * every access, so they need Init first. Dispose only records that it has run.
 */
using System;
using update.Configuration.Contracts;
using update.Configuration.Contracts.Services;
using update.Lib.Contracts;
using update.Configuration.Contracts.Maintenance;
using update.Lib.Contracts.Services;
using update.Lib.Extensions;
using update.Configuration.Services.Maintenance;
using update.Configuration.Extensions;
using update.Configuration.Exceptions;

namespace update.Configuration.Services
{
    abstract class SessionServiceBase : IInitAndDisposableService
    {
        bool _isDisposed;

        public Configuration Configuration
        {
            // Throws InvalidCastException if the session holds an IConfiguration that is not the
            // concrete Configuration type.
            get { return (Configuration)Session.Configuration; }
        }

        public IConfigurationSession Session { get; set; }

        public IServiceLocator Services
        {
            get { return Session.Services; }
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public void Init(IServiceLocator services)
        {
            if (services == null) throw new ArgumentNullException("services");
            Session = services.Get<IConfigurationSession>();
        }

        protected virtual void Dispose(bool isDisposing)
        {
            // Repeated calls, and calls with isDisposing false, do nothing.
            if (_isDisposed || !isDisposing)
                return;
            _isDisposed = true;
        }
    }
}
