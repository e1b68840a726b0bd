/*
 * File-to-file encryption and decryption, each keyed by a password string.
 */
namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    public interface ICryptographicService
    {
        void DecryptFile(string inputFilename, string outputFilename, string password);
        void EncryptFile(string inputFilename, string outputFilename, string password);
    }
}
