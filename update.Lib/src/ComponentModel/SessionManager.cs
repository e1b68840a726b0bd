/*
 * Keeps a table of sessions, each a service container found by its id, and creates, hands out,
 * expires and abandons them under one reader/writer lock. GetSession looks up an id, optionally
 * creating or resurrecting it, rejects expired entries and refreshes their last access time.
 * CreateSession builds the container, registers it and raises SessionCreated. AbandonSession and
 * the background expirer remove entries, then raise an event and dispose the session. A non-zero
 * ExpirationTimeout starts the expirer thread and zero stops it; Dispose tries to abandon each
 * remaining session and then disposes the lock.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Web;
using System.Web.SessionState;
using update.Lib.Contracts.Services;
using update.Lib.Contracts.Sessions;
using update.Lib.Extensions;
using update.Lib.Logging;

namespace update.Lib.ComponentModel
{
    /// <summary>
    /// The <c>SessionManager</c> provides the types to handle session management.
    /// </summary>
    public class SessionManager : ISessionManager, IDisposable
    {
        #region private fields

        private readonly IServiceLocator _services;
        private bool _disposed;
        /// <summary>
        /// Background thread started by OnExpirationTimeoutChanged; it is null while no timeout is
        /// set and after Dispose.
        /// </summary>
        private Thread _expirer;
        /// <summary>
        /// Guards _sessions and uses the default no-recursion policy, which is why AbandonSession
        /// and NumberOfSessions check IsWriteLockHeld before entering it.
        /// </summary>
        private ReaderWriterLockSlim _lock;
        /// <summary>
        /// Zero by default, so sessions do not expire and no expirer runs until a non-zero value is
        /// set.
        /// </summary>
        private TimeSpan _expirationTimeout;

        #endregion

        /// <summary>
        /// Gets or sets a value indicating whether new sessions shall automatically be created upon usage of
        /// a non-existing session id.
        /// </summary>
        public bool AutoCreateSessions { get; set; }

        /// <summary>
        /// Gets or sets a value indicating whether to automatically resurrect expired sessions.
        /// </summary>
        public bool AutoResurrectSessions { get; set; }

        /// <summary>
        /// Gets or sets the timespan for session expiration. Must be set before the first session is created.
        /// A value of <see cref="TimeSpan.Zero"/> means sessions never expire.
        /// </summary>
        public TimeSpan ExpirationTimeout
        {
            get { return _expirationTimeout; }
            set
            {
                // Setting the current value again returns here, so it neither starts a second
                // expirer nor aborts the running one.
                if (value.Equals(_expirationTimeout))
                    return;
                _expirationTimeout = value;
                OnExpirationTimeoutChanged();
            }
        }

        /// <summary>
        /// Maps each session id to its entry; Dispose sets it to null.
        /// </summary>
        private IDictionary<string, Session> _sessions = new Dictionary<string, Session>();

        /// <summary>
        /// Occurs when a new session service has been created.
        /// </summary>
        public event EventHandler<SessionCreatedEventArgs> SessionCreated;

        /// <summary>
        /// Initializes a new instance of the <see cref="SessionManager"/> class.
        /// </summary>
        /// <param name="services">The services provider.</param>
        public SessionManager(IServiceLocator services)
        {
            if (services == null)
                throw new ArgumentNullException("services");
            if (_services != null)
                throw new InvalidOperationException("The session manager has already been initialized.");

            _services = services;
            _lock = new ReaderWriterLockSlim();
        }

        /// <summary>
        /// Gets the corresponding service container for the session id.
        /// </summary>
        /// <param name="sessionId">The session id.</param>
        public virtual IServiceContainer GetSession(string sessionId)
        {
            if (_disposed)
                throw new ObjectDisposedException(GetType().FullName);

            // With AutoCreateSessions on, a null id asks for a new session, which CreateSession
            // gives a fresh GUID; with it off, a null id throws below.
            if (sessionId == null && AutoCreateSessions)
                return CreateSession(null);

            if (sessionId == null)
                throw new ArgumentNullException("sessionId");

            // The lookup holds only the shared read lock, which is released before a miss is
            // handled, so another thread may create the same id in between; the recheck below
            // covers that case.
            _lock.EnterReadLock();

            Session session;

            try
            {
                _sessions.TryGetValue(sessionId, out session);
            }
            finally
            {
                _lock.ExitReadLock();
            }

            if (session == null)
            {
                if (AutoResurrectSessions)
                {
                    // The upgradeable lock admits one thread at a time, so of two threads missing
                    // the same id only one creates it, and CreateSession then upgrades to the
                    // write lock on this thread.
                    _lock.EnterUpgradeableReadLock();

                    try
                    {
                        _sessions.TryGetValue(sessionId, out session);

                        // Returns at once: a freshly created session is neither checked for expiry
                        // nor touched, because its constructor already set LastAccess.
                        if (session == null)
                            return CreateSession(sessionId);
                    }
                    finally
                    {
                        _lock.ExitUpgradeableReadLock();
                    }
                }
                else
                    throw new ArgumentException(string.Format("Unknown session id '{0}'.", sessionId));
            }

            // An entry can pass its timeout before the expirer's next pass removes it; such an
            // entry is rejected here but stays in the table.
            if (IsExpired(session))
                throw new SessionExpiredException(string.Format("Session '{0}' is expired.", sessionId));

            // Refreshing LastAccess on every successful lookup is what keeps an active session
            // from expiring.
            session.Touch();
            return session.SessionServices;
        }

        public virtual IServiceContainer CreateSession(string sessionId)
        {
            // Uses the explicit id or makes a new GUID string.
            if (sessionId == null)
                sessionId = Guid.NewGuid().ToString();

            // The container is built and given its ISessionId before the lock is taken, so the
            // write lock covers only the table update.
            var services = ServiceContainerFactory.CreateSessionContainer(_services);
            services.Add<ISessionId>(new SessionId { Id = sessionId });

            _lock.EnterWriteLock();

            try
            {
                var session = new Session
                {
                    SessionId = sessionId,
                    SessionServices = services
                };
                // The indexer replaces any entry already stored under this id instead of throwing
                // as Add would.
                _sessions[sessionId] = session;
            }
            finally
            {
                _lock.ExitWriteLock();
            }

            // Registered after the table update; it lets code holding the container end this
            // session through AbandonSession.
            services.Add<IAbandonable>(new Abandonable(this, sessionId));

            // The event is raised after the write lock has been released.
            OnSessionCreated(sessionId, services);

            return services;
        }

        public virtual void AbandonSession(string sessionId)
        {
            if (sessionId == null)
                throw new ArgumentNullException("sessionId");

            Session session;

            // Dispose calls this while already holding the write lock, and entering it again would
            // throw under the no-recursion policy, so the lock is taken only when this thread does
            // not hold it.
            bool lockHeld = _lock.IsWriteLockHeld;
            if (!lockHeld)
                _lock.EnterWriteLock();

            try
            {
                _sessions.TryGetValue(sessionId, out session);
                if (session != null)
                    _sessions.Remove(sessionId);
            }
            finally
            {
                if (!lockHeld)
                    _lock.ExitWriteLock();
            }

            // The event and disposal run after the entry is removed; an unknown id is ignored
            // without error.
            if (session != null)
                AbandonSession(session);
        }

        /// <summary>
        /// Occurs when a session has expired.
        /// </summary>
        public event EventHandler<SessionCreatedEventArgs> SessionExpired;

        /// <summary>
        /// Occurs when a session has been abandoned.
        /// </summary>
        public event EventHandler<SessionCreatedEventArgs> SessionAbandoned;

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
            // Only an explicit Dispose does any work: the disposing-false path returns at once,
            // and a second Dispose stops at the _disposed check.
            if (!disposing)
                return;

            if (_disposed)
                return;

            // The expirer is aborted first so that it cannot scan _sessions while the table is
            // emptied and nulled below.
            if (_expirer != null)
            {
                _expirer.Abort();
                _expirer = null;
            }
            
            if (_sessions != null)
            {
                _lock.EnterWriteLock();

                try
                {
                    // Keys are copied with ToArray because AbandonSession removes entries from the
                    // dictionary being iterated.
                    foreach (var sessionId in _sessions.Keys.ToArray())
                    {
                        try
                        {
                            AbandonSession(sessionId);
                        }
                        catch (Exception ex)
                        {
                            // A failure is logged and the loop goes on, so one faulty session does
                            // not keep the rest from being abandoned.
                            Log.Current.Warning(LogFacilities.Sessions, string.Format(CultureInfo.InvariantCulture, "Failed to abandon session {0}. Continuing...", sessionId), ex);
                        }
                    }

                    _sessions = null;
                }
                finally
                {
                    _lock.ExitWriteLock();
                }
            }

            if (_lock != null)
            {
                // The lock is disposed last, after all the work that needs it.
                _lock.Dispose();
                _lock = null;
            }

            _disposed = true;
        }

        public int NumberOfSessions
        {
            get
            {
                // OnSessionAbandoned reads this count from inside Dispose's write lock, so the
                // read lock is skipped when this thread already holds the write lock.
                bool lockHeld = _lock.IsWriteLockHeld;

                if (!lockHeld)
                    _lock.EnterReadLock();

                try
                {
                    return _sessions.Count;
                }
                finally
                {
                    if (!lockHeld)
                        _lock.ExitReadLock();
                }
            }
        }

        protected virtual void OnSessionCreated(string sessionId, IServiceContainer services)
        {
            Log.Current.Info(LogFacilities.Sessions, string.Format(CultureInfo.InvariantCulture, "Session '{0}' created ({1} active sessions).", sessionId, NumberOfSessions));

            // The handler is copied to a local so that an unsubscribe between the null check and
            // the call cannot leave a null delegate; the other two raisers do the same.
            var sessionCreated = SessionCreated;
            if (sessionCreated != null)
                sessionCreated(this, new SessionCreatedEventArgs { SessionId = sessionId, Services = services });
        }

        protected virtual void OnSessionAbandoned(string sessionId, IServiceContainer services)
        {
            Log.Current.Info(LogFacilities.Sessions, string.Format(CultureInfo.InvariantCulture, "Session '{0}' abandoned ({1} active sessions left).", sessionId, NumberOfSessions));

            var sessionAbandoned = SessionAbandoned;
            if (sessionAbandoned != null)
                sessionAbandoned(this, new SessionCreatedEventArgs { SessionId = sessionId, Services = services });
        }

        protected virtual void OnSessionExpired(string sessionId, IServiceContainer services)
        {
            Log.Current.Info(LogFacilities.Sessions, string.Format(CultureInfo.InvariantCulture, "Session '{0}' expired ({1} active sessions left).", sessionId, NumberOfSessions));

            var sessionExpired = SessionExpired;
            if (sessionExpired != null)
                sessionExpired(this, new SessionCreatedEventArgs { SessionId = sessionId, Services = services });
        }

        /// <summary>
        /// Runs on the expirer thread until that thread is aborted: every 5 seconds it collects
        /// expired ids under the read lock, then expires them one by one with that lock released.
        /// </summary>
        protected virtual void ExpirerWorker()
        {
            Log.Current.Info(LogFacilities.Sessions, string.Format(CultureInfo.InvariantCulture, "SessionManager.Expirer has been started at thread id {0}.",
                 Thread.CurrentThread.ManagedThreadId));

            var sleep = TimeSpan.FromSeconds(5);

            // At most 5 ids are handled per pass; with 12 expired sessions, the first pass takes
            // 5, the second 5 and the third the last 2, about 15 seconds in all.
            var expired = new List<string>(5);
            var done = false;

            while (!done)
            {
                try
                {
                    Thread.Sleep(sleep);

                    expired.Clear();

                    // ExpireSession needs the upgradeable and write locks, which cannot be entered
                    // while this read lock is held, hence the separate collection step.
                    _lock.EnterReadLock();

                    try
                    {
                        foreach (var kvp in _sessions)
                        {
                            if (IsExpired(kvp.Value))
                            {
                                expired.Add(kvp.Key);
                                if (expired.Count >= 5)
                                    break; // inner for each
                            }
                        }
                    }
                    finally
                    {
                        _lock.ExitReadLock();
                    }

                    if (expired.Count > 0)
                    {
                        foreach (var sessionId in expired)
                        {
                            try
                            {
                                ExpireSession(sessionId);
                            }
                            catch (ThreadAbortException)
                            {
                                // An abort is rethrown so that it reaches the outer handler
                                // instead of being logged as a failed expiry.
                                throw;
                            }
                            catch (Exception ex)
                            {
                                Log.Current.Warning(LogFacilities.Sessions, string.Format(CultureInfo.InvariantCulture, "Failed to expire session {0}. Continuing...", sessionId), ex);
                            }
                        }
                    }
                }
                catch (ThreadAbortException)
                {
                    // Ends the loop; aborts come from Dispose or from setting ExpirationTimeout
                    // back to zero.
                    done = true;
                }
            }

            Log.Current.Info(LogFacilities.Sessions, string.Format(CultureInfo.InvariantCulture, "SessionManager.Expirer with thread id {0} is going down.",
                Thread.CurrentThread.ManagedThreadId));
        }

        /// <summary>
        /// Compares the time since last access with the timeout on the local clock; a zero timeout
        /// disables expiry.
        /// </summary>
        protected virtual bool IsExpired(Session session)
        {
            if (ExpirationTimeout.Equals(TimeSpan.Zero))
                return false;

            var now = DateTime.Now;
            var delta = now.Subtract(session.LastAccess);
            // The test is strictly greater: with a 20-minute timeout, an entry last touched
            // exactly 20 minutes ago is still live, while one touched 21 minutes ago is expired.
            if (delta > ExpirationTimeout)
                return true;

            return false;
        }

        private void ExpireSession(string sessionId)
        {
            if (sessionId == null)
                throw new ArgumentNullException("sessionId");

            // The upgradeable lock lets the entry be rechecked and then removed without another
            // writer changing it in between, while plain readers still proceed.
            _lock.EnterUpgradeableReadLock();

            Session session;

            try
            {
                _sessions.TryGetValue(sessionId, out session);
                if (session == null)
                    return;

                // For an entry created during a web request, the recheck runs under that ASP.NET
                // session's SyncRoot, and its "u8.session" item is removed.
                var httpSessionState = session.HttpSessionState;
                if (httpSessionState != null)
                {
                    lock (httpSessionState.SyncRoot)
                    {
                        // Rechecked because a GetSession call may have touched the session since
                        // the expirer's scan.
                        if (!IsExpired(session))
                            return;

                        httpSessionState.Remove("u8.session");
                    }
                }
                else if (!IsExpired(session))
                    return;

                // Upgrades from the held upgradeable lock; the early returns above still release
                // the upgradeable lock through the outer finally.
                _lock.EnterWriteLock();
                try
                {
                    _sessions.Remove(sessionId);
                }
                finally
                {
                    _lock.ExitWriteLock();
                }
            }
            finally
            {
                _lock.ExitUpgradeableReadLock();
            }

            // Clearing the web session, raising the event and disposing all happen after every
            // lock is released.
            session.HttpSessionState = null;
            OnSessionExpired(sessionId, session.SessionServices);
            session.Dispose();
        }

        /// <summary>
        /// Handlers receive the services before Session.Dispose clears and disposes them.
        /// </summary>
        private void AbandonSession(Session session)
        {
            OnSessionAbandoned(session.SessionId, session.SessionServices);
            session.Dispose();
        }

        private void OnExpirationTimeoutChanged()
        {
            // Serializes timeout changes so that two concurrent setters cannot both find no
            // expirer and start two threads.
            lock (this)
            {
                if (!ExpirationTimeout.Equals(TimeSpan.Zero))
                {
                    if (_expirer == null)
                    {
                        // As a background thread, the expirer does not keep the process alive at
                        // exit.
                        _expirer = new Thread(ExpirerWorker) { IsBackground = true };
                        _expirer.Start();
                    }
                }
                else if (_expirer != null)
                {
                    _expirer.Abort();
                    _expirer = null;
                }
            }
        }

        /// <summary>
        /// Registered in each session's container, it holds the manager only until its first
        /// Abandon call.
        /// </summary>
        private class Abandonable : IAbandonable
        {
            private ISessionManager _manager;
            private string _sessionId;

            public Abandonable(ISessionManager manager, string sessionId)
            {
                _manager = manager;
                _sessionId = sessionId;
            }

            public void Abandon()
            {
                if (_manager != null)
                {
                    _manager.AbandonSession(_sessionId);
                    // Clearing the fields makes later Abandon calls do nothing.
                    _manager = null;
                    _sessionId = null;
                }
            }
        }

        /// <summary>
        /// Table entry pairing a session's container with its id, its last access time and, when
        /// created during a web request, that request's ASP.NET session.
        /// </summary>
        protected class Session : IDisposable
        {
            private bool _disposed;

            public Session()
            {
                Touch();
                // Outside a web request HttpContext.Current is null and HttpSessionState stays
                // null, so ExpireSession skips the SyncRoot step.
                var context = HttpContext.Current;
                if (context == null)
                    return;
                HttpSessionState = context.Session;
            }

            public HttpSessionState HttpSessionState { get; set; }

            public IServiceContainer SessionServices { get; set; }

            public string SessionId { get; set; }

            public DateTime LastAccess { get; set; }

            public void Dispose()
            {
                Dispose(true);
                GC.SuppressFinalize(this);
            }

            public void Touch()
            {
                LastAccess = DateTime.Now;
            }

            protected virtual void Dispose(bool disposing)
            {
                if (!disposing)
                    return;

                if (_disposed)
                    return;

                var services = SessionServices;
                // SessionServices is cleared before disposal so the entry no longer hands out the
                // container, and the _disposed flag makes a second Dispose do nothing.
                SessionServices = null;

                LastAccess = DateTime.Now;

                var disposable = services as IDisposable;
                // The container is disposed only when it is non-null and implements IDisposable.
                if (services != null && disposable != null)
                    disposable.Dispose();

                _disposed = true;
            }
        }

        /// <summary>
        /// Registered as ISessionId in each session container; Session.EnsureScope reads it to tell
        /// whether the requested session is already current.
        /// </summary>
        private class SessionId : ISessionId
        {
            public string Id { get; set; }
        }
    }
}
