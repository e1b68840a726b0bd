/*
 * Creates an IX509StoreProxy for a given store name and location.
 */
using System.Security.Cryptography.X509Certificates;

namespace Belnevo.Lib.Security.Handshake.Contract
{
    public interface IX509StoreProvider
    {
        IX509StoreProxy Create(StoreName storeName, StoreLocation storeLocation);
    }
}
