/*
 * Carries the new settings for one watchlist subscription in a wrapped WCF message body: a creator
 * id, the watched item's identifier and type, whether to notify on every change or only on listed
 * fields, the delivery areas, and the field list.
 */
namespace Belnevo.NotificationsEngine.ServiceModel
{
    using System;
    using System.Collections.Generic;
    using System.ServiceModel;

    [Serializable]
    [MessageContract(IsWrapped = true,
        WrapperNamespace = ServiceModelConstants.BaseNamespace +
                           ServiceModelConstants.MessagesNamespace)]
    public class UpdateWatchlistItemRequest
    {
        #region Constructors and Destructors

        /// <summary>
        /// The field list starts empty, so a request that leaves NotifyOn at EveryChange sends an
        /// empty list rather than null.
        /// </summary>
        public UpdateWatchlistItemRequest()
        {
            this.NotifyOnSpecificFields = new List<FieldDefinitionDto>();
        }
        #endregion

        #region Public Properties

        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "Creator")]
        public long Creator { get; set; }

        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "ItemToWatchIdentifier")]
        public string ItemToWatchIdentifier { get; set; }

        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "WatchItemType")]
        public string WatchItemType { get; set; }

        /// <summary>
        /// This stays EveryChange (0) unless it is set. ChangeOnSpecificField is the option that
        /// goes with naming fields in NotifyOnSpecificFields.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "NotifyOn")]
        public NotifyOnOptions NotifyOn { get; set; }

        /// <summary>
        /// This is a flags value, so one request can select several areas, for example Dashboard |
        /// Popup = 3. An unset value stays 0, which matches none of the named members.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "NotificationAreaType")]
        public NotificationAreaType NotificationAreaType { get; set; }

        /// <summary>
        /// The public setter can replace the default empty list, including with null.
        /// </summary>
        [MessageBodyMember(Namespace = ServiceModelConstants.BaseNamespace +
                                       ServiceModelConstants.MessagesNamespace, Name = "NotifyOnSpecificFields")]
        public List<FieldDefinitionDto> NotifyOnSpecificFields { get; set; }

        #endregion
    }
}
