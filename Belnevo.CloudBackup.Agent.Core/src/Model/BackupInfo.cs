/*
 * Describes a backup exchanged over data contracts. A name ending in ".crypted" marks the backup
 * as encrypted, and the ignored members are computed or set locally and are never serialized.
 */
using System;
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.Agent.Core.Model
{
    [DataContract]
    public class BackupInfo
    {
        [DataMember]
        public string Name { get; set; }

        [DataMember]
        public DateTime Created { get; set; }

        [DataMember]
        public BackupType Type { get; set; }

        [DataMember]
        public string Status { get; set; }

        [DataMember]
        public string BucketId { get; set; }

        public static readonly string EncryptedExtension = ".crypted";

        [IgnoreDataMember]
        public bool IsEncrypted
        {
            get { return !String.IsNullOrEmpty(Name) && Name.EndsWith(EncryptedExtension); }
        }

        [IgnoreDataMember]
        public string DisplayName
        {
            // Example: "site.zip.crypted" displays as "site.zip", while an unencrypted or empty
            // name comes back unchanged.
            get { return IsEncrypted ? Name.Substring(0, Name.Length - EncryptedExtension.Length) : Name; }
        }

        [IgnoreDataMember]
        public bool IsAlreadyLoaded { get; set; }
    }
}
