using System;
using update.Lib.Contracts.Annotations;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Sessions;
using update.Lib.Extensions;

namespace update.Lib.ComponentModel
{
    /// <summary>
    /// A session is used to retain information about a user's current activities.
    /// A session can contain multiple <see cref="Operation"/> scopes.
    /// </summary>
    /// <remarks>Multiple sessions can be active in parallel.</remarks>
    public static class Session
    {
        #region private fields

        private const string ContextItemName = "u8.session";
        private static ISessionManager _manager;
        private static IServiceContextProvider _provider;
        private static bool _isDisposed;

        #endregion

        /// <summary>
        /// Gets a value indicating whether this <see cref="Session"/> is initialized.
        /// </summary>
        /// <value><c>true</c> if this <see cref="Session"/> is initialized; otherwise, <c>false</c>.</value>
        public static bool IsInitialized { get { return _provider != null && _manager != null; } }

        /// <summary>
        /// Gets the current session service collection.
        /// </summary>
        /// <exception cref="InvalidOperationException">The session service has not been initialized.</exception>
        /// <exception cref="ObjectDisposedException">The session service has been disposed.</exception>
        [CanBeNull]
        public static IServiceContainer Current
        {
            get
            {
                if (_isDisposed)
                    throw new ObjectDisposedException(typeof(Session).FullName);
                if (!IsInitialized)
                    throw new InvalidOperationException("Property 'Current' must not be accessed before the session service has been initialized by a call to Session.Init(...).");
                // Returns null when no session scope is active for the current context.
                return _provider.GetServices(ContextItemName);
            }
        }

        /// <summary>
        /// This never throws: it returns false when the session service is not initialized or no
        /// session scope is active.
        /// </summary>
        public static bool TryGetCurrent(out IServiceContainer current)
        {
            var provider = _provider;
            if (provider == null)
            {
                current = null;
                return false;
            }

            current = provider.GetServices(ContextItemName);
            return current != null;
        }

        /// <summary>
        /// Initializes the current session.
        /// </summary>
        /// <param name="services">The services collection.</param>
        /// <exception cref="ObjectDisposedException">The session service has been uninitialized.</exception>
        public static void Init(IServiceLocator services)
        {
            _provider = services.TryGet<IServiceContextProvider>() ?? new CallContextServiceContextProvider();
            // Falls back to a new SessionManager built on the same locator when none is
            // registered.
            _manager = services.TryGet<ISessionManager>() ?? new SessionManager(services);
            _isDisposed = false;
        }

        /// <summary>
        /// Disposes the current session.
        /// </summary>
        public static void Dispose()
        {
            if (_isDisposed)
                return;
            var provider = _provider;
            // Fields are cleared before the current container is disposed, so code running during
            // disposal sees the session service as uninitialized.
            _provider = null;
            _manager = null;
            _isDisposed = true;

            if (provider != null)
            {
                var services = provider.GetServices(ContextItemName);
                if (services != null)
                    services.Dispose();
            }
        }

        /// <summary>
        /// Creates a new session scope with an already know session id.
        /// </summary>
        /// <param name="sessionId">The session id to set after entering the scope.</param>
        /// <exception cref="ObjectDisposedException">The session service has been uninitialized
        /// or the session has been abandoned.</exception>
        /// <remarks>This kind of session scope does <b>not</b> automatically abandon the associated session.</remarks>
        public static IDisposable CreateScope(string sessionId)
        {
            // Borrowed ownership leaves the session alive in the manager after the scope ends.
            return CreateScope(sessionId, ServiceOwnership.Borrowed);
        }

        public static IDisposable CreateScope(string sessionId, ServiceOwnership ownership)
        {
            if (_isDisposed)
                throw new ObjectDisposedException(typeof(Session).FullName);
            if (!IsInitialized)
                throw new InvalidOperationException("CreateScope must not be called before the session service has been initialized by a call to Session.Init(...).");

            var session = _manager.GetSession(sessionId);

            return new ContextScope(_provider, ContextItemName, session) { ServiceOwnership = ownership };
        }

        /// <summary>
        /// Creates a new session scope with a newly created session.
        /// </summary>
        /// <returns>A session <see cref="IDisposable">scope</see>.</returns>
        /// <remarks>This kind of session scope automatically cleans up the created session.</remarks>
        public static IDisposable CreateScope()
        {
            var sessionId = Guid.NewGuid().ToString();
            var scope = CreateScope(sessionId, ServiceOwnership.Owned);
            // Disposing first restores the outer scope and disposes the owned container, then
            // removes the session from the manager.
            return new DelegateDisposable(() =>
            {
                scope.Dispose();
                _manager.AbandonSession(sessionId);
            });
        }

        public static IDisposable EnsureScope(string sessionId)
        {
            if (_isDisposed)
                throw new ObjectDisposedException(typeof(Session).FullName);
            if (!IsInitialized)
                throw new InvalidOperationException("EnsureScope must not be called before the session service has been initialized by a call to Session.Init(...).");

            var currentSession = _provider.GetServices(ContextItemName);
            if (currentSession != null)
            {
                var sessionIdService = currentSession.TryGet<ISessionId>();
                // When the requested session is already current, a no-op scope is returned, so
                // disposing the result leaves that container alive.
                if (sessionIdService != null && string.CompareOrdinal(sessionIdService.Id, sessionId) == 0)
                    return new DelegateDisposable(() => { });
            }

            return CreateScope(sessionId);
        }

        /// <summary>
        /// Clones the provided session context to a newly created session
        /// and enters a new session scope for that cloned session.
        /// </summary>
        /// <param name="session">The <see cref="IServiceContainer">session services container</see> to be cloned.</param>
        /// <returns>The <see cref="IDisposable">session scope</see> containing it's own cloned instance of the provided session context.</returns>
        public static IDisposable ClonedScope(IServiceContainer session)
        {
            // The clone gets a fresh id so that it does not overwrite the source session in the
            // manager.
            var sessionId = Guid.NewGuid().ToString();
            var s = _manager.CreateSession(sessionId);
            session.CloneTo(s);
            var scope = CreateScope(sessionId);
            return new DelegateDisposable(() =>
            {
                scope.Dispose();
                _manager.AbandonSession(sessionId);
            });
        }
    }
}
