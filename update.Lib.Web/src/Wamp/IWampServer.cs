using System;
using Belnevo.Lib.OAuth2.Contract.Interface;
using Belnevo.Lib.Security.Handshake.Contract;
using update.Lib.Contracts.Hosting;
using update.Lib.Web.Wamp.Broker;
using update.Lib.Web.Wamp.Caller;
using update.Lib.Web.Wamp.Dealer;

namespace update.Lib.Web.Wamp
{
    /// <summary>
    /// Represents a simple wamp server.
    /// </summary>
    public interface IWampServer : IRequestUserAuthorization 
    {
        /// <summary>
        /// Gets connection by its id.
        /// </summary>
        /// <param name="session">The id of the connection (of type <see cref="WampId"/>.</param>
        /// <returns>The connection with the provided id.</returns>
        IWampConnection GetConnection(WampId session);

        #region Brokering
        /// <summary>
        /// Handles publish/subscribe messages.
        /// </summary>
        WampBroker Broker { get; }
        #endregion

        #region Calling
        /// <summary>
        /// Routes calls to registered procedures.
        /// </summary>
        WampDealer Dealer { get; }
        #endregion

        #region RPC
        /// <summary>
        /// Issues calls from the server to connected clients.
        /// </summary>
        WampCaller Caller { get; }
        #endregion

        #region Utils
        IOAuth2Provider OAuth2Provider { get; }
        IAuthorizationThumbprintProvider AuthorizationThumbprintProvider { get; }
        /// <summary>
        /// The expiration argument is a raw timestamp string, parsed by the implementation.
        /// </summary>
        bool IsSignatureRequiredAndExpired(string expirationTimestampString);
        #endregion

        #region Events
        event EventHandler<HelloEventArgs> Hello;
        event EventHandler<WelcomeEventArgs> Welcome;
        event EventHandler<GoodbyeEventArgs> Goodbye;
        #endregion
    }
}
