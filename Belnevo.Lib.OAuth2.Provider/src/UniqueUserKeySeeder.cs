/*
 * Hands out user keys whose ids start at the whole seconds since the Unix epoch when the seeder is
 * built and rise by one per key. Each call, under a lock, draws a random user key and, if asked, a
 * handshake secret from the secret generator.
 */
using Belnevo.Lib.OAuth2.Contract;
using Belnevo.Lib.OAuth2.Contract.Interface;
using Belnevo.Lib.Security.Handshake.Contract;
using System;

namespace Belnevo.Lib.OAuth2.Provider
{
    public class UniqueUserKeySeeder : IUniqueUserSeeder
    {
        private readonly object _userIdLock;
        private readonly ISecretGenerator _secretGenerator;
        /// <summary>
        /// The next id to hand out; after construction it is read and incremented only inside the
        /// lock.
        /// </summary>
        private long _userId;
        
        public UniqueUserKeySeeder(ISecretGenerator secretGenerator)
        {
            _secretGenerator = secretGenerator;
            _userId = GetNextUserId();
            _userIdLock = new object();
        }

        public UniqueUserKey CreateUniqueUserKey(bool withHandshakeSecret)
        {
            lock (_userIdLock)
            {
                var userKey = _secretGenerator.CreateRandomSecret();
                var handshakeSecret = withHandshakeSecret ? _secretGenerator.CreateRandomSecret() : null;
                
                return new UniqueUserKey(_userId++, userKey, handshakeSecret);
            }
        }

        private long GetNextUserId()
        {
            // For example, a seeder built 1,000 seconds after the epoch gives its first key id
            // 1000 and its next 1001.
            return (long)(DateTime.UtcNow - new DateTime(1970, 1, 1)).TotalSeconds;
        }


    }
}
