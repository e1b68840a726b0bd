// Stand-in for the on-premise backup agent service (WCF BasicHttp IBackupService at http://{server}:{port}/{app}).
// Keeps in memory the sessions, settings, schedule, backups and tasks that the client tells it about.
using System;
using System.Collections.Generic;
using System.Linq;
using System.ServiceModel;
using System.Threading.Tasks;
using Belnevo.CloudBackup.Agent.Core.Interfaces;
using Belnevo.CloudBackup.Agent.Core.Model;
using Belnevo.CloudBackup.Agent.Core.Responses;

namespace Belnevo.CloudBackup.Services
{
    [ServiceBehavior(InstanceContextMode = InstanceContextMode.Single, ConcurrencyMode = ConcurrencyMode.Multiple)]
    public class BackupAgentService : IBackupService
    {
        private static readonly string[] RestorableStatuses = { "Hot", "Verified", "Cold", "Stored", "CoolDown" };
        private readonly object sync = new object();
        private readonly HashSet<string> sessions = new HashSet<string>();
        private readonly List<BackupInfo> backups = new List<BackupInfo>();
        private readonly List<BackupTask> tasks = new List<BackupTask>();
        private readonly Dictionary<string, HashSet<BackupType>> restoresWaiting = new Dictionary<string, HashSet<BackupType>>();
        private readonly GetRolesResponse roles;
        private readonly GetEncryptionConfigResponse encryption;

        /// <param name="types">The backup types this agent can do; Full makes it the main agent.</param>
        public BackupAgentService(IEnumerable<BackupType> types, CryptographicAlgorithm algorithm, string password)
        {
            var t = new HashSet<BackupType>(types);
            roles = new GetRolesResponse
            {
                MainAgent = t.Contains(BackupType.Full), CanBackupWin = t.Contains(BackupType.Win), CanBackupWebSite = t.Contains(BackupType.WebSite),
                CanBackupDesignerSite = t.Contains(BackupType.DesignerSite), CanBackupCrmDatabase = t.Contains(BackupType.CrmDatabase),
                CanBackupDesignerDatabase = t.Contains(BackupType.DesignerDatabase)
            };
            encryption = new GetEncryptionConfigResponse { CryptographicAlgorithm = algorithm, Password = password };
        }

        public Settings Settings { get; private set; }

        public IList<SchedulerTask> Scheduler { get; private set; } = new List<SchedulerTask>();

        public GetBackupsResponse GetBackups(string token, BackupType type)
        {
            lock (Check(token)) return new GetBackupsResponse { Backups = backups.Where(b => b.Type == type).ToList() };
        }

        public ResponseBase WarmUp(string token, string bucketId)
        {
            lock (Check(token))
            {
                var cold = backups.Where(b => b.BucketId == bucketId).ToList();
                if (cold.Count == 0) throw new FaultException("Backup " + bucketId + " not found.");
                cold.ForEach(b => b.Status = "Hot");
                return new ResponseBase();
            }
        }

        public BackupOperationsResponse CreateBackup(string token, BackupType type)
        {
            return CreateChildBackup(token, type, null, null);
        }

        public BackupOperationsResponse CreateChildBackup(string token, BackupType type, AgentInfo mainAgent, string backupTaskId)
        {
            lock (Check(token))
            {
                if (!roles.CanDoBackup(type)) throw new FaultException("This agent cannot back up " + type + ".");
                var id = Guid.NewGuid().ToString("N");
                var now = DateTime.Now;
                var name = type + now.ToString("-yyyyMMdd-HHmmss") + ".zip" + (string.IsNullOrEmpty(encryption.Password) ? "" : BackupInfo.EncryptedExtension);
                var backup = new BackupInfo { Name = name, Created = now, Type = type, Status = "Hot", BucketId = backupTaskId ?? id };
                backups.Add(backup);
                return new BackupOperationsResponse { TaskId = AddTask(id, BackupOperation.Backup, type, backup, BackupOperationStatus.Done, null) };
            }
        }

        public BackupOperationsResponse RestoreBackup(string token, BackupInfo backup)
        {
            lock (Check(token)) return new BackupOperationsResponse { TaskId = Restore(backup.Type, Find(backup), null) };
        }

