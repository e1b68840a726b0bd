/*
 * Contract for the agent-side manager: listing, creating, restoring and warming up backups,
 * reading task status, pushing settings and schedules, and loading, saving, connecting or
 * disconnecting agent records.
 */
using System.Collections.Generic;
using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    public interface IBackupAgentsManager
    {
        IList<BackupInfo> GetBackups(BackupType type);
        string CreateBackup(BackupType type);
        string RestoreBackup(BackupInfo backup);
        string RestoreBackup(BackupType type);
        string WarmUpAndRestoreBackup(BackupInfo backup);
        void WarmUpBackup(string bucketId);
        List<BackupTask> GetTasks(string[] taskIds, bool addPending);
        void ChangeSettings(Settings newSettings);
        /// <summary>
        /// The client scheduler and settings managers call UpdateScheduler and ChangeSettings only
        /// after they have written their local XML file.
        /// </summary>
        void UpdateScheduler(IList<SchedulerTask> tasks);

        AgentInfo[] LoadAgents();
        void SaveAgents(AgentInfo[] agents);
        EncryptionConfiguration GetEncryptionConfig();
        void DisconnectAgent(AgentInfo agent);
        bool ConnectAgent(AgentInfo agent);
    }
}
