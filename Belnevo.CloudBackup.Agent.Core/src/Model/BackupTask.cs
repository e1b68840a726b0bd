/*
 * Describes a backup operation and its progress as sent over data contracts. It also holds local
 * links that are not serialized: the main agent, the parent task id and the child agents.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    [DataContract]
    public class BackupTask
    {
        [DataMember]
        public string Id { get; set; }

        [DataMember]
        public BackupOperation Operation { get; set; }

        [DataMember]
        public DateTime Created { get; set; }

        [DataMember]
        public DateTime Updated { get; set; }

        [DataMember]
        public BackupType Type { get; set; }

        [DataMember]
        public BackupOperationStatus Status { get; set; }

        [DataMember]
        public string Error { get; set; }

        [DataMember]
        public BackupInfo Info { get; set; }

        [IgnoreDataMember]
        public AgentInfo MainAgent { get; set; }

        [IgnoreDataMember]
        public string ParentTaskId { get; set; }

        /// <summary>
        /// Keyed by backup type, so a task holds at most one child agent per type.
        /// </summary>
        [IgnoreDataMember]
        public Dictionary<BackupType, AgentInfo> ChildAgents { get; set; }
    }
}
