/*
 * Accepts WebSocket connections speaking the `wamp.2.json` subprotocol and runs the WAMP session
 * lifecycle on top of them. `Connect` wraps the socket in a `WampConnection` whose open, close and
 * message callbacks point back here. HELLO is handled in two steps: optional signature checks on
 * the handshake, then OAuth2 token validation, refresh or issuance. Only after both does it
 * register a session in the shared `_sessions` dictionary and reply WELCOME. GOODBYE and socket
 * close end the session and raise `Goodbye`. Every other message type goes to the broker, dealer
 * or caller that lists it, with ERROR routed by the type of the request it answers. Security
 * services are resolved lazily from the service container on first use.
 */
namespace update.Lib.Web.Wamp
{
    using Belnevo.Lib.OAuth2.Contract;
    using Belnevo.Lib.OAuth2.Contract.Interface;
    using Belnevo.Lib.OAuth2.Provider;
    using Belnevo.Lib.Security.Handshake.Contract;
    using Belnevo.Lib.Security.Handshake.Services;
    using update.Lib.Contracts.Annotations;
    using update.Lib.Contracts.Events;
    using update.Lib.Contracts.Exceptions;
    using update.Lib.Contracts.Hosting;
    using update.Lib.Contracts.Services;
    using update.Lib.Logging;
    using update.Lib.Web.Wamp.Broker;
    using update.Lib.Web.Wamp.Caller;
    using update.Lib.Web.Wamp.Dealer;
    using update.Lib.Web.Wamp.Messages;
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.Linq;
    using System.Security.Cryptography.X509Certificates;

    public class WampServer : IWampServer, IRequestUserAuthorization
    {
        public const string WampSubProtocol = "wamp.2.json";

        /// <summary>
        /// Sessions keyed by id. Within this class every lookup or insert locks on the dictionary
        /// itself, because callbacks from different connections can arrive concurrently.
        /// </summary>
        private readonly IDictionary<WampId, WampSession> _sessions;
        private readonly IFacilityLog _log;
        private readonly WampBroker _broker;
        private readonly WampDealer _dealer;
        private readonly WampCaller _caller;
        private readonly IWampMessageSerializer _serializer;
        /// <summary>
        /// These lazies defer the container lookups until a HELLO first needs them, so constructing
        /// the server does not require the services to be registered yet.
        /// </summary>
        private readonly Lazy<IAuthorizationThumbprintProvider> _authorizationThumbprintProvider;
        private readonly Lazy<IAsymmetricSignatureService> _asymmetricSignatureService;
        private readonly Lazy<ICertificateProvider> _certificateProvider;
        private readonly Lazy<IOAuth2Provider> _lazyOAuth2Provider;
        private readonly IServiceContainer _serviceContainer;

