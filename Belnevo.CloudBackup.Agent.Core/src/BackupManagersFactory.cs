using System;

using Belnevo.CloudBackup.Agent.Core.Interfaces;
using Belnevo.CloudBackup.Agent.Core.Managers;

namespace Belnevo.CloudBackup.Agent.Core
{
    /// <summary>
    /// Factory is needed in case of updating of agent (for use in Intersite)
    /// We want to use new features of agent after automatic update of agent<br/>
    /// So need to create new managers with new AgentManager with new settings
    /// </summary>
    public static class BackupManagersFactory
    {
        /// <summary>
        /// SchedulerManger creator
        /// </summary>
        public static Func<IClientSchedulerManager> SchedulerMangersCreator { private get; set; }

        /// <summary>
        /// SettingsManger creator
        /// </summary>
        public static Func<IClientSettingsManager> SettingssMangersCreator { private get; set; }

        /// <summary>
        /// AgentsManger creator
        /// </summary>
        public static Func<IBackupAgentsManager> AgentsMangersCreator { private get; set; }

        #region Defaults

        /// <summary>
        /// Defaults are used only while the matching public creator is left null; assigning null to
        /// a creator restores the default.
        /// </summary>
        private static readonly Func<IBackupAgentsManager> agentsMangersDefaultCreator = () => new BackupAgentsManager();

        /// <summary>
        /// Each default scheduler manager gets its own agents manager through CreateAgentsManager,
        /// so a replaced AgentsMangersCreator also reaches schedulers built afterwards.
        /// </summary>
        private static readonly Func<IClientSchedulerManager> scheduleMangersDefaultCreator = () => new ClientSchedulerManager(CreateAgentsManager());
        
        /// <summary>
        /// As with the scheduler default, the agents manager is created per call, so settings
        /// managers pick up a creator swapped in after an update.
        /// </summary>
        private static readonly Func<IClientSettingsManager> settingsMangersDefaultCreator = () => new ClientSettingsManager(CreateAgentsManager());

        #endregion

        /// <summary>
        /// Returns new instance of AgentsManager
        /// </summary>
        /// <returns>AgentsManager</returns>
        public static IBackupAgentsManager CreateAgentsManager()
        {
            // The creator is read on every call, so replacing it affects only managers created
            // afterwards; instances already handed out keep their old agents manager.
            return (AgentsMangersCreator ?? agentsMangersDefaultCreator)();
        }

        /// <summary>
        /// Returns new instance of SchedulerManager
        /// </summary>
        /// <returns>SchedulerManager</returns>
        public static IClientSchedulerManager CreateSchedulerManager()
        {
            return (SchedulerMangersCreator ?? scheduleMangersDefaultCreator)();
        }

        /// <summary>
        /// Returns new instance of SettingsManager
        /// </summary>
        /// <returns>SettingsManager</returns>
        public static IClientSettingsManager CreateSettingsManager()
        {
            return (SettingssMangersCreator ?? settingsMangersDefaultCreator)();
        }
    }
}
