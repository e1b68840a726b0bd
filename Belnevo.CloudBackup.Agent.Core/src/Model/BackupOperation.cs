/*
 * Names the two kinds of backup process. The EnumMember values fix the data contract strings to
 * "Backup" and "Restore" even if the members are renamed.
 */
using System;
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    [Serializable]
    [DataContract]
    public enum BackupOperation
    {
        /// <summary>
        /// Backup process
        /// </summary>
        [EnumMember(Value = "Backup")]
        Backup = 0,

        /// <summary>
        /// Restore process
        /// </summary>
        [EnumMember(Value = "Restore")]
        Restore = 1
    }
}
