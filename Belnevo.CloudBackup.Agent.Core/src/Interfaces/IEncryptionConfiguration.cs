/*
 * Pairs an encryption password with the CryptographicAlgorithm to apply.
 */
using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    public interface IEncryptionConfiguration
    {
        string Password { get; }
        CryptographicAlgorithm CryptographicAlgorithm { get; }
    }
}
