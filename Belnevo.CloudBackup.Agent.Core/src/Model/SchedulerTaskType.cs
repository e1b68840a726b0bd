/*
 * Recurrence kinds for scheduler tasks, stored as int. EnumMember pins their data contract strings
 * to match the member names.
 */
using System;
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    /// <summary>
    /// Scheduler task types
    /// </summary>
    [Serializable]
    [DataContract]
    public enum SchedulerTaskType : int
    {
        [EnumMember(Value = "Once")]
        Once = 0,

        [EnumMember(Value = "Daily")]
        Daily = 1,

        [EnumMember(Value = "Weekly")]
        Weekly = 2,

        [EnumMember(Value = "Monthly")]
        Monthly = 3
    }
}
