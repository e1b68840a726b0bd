/*
 * Wire enum for a test environment's state; Initializing is value 0, so it is the default.
 */
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.OnDemand.Contracts.Model
{
    [DataContract]
    public enum TestEnvironmentStatus
    {
        [EnumMember]
        Initializing,

        [EnumMember]
        Initialized,

        [EnumMember]
        Deleted,

        [EnumMember]
        Up,

        [EnumMember]
        Exited
    }
}
