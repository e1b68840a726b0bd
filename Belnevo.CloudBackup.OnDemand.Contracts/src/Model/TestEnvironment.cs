/*
 * Data contract describing one test environment as returned by GetAll: its id, lifecycle status
 * and times, container and URIs, the source settings it was created from, and an error text.
 * CreateModel's explicit cast fills only the source settings and BackupId, leaving the rest at
 * their defaults.
 */
using System;
using System.Runtime.Serialization;

namespace Belnevo.CloudBackup.OnDemand.Contracts.Model
{
    [Serializable]
    [DataContract]
    public class TestEnvironment
    {
        [DataMember]
        public long Id
        {
            get;
            set;
        }

        /// <summary>
        /// Has no DataMember, so DataContractSerializer leaves it out and clients always receive 0
        /// here.
        /// </summary>
        public long ClientId
        {
            get;
            set;
        }

        [DataMember]
        public DateTimeOffset Created
        {
            get;
            set;
        }

        [DataMember]
        public DateTimeOffset? Deleted
        {
            get;
            set;
        }

        [DataMember]
        public TestEnvironmentStatus Status
        {
            get;
            set;
        }

        [DataMember]
        public string ContainerId
        {
            get;
            set;
        }

        [DataMember]
        public string CrmUri
        {
            get;
            set;
        }

        [DataMember]
        public string DesignerUri
        {
            get;
            set;
        }
        
        [DataMember]
        public Guid? BackupId
        {
            get;
            set;
        }

        /// <summary>
        /// Nullable here, unlike in CreateModel, so an environment may carry no source settings.
        /// The cast from CreateModel always sets both AppSource and DbSource.
        /// </summary>
        [DataMember]
        public AppSource? AppSource
        {
            get;
            set;
        }

        [DataMember]
        public DbSource? DbSource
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
        public string Error
        {
            get;
            set;
        }

        [DataMember]
        public int Remaining
        {
            get;
            set;
        }
    }
}
