/*
 * Tracks one client session on a WAMP server by tying the server to a connection whose id it
 * reuses. It records the welcome that was sent and whether a goodbye was received. On goodbye it
 * unregisters itself from the broker and from the server's session list, then answers with its own
 * goodbye.
 */
using update.Lib.Logging;
using update.Lib.Web.Wamp.Messages;

namespace update.Lib.Web.Wamp
{
    public class WampSession
    {
        private readonly WampServer _server;
        private readonly IWampConnection _connection;
        private readonly string _webUniqueIdentifier;
        /// <summary>
        /// Chains to the two-argument constructor first, so the server and connection are set
        /// before the identifier is copied onto the connection.
        /// </summary>
        public WampSession(WampServer server, IWampConnection connection, string webUniqueIdentifier) : this(server, connection)
        {
            _webUniqueIdentifier = webUniqueIdentifier;
            _connection.WebIdentifierId = webUniqueIdentifier;
        }

        public WampSession(WampServer server, IWampConnection connection)
        {
            _server = server;
            _connection = connection;
        }

        public WampId Id {
            get { return Connection.Id; }
        }

        public IWampConnection Connection {
            get { return _connection; }
        }

        public string WebUniqueIdentifier {
            get { return _webUniqueIdentifier; }
        }

        public WelcomeMessage Welcome { get; set; }

        public bool SaidWelcome {
            get { return Welcome != null; }
        }

        public bool SaidGoodbye { get; private set; }

        public void End() {
            
            _server.Broker.RemoveSession(Id);
            _server.Sessions.Remove(Id);
        }

        public void OnGoodbye(GoodbyeMessage message) {

            _server.Log.Debug("Goodbye [{0}], Reason = {1}", Id, message.Reason);

            SaidGoodbye = true;
           
            // Ending before the reply means the session is already unregistered while the final
            // goodbye is still sent over its connection.
            End();

            Connection.Send(new GoodbyeMessage {Reason = "wamp.error.goodbye_and_out"});
        }
    }
}