        public WampServer(IServiceContainer serviceContainer)
        {
            _serviceContainer = serviceContainer;

            _authorizationThumbprintProvider = new Lazy<IAuthorizationThumbprintProvider>(() =>
            {
                return (IAuthorizationThumbprintProvider)_serviceContainer.TryGet(typeof(IAuthorizationThumbprintProvider), ServiceCreationPolicy.Singleton);
            });

            _asymmetricSignatureService = new Lazy<IAsymmetricSignatureService>(() =>
            {
                return (IAsymmetricSignatureService)_serviceContainer.TryGet(typeof(IAsymmetricSignatureService), ServiceCreationPolicy.Singleton);
            });

            _certificateProvider = new Lazy<ICertificateProvider>(() =>
            {
                return (ICertificateProvider)_serviceContainer.TryGet(typeof(ICertificateProvider), ServiceCreationPolicy.Singleton);
            });

            // Builds the OAuth2 provider on first use from locally constructed encryption,
            // certificate and key-seeding services. It combines them with the key repository from
            // the container and the thumbprint provider, and forcing it also forces the thumbprint
            // lazy.
            _lazyOAuth2Provider = new Lazy<IOAuth2Provider>(() =>
            {
                var encryptionService = (IEncryptionService)new EncryptionServicesProvider();
                var certificateProvider = (ICertificateProvider)new CertificateProvider(new X509StoreProvider());
                var uniqueUserSeeder = (IUniqueUserSeeder)new UniqueUserKeySeeder(new SecretGenerator());
                var uniqueUserKeyRepository = (IUniqueUserKeyRepository)_serviceContainer.TryGet(typeof(IUniqueUserKeyRepository), ServiceCreationPolicy.Singleton);
                var authorizer = new OAuth2Authorizer(uniqueUserSeeder, uniqueUserKeyRepository, encryptionService, certificateProvider, _authorizationThumbprintProvider.Value);
                var requestSignatureService = (IRequestSignatureService)new RequestSignatureService(new HashProvider());

                return new OAuth2Provider(authorizer, requestSignatureService);
            });

            _sessions = new Dictionary<WampId, WampSession>();
            _log = update.Lib.Logging.Log.CreateFacilityLog(LogFacilities.Wamp, null);
            _serializer = new JsonMessageSerializer();
            // Broker, dealer and caller share this server and the single JSON serializer, so every
            // message is encoded the same way.
            _dealer = new WampDealer(_serializer, this);
            _broker = new WampBroker(this, _serializer);
            _caller = new WampCaller(this, _serializer);
        }

        public event EventHandler<HelloEventArgs> Hello;
        public event EventHandler<WelcomeEventArgs> Welcome;
        public event EventHandler<GoodbyeEventArgs> Goodbye;

        /// <summary>
        /// Backing delegate for `RequestUserAuthorization`. Subscriptions are changed only under
        /// `objectLock` by the explicit accessors below.
        /// </summary>
        event EventHandler<RequestUserAuthorizationEventArgs> requestUserAuthorization;

        readonly object objectLock = new object();
        public event EventHandler<RequestUserAuthorizationEventArgs> RequestUserAuthorization
        {
            add
            {
                lock (objectLock)
                    requestUserAuthorization += value;
            }
            remove
            {
                lock (objectLock)
                    requestUserAuthorization -= value;
            }
        }

        public IDictionary<WampId, WampSession> Sessions { get { return _sessions; } }
        public WampBroker Broker { get { return _broker; } }
        public WampDealer Dealer { get { return _dealer; } }
        public WampCaller Caller { get { return _caller; } }
        public IWampMessageSerializer Serializer { get { return _serializer; } }
        public IFacilityLog Log { get { return _log; } }

        public IOAuth2Provider OAuth2Provider
        {
            get { return _lazyOAuth2Provider.Value; }
        }

        public IAuthorizationThumbprintProvider AuthorizationThumbprintProvider
        {
            get { return _authorizationThumbprintProvider.Value; }
        }

        /// <summary>
        /// The subprotocol must match `wamp.2.json` exactly (ordinal, case-sensitive). A missing
        /// `ConnectionInfo` yields a null subprotocol, which also fails the comparison and throws
        /// `ArgumentException`.
        /// </summary>
        public virtual IWampConnection Connect(IWampWebSocketConnection webSocketConnection)
        {
            var subProtocol = webSocketConnection.ConnectionInfo == null ? null : webSocketConnection.ConnectionInfo.SubProtocol;
            if (string.CompareOrdinal(subProtocol, WampSubProtocol) != 0)
                throw new ArgumentException(string.Format(CultureInfo.InvariantCulture, "Unsupported sub protocol '{0}'", subProtocol));

            _log.Debug("Connect");
            return new WampConnection(webSocketConnection)
            {
                Serializer = _serializer,
                OnOpen = OnOpen,
                OnClose = OnClose,
                OnMessage = OnMessage
            };
        }

        /// <summary>
        /// Throws `WampException` through `GetSession` when the id is not registered.
        /// </summary>
        [NotNull]
        public IWampConnection GetConnection(WampId session)
        {
            return GetSession(session).Connection;
        }

