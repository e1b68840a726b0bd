using System;
using update.Lib.Contracts.Services;

namespace update.Lib.Contracts.Sessions {
    /// <summary>
    /// Holds the session containers by session id.
    /// </summary>
    public interface ISessionManager {
        /// <summary>Gets or sets a value indicating whether an unknown id creates a session.</summary>
        bool AutoCreateSessions { get; set; }
        /// <summary>Gets or sets a value indicating whether an expired id creates a new session.</summary>
        bool AutoResurrectSessions { get; set; }
        /// <summary>Gets or sets the idle time after which a session expires.</summary>
        TimeSpan ExpirationTimeout { get; set; }
        /// <summary>Gets the number of sessions.</summary>
        int NumberOfSessions { get; }
        IServiceContainer GetSession(string sessionId);
        IServiceContainer CreateSession(string sessionId);
        void AbandonSession(string sessionId);
        event EventHandler<SessionCreatedEventArgs> SessionCreated;
        event EventHandler<SessionCreatedEventArgs> SessionExpired;
        event EventHandler<SessionCreatedEventArgs> SessionAbandoned;
    }

    /// <summary>
    /// The id of the current session (a service of every session container).
    /// </summary>
    public interface ISessionId {
        string Id { get; }
    }

    /// <summary>
    /// An object that can be abandoned (e.g. the current session).
    /// </summary>
    public interface IAbandonable {
        void Abandon();
    }

    /// <summary>
    /// Arguments of the session manager's events.
    /// </summary>
    public class SessionCreatedEventArgs : EventArgs {
        public string SessionId { get; set; }
        public IServiceContainer Services { get; set; }
    }
}

namespace update.Lib.Contracts.Sessions {
    /// <summary>
    /// A per-session store of named properties (registered in the CRM base session's scope).
    /// </summary>
    public interface INamedPropertyService {
    }
}
