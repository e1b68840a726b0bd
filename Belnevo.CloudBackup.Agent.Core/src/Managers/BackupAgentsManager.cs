namespace Belnevo.CloudBackup.Agent.Core.Managers
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;

    using Belnevo.CloudBackup.Agent.Core.Interfaces;
    using Belnevo.CloudBackup.Agent.Core.Model;
    using Belnevo.CloudBackup.Agent.Core.Responses;

    /// <summary>
    /// Controls available agents
    /// </summary>
    internal class BackupAgentsManager : ManagerBase, IBackupAgentsManager
    {
        #region constants

        /// <summary>
        /// Lock for the file access
        /// </summary>
        /// <remarks>Static to have the same value for all class instances</remarks>
        private static readonly object FilesLock = new object();

        /// <summary>
        /// Stores the file path for the backup agents list
        /// </summary>
        /// <remarks>The field is cached to prevent the re-creation every request</remarks>
        private static string agentsFilePath = null;

        #endregion

        #region properties
        /// <summary>
        /// Gets or sets the configuration file 
        /// </summary>
        public static string AgentsFilePath
        {
            get
            {
                // The path is built lazily from SettingsFolder on first use and then cached for
                // all instances. Setting it to null makes it build again.
                return agentsFilePath ?? (agentsFilePath = Path.Combine(SettingsFolder, "agents.xml"));
            }

            set
            {
                agentsFilePath = value;
            }
        }
        #endregion

        #region methods

        #region IBackupAgentsManager

        /// <summary>
        /// Obtains the backup registered for the agent
        /// </summary>
        /// <param name="type">The backup type to obtain</param>
        /// <returns>The list of backups</returns>
        public IList<BackupInfo> GetBackups(BackupType type)
        {
            // Each call reads the agents file again, so changes written by other calls are picked
            // up.
            var agents = this.LoadAgents();
            if (agents.Length == 0)
            {
                return new BackupInfo[0];
            }

            // Only the first agent in the file is asked for the list of backups.
            var service = new BackupServiceClient(agents[0].GetServiceUrl());
            var result = service.GetBackups(agents[0].Token, type);

            this.UpdateSecutityToken(result, agents[0]);

            return result.Backups;
        }

        /// <summary>
        /// Updates the stored agent token with new value if needed.
        /// </summary>
        /// <param name="result">The result to get new token</param>
        /// <param name="agent">The agent to update token</param>
        private void UpdateSecutityToken(ResponseBase result, AgentInfo agent)
        {
            if (result == null || agent == null || string.IsNullOrEmpty(result.NewToken))
            {
                return;
            }

            // The file is reloaded and the agent is found again with Equals. This way the token
            // update is written over the current contents of the file, not over a copy the caller
            // may hold.
            lock (FilesLock)
            {
                var agents = this.LoadAgents();
                var agentToSave = agents.FirstOrDefault(a => a.Equals(agent));
                // An agent that has been removed from the file since the call was made is not added
                // back.
                if (agentToSave == null)
                {
                    return;
                }

                agentToSave.Token = result.NewToken;
                this.SaveAgents(agents);
            }
        }

        /// <summary>
        /// Schedules the backup of the specified type. Gets the roles from all agents.
        /// </summary>
        /// <param name="type">The backup type to create</param>
        /// <returns>The backup task id</returns>
        public string CreateBackup(BackupType type)
        {
            if (type == BackupType.Full)
            {
                var agentWithRoles = this.GetAgentWithRoles();
                // Maps every BackupType to the first agent whose roles can handle it. A full
                // backup needs an agent for each type, not just for Full.
                var agentsToBackup =
                    Enum.GetValues(typeof(BackupType))
                        .OfType<BackupType>()
                        .ToDictionary(b => b, b => agentWithRoles.FirstOrDefault(a => a.Roles.CanDoBackup(b)));
                
                // Any type with no capable agent makes the whole full backup fail before anything
                // is started on any agent.
                var notConnected =
                    agentsToBackup.Where(k => k.Value == null).Select(k => k.Key).ToList();
                if (notConnected.Count > 0)
                {
                    throw new InvalidOperationException(
                        string.Format(
                            "Agents to perform {0} not connected.",
                            string.Join(", ", notConnected.Select(b => b.ToString()))));
                }

                var mainAgent = agentsToBackup[BackupType.Full];
                // The main Full backup must start first, because its task id becomes the group id
                // that links each child backup to it.
                var mainBackupResult = mainAgent.Client.CreateBackup(mainAgent.Agent.Token, BackupType.Full);
                this.UpdateSecutityToken(mainBackupResult, mainAgent.Agent);

                string backupGroupId = mainBackupResult.TaskId;
                // Child backups refresh the stored token, like the main backup and child
                // restores.
                foreach (var b in agentsToBackup.Where(kv => kv.Key != BackupType.Full))
                {
                    var childResult = b.Value.Client.CreateChildBackup(b.Value.Agent.Token, b.Key, mainAgent.Agent, backupGroupId);
                    this.UpdateSecutityToken(childResult, b.Value.Agent);
                }

                return backupGroupId;
            }

            return this.PerformOperationOnClient((c, t) => c.CreateBackup(t, type), type).TaskId;
        }

        /// <summary>
        /// Schedules the restore of the latest restorable backup of the specified type
        /// </summary>
        /// <param name="type">The backup type to restore</param>
        /// <returns>The task id or null when there is no backup to restore</returns>
        public string RestoreBackup(BackupType type)
        {
            // Only backups in one of these states can be restored. The newest such backup is
            // chosen by its Created value.
            string[] validRestoreStatuses = new[] { "Hot", "Verified", "Cold", "Stored", "CoolDown" };
            var backupInfo = GetBackups(type).OrderByDescending(b => b.Created).FirstOrDefault(b => validRestoreStatuses.Contains(b.Status));
            if (backupInfo == null)
                return null;
            return RestoreBackup(backupInfo);
        }
        
        /// <summary>
        /// Schedules the restore of the backup of the specified backup
        /// </summary>
        /// <param name="backup">The backup to restore</param>
        /// <returns>The task id</returns>
        public string RestoreBackup(BackupInfo backup)
        {
            if (backup.Type == BackupType.Full)
            {
                var agentWithRoles = this.GetAgentWithRoles();
                // Same type-to-agent mapping as in CreateBackup. Every type needs a connected
                // agent before the restore is started.
                var agentsToRestore =
                    Enum.GetValues(typeof(BackupType))
                        .OfType<BackupType>()
                        .ToDictionary(b => b, b => agentWithRoles.FirstOrDefault(a => a.Roles.CanDoBackup(b)));

                var notConnected = agentsToRestore.Where(k => k.Value == null).Select(k => k.Key).ToList();
                if (notConnected.Count > 0)
                {
                    throw new InvalidOperationException(string.Format("Agents to perform {0} not connected.", string.Join(", ", notConnected.Select(b => b.ToString()))));
                }

                var mainAgent = agentsToRestore[BackupType.Full];
                // The main restore receives the agent chosen for each child type, so it knows the
                // full set of agents taking part.
                var mainBackupResult = mainAgent.Client.RestoreMainBackup(
                    mainAgent.Agent.Token,
                    backup,
                    agentsToRestore.Where(kv => kv.Key != BackupType.Full).ToDictionary(kv => kv.Key, kv => kv.Value.Agent));

                this.UpdateSecutityToken(mainBackupResult, mainAgent.Agent);

                string taskId = mainBackupResult.TaskId;
                // Child restores start only after the main restore has returned, because each one
                // is tied to the main task id.
                foreach (var backupAgent in agentsToRestore.Where(kv => kv.Key != BackupType.Full))
                {
                    var client = backupAgent.Value.Client;
                    var childAgent = backupAgent.Value.Agent;
                    var result = client.RestoreChildBackup(childAgent.Token, backupAgent.Key, mainAgent.Agent, taskId);

                    this.UpdateSecutityToken(result, childAgent);
                }
                return taskId;
            }

            return this.PerformOperationOnClient((c, t) => c.RestoreBackup(t, backup), backup.Type).TaskId;
        }

        public string WarmUpAndRestoreBackup(BackupInfo backup)
        {
            return this.PerformOperationOnClient((c, t) => c.RestoreBackup(t, backup), backup.Type).TaskId;
        }
        public void WarmUpBackup(string bucketId)
        {
            this.PerformOperationOnClient((c, t) => c.WarmUp(t, bucketId), BackupType.Full);
        }

        /// <summary>
        /// Loads the status for the tasks specified
        /// </summary>
        /// <param name="taskIds">The task ids</param>
        /// <param name="addPending">The value indicating whether to return tasks from the agents when it's not present in the task file</param>
        /// <returns>The task status list</returns>
        public List<BackupTask> GetTasks(string[] taskIds, bool addPending)
        {
            bool needToSaveAgents = false;
            var agents = this.LoadAgents();
            // Agents are queried in parallel, and each agent's tasks are flattened into one list.
            // An agent that fails to answer makes the whole call throw.
            List<BackupTask> result = agents.Select(agent => new { agent, client = new BackupServiceClient(agent.GetServiceUrl()) }).AsParallel().SelectMany(x =>
                                            {
                                                var tasksResult = x.client.GetTasks(x.agent.Token, taskIds, addPending);
                                                if (!string.IsNullOrEmpty(tasksResult.NewToken))
                                                {
                                                    // The token is changed on the loaded array entry, so
                                                    // the SaveAgents call below writes the new value to
                                                    // the file.
                                                    x.agent.Token = tasksResult.NewToken;
                                                    // Several threads may set this flag at once. Every
                                                    // writer only ever sets it to true, so a lost write
                                                    // does not change the result.
                                                    needToSaveAgents = true;
                                                }

                                                return tasksResult.Tasks;
                                            }).ToList();

            if (needToSaveAgents)
            {
                SaveAgents(agents);
            }

            return result;
        }

        /// <summary>
        /// Changes settings on all agents
        /// </summary>
        /// <param name="newSettings">The settings to apply</param>
        public void ChangeSettings(Settings newSettings)
        {
            ForEachAgents((c, t) => c.ChangeSettings(t, newSettings));
        }

        /// <summary>
        /// Update scheduler on all agents
        /// </summary>
        /// <param name="tasks">The scheduler tasks to apply</param>
        public void UpdateScheduler(IList<SchedulerTask> tasks)
        {
            ForEachAgents((c, t) => c.UpdateScheduler(t, tasks));
        }

        /// <summary>
        /// Loads the aggents from the file
        /// </summary>
        /// <returns>The agents available</returns>
        public AgentInfo[] LoadAgents()
        {
            // A missing file means no agent is connected, so an empty array is returned. An empty
            // array also means GetBackups returns nothing, and the operations that need an agent
            // throw.
            string filePath = AgentsFilePath;
            AgentInfo[] resultAgents = new AgentInfo[0];

            if (!File.Exists(filePath))
            {
                return resultAgents;
            }

            // Reading takes FilesLock, the same lock SaveAgents uses.
            lock (FilesLock)
            {
                using (var reader = new StreamReader(filePath, Encoding.UTF8))
                {
                    var serializer = new XmlSerializer(typeof(AgentInfo[]));
                    resultAgents = (AgentInfo[])serializer.Deserialize(reader);
                }
            }

            return resultAgents;
        }

        /// <summary>
        /// Stores the agents to the file
        /// </summary>
        /// <param name="agents">The agents to save</param>
        public void SaveAgents(AgentInfo[] agents)
        {
            // Serializing into memory first means the file is written in a single call, and only
            // after serialization has succeeded.
            lock (FilesLock)
            {
                using (var ms = new MemoryStream())
                {
                    using (var writer = XmlWriter.Create(ms, XmlWriterSettings))
                    {
                        var serializer = new XmlSerializer(typeof(AgentInfo[]));
                        serializer.Serialize(writer, agents);
                    }

                    File.WriteAllBytes(AgentsFilePath, ms.ToArray());
                }
            }
        }
        

        /// <summary>
        /// Gets the encryption configuration
        /// </summary>
        /// <returns>The encryption configuration</returns>
        public EncryptionConfiguration GetEncryptionConfig()
        {
            var config =
                this.LoadAgents()
                    .Select(x => new { Token = x.Token, Client = new BackupServiceClient(x.GetServiceUrl()) })
                    .Select(x => x.Client.GetEncryptionConfig(x.Token))
                    .FirstOrDefault(x => x != null);

            if (config == null)
            {
                return null;
            }

            // Only the algorithm and password are copied into a new object, so the service
            // response object is not handed to the caller.
            return new EncryptionConfiguration()
            {
                CryptographicAlgorithm = config.CryptographicAlgorithm,
                Password = config.Password
            };
        }

        /// <summary>
        /// Disconnects the agent from the CB service
        /// </summary>
        /// <param name="agent">The agent to disconnect</param>
        public void DisconnectAgent(AgentInfo agent)
        {
            // The agent is not removed from the agents file here.
            var service = new BackupServiceClient(agent.GetServiceUrl());
            service.Disconnect(agent.Token);
        }

        /// <summary>
        /// Connects the agent to the CB service
        /// </summary>
        /// <param name="agent">The agent to connect</param>
        public bool ConnectAgent(AgentInfo agent)
        {
            var agentList = this.LoadAgents().ToList();
            // This relies on AgentInfo equality. If the agent is already known, nothing is sent to
            // it and false is returned.
            if (agentList.Contains(agent))
            {
                return false;
            }

            var settings = BackupManagersFactory.CreateSettingsManager().LoadSettings();
            var client = new BackupServiceClient(agent.GetServiceUrl());
            // An empty token is sent because the agent has none yet. The token from the response
            // is stored and used for all later calls.
            var result = client.ChangeSettings(string.Empty, settings);
            agent.Token = result.NewToken;

            agentList.Add(agent);
            SaveAgents(agentList.ToArray());
            return true;
        }

        #endregion

        #region Helper methods

        /// <summary>
        /// Does the action on each agents. Loads the agent info and stire modified security token
        /// </summary>
        /// <param name="action">The action to do</param>
        private void ForEachAgents(Func<BackupServiceClient, string, ResponseBase> action)
        {
            bool needToSaveAgents = false;

            var agents = this.LoadAgents();
            // Agents are called in parallel. If any agent throws, Parallel.ForEach throws an
            // AggregateException, and tokens refreshed during the run are not saved.
            Parallel.ForEach(
                agents.Select(agent => new { agent, client = new BackupServiceClient(agent.GetServiceUrl()) }),
                x =>
                {
                    var result = action(x.client, x.agent.Token);
                    if (!string.IsNullOrEmpty(result.NewToken))
                    {
                        x.agent.Token = result.NewToken;
                        needToSaveAgents = true;
                    }
                });

            if (needToSaveAgents)
            {
                SaveAgents(agents);
            }
        }

        /// <summary>
        /// Perfoms the action on agent supporting the operation
        /// </summary>
        /// <typeparam name="T">The operation result type</typeparam>
        /// <param name="action">The action to perfom</param>
        /// <param name="type">The backup operation type to perform</param>
        /// <returns>The result of the operation</returns>
        /// <exception cref="InvalidOperationException">There is no agents on the server</exception>
        private T PerformOperationOnClient<T>(Func<IBackupService, string, T> action, BackupType type) where T : ResponseBase
        {
            var agents = GetAgentWithRoles();
            // When several agents support the type, the first one in file order is used.
            var agent = agents.FirstOrDefault(x => x.Roles.CanDoBackup(type));
            if (agent == null)
            {
                throw new InvalidOperationException(string.Format("No agent to perfrom operation with {0}.", type));
            }

            var r = action(agent.Client, agent.Agent.Token);
            if (!string.IsNullOrEmpty(r.NewToken))
            {
                agent.Agent.Token = r.NewToken;
                // All agents are saved, because GetAgentWithRoles returns every agent together
                // with the tokens it has already refreshed.
                SaveAgents(agents.Select(a => a.Agent).ToArray());
            }

            return r;
        }

        /// <summary>
        /// Asks every agent for its roles in parallel and saves any refreshed tokens before
        /// returning. The list is in agent order only if PLINQ keeps it, since AsOrdered is not
        /// used.
        /// </summary>
        private List<AgentWithRoles> GetAgentWithRoles()
        {
            bool needToSaveAgents = false;
            var agents = this.LoadAgents();
            var agentRoles =
                agents.Select(agent => new { agent, client = new BackupServiceClient(agent.GetServiceUrl()) })
                    .AsParallel()
                    .Select(
                        x =>
                        {
                            var r = x.client.GetRoles(x.agent.Token);
                            if (!string.IsNullOrEmpty(r.NewToken))
                            {
                                x.agent.Token = r.NewToken;
                                needToSaveAgents = true;
                            }

                            return new AgentWithRoles() { Agent = x.agent, Client = x.client, Roles = r };
                        })
                    .ToList();

            if (needToSaveAgents)
            {
                SaveAgents(agents);
            }

            return agentRoles;
        }

        #endregion

        #region class

        /// <summary>
        /// The backup agent info with roles
        /// </summary>
        private class AgentWithRoles
        {
            /// <summary>
            /// Gets or sets the agent info
            /// </summary>
            public AgentInfo Agent { get; set; }

            /// <summary>
            /// Gets or sets the backup service client
            /// </summary>
            public IBackupService Client { get; set; }

            /// <summary>
            /// Gets or sets the roles the agent is able to do
            /// </summary>
            public GetRolesResponse Roles { get; set; }
        }

        #endregion

        #endregion
    }
}
