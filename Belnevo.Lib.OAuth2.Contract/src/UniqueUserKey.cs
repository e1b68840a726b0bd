/*
 * Links a numeric user id to a user key and handshake secret, fixed at construction.
 */
namespace Belnevo.Lib.OAuth2.Contract
{
    public class UniqueUserKey
    {
        public UniqueUserKey(long userId, string userKey, string handshakeSecret)
        {
            UserId = userId;
            UserKey = userKey;
            HandshakeSecret = handshakeSecret;
        }

        /// <summary>
        /// Private setters, so only the constructor assigns these.
        /// </summary>
        public long UserId { get; private set; }
        public string UserKey { get; private set; }
        public string HandshakeSecret { get; private set; }
    }
}
