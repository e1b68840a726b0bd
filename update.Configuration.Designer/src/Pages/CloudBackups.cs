/*
 * Builds the Cloud Backups designer page and, once the authorization service grants cloud-backup
 * access, writes one JSON root element named "model" into the response. GetServiceAvailability
 * asks for a security token, keeps it in the session and sets IsServiceAvailable. WriteScripts
 * checks that flag, so the availability check has to finish earlier in the request or nothing is
 * written. WriteScripts then opens "model" and calls the Write helpers in a fixed order, each
 * adding its part to the same writer: settings, enum lookups, scheduler tasks, agents, backups,
 * tasks, on-demand versions, test environments and info areas. Failures while loading backups,
 * tasks, versions or environments are caught, so the rest of the model is still written.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using System.Web.UI;
using System.Web.UI.WebControls;
using Belnevo.CloudBackup.Agent.Core;
using Belnevo.CloudBackup.Agent.Core.Interfaces;
using Belnevo.CloudBackup.Agent.Core.Model;
using Belnevo.CloudBackup.AuthService.Client;
using Belnevo.CloudBackup.AuthService.Interoperation.Contract;
using Belnevo.CloudBackup.OnDemand.Contracts;
using Belnevo.CloudBackup.OnDemand.Contracts.Model;
using update.Configuration.Dao;
using update.Configuration.Designer.Lib;
using update.Configuration.Entities;
using update.Lib;
using update.Lib.ComponentModel;
using update.Web.Base.Channels;
using update.Web.Base.Channels.FeedWriters;
using update.Web.Base.Contracts.Channels;
using Table = update.Configuration.Entities.Table;

namespace update.Configuration.Designer.Pages
{
    using Settings = Belnevo.CloudBackup.Agent.Core.Model.Settings;
    /// <summary>
    /// Page whose output depends on per-instance state: IsServiceAvailable is set by
    /// GetServiceAvailability and read by WriteScripts within the same request.
    /// </summary>
    public class CloudBackups : DesignerPage
    {
        public CloudBackups()
        {
            // Starts unavailable, so WriteScripts writes nothing unless the token check below
            // succeeds first.
            IsServiceAvailable = false;
        }

        /// <summary>
        /// Only GetServiceAvailability changes this; the private setter keeps markup and subclasses
        /// from forcing it on.
        /// </summary>
        protected bool IsServiceAvailable { get; private set; }

        protected override void OnLoad(EventArgs e)
        {
            base.OnLoad(e);

            PageTitle = "Cloud Backups";
        }

        /// <summary>
        /// Returns true only when the serial number and auth endpoint are both non-empty, the token
        /// request completes, and the response is non-null with CanAccessCloudBackup set. An
        /// exception from the request is swallowed and leaves the flag unchanged, which is false on
        /// a fresh page.
        /// </summary>
        protected async Task<bool> GetServiceAvailability()
        {
            // Handed to the client as a number of seconds (10.0).
            var timeout = TimeSpan.FromSeconds(10);
            var serialNumber = update.Lib.ComponentModel.Application.SerialNumber;
            var instanceId = update.Lib.ComponentModel.Application.AuthServiceEndpoint;
            // The continuation after the await may run on another thread, which has no request
            // and so no session of its own (as on Mono); the token goes to the request's session.
            var session = Session;

            // With either value missing, no request is made and the method returns the current
            // flag, false by default.
            if (!string.IsNullOrEmpty(serialNumber) && !string.IsNullOrEmpty(instanceId))
            {
                try
                {
                    var client = new AuthServiceClient(instanceId, timeout.TotalSeconds);
                    var response = await client.RequestSecurityTokenAsync(serialNumber);
                    // A null response counts as unavailable instead of failing on the property
                    // access.
                    IsServiceAvailable = response != null && response.CanAccessCloudBackup;
                    if (IsServiceAvailable)
                    {
                        // The token is kept only when access is granted; WriteScripts later calls
                        // CloudBackupsTools.GetToken before asking the on-demand service for
                        // environments.
                        CloudBackupsTools.SaveToken(session, response.SecurityToken);
                    }
                }
                catch (Exception)
                {
                }
            }

            return IsServiceAvailable;
        }

        protected void WriteScripts()
        {
            // Leaves Response untouched when the flag is false, so the page gets no model unless
            // GetServiceAvailability returned true earlier in this request.
            if (!IsServiceAvailable) return;
            // backup settings model
            var settings = BackupManagersFactory.CreateSettingsManager().LoadSettings();
            // Sorted by TriggerDescription so the scheduler list reaches the page in a stable
            // order.
            var schedulerTasks =
                BackupManagersFactory.CreateSchedulerManager()
                    .ReadSchedulerTasks()
                    .OrderBy(t => t.TriggerDescription)
                    .ToArray();

            // Built once and reused for both the versions and the environments calls below.
            var onDemandClient = new OnDemandServiceClient(CloudBackupsTools.GetOnDemandServiceUri());
           
            // The writer streams straight into Response.Output. Settings, enums, scheduler tasks,
            // agents and info areas are written outside any try block, so an exception in one of
            // them leaves the model part-written.
            using (var writer = new JsonWriter(Response.Output) { EmitRootAsVar = true })
            {
                writer.WriteElementStart("model");
                WriteSettings(writer, settings);
                WriteEnums(writer);
                WriteSchedulerTasks(writer, schedulerTasks);

                // The same manager serves agents, backups and tasks.
                var agentsManager = BackupManagersFactory.CreateAgentsManager();

                WriteAgents(writer, agentsManager);

                // Collects one sentence per failed section. A failure there leaves that key out of
                // the model, unlike versions and environments, which fall back to empty arrays.
                var errorMessage = string.Empty;
                try
                {
                    // Only database backups are requested. WriteBackups writes one array per
                    // dictionary key, so the array is named "CrmDatabase".
                    var backups = new Dictionary<BackupType, IList<BackupInfo>>
                    {
                        { BackupType.CrmDatabase, agentsManager.GetBackups(BackupType.CrmDatabase) }
                    };
                    // Only reached when GetBackups returned; otherwise no "backups" element is
                    // written.
                    WriteBackups(writer, backups);
                }
                catch
                {
                    errorMessage += "Error while loading backups. ";
                }

                try
                {
                    var tasksList = agentsManager.GetTasks(new string[0], true);
                    // Written only after GetTasks returned without throwing.
                    WriteTasks(writer, tasksList);
                }
                catch
                {
                    errorMessage += "Error while loading tasks. ";
                }

                try
                {
                    // Versions come straight from the on-demand service and are written as raw
                    // JSON.
                    WriteOnDemandVersions(writer, onDemandClient.GetVersions());
                }
                catch
                {
                    // An empty array is written on failure, so the page always finds the
                    // onDemandVersions key.
                    WriteOnDemandVersions(writer, new string[0]);
                }

                try
                {
                    var token = CloudBackupsTools.GetToken();
                    var environments = onDemandClient.GetAll(token);
                    WriteTestEnvironments(writer, environments);
                }
                catch
                {
                    // Likewise an empty array keeps the "vms" key present when the token or the
                    // service call fails.
                    WriteTestEnvironments(writer, new TestEnvironment[0]);
                }

                // Info areas are written whatever happened above.
                WriteInfoArea(writer);

                if (!string.IsNullOrEmpty(errorMessage))
                {
                    // Written only when a section failed. For example, both failing gives "Error
                    // while loading backups. Error while loading tasks. Please check that ..." as
                    // the error field.
                    writer.Write("error", errorMessage + "Please check that backuping service is available and make sure that agents settings is correct.");
                }

                // Closes the "model" element opened at the start.
                writer.WriteElementEnd();
            }
        }

        /// <summary>
        /// Writes agentsModel as an object holding an agents array with server name, port and app
        /// name per agent. LoadAgents runs outside any try block, so its exceptions propagate out
        /// of WriteScripts.
        /// </summary>
        private static void WriteAgents(IChannelWriter writer, IBackupAgentsManager agentsManager)
        {
            var agentsList = agentsManager.LoadAgents();
            writer.WriteElementStart("agentsModel");
            writer.WriteArrayStart("agents");
            foreach (var agent in agentsList)
            {
                writer.WriteElementStart();
                writer.Write("serverName", agent.ServerName);
                writer.Write("serverPort", agent.ServerPort);
                writer.Write("appName", agent.AppName);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
            writer.WriteElementEnd();
        }

        /// <summary>
        /// Serializes the whole array with the library serializer, dates as ISO 8601, and inserts
        /// the text verbatim under schedulerTasks through WriteRaw. Its field layout therefore
        /// follows SchedulerTask's serializable members rather than hand-picked keys.
        /// </summary>
        private static void WriteSchedulerTasks(IChannelWriter writer, SchedulerTask[] schedulerTasks)
        {
            using (var stringWriter = new StringWriter())
            {
                var jsonWriter = new update.Lib.Web.Json.JsonWriter(stringWriter) { DateTimeSerializationKind = update.Lib.Web.Json.JsonDateTimeSerializationKind.Iso08601 };
                new update.Lib.Web.Json.Serialization.JsonSerializer().Serialize(jsonWriter, schedulerTasks, typeof(SchedulerTask[]));
                var serializedValue = stringWriter.ToString();
                writer.WriteRaw("schedulerTasks", serializedValue);
            }
        }

        /// <summary>
        /// Writes four id/name lookup arrays. Each id is the enum member name from ToString and
        /// each name is the description EnumTools returns for it.
        /// </summary>
        private static void WriteEnums(IChannelWriter writer)
        {
            writer.WriteArrayStart("backupTypes");
            // Only the CrmDatabase backup type is exposed, matching the single type loaded in
            // WriteScripts.
            foreach (var backupType in EnumTools.GetDescriptions<BackupType>().Where(d => d.Key == BackupType.CrmDatabase))
            {
                writer.WriteElementStart();
                writer.Write("id", backupType.Key.ToString());
                writer.Write("name", backupType.Value);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();

            writer.WriteArrayStart("backupStatus");
            // Status, scheduler task type and operation lookups are not filtered; every described
            // value is written.
            foreach (var backupStatus in EnumTools.GetDescriptions<BackupOperationStatus>())
            {
                writer.WriteElementStart();
                writer.Write("id", backupStatus.Key.ToString());
                writer.Write("name", backupStatus.Value);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();

            writer.WriteArrayStart("schedulerTaskTypes");
            foreach (var schedulerTaskType in EnumTools.GetDescriptions<SchedulerTaskType>())
            {
                writer.WriteElementStart();
                writer.Write("id", schedulerTaskType.Key.ToString());
                writer.Write("name", schedulerTaskType.Value);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();

            writer.WriteArrayStart("backupOperationTypes");
            foreach (var op in EnumTools.GetDescriptions<BackupOperation>())
            {
                writer.WriteElementStart();
                writer.Write("id", op.Key.ToString());
                writer.Write("name", op.Value);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Writes a backups object with one array per dictionary key, each sorted newest first by
        /// Created.
        /// </summary>
        private static void WriteBackups(IChannelWriter writer, Dictionary<BackupType, IList<BackupInfo>> backupsDictionary)
        {
            writer.WriteElementStart("backups");
            foreach (var pair in backupsDictionary)
            {
                writer.WriteArrayStart(pair.Key.ToString());
                foreach (var item in pair.Value.OrderByDescending(b => b.Created))
                {
                    // Maps the service status to a display label: Verified becomes Done, Stored
                    // becomes Cold, WarmUp becomes Warming up, and anything else passes through,
                    // e.g. Hot stays Hot.
                    var statusName = item.Status == "Verified"
                        ? "Done"
                        : item.Status == "Stored" ? "Cold" : item.Status == "WarmUp" ? "Warming up" : item.Status;

                    writer.WriteElementStart();
                    // The page identifies a backup by Name and shows DisplayName.
                    writer.Write("id", item.Name);
                    writer.Write("bucketId", item.BucketId);
                    writer.Write("name", item.DisplayName);
                    writer.Write("status", statusName);
                    writer.Write("created", item.Created);
                    // isCold and canRestore test the raw status, not statusName. A Stored backup
                    // gets status Cold, isCold true and canRestore true; a WarmUp backup gets
                    // canRestore false.
                    writer.Write("isCold", item.Status == "Cold" || item.Status == "Stored");
                    writer.Write("canRestore", new[] { "Hot", "Verified", "Cold", "Stored", "CoolDown" }.Contains(item.Status));
                    writer.WriteElementEnd();
                }
                writer.WriteArrayEnd();
            }
            writer.WriteElementEnd();
        }

        /// <summary>
        /// Always writes the tasks array, empty when there are no tasks; the description lookups
        /// are built only when at least one task exists.
        /// </summary>
        private static void WriteTasks(IChannelWriter writer, IList<BackupTask> tasks)
        {
            writer.WriteArrayStart("tasks");
            if (tasks.Count > 0)
            {
                // The type lookup holds every backup type, as the channel's task list does.
                var backupTypesDictionary = EnumTools.GetDescriptions<BackupType>();
                var backupStatusDictionary = EnumTools.GetDescriptions<BackupOperationStatus>();

                foreach (var item in tasks)
                {
                    writer.WriteElementStart();
                    writer.Write("id", item.Id);
                    writer.Write("created", item.Created);
                    writer.Write("updated", item.Updated);
                    // Status and type are written as their descriptions, while operation below is
                    // the enum member name.
                    writer.Write("status", backupStatusDictionary[item.Status]);
                    writer.Write("operation", item.Operation.ToString());
                    writer.Write("type", backupTypesDictionary[item.Type]);
                    // A task without Info gets an empty name rather than null.
                    writer.Write("name", item.Info != null ? item.Info.DisplayName : string.Empty);
                    writer.Write("error", item.Error);
                    writer.WriteElementEnd();
                }
            }
            writer.WriteArrayEnd();
        }

        /// <summary>
        /// Writes every public instance property of Settings by reflection, so a new property
        /// appears in the model without changes here. An IList&lt;BackupStorageType&gt; becomes an
        /// array of member names; any other value becomes a string.
        /// </summary>
        private static void WriteSettings(IChannelWriter writer, Settings settings)
        {
            writer.WriteElementStart("settings");

            var properties = typeof(Settings).GetProperties(System.Reflection.BindingFlags.Public | System.Reflection.BindingFlags.Instance);
            foreach (var property in properties)
            {
                var val = property.GetValue(settings);
                // This type test is what separates the storage list from scalar properties.
                if (val is IList<BackupStorageType>)
                {
                    writer.WriteArrayStart(property.Name);
                    foreach (var item in val as IList<BackupStorageType>)
                    {
                        writer.Write(item.ToString());
                    }
                    writer.WriteArrayEnd();
                }
                else
                {
                    // Null becomes an empty string. Otherwise ToString is used, e.g. 30 is written
                    // as "30" and true as "True".
                    var stringVal = val != null ? val.ToString() : string.Empty;
                    writer.Write(property.Name, stringVal);
                }
            }

            // Only BelnevoCloud and Folder are offered as storage choices. "checked" is false when
            // StorageTypes is null.
            var validStorageTypes = new [] {BackupStorageType.BelnevoCloud, BackupStorageType.Folder};
            writer.WriteArrayStart("backupStorageTypes");
            foreach (var op in EnumTools.GetDescriptions<BackupStorageType>().Where(p => validStorageTypes.Contains(p.Key)))
            {
                writer.WriteElementStart();
                writer.Write("id", op.Key.ToString());
                writer.Write("name", op.Value);
                writer.Write("checked", settings.StorageTypes != null && settings.StorageTypes.Contains(op.Key));
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();

            // Every CryptographicAlgorithm value is offered, without filtering and without a
            // checked flag.
            writer.WriteArrayStart("ecnryptionTypes");
            foreach (var op in EnumTools.GetDescriptions<CryptographicAlgorithm>())
            {
                writer.WriteElementStart();
                writer.Write("id", op.Key.ToString());
                writer.Write("name", op.Value);
                writer.WriteElementEnd();
            }
            writer.WriteArrayEnd();

            writer.WriteElementEnd();
        }

        /// <summary>
        /// Same raw-serialization pattern as WriteSchedulerTasks, written under the key
        /// onDemandVersions.
        /// </summary>
        private void WriteOnDemandVersions(IChannelWriter writer, string[] versions)
        {
            using (var stringWriter = new StringWriter())
            {
                var jsonWriter = new update.Lib.Web.Json.JsonWriter(stringWriter) { DateTimeSerializationKind = update.Lib.Web.Json.JsonDateTimeSerializationKind.Iso08601 };
                new update.Lib.Web.Json.Serialization.JsonSerializer().Serialize(jsonWriter, versions, typeof(string[]));
                var serializedValue = stringWriter.ToString();
                writer.WriteRaw("onDemandVersions", serializedValue);
            }
        }

        /// <summary>
        /// Same raw-serialization pattern, written under the key "vms".
        /// </summary>
        private static void WriteTestEnvironments(IChannelWriter writer, TestEnvironment[] environments)
        {
            using (var stringWriter = new StringWriter())
            {
                var jsonWriter = new update.Lib.Web.Json.JsonWriter(stringWriter) { DateTimeSerializationKind = update.Lib.Web.Json.JsonDateTimeSerializationKind.Iso08601 };
                new update.Lib.Web.Json.Serialization.JsonSerializer().Serialize(jsonWriter, environments, typeof(TestEnvironment[]));
                var serializedValue = stringWriter.ToString();
                writer.WriteRaw("vms", serializedValue);
            }
        }

        /// <summary>
        /// Writes tableId as -1, the tables of the session's vertical as infoAreas, and the
        /// session's TargetApplication.
        /// </summary>
        private void WriteInfoArea(IChannelWriter writer)
        {
            writer.Write("tableId", -1);
            // A null result from FindInVertical is replaced by an empty collection, so Serialize
            // always receives a collection.
            IEntityCollection<Table> tables = CreateDao<TableDao>().FindInVertical(Session.VerticalId, false) ??
                                              EntityCollection.Create<Table>();
            ChannelTools.Serialize(writer, "infoAreas", tables, null);
            writer.Write("targetApplication", Session.TargetApplication);
        }
    }
}
