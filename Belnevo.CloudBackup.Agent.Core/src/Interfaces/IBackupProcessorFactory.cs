/*
 * Supplies an IBackupProcessor for each backup type and task. The settings interface is covariant,
 * so settings typed with concrete configuration classes can be passed to GetProcessor.
 */
using System.Collections.Generic;
using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    public interface IBackupProcessorFactory
    {
        IBackupProcessor GetProcessor(BackupType type, ICrmAgentConnectionSettings<IEncryptionConfiguration, ICrmWebConnectionConfiguration> settings, string taskId, Dictionary<BackupType, AgentInfo> childAgents);
        void NotifyProcessorThatBackupFinished(string fileName, string taskId, BackupType backupType);
    }
}
