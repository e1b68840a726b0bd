/*
 * Returns the id of the task that a started backup operation runs under, along with the shared new
 * token.
 */
using System;
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.Agent.Core.Responses
{
    [Serializable]
    [DataContract]
    public class BackupOperationsResponse : ResponseBase
    {
        [DataMember]
        public string TaskId { get; set; }
    }
}
