/*
 * Pairs a client number and timestamp with the user's UniqueUserKey.
 */
namespace Belnevo.Lib.OAuth2.Contract
{
    public class TokenData
    {
        public long ClientNumber { get; set; }
        public long Timestamp { get; set; }
        public UniqueUserKey UniqueUserKey { get; set; }
    }
}