        protected void OnOpen(IWampConnection connection)
        {
            _log.Debug("Open [{0}]", connection.Id);
        }

        protected void OnClose(IWampConnection connection)
        {
            _log.Debug("Close [{0}]", connection.Id);

            // `session.End()` runs for any registered session. `Goodbye` is raised only if a
            // WELCOME was sent and no GOODBYE was seen, so GOODBYE followed by close raises the
            // event once.
            lock (_sessions)
            {
                WampSession session;
                if (_sessions.TryGetValue(connection.Id, out session))
                {
                    session.End();
                    if (session.SaidWelcome && !session.SaidGoodbye)
                    {
                        var handler = Goodbye;
                        if (handler != null)
                            handler(this, new GoodbyeEventArgs(connection.Id));
                    }
                }
            }
        }

        protected virtual void OnMessage(IWampConnection connection, MessageType messageType, string rawMessage)
        {
            switch (messageType)
            {
                case MessageType.Hello:
                    OnHello(connection, rawMessage);
                    break;

                case MessageType.Goodbye:
                    OnGoodbye(connection, rawMessage);
                    break;

                // An ERROR is deserialized first to learn which request type it answers, so it
                // reaches the handler that sent that request rather than one keyed on ERROR.
                case MessageType.Error:
                    var error = _serializer.DeserializeError(rawMessage);
                    var handlerError = GetHandler(error.RequestMessageType);
                    handlerError.OnMessage(connection, messageType, rawMessage);
                    break;

                default:
                    // `GetHandler` throws `WampException` for a message type no handler lists.
                    var handler = GetHandler(messageType);
                    handler.OnMessage(connection, messageType, rawMessage);
                    break;
            }
        }

