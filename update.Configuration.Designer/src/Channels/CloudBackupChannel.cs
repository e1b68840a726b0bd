/*
 * Fronts backup management and on-demand test environments for the designer. Settings, schedules,
 * backups and agents go through managers from BackupManagersFactory, while virtual machine calls
 * build an OnDemandServiceClient with a freshly fetched token each time. Most methods return
 * anonymous objects with error or success fields, and several report success unconditionally once
 * the call returns without throwing. GetFields instead streams CRM field metadata through the
 * channel writer.
 */
using update.Configuration.Designer.Lib;
using update.Web.Base.Contracts.Channels;
using Belnevo.CloudBackup.Agent.Core;
using Belnevo.CloudBackup.Agent.Core.Model;
using System.Collections.Generic;
using System.Linq;
using Belnevo.CloudBackup.OnDemand.Contracts;
using Belnevo.CloudBackup.OnDemand.Contracts.Model;
using update.Lib;
using System.Configuration;
using System;
using update.Lib.ComponentModel;
using System.Globalization;
using update.Crm.Core.Contracts;

namespace update.Configuration.Designer.Channels
{
    using Settings = Belnevo.CloudBackup.Agent.Core.Model.Settings;
    [Channel]
    public class CloudBackupChannel : Channel
    {
        [ChannelMethod]
        internal void SaveSettings(Settings settings)
        {
            BackupManagersFactory.CreateSettingsManager().SaveSettings(settings);
        }

        [ChannelMethod]
        internal SchedulerTask[] SaveScheduler(SchedulerTask[] tasks)
        {
            BackupManagersFactory.CreateSchedulerManager().SaveSchedulerTasks(tasks);
            // The same array that was passed in is echoed back to the caller.
            return tasks;
        }

        [ChannelMethod]
        internal object CreateBackup(BackupType type)
        {
            // Whatever the manager's CreateBackup returns is wrapped as the error field.
            return new { error = BackupManagersFactory.CreateAgentsManager().CreateBackup(type) };
        }

        [ChannelMethod]
        internal object RestoreBackup(BackupType type, string name)
        {
            return new { error = BackupManagersFactory.CreateAgentsManager().RestoreBackup(new BackupInfo { Type = type, Name = name }) };
        }

        [ChannelMethod]
        internal object WarmUpAndRestoreBackup(BackupType type, string name)
        {
            // Status Cold is set on the backup info before the warm-up-and-restore call.
            return new { error = BackupManagersFactory.CreateAgentsManager().WarmUpAndRestoreBackup(new BackupInfo { Type = type, Name = name, Status = "Cold" }) };
        }

        [ChannelMethod]
        internal object WarmUpBackup(string id)
        {
            BackupManagersFactory.CreateAgentsManager().WarmUpBackup(id);
            // success is always true here; a failure can surface only as an exception from
            // WarmUpBackup.
            return new { success = true, error = string.Empty };
        }

        [ChannelMethod]
        internal object RemoveAgent(AgentInfo agent)
        {
            var manager = BackupManagersFactory.CreateAgentsManager();
            // Agents are matched with object.Equals against the caller's instance. A match is
            // disconnected and removed from the loaded list, and the whole remaining list is saved
            // back. With no match, nothing is saved and the error reads Agent not found.
            var agents = manager.LoadAgents().ToList();
            var agentToRemove = agents.FirstOrDefault(a => Equals(a, agent));
            if (agentToRemove != null)
            {
                manager.DisconnectAgent(agentToRemove);
                agents.Remove(agentToRemove);
                manager.SaveAgents(agents.ToArray());
            }
            return new { success = agentToRemove != null, error = agentToRemove == null ? "Agent not found." : string.Empty };
        }

        [ChannelMethod]
        internal object AddAgent(AgentInfo agent)
        {
            var agentAdded = BackupManagersFactory.CreateAgentsManager().ConnectAgent(agent);
            // A false result from ConnectAgent is reported as the agent already being added.
            return new { success = agentAdded, error = !agentAdded ? "Agent already added." : string.Empty };
        }

        [ChannelMethod]
        internal object GetTasks(string[] ids)
        {
            // These description maps translate each task's status and type enum values into
            // display text for the response.
            var types = EnumTools.GetDescriptions<BackupType>();
            var statuses = EnumTools.GetDescriptions<BackupOperationStatus>();

