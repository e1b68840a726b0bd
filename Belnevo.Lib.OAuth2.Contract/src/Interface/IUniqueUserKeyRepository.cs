/*
 * Stores and looks up UniqueUserKey records by their numeric user id.
 */
using System.Security;

namespace Belnevo.Lib.OAuth2.Contract.Interface
{
    public interface IUniqueUserKeyRepository
    {
        UniqueUserKey GetUniqueUserById(long userId);
        void Save(UniqueUserKey uniqueUserKey);
    }
}