        protected virtual void OnHello(IWampConnection connection, string rawMessage)
        {
            _log.Debug("OnHello({0})", connection.Id);

            var hello = _serializer.DeserializeHello(rawMessage);
            // A repeated HELLO on a connection that already has a session resends the stored
            // WELCOME without authenticating again.
            var session = TryGetSession(connection);
            if (session != null)
            {
                _log.Warning("Unsolicited HELLO message having an already established session. Resending message WELCOME");
                connection.Send(session.Welcome);
                return;
            }

            WelcomeMessage welcome = new WelcomeMessage();
            welcome.Details["roles"] = new
            {
                broker = new
                {
                    features = new
                    {
                        meta = true
                    }
                },
                dealer = WampTools.EmptyObject
            };

            // A missing `wid` defaults to an empty string, a missing signature to null and a
            // missing expiration to an empty string. These defaults drive the emptiness checks
            // below.
            object wid = hello.Details.ContainsKey("wid") ? hello.Details["wid"] : string.Empty;
            string replySignature = hello.Details.ContainsKey("Signature") ? hello.Details["Signature"].ToString() : null;
            string expirationTimestampString = hello.Details.ContainsKey("ExpirationTimestamp")
                                                   ? hello.Details["ExpirationTimestamp"].ToString()
                                                   : string.Empty;

            var invalidRequest = IsSignatureRequiredAndExpired(expirationTimestampString);

            if (!invalidRequest)
            {
                // When a handshake is required, both timestamp and signature must be present. When
                // it is not, sending either one is itself rejected as Unauthorized.
                if (AuthorizationThumbprintProvider.IsHandshakeRequired())
                {
                    if (string.IsNullOrEmpty(expirationTimestampString) || string.IsNullOrEmpty(replySignature) )
                        invalidRequest = true;
                }
                else
                {
                    if (!string.IsNullOrEmpty(expirationTimestampString) || !string.IsNullOrEmpty(replySignature))
                        invalidRequest = true;
                }
            }

            if (invalidRequest)
            {
                _log.Debug("OnHello({0}): Request either expired or not authorized.", connection.Id);
                AbortMessage abort = new AbortMessage(MessageType.Unauthorized)
                {
                    Reason = "Unauthorized"
                };

                connection.Send(abort);
                return;
            }
            else
            {
                // Three paths follow: an existing access token is validated or refreshed, client
                // credentials get a new token, and a HELLO with neither is aborted as
                // InvalidToken.
                if (hello.Details.ContainsKey("OAuth2AccessToken"))
                {
                    var token = new Token()
                    {
                        AccessToken = hello.Details["OAuth2AccessToken"].ToString(),
                        ExpiresIn = int.Parse(hello.Details["OAuth2ExpiresIn"].ToString()),
                        RefreshToken = hello.Details["OAuth2RefreshToken"].ToString(),
                        
                    };
                    // `RequestData` is `wid:expiration`, e.g. wid `w1` and expiration `1234` give
                    // `w1:1234`. This is the same string the handshake signature is verified
                    // against.
                    var accessRequest = new AccessRequest()
                    {
                        AccessToken = token.AccessToken,
                        RefreshToken = token.RefreshToken,
                        HandshakeSignature = replySignature,
                        RequestData = string.Format("{0}:{1}", wid, expirationTimestampString)
                    };

                    _log.Debug("OnHello({0}): Access request received.", connection.Id);
                    bool hasAccess = OAuth2Provider.GetSessionAccess(accessRequest);
                    _log.Debug("OnHello({0}): Has access = {1}. Signature verification pending", connection.Id, hasAccess);

                    bool verifiedReply = true;

                    // The signature is checked only when the token already grants access and a
                    // handshake is required. Otherwise `verifiedReply` stays true.
                    if (hasAccess && AuthorizationThumbprintProvider.IsHandshakeRequired())
                    {
                        verifiedReply = _asymmetricSignatureService
                                            .Value
                                            .VerifyMessageSignature(string.Format("{0}:{1}", wid, expirationTimestampString),
                                                                    replySignature,
                                                                    LauncherAuthorizationCertificate);

                        hasAccess = verifiedReply;
                    }


                    if (!hasAccess)
                    {
                        // Requiring `verifiedReply` means a failed signature never leads to a
                        // token refresh. Its result is either refresh, Unauthorized for a bad
                        // signature, or InvalidToken for any other denial.
                        var tokenExpired = OAuth2Provider.IsExpired(accessRequest) && verifiedReply;

                        if (tokenExpired)
                        {
                            _log.Debug("OnHello({0}): Token expired, requesting refresh.", connection.Id);
                            // The refreshed token replaces the one from the HELLO and is what the
                            // WELCOME below returns.
                            token = OAuth2Provider.RefreshAuthorizationToken(accessRequest);
                        }
                        else
                        {
                            if (!verifiedReply)
                            {
                                _log.Debug("OnHello({0}): Signature verification failed.", connection.Id);
                                var verificationFailedAbortMessage = new AbortMessage(MessageType.Unauthorized)
                                {
                                    Reason = "Unauthorized"
                                };

                                connection.Send(verificationFailedAbortMessage);
                                return;
                            }
                            else
                            {
                                _log.Debug("OnHello({0}): Token access denied.", connection.Id);
                                var abort = new AbortMessage(MessageType.InvalidToken)
                                {
                                    Reason = "InvalidToken"

                                };
                                connection.Send(abort);
                                return;
                            }
                        }
                    }

                    welcome.Details["oauth2"] = new
                    {
                        access_token = token.AccessToken,
                        expires_in = token.ExpiresIn,
                        refresh_token = token.RefreshToken,
                        token_type = token.TokenType,
                    };
                }
                else if (hello.Details.ContainsKey("OAuth2ClientId") && hello.Details.ContainsKey("OAuth2Secret"))
                {
                    _log.Debug("OnHello({0}): New token request.", connection.Id);

                    // In handshake mode authorization needs a present, verifying signature.
                    // Otherwise it is delegated to `RequestUserAuthorization` subscribers, with
                    // the `wid` (null becomes empty) as client id.
                    var authorized = AuthorizationThumbprintProvider.IsHandshakeRequired()
                                         ? hello.Details.ContainsKey("Signature") && _asymmetricSignatureService
                                                                                         .Value
                                                                                         .VerifyMessageSignature(string.Format("{0}:{1}", wid, expirationTimestampString),
                                                                                                                 replySignature,
                                                                                                                 LauncherAuthorizationCertificate)
                                         : GetRequestUserAuthorization(hello.Details["wid"] == null ? string.Empty : hello.Details["wid"].ToString());

                    if (authorized)
                    {
                        var tokenRequest = new TokenRequest()
                        {
                            ClientId = hello.Details["OAuth2ClientId"].ToString(),
                            ClientSecret = hello.Details["OAuth2Secret"].ToString(),
                        };

                        _log.Debug("OnHello({0}): Token requested for client {1}.", connection.Id, tokenRequest.ClientId);
                        // Only this new-token path returns `encrypted_handshake_secret` in the
                        // WELCOME details.
                        var token = OAuth2Provider.GetAuthorizationToken(tokenRequest, AuthorizationThumbprintProvider.IsHandshakeRequired());
                        _log.Debug("OnHello({0}): Token issued.", connection.Id);

                        welcome.Details["oauth2"] = new
                        {
                            access_token = token.AccessToken,
                            expires_in = token.ExpiresIn,
                            refresh_token = token.RefreshToken,
                            token_type = token.TokenType,
                            encrypted_handshake_secret = token.EncryptedHandshakeSecret
                        };
                    }
                    else
                    {
                        _log.Debug("OnHello({0}): Unauthorized.", connection.Id);
                        var abort = new AbortMessage(MessageType.Unauthorized)
                        {
                             Reason = "Unauthorized"
                        };
                        connection.Send(abort);
                        return;
                    }
                }
                else
                {
                    _log.Debug("OnHello({0}): InvalidToken.", connection.Id);
                    var abort = new AbortMessage(MessageType.InvalidToken)
                    {
                        Reason = "InvalidToken"
                    };
                    connection.Send(abort);
                    return;
                }

                // `Hello` subscribers share these arguments: setting `Abort` cancels the handshake
                // before any session exists, and replacing `Welcome` changes the reply sent.
                var args = new HelloEventArgs
                {
                    Hello = hello,
                    Abort = null,
                    Welcome = welcome
                };

                if (Hello != null)
                    Hello(this, args);

                if (args.Abort != null)
                {
                    _log.Debug("Abort [{0}]", connection.Id);
                    connection.Send(args.Abort);
                    return;
                }

                // A non-empty `wid` becomes the session id. Otherwise `WampSession` chooses the id
                // itself.
                if (hello.Details.ContainsKey("wid") && hello.Details["wid"] != null && !string.IsNullOrEmpty(hello.Details["wid"].ToString()))
                    session = new WampSession(this, connection, hello.Details["wid"].ToString());
                else
                    session = new WampSession(this, connection);

                // `Dictionary.Add` throws `ArgumentException` if a session with the same id is
                // already registered.
                lock (_sessions)
                    _sessions.Add(session.Id, session);

                _log.Debug("Welcome [{0}]", session.Id);
                // The welcome is taken from the event args again because handlers may have
                // replaced it. It is stamped with the session id and stored so a repeated HELLO
                // can resend it.
                welcome = args.Welcome;
                welcome.Session = session.Id;
                session.Welcome = welcome;
                connection.Send(args.Welcome);

                var handler = Welcome;
                if (handler != null)
                    handler(this, new WelcomeEventArgs(session.Id));
            }
        }

