/*
 * WCF contract of the backup service. Thirteen of its fourteen operations take a token as their
 * first argument, and only RestoreChildBackupFinished takes none. ServiceKnownType registers
 * Settings with the serializer for the contract's operations, such as ChangeSettings.
 */
using System.Collections.Generic;
using System.ServiceModel;
using Belnevo.CloudBackup.Agent.Core.Model;
using Belnevo.CloudBackup.Agent.Core.Responses;

namespace Belnevo.CloudBackup.Agent.Core.Interfaces
{
    [ServiceContract]
    [ServiceKnownType(typeof(Settings))]
    public interface IBackupService
    {
        [OperationContract]
        GetBackupsResponse GetBackups(string token, BackupType type);

        [OperationContract]
        ResponseBase WarmUp(string token, string bucketId);

        [OperationContract]
        BackupOperationsResponse CreateBackup(string token, BackupType type);

        /// <summary>
        /// The child variants take the main agent and a backupTaskId in place of a backup record.
        /// </summary>
        [OperationContract]
        BackupOperationsResponse CreateChildBackup(string token, BackupType type, AgentInfo mainAgent, string backupTaskId);

        [OperationContract]
        BackupOperationsResponse RestoreBackup(string token, BackupInfo backup);

        /// <summary>
        /// Besides the backup, this takes a map from each backup type to an AgentInfo.
        /// </summary>
        [OperationContract]
        BackupOperationsResponse RestoreMainBackup(string token, BackupInfo backup, Dictionary<BackupType, AgentInfo> agents);

        [OperationContract]
        BackupOperationsResponse RestoreChildBackup(string token, BackupType type, AgentInfo mainAgent, string backupTaskId);

        /// <summary>
        /// Identified only by backup type and task id, with no token.
        /// </summary>
        [OperationContract]
        ResponseBase RestoreChildBackupFinished(BackupType backupType, string backupTaskId);

        [OperationContract]
        GetTasksResponse GetTasks(string token, string[] taskIds, bool addPending);

        [OperationContract]
        ResponseBase ChangeSettings(string token, Settings newSettings);

        [OperationContract]
        ResponseBase UpdateScheduler(string token, IList<SchedulerTask> tasks);

        [OperationContract]
        GetRolesResponse GetRoles(string token);

        [OperationContract]
        GetEncryptionConfigResponse GetEncryptionConfig(string token);

        [OperationContract]
        ResponseBase Disconnect(string token);
    }
}
