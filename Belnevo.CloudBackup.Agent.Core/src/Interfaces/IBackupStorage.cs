/*
 * One backup store. CanSaveBackup and CanLoadBackup report what it supports, SaveBackup turns a
 * local file into a BackupInfo, and LoadBackup returns a string for one.
 */
using System.Collections.Generic;
using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    public interface IBackupStorage
    {
        bool CanSaveBackup { get; }
        bool CanLoadBackup { get; }

        IReadOnlyCollection<BackupInfo> GetList(BackupType backupType);
        string LoadBackup(BackupInfo backupInfo);
        BackupInfo SaveBackup(string filePath, BackupType backupType);
    }
}