        /// <summary>
        /// Always false when no handshake is required. Otherwise the timestamp must parse as whole
        /// Unix seconds not earlier than now, rounded via `{0:0}`. Example: with now = 1000, `1060`
        /// is valid, `990` is expired, and an empty or non-numeric value counts as expired.
        /// </summary>
        public bool IsSignatureRequiredAndExpired(string expirationTimestampString)
        {
            if (!AuthorizationThumbprintProvider.IsHandshakeRequired())
                return false;

            var exp = 0;
            bool expired = true;
            if (int.TryParse(expirationTimestampString, out exp))
            {
                var dateTimeSpan = (DateTime.UtcNow - new DateTime(1970, 1, 1, 0, 0, 0, 0));
                var totalSeconds = dateTimeSpan.TotalSeconds;
                var now = 0;
                if (int.TryParse(string.Format("{0:0}", totalSeconds), out now))
                {
                    if (now <= exp)
                    {
                        expired = false;
                    }
                }
            }

            return expired;
        }

        /// <summary>
        /// Resolved on every access: the thumbprint comes from the thumbprint provider and the
        /// certificate is looked up by it.
        /// </summary>
        private X509Certificate2 LauncherAuthorizationCertificate
        {
            get
            {
                return
                    _certificateProvider.Value.GetCertificateByThumbprint(
                        AuthorizationThumbprintProvider.GetAuthorizationThumbprint());
            }
        }

