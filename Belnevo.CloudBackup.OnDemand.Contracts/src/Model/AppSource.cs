/*
 * Two-value wire enum used by CreateModel and TestEnvironment; member names go on the wire.
 */
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.OnDemand.Contracts.Model
{
    [DataContract]
    public enum AppSource
    {
        [EnumMember]
        Backup,

        [EnumMember]
        Distrib
    }
}