            // Tasks without Info get an empty name.
            return new
            {
                items = BackupManagersFactory.CreateAgentsManager().GetTasks(ids, true).Select(task =>
                    new
                    {
                        task.Id,
                        task.Created,
                        task.Updated,
                        Status = statuses[task.Status],
                        Operation = task.Operation.ToString(),
                        Type = types[task.Type],
                        Name = task.Info != null ? task.Info.DisplayName : string.Empty,
                        task.Error
                    })
            };
        }

        [ChannelMethod]
        internal object GetTestEnvironments()
        {
            var token = CloudBackupsTools.GetToken();
            var apiClient = new OnDemandServiceClient(CloudBackupsTools.GetOnDemandServiceUri());

            return new
            {
                items = apiClient.GetAll(token)
            };
        }

        [ChannelMethod]
        internal object GetBackups()
        {
            // Only full backups are listed. Example: status Stored shows as Cold and allows both
            // VM creation and restore; WarmUp shows as Warming up and allows neither; Verified
            // shows as Done and allows restore but not VM creation.
            var backups = BackupManagersFactory.CreateAgentsManager().GetBackups(BackupType.Full).Select(x => new
            {
                x.Name,
                x.BucketId,
                x.DisplayName,
                x.Created,
                CanCreateVm = x.Status == "Cold" || x.Status == "Stored",
                CanRestore = new[] { "Hot", "Verified", "Cold", "Stored", "CoolDown" }.Contains(x.Status),
                Status = x.Status == "Verified" ? "Done" :
                         x.Status == "Stored" ? "Cold" :
                         x.Status == "WarmUp" ? "Warming up" : x.Status,
            }).ToList<object>();

            // The list is keyed by BackupType.Full, the only type filled in.
            return new Dictionary<BackupType, IList<object>> { { BackupType.Full, backups } };
        }

        [ChannelMethod]
        internal object AddVm(CreateModel vm)
        {
            var token = CloudBackupsTools.GetToken();
            var apiClient = new OnDemandServiceClient(CloudBackupsTools.GetOnDemandServiceUri());

            var backupsManager = BackupManagersFactory.CreateAgentsManager();

            // SingleOrDefault throws if more than one full backup shares the requested bucket id.
            // The encryption config is sent only when the matching backup is encrypted; with no
            // match or an unencrypted backup, null is sent.
            var backup = backupsManager.GetBackups(BackupType.Full).SingleOrDefault(x => x.BucketId == vm.BackupId);
            if (backup != null && backup.IsEncrypted)
            {
                apiClient.Create(vm, (EncryptionModel)backupsManager.GetEncryptionConfig(), token, true);
            }
            else
            {
                apiClient.Create(vm, null, token, true);
            }

            return new { success = true, error = string.Empty };
        }

        [ChannelMethod]
        internal object StartVm(long id)
        {
            // Start, stop and delete share one shape: get a token, build a client, call by id, and
            // return success unconditionally.
            var token = CloudBackupsTools.GetToken();
            var apiClient = new OnDemandServiceClient(CloudBackupsTools.GetOnDemandServiceUri());
            apiClient.Start(id, token);

            return new { success = true, error = string.Empty };
        }

        [ChannelMethod]
        internal object StopVm(long id)
        {
            var token = CloudBackupsTools.GetToken();
            var apiClient = new OnDemandServiceClient(CloudBackupsTools.GetOnDemandServiceUri());
            apiClient.Stop(id, token);

            return new { success = true, error = string.Empty };
        }

        [ChannelMethod]
        internal object DeleteVm(long id)
        {
            var token = CloudBackupsTools.GetToken();
            var apiClient = new OnDemandServiceClient(CloudBackupsTools.GetOnDemandServiceUri());
            apiClient.Delete(id, token);

            return new { success = true, error = string.Empty };
        }

        [ChannelMethod]
        public void GetFields(IChannelWriter writer, string infoAreaId)
        {
            // Authenticates with the application's configured CRM web credentials before reading
            // the fields of the given info area.
            var crmAdmin = new CrmAdministrationClient(Application.CrmWebUrl);
            crmAdmin.Authenticate(Application.CrmWebUserName, Application.CrmWebPassword);

            var fields = crmAdmin.GetFields(infoAreaId);

            // Writes a fieldData element with one child per field, named by its id in invariant
            // culture and holding the id, label and SQL name.
            writer.WriteElementStart("fieldData");
            foreach (var field in fields)
            {
                writer.WriteElementStart(field.FieldId.ToString(CultureInfo.InvariantCulture));
                writer.Write("fieldId", field.FieldId);
                writer.Write("fielName", field.Label);
                writer.Write("sqlName", field.SqlName);
                writer.WriteElementEnd();
            }
            writer.WriteElementEnd();
        }
    }
}