        /// <summary>
        /// All subscribers receive the same args, so the value set last decides the result. With no
        /// subscriber, `Authorized` is returned without any handler having set it.
        /// </summary>
        private bool GetRequestUserAuthorization(string clientId)
        {
            var eventHandler = this.requestUserAuthorization;
            var e = new RequestUserAuthorizationEventArgs { ClientId = clientId };

            if (eventHandler != null)
                eventHandler(this, e);

            return e.Authorized;
        }

        protected virtual void OnGoodbye(IWampConnection connection, string rawMessage)
        {
            _log.Debug("Goodbye [{0}]", connection.Id);

            // A GOODBYE with no session gets a `wamp.error.goodbye_and_out` reply, and its body is
            // not deserialized.
            var session = TryGetSession(connection);
            if (session == null)
            {
                _log.Warning("Unsolicited GOODBYE message");
                connection.Send(new GoodbyeMessage { Reason = "wamp.error.goodbye_and_out" });
                return;
            }

            var goodbye = _serializer.DeserializeGoodbye(rawMessage);
            session.OnGoodbye(goodbye);

            var handler = Goodbye;
            if (handler != null)
                handler(this, new GoodbyeEventArgs(session.Id));
        }

        /// <summary>
        /// The order decides ownership: a message type listed by several handlers goes to the
        /// broker first, then the dealer, then the caller.
        /// </summary>
        [NotNull]
        protected IWampMessageHandler GetHandler(MessageType messageType)
        {
            if (Broker.MessageTypes.Contains(messageType))
                return Broker;

            if (Dealer.MessageTypes.Contains(messageType))
                return Dealer;

            if (Caller.MessageTypes.Contains(messageType))
                return Caller;

            throw new WampException(string.Format(CultureInfo.InvariantCulture, "This WAMP server does not know how to handle message type '{0}'.", messageType));
        }

        /// <summary>
        /// Sessions are looked up by the connection's id, so this finds only sessions registered
        /// under that same id.
        /// </summary>
        [CanBeNull]
        protected WampSession TryGetSession(IWampConnection connection)
        {
            return TryGetSession(connection.Id);
        }

        [NotNull]
        WampSession GetSession(WampId sessionId)
        {
            lock (_sessions)
            {
                WampSession session;
                if (!_sessions.TryGetValue(sessionId, out session))
                    throw new WampException(string.Format(CultureInfo.InvariantCulture, "Unknown session id '{0}'", sessionId));

                return session;
            }
        }

        [CanBeNull]
        WampSession TryGetSession(WampId sessionId)
        {
            lock (_sessions)
            {
                WampSession session;
                if (!_sessions.TryGetValue(sessionId, out session))
                    return null;

                return session;
            }
        }
    }
}
