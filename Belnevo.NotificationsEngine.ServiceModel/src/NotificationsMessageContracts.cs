/*
 * Defines the request and response message contracts of the notification service. They cover
 * confirming an e-mail as sent, failed or read; adding, activating, deactivating or deleting a
 * watchlist item; finding notifications or subscriptions; marking notifications as read; reporting
 * changes; and retrieving a user's notifications. Every contract sets IsWrapped = true and no
 * WrapperName, so its body members travel inside one wrapper element named after the class.
 * Renaming a class therefore changes the wire format. Renaming a property does not, because every
 * MessageBodyMember fixes its own Name and namespace. Responses return the data contracts from
 * NotificationsDataContracts, and constructors that start lists empty let callers add items
 * without a null check.
 */
using System.Collections.Generic;
using System.ServiceModel;

namespace Belnevo.NotificationsEngine.ServiceModel
{
    /// <summary>
    /// Reports a failed send by the e-mail's numeric id together with the error text. The response
    /// returns the affected e-mail as an EmailMessageDto.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class ConfirmEmailMessageAsFailedToSendRequest
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "FailedEmailMessageId")]
        public long FailedEmailMessageId { get; set; }

        /// <summary>
        /// Plain text with no length or format rule in the contract; null is allowed because the
        /// property is a reference type.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ErrorMessage")]
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Returns the full e-mail record rather than a flag, so the caller can see the state that
    /// resulted from the failure report.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class ConfirmEmailMessageAsFailedToSendResponse
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "FailedEmailMessage")]
        public EmailMessageDto FailedEmailMessage { get; set; }
    }

    /// <summary>
    /// Identifies the e-mail by a hash string, the kind of value EmailMessageDto.EmailMessageHash
    /// holds, rather than by the numeric id that the sent and failed confirmations use.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class ConfirmEmailMessageAsSuccessfullyReadRequest
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ReadEmailMessageHash")]
        public string ReadEmailMessageHash { get; set; }
    }

    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class ConfirmEmailMessageAsSuccessfullyReadResponse
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ReadEmailMessage")]
        public EmailMessageDto ReadEmailMessage { get; set; }
    }

    /// <summary>
    /// Carries only the numeric e-mail id. Its response wraps the same EmailMessageDto shape as the
    /// failure and read confirmations.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class ConfirmEmailMessageAsSuccessfullySentRequest
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "SentEmailMessageId")]
        public long SentEmailMessageId { get; set; }
    }

    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class ConfirmEmailMessageAsSuccessfullySentResponse
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "SentEmailMessage")]
        public EmailMessageDto SentEmailMessage { get; set; }
    }

    /// <summary>
    /// The response for deactivation sits before its request here. Declaration order has no effect
    /// on the wire, because each member names its own element.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class DeactivateWatchlistItemResponse
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "DeactivatedWatchlistSubscriptionDetails")]
        public WatchlistSubscriptionDto DeactivatedWatchlistSubscriptionDetails { get; set; }
    }

    /// <summary>
    /// Deactivate, activate and delete requests carry the same three keys: creator id, item
    /// identifier and item type. A subscription is addressed by this triple, because none of these
    /// requests has a subscription id.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class DeactivateWatchlistItemRequest
    {
        /// <summary>
        /// A long that is not nullable, so a request built without setting it sends 0.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "Creator")]
        public long Creator { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ItemToWatchIdentifier")]
        public string ItemToWatchIdentifier { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "WatchItemType")]
        public string WatchItemType { get; set; }
    }

    /// <summary>
    /// Same shape as DeactivateWatchlistItemRequest. Only the response wraps its
    /// WatchlistSubscriptionDto under a different element name,
    /// ActivatedWatchlistSubscriptionDetails.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class ActivateWatchlistItemRequest
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "Creator")]
        public long Creator { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ItemToWatchIdentifier")]
        public string ItemToWatchIdentifier { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "WatchItemType")]
        public string WatchItemType { get; set; }
    }

    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class ActivateWatchlistItemResponse
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ActivatedWatchlistSubscriptionDetails")]
        public WatchlistSubscriptionDto ActivatedWatchlistSubscriptionDetails { get; set; }
    }

    /// <summary>
    /// Carries everything needed to create a subscription: the creator's id, username, full name
    /// and e-mail, the watched item's identifier and type, the notification settings, and an
    /// optional list of specific fields.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class AddItemToWatchlistRequest
    {
        /// <summary>
        /// Starts NotifyOnSpecificFields empty so a caller can add field definitions directly. An
        /// empty list is sent as an empty element, not left out.
        /// </summary>
        public AddItemToWatchlistRequest()
        {
            NotifyOnSpecificFields = new List<FieldDefinitionDto>();
        }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "Creator")]
        public long Creator { get; set; }

        /// <summary>
        /// Username, full name and e-mail travel as plain strings next to the numeric Creator id.
        /// The contract does not tie them to that id.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "CreatorUsername")]
        public string CreatorUsername { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "CreatorFullName")]
        public string CreatorFullName { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "CreatorEmail")]
        public string CreatorEmail { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ItemToWatchIdentifier")]
        public string ItemToWatchIdentifier { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "WatchItemType")]
        public string WatchItemType { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "NotifyOn")]
        public NotifyOnOptions NotifyOn { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "NotificationAreaType")]
        public NotificationAreaType NotificationAreaType { get; set; }

        /// <summary>
        /// Holds field definitions (id, name, type), not field values. It names which fields are of
        /// interest, unlike FieldChangeDto, which carries old and new values.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "NotifyOnSpecificFields")]
        public List<FieldDefinitionDto> NotifyOnSpecificFields { get; set; }
    }

    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class AddItemToWatchlistResponse
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "CreatedWatchlistSubscriptionDetails")]
        public WatchlistSubscriptionDto CreatedWatchlistSubscriptionDetails { get; set; }
    }

    /// <summary>
    /// Addressed by the same creator, identifier and type triple as the activate and deactivate
    /// requests.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class DeleteItemFromWatchlistRequest
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "Creator")]
        public long Creator { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ItemToWatchIdentifier")]
        public string ItemToWatchIdentifier { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "WatchItemType")]
        public string WatchItemType { get; set; }
    }

    /// <summary>
    /// Unlike the add, activate and deactivate responses, this returns only a bool and no
    /// subscription details. The default is false.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class DeleteItemFromWatchlistResponse
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsDeleted")]
        public bool IsDeleted { get; set; }
    }

    /// <summary>
    /// A search request in which most members are nullable, so each can be sent with no value. Only
    /// InboxOwner is a plain long and always carries a number, 0 when unset.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class FindMyNotificationsRequest
    {
        /// <summary>
        /// Starts ChangedFields empty so filter fields can be added without first creating the
        /// list.
        /// </summary>
        public FindMyNotificationsRequest()
        {
            ChangedFields = new List<FieldDefinitionDto>();
        }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "InboxOwner")]
        public long InboxOwner { get; set; }

        /// <summary>
        /// An int, so it ranges up to 2,147,483,647, while InboxOwner here and
        /// ChangeNotificationDto.AuthorId are long.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "Author")]
        public int? Author { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "WatchItemType")]
        public string WatchItemType { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "WatchItemIdentifier")]
        public string WatchItemIdentifier { get; set; }

        /// <summary>
        /// A list of FieldDefinitionDto rather than FieldChangeDto, so it names fields by
        /// definition and carries no old or new values.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ChangedFields")]
        public List<FieldDefinitionDto> ChangedFields { get; set; }

        /// <summary>
        /// The date range has two independent nullable ends. A caller may send only a lower bound,
        /// only an upper bound, both, or neither.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "FromDateOfChange")]
        public System.DateTime? FromDateOfChange { get; set; }
        
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ToDateOfChange")]
        public System.DateTime? ToDateOfChange { get; set; }

        /// <summary>
        /// Nullable, so it has three states on the wire: true, false, or no value.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsRead")]
        public bool? IsRead { get; set; }

        /// <summary>
        /// The four channel flags are separate bool? members, not one choice. Any mix of true,
        /// false and unset can be sent in one request.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsDashboardNotification")]
        public bool? IsDashboardNotification { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsPopupNotification")]
        public bool? IsPopupNotification { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsEmailNotification")]
        public bool? IsEmailNotification { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsRecordOnlyNotification")]
        public bool? IsRecordOnlyNotification { get; set; }
    }

    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class FindMyNotificationsResponse
    {
        public FindMyNotificationsResponse()
        {
            FoundNotifications = new List<ChangeNotificationDto>();
        }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "FoundNotifications")]
        public List<ChangeNotificationDto> FoundNotifications { get; set; }
    }

    /// <summary>
    /// The subscription search mirrors the notification search, but its InboxOwner is int? rather
    /// than long. Here the owner itself can be left unset.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class FindWatchlistSubscriptionsRequest
    {
        public FindWatchlistSubscriptionsRequest()
        {
            FieldDefinitions = new List<FieldDefinitionDto>();
        }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "InboxOwner")]
        public int? InboxOwner { get; set; }

        /// <summary>
        /// These bounds apply to the subscription's creation date. FindMyNotificationsRequest
        /// filters on the date of change instead.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "FromCreationDate")]
        public System.DateTime? FromCreationDate { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ToCreationDate")]
        public System.DateTime? ToCreationDate { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "WatchItemType")]
        public string WatchItemType { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "WatchItemIdentifier")]
        public string WatchItemIdentifier { get; set; }

        /// <summary>
        /// Starts empty from the constructor. Like FindMyNotificationsRequest.ChangedFields, it
        /// holds definitions, not values.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "FieldDefinitions")]
        public List<FieldDefinitionDto> FieldDefinitions { get; set; }

        /// <summary>
        /// Three states: true, false, or unset.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsActive")]
        public bool? IsActive { get; set; }

        /// <summary>
        /// Same four channel flags as FindMyNotificationsRequest, each independently nullable.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsDashboardNotification")]
        public bool? IsDashboardNotification { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsPopupNotification")]
        public bool? IsPopupNotification { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsEmailNotification")]
        public bool? IsEmailNotification { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsRecordOnlyNotification")]
        public bool? IsRecordOnlyNotification { get; set; }
    }

    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class FindWatchlistSubscriptionsResponse
    {
        /// <summary>
        /// Starts FoundWatchlistSubscriptions empty, so a response built with no matches holds an
        /// empty list rather than null.
        /// </summary>
        public FindWatchlistSubscriptionsResponse()
        {
            FoundWatchlistSubscriptions = new List<WatchlistSubscriptionDto>();
        }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "FoundWatchlistSubscriptions")]
        public List<WatchlistSubscriptionDto> FoundWatchlistSubscriptions { get; set; }
    }

    /// <summary>
    /// Updates the read state of notifications chosen by id for one owner.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class MarkNotificationsAsReadRequest
    {
        public MarkNotificationsAsReadRequest()
        {
            // Starts the id list empty; ids are added one per notification.
            Notifications = new List<long>();
        }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "Owner")]
        public long Owner { get; set; }

        /// <summary>
        /// Ids are long, the same type as ChangeNotificationDto.NotificationId.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "Notifications")]
        public List<long> Notifications { get; set; }

        /// <summary>
        /// A plain bool, so a request that never sets it sends false. The same message can
        /// therefore set the flag either way.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "IsRead")]
        public bool IsRead { get; set; }
    }

    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class MarkNotificationsAsReadResponse
    {
        /// <summary>
        /// Starts MarkedNotifications empty so a response can be filled one notification at a time.
        /// </summary>
        public MarkNotificationsAsReadResponse()
        {
            MarkedNotifications = new List<ChangeNotificationDto>();
        }

        /// <summary>
        /// Returns the affected notifications as full ChangeNotificationDto records, including
        /// their IsRead value.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "MarkedNotifications")]
        public List<ChangeNotificationDto> MarkedNotifications { get; set; }
    }

    /// <summary>
    /// Reports one changed item and carries the e-mail settings in the same message: the item's
    /// identifier and type, who changed it and when, the list of field changes, the e-mail sender,
    /// subject, body, HTML flag and tracking URL, and an optional attempt limit.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class NotifyAboutChangesRequest
    {
        /// <summary>
        /// Starts Changes empty so each FieldChangeDto can be added directly.
        /// </summary>
        public NotifyAboutChangesRequest()
        {
            Changes = new List<FieldChangeDto>();
        }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ChangedItemIdentifier")]
        public string ChangedItemIdentifier { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ChangedItemType")]
        public string ChangedItemType { get; set; }

        /// <summary>
        /// The changer's id, username and full name have the same types as AuthorId, AuthorUsername
        /// and AuthorFullName on ChangeNotificationDto.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ChangedById")]
        public long ChangedById { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ChangedByUsername")]
        public string ChangedByUsername { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ChangedByFullName")]
        public string ChangedByFullName { get; set; }

        /// <summary>
        /// Not nullable, so a request that never sets it sends DateTime.MinValue.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "DateOfChange")]
        public System.DateTime DateOfChange { get; set; }

        /// <summary>
        /// Each entry carries a field definition id, name and type with its old and updated values,
        /// all as strings.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "Changes")]
        public List<FieldChangeDto> Changes { get; set; }

        /// <summary>
        /// These mirror the From, Subject, Body, IsHtml and EmailOpenTrackingUrl members of
        /// EmailMessageDto. This request carries no EmailTo value.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "EmailFrom")]
        public string EmailFrom { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "EmailSubject")]
        public string EmailSubject { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "EmailBody")]
        public string EmailBody { get; set; }

        /// <summary>
        /// A plain bool, so it is false unless set.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "EmailIsHtml")]
        public bool EmailIsHtml { get; set; }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "EmailOpenTrackingUrl")]
        public string EmailOpenTrackingUrl { get; set; }

        /// <summary>
        /// Nullable, so the sender may give a number or no value at all.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "MaximumEmailSendAttempts")]
        public int? MaximumEmailSendAttempts { get; set; }
    }

    /// <summary>
    /// Returns a list rather than one record, because one change report can yield several
    /// notifications.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class NotifyAboutChangesResponse
    {
        /// <summary>
        /// Starts the list empty, so a report that creates nothing still returns an empty list, not
        /// null.
        /// </summary>
        public NotifyAboutChangesResponse()
        {
            CreatedChangeNotifications = new List<ChangeNotificationDto>();
        }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "CreatedChangeNotifications")]
        public List<ChangeNotificationDto> CreatedChangeNotifications { get; set; }
    }

    /// <summary>
    /// A simpler retrieval than FindMyNotificationsRequest. It takes only an owner, an unread
    /// switch and an optional lower date bound.
    /// </summary>
    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class RetrieveAllMyNotificationsRequest
    {
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "InboxOwner")]
        public long InboxOwner { get; set; }

        /// <summary>
        /// A plain bool, so a request that never sets it sends false.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "OnlyUnread")]
        public bool OnlyUnread { get; set; }

        /// <summary>
        /// Only a lower bound exists here; there is no upper date.
        /// </summary>
        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "ChangeOfDateFrom")]
        public System.DateTime? ChangeOfDateFrom { get; set; }
    }

    [MessageContract(WrapperNamespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", IsWrapped = true)]
    [System.Serializable]
    public class RetrieveAllMyNotificationsResponse
    {
        /// <summary>
        /// Starts AllMyNotifications empty so a response with no matches carries an empty list.
        /// </summary>
        public RetrieveAllMyNotificationsResponse()
        {
            AllMyNotifications = new List<ChangeNotificationDto>();
        }

        [MessageBodyMember(Namespace = "http://belnevo.notificationsengine.servicemodel/2016/notificationsengine.messages", Name = "AllMyNotifications")]
        public List<ChangeNotificationDto> AllMyNotifications { get; set; }
    }
}
