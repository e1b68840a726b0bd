/*
 * Describes one watchlist subscription as it is sent to clients: its id, the creator's id,
 * username, full name and e-mail, the creation time, the watched item and its type, the notify-on
 * choice, whether it is active, the delivery areas, and the fields to watch.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System;
    using System.Collections.Generic;
    using System.Runtime.Serialization;

    /// <summary>
    /// DataMember without a Name uses the property name on the wire, so renaming a property changes
    /// the data contract.
    /// </summary>
    [Serializable]
    [DataContract(
        Namespace = ServiceModelConstants.BaseNamespace + ServiceModelConstants.DataContractsNamespace,
        Name = "WatchlistSubscriptionDto")]
    public class WatchlistSubscriptionDto
    {
        /// <summary>
        /// The constructor fills the field list for instances built in code. DataContractSerializer
        /// does not run constructors when it deserializes, so on the receiving side the list is
        /// null if its element is missing.
        /// </summary>
        public WatchlistSubscriptionDto()
        {
            this.NotifyOnSpecificFields = new List<FieldDefinitionDto>();
        }

        [DataMember]
        public long WatchlistSubscriptionId { get; set; }

        [DataMember]
        public long CreatedBy { get; set; }

        [DataMember]
        public string CreatedByUsername { get; set; }

        [DataMember]
        public string CreatedByFullName { get; set; }

        [DataMember]
        public string CreatedByEmail { get; set; }

        [DataMember]
        public DateTime CreatedDate { get; set; }

        [DataMember]
        public string WatchedItemIdentifier { get; set; }

        [DataMember]
        public string WatchedItemType { get; set; }

        [DataMember]
        public NotifyOnOptions NotifyOnOption { get; set; }

        [DataMember]
        public bool IsActive { get; set; }

        /// <summary>
        /// These four booleans each correspond to one NotificationAreaType member, the same choice
        /// UpdateWatchlistItemRequest sends as a single flags value. For example, Dashboard | Email
        /// there matches IsDashboardNotification and IsEmailNotification here.
        /// </summary>
        [DataMember]
        public bool IsDashboardNotification { get; set; }

        [DataMember]
        public bool IsPopupNotification { get; set; }

        [DataMember]
        public bool IsEmailNotification { get; set; }

        [DataMember]
        public bool IsRecordOnlyNotification { get; set; }

        [DataMember]
        public List<FieldDefinitionDto> NotifyOnSpecificFields { get; set; }
    }
}
