/*
 * Contract for producing new UniqueUserKey instances, taking a handshake-secret flag.
 */
namespace Belnevo.Lib.OAuth2.Contract.Interface
{
    public interface IUniqueUserSeeder
    {
        UniqueUserKey CreateUniqueUserKey(bool withHandshakeSecret);
    }
}
