/*
 * Two-operation contract: Backup returns a string, and Restore takes a file path.
 */
namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    public interface IBackupProcessor
    {
        void Restore(string filePath);
        string Backup();
    }
}
