/*
 * Carries the list of backup tasks returned by the service; the list is marked for both
 * data-contract and XML serialization.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;

using Belnevo.CloudBackup.Agent.Core.Model;

namespace Belnevo.CloudBackup.Agent.Core.Responses
{
    [Serializable]
    [DataContract]
    public class GetTasksResponse : ResponseBase
    {
        [DataMember]
        [XmlArray]
        public IList<BackupTask> Tasks { get; set; }
    }
}
