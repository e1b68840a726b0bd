/*
 * Request data for IOnDemandService.Create, plus an explicit cast that turns it into a partly
 * filled TestEnvironment carrying the requested sources, vertical, version and backup id.
 */
using System;
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.OnDemand.Contracts.Model
{
    [Serializable]
    [DataContract]
    public class CreateModel
    {
        [DataMember]
        public AppSource AppSource
        {
            get;
            set;
        }

        [DataMember]
        public DbSource DbSource
        {
            get;
            set;
        }

        [DataMember]
        public int? Version
        {
            get;
            set;
        }

        [DataMember]
        public int? Sp
        {
            get;
            set;
        }

        [DataMember]
        public Vertical? Vertical
        {
            get;
            set;
        }

        [DataMember]
        public string BackupId
        {
            get;
            set;
        }

        [DataMember]
        public AnonymiseModel Anonymise
        {
            get;
            set;
        }

        /// <summary>
        /// Returns null for null input. Id, Status, Created and the URIs keep their defaults, so Id
        /// is 0 and Status is Initializing, and Anonymise is dropped.
        /// </summary>
        public static explicit operator TestEnvironment(CreateModel source)
        {
            if (source == null)
            {
                return null;
            }

            // BackupId is parsed leniently: a null, empty or malformed string such as "abc" gives
            // a null Guid instead of throwing.
            return new TestEnvironment
            {
                BackupId = Guid.TryParse(source.BackupId, out var backupId) ? backupId : (Guid?)null,
                Vertical = source.Vertical,
                AppSource = source.AppSource,
                DbSource = source.DbSource,
                Version = source.Version,
                Sp = source.Sp
            };
        }
    }
}
