/*
 * Reports which backup types the agent may perform, with one flag per type plus a flag for whether
 * it is the main agent.
 */
using System;
using System.Runtime.Serialization;

using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Responses
{
    [Serializable]
    [DataContract]
    public class GetRolesResponse : ResponseBase
    {
        [DataMember]
        public bool CanBackupWin { get; set; }

        [DataMember]
        public bool CanBackupWebSite { get; set; }

        [DataMember]
        public bool CanBackupDesignerSite { get; set; }

        [DataMember]
        public bool CanBackupCrmDatabase { get; set; }

        [DataMember]
        public bool CanBackupDesignerDatabase { get; set; }

        [DataMember]
        public bool MainAgent { get; set; }

        /// <summary>
        /// Maps a backup type to its flag, and a Full backup is allowed only for the main agent.
        /// Any type outside the six cases throws ArgumentOutOfRangeException instead of returning
        /// false, so each new BackupType value needs its own case here.
        /// </summary>
        public bool CanDoBackup(BackupType backupType)
        {
            switch (backupType)
            {
                case BackupType.Full:
                    return MainAgent;
                case BackupType.Win:
                    return CanBackupWin;
                case BackupType.WebSite:
                    return CanBackupWebSite;
                case BackupType.DesignerSite:
                    return CanBackupDesignerSite;
                case BackupType.CrmDatabase:
                    return CanBackupCrmDatabase;
                case BackupType.DesignerDatabase:
                    return CanBackupDesignerDatabase;
                default:
                    throw new ArgumentOutOfRangeException("backupType");
            }
        }
    }
}