        public BackupOperationsResponse RestoreMainBackup(string token, BackupInfo backup, Dictionary<BackupType, AgentInfo> agents)
        {
            lock (Check(token))
            {
                var found = Find(backup);
                var id = Restore(backup.Type, found, found == null ? (BackupOperationStatus?)null : BackupOperationStatus.Restoring);
                if (found != null) restoresWaiting[id] = new HashSet<BackupType>(agents.Keys);
                return new BackupOperationsResponse { TaskId = id };
            }
        }

        public BackupOperationsResponse RestoreChildBackup(string token, BackupType type, AgentInfo mainAgent, string backupTaskId)
        {
            string id;
            lock (Check(token))
            {
                if (!roles.CanDoBackup(type)) throw new FaultException("This agent cannot restore " + type + ".");
                id = Restore(type, backups.Where(b => b.Type == type && RestorableStatuses.Contains(b.Status)).OrderByDescending(b => b.Created).FirstOrDefault(), null);
            }

            // Once its part is done the child tells the main agent, as the agents do among themselves (after the reply:
            // Mono's WCF does not serve a call made from inside another).
            Task.Run(() =>
            {
                var factory = new ChannelFactory<IBackupService>(new BasicHttpBinding(), new EndpointAddress(mainAgent.GetServiceUrl()));
                try { factory.CreateChannel().RestoreChildBackupFinished(type, backupTaskId); }
                finally { factory.Abort(); }
            });
            return new BackupOperationsResponse { TaskId = id };
        }

        public ResponseBase RestoreChildBackupFinished(BackupType backupType, string backupTaskId)
        {
            lock (sync)
            {
                HashSet<BackupType> waiting;
                if (!restoresWaiting.TryGetValue(backupTaskId, out waiting) || !waiting.Remove(backupType))
                    throw new FaultException("No restore " + backupTaskId + " waits for " + backupType + ".");
                if (waiting.Count == 0)
                {
                    var task = tasks.First(t => t.Id == backupTaskId);
                    task.Status = BackupOperationStatus.Done;
                    task.Updated = DateTime.Now;
                }

                return new ResponseBase();
            }
        }

        public GetTasksResponse GetTasks(string token, string[] taskIds, bool addPending)
        {
            lock (Check(token))
                return new GetTasksResponse
                {
                    Tasks = tasks.Where(t => (taskIds ?? new string[0]).Contains(t.Id)
                        || addPending && t.Status != BackupOperationStatus.Done && t.Status != BackupOperationStatus.Error).ToList()
                };
        }

        public ResponseBase ChangeSettings(string token, Settings newSettings)
        {
            lock (sync)
            {
                // An empty token is a new client connecting: it gets a session token back.
                var newToken = string.IsNullOrEmpty(token) ? Guid.NewGuid().ToString("N") : null;
                if (newToken != null) sessions.Add(newToken);
                else Check(token);
                Settings = newSettings;
                return new ResponseBase { NewToken = newToken };
            }
        }

        public ResponseBase UpdateScheduler(string token, IList<SchedulerTask> tasks)
        {
            lock (Check(token)) Scheduler = tasks.ToList();
            return new ResponseBase();
        }

        public GetRolesResponse GetRoles(string token)
        {
            lock (Check(token)) return roles;
        }

        public GetEncryptionConfigResponse GetEncryptionConfig(string token)
        {
            lock (Check(token)) return encryption;
        }

        public ResponseBase Disconnect(string token)
        {
            lock (Check(token)) sessions.Remove(token);
            return new ResponseBase();
        }

        private object Check(string token)
        {
            lock (sync)
                if (token == null || !sessions.Contains(token)) throw new FaultException("Unknown or ended session.");
            return sync;
        }

        private BackupInfo Find(BackupInfo backup)
        {
            return backups.Where(b => b.Type == backup.Type && b.Name == backup.Name && (backup.BucketId == null || b.BucketId == backup.BucketId))
                .FirstOrDefault(b => RestorableStatuses.Contains(b.Status));
        }

        private string Restore(BackupType type, BackupInfo backup, BackupOperationStatus? status)
        {
            return AddTask(Guid.NewGuid().ToString("N"), BackupOperation.Restore, type, backup,
                backup == null ? BackupOperationStatus.Error : status ?? BackupOperationStatus.Done, backup == null ? "No restorable backup found." : null);
        }

        private string AddTask(string id, BackupOperation operation, BackupType type, BackupInfo backup, BackupOperationStatus status, string error)
        {
            var now = DateTime.Now;
            tasks.Add(new BackupTask { Id = id, Operation = operation, Created = now, Updated = now, Type = type, Status = status, Error = error, Info = backup });
            return id;
        }
    }
}
