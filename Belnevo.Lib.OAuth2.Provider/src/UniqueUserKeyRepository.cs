/*
 * Stores user keys in a thread-safe dictionary keyed by UserId; a lookup returns null for an
 * unknown id.
 */
using System.Collections.Concurrent;
using Belnevo.Lib.OAuth2.Contract;
using Belnevo.Lib.OAuth2.Contract.Interface;

namespace Belnevo.Lib.OAuth2.Provider
{
    /// <summary>
    /// Keeps user keys in memory for the life of the process.
    /// </summary>
    public class UniqueUserKeyRepository : IUniqueUserKeyRepository
    {
        private readonly ConcurrentDictionary<long, UniqueUserKey> _keys = new ConcurrentDictionary<long, UniqueUserKey>();

        public UniqueUserKey GetUniqueUserById(long userId)
        {
            UniqueUserKey key;
            return _keys.TryGetValue(userId, out key) ? key : null;
        }

        public void Save(UniqueUserKey uniqueUserKey)
        {
            // The indexer overwrites, so saving a second key for the same UserId replaces the
            // first.
            _keys[uniqueUserKey.UserId] = uniqueUserKey;
        }
    }
}
